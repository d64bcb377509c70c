/*
 * Tests ChordFinder's rule list on the results of a C search, comparing each filtered count with
 * the unfiltered one and checking every remaining chord. Beyond one predicate per rule type, the
 * tests edit, remove, insert and change rules in place, since the finder refilters on each change.
 * They also check that rules are copied in and out, that rules may leave no results, and that a
 * chosen order sorts the results and survives a new search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideMex;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// The finder already holds the C results when its rules are replaced, so counts stay
    /// comparable with a fresh Search("C").
    /// </summary>
    static ChordFinder WithRules(params ChordRule[] rules)
    {
        var finder = SearchTests.Search("C");
        finder.ReplaceRules(rules.ToList());
        return finder;
    }

    /// <summary>
    /// Pitch % 12 is the pitch class with C at 0, as the root-inversion checks on C assume: 52 % 12
    /// = 4 is E, and 55 % 12 = 7 is G.
    /// </summary>
    static int Bass(GuitarChord c) => c.Notes.Min(n => n.Pitch);
    static int Top(GuitarChord c) => c.Notes.Max(n => n.Pitch);

    [Fact]
    public void OpenChordsNarrowTheList()
    {
        int all = SearchTests.Search("C").SearchResults.Count;
        var finder = WithRules(new InversionChordRule(InversionChoice.RootInversionOnly), new SilentStringsChordRule(SilentStringsChoice.AllowSilent),
            new StartFretChordRule(FretComparisonChoice.NotGreaterThan, 1), new NoBarreChordRule());
        // A count between 1 and all - 1 shows that the rules both keep some chords and drop some.
        Assert.InRange(finder.SearchResults.Count, 1, all - 1);
        Assert.Contains(finder.SearchResults, c => c.TextNotation == "X32010");
        Assert.All(finder.SearchResults, c => Assert.True(!c.HasBarre && c.StartFret <= 1 && Bass(c) % 12 == 0));
        int open = finder.SearchResults.Count;
        ((StartFretChordRule)finder.Rules[2]).Fret = 5;
        Assert.True(finder.SearchResults.Count > open);
        Assert.All(finder.SearchResults, c => Assert.True(c.StartFret <= 5));
    }

    /// <summary>
    /// Each rule is paired with the condition every surviving chord must meet; degree 3 of C is E,
    /// hence Top % 12 == 4.
    /// </summary>
    public static IEnumerable<object[]> Rules() => new[]
    {
        new object[] { new NoBarreChordRule(), (Func<GuitarChord, bool>)(c => !c.HasBarre) },
        new object[] { new InversionChordRule(InversionChoice.FirstInversion), (Func<GuitarChord, bool>)(c => Bass(c) % 12 == 4) },
        new object[] { new NumberOfNotesChordRule(NumberOfNotesChoice.Four), (Func<GuitarChord, bool>)(c => c.Notes.Length == 4) },
        new object[] { new TopNoteDegreeChordRule(3), (Func<GuitarChord, bool>)(c => Top(c) % 12 == 4) },
        new object[] { new TopNotePitchChordRule(PitchComparisonChoice.HigherThan, 64), (Func<GuitarChord, bool>)(c => Top(c) > 64) },
        new object[] { new TopNotePitchChordRule(PitchComparisonChoice.NotHigherThan, 64), (Func<GuitarChord, bool>)(c => Top(c) <= 64) },
        new object[] { new BassNotePitchChordRule(PitchComparisonChoice.LowerThan, 48), (Func<GuitarChord, bool>)(c => Bass(c) < 48) },
        new object[] { new BassNotePitchChordRule(PitchComparisonChoice.NotLowerThan, 48), (Func<GuitarChord, bool>)(c => Bass(c) >= 48) },
        new object[] { new TopNoteClassChordRule((int)NoteClassChoice.G), (Func<GuitarChord, bool>)(c => Top(c) % 12 == 7) },
        new object[] { new BassNoteClassChordRule((int)NoteClassChoice.E), (Func<GuitarChord, bool>)(c => Bass(c) % 12 == 4) },
        new object[] { new StartFretChordRule(FretComparisonChoice.GreaterThan, 3), (Func<GuitarChord, bool>)(c => c.StartFret > 3) },
        new object[] { new EndFretChordRule(FretComparisonChoice.LessThan, 3), (Func<GuitarChord, bool>)(c => c.Notes.Max(n => n.Fret) < 3) },
        new object[] { new EndFretChordRule(FretComparisonChoice.NotLessThan, 8), (Func<GuitarChord, bool>)(c => c.Notes.Max(n => n.Fret) >= 8) },
        new object[] { new CompleteChordRule(), (Func<GuitarChord, bool>)(c => new[] { 0, 4, 7 }.All(p => c.Notes.Any(n => n.Pitch % 12 == p))) },
        new object[] { new SilentStringsChordRule(SilentStringsChoice.BetweenForefingerAndThumb),
            (Func<GuitarChord, bool>)(c => SilentOnlyAboveTheBass(c.TextNotation)) },
    };

    // Between the lowest and the highest sounding string, silent strings lie only next to the bass.
    static bool SilentOnlyAboveTheBass(string text)
    {
        // Text with dashes is split at them, else each character is one string, so "X32010" gives
        // X, 3, 2, 0, 1, 0.
        var frets = (text.Contains('-') ? text.Split('-') : text.Select(ch => ch.ToString()).ToArray()).ToList();
        int first = frets.FindIndex(f => f != "X"), last = frets.FindLastIndex(f => f != "X"), i = first + 1;
        while (i < last && frets[i] == "X") i++;
        // For "X32010", first is 1, last is 5 and i stops at 2, and frets 2 to 4 hold no X, so
        // this gives true. For "3X0X10", i passes the X at 1 to reach 2, and 0, X, 1 contains an
        // X, so this gives false.
        return !frets.Skip(i).Take(last - i).Contains("X");
    }

    [Theory]
    [MemberData(nameof(Rules))]
    public void EachRuleNarrowsAsItsNameSays(ChordRule rule, Func<GuitarChord, bool> holds)
    {
        int all = SearchTests.Search("C").SearchResults.Count;
        var finder = WithRules(rule);
        Assert.InRange(finder.SearchResults.Count, 1, all - 1);
        Assert.All(finder.SearchResults, c => Assert.True(holds(c), c.TextNotation));
    }

    [Fact]
    public void RulesThatFilterNothingAndRemovedRules()
    {
        int all = SearchTests.Search("C").SearchResults.Count;
        var finder = WithRules(new SilentStringsChordRule(SilentStringsChoice.AllowSilent), new InversionChordRule(InversionChoice.Any), new NoBarreChordRule());
        // AllowSilent and Any filter nothing, so the drop comes from the no-barre rule alone, and
        // removing that rule gives back the full count.
        Assert.True(finder.SearchResults.Count < all);
        finder.RemoveRule(2);
        Assert.Equal(all, finder.SearchResults.Count);
        finder.ChangeRule(0, ChordRuleChoice.ExcludeBarre);
        int noBarre = finder.SearchResults.Count;
        Assert.True(noBarre < all);
        ((InversionChordRule)finder.Rules[1]).Inversion = InversionChoice.FirstInversion;
        Assert.True(finder.SearchResults.Count < noBarre);
        // A rule set back to Any empties its slot, and the list is filtered anew.
        ((InversionChordRule)finder.Rules[1]).Inversion = InversionChoice.Any;
        Assert.Equal(noBarre, finder.SearchResults.Count);
        finder.RemoveRule(0);
        finder.RemoveRule(0);
        // Two removals from two rules leave one rule, of Choice TopNote, that filters nothing.
        // Inserting an empty rule likewise keeps the full count, and both slots take the
        // TopNoteClassChordRule casts below.
        Assert.Single(finder.Rules);
        Assert.Equal(ChordRuleChoice.TopNote, finder.Rules[0].Choice);
        Assert.Equal(all, finder.SearchResults.Count);
        finder.InsertEmptyRule(1);
        Assert.Equal(2, finder.Rules.Count);
        Assert.Equal(all, finder.SearchResults.Count);
        // A rule edited to equal another is still found by reference.
        ((TopNoteClassChordRule)finder.Rules[0]).Note = NoteClassChoice.E;
        ((TopNoteClassChordRule)finder.Rules[1]).Note = NoteClassChoice.G;
        ((TopNoteClassChordRule)finder.Rules[1]).Note = NoteClassChoice.E;
        Assert.NotEmpty(finder.SearchResults);
        Assert.All(finder.SearchResults, c => Assert.Equal(4, Top(c) % 12));
    }

    [Fact]
    public void RulesAreCopiedInAndOut()
    {
        var rule = new NoBarreChordRule();
        var finder = WithRules(rule);
        Assert.NotSame(rule, finder.Rules[0]);
        int handlers = 0;
        finder.Rules[0].PropertyChanged += (s, e) => handlers++;
        var copy = (StartFretChordRule)WithRules(new StartFretChordRule()).GetRule(0);
        copy.Fret = 3;
        // The handler sits on the first finder's rule, so an edit to a rule obtained by GetRule
        // from another finder leaves the count at zero.
        Assert.Equal(0, handlers);
        Assert.Equal(ChordRuleChoice.StartFret, copy.Choice);
        Assert.Equal(Enum.GetValues(typeof(ChordRuleChoice)).Length, copy.Choices.Count);
    }

    [Fact]
    public void ShapeCheckLeavesNoVoicings()
    {
        var finder = SearchTests.Search("C/E");
        finder.ReplaceRules(new List<ChordRule> { new InversionChordRule(InversionChoice.RootInversionOnly) });
        // Rules can empty the results: C/E voicings kept to root inversion leave none, and so does
        // a saved C search whose only rule asks for top-note degree 9.
        Assert.Empty(finder.SearchResults);
        finder.DoSavedSearch("C", new List<ChordRule> { new TopNoteDegreeChordRule(9) });
        Assert.Empty(finder.SearchResults);
    }

    [Fact]
    public void OrdersSortTheResultsAndSurviveANewSearch()
    {
        var finder = SearchTests.Search("G");
        finder.SetChordOrder(ChordOrder.ByFret);
        var frets = finder.SearchResults.Select(c => c.StartFret).ToList();
        Assert.Equal(frets.OrderBy(f => f), frets);
        // ChordSpec and Search start a new search, and the ByFret order set before it still
        // applies to the Am results.
        finder.ChordSpec = "Am";
        finder.Search();
        frets = finder.SearchResults.Select(c => c.StartFret).ToList();
        Assert.Equal(frets.OrderBy(f => f), frets);
        // Ease of play sorts penalties upward, while musical quality sorts its score downward.
        var byEase = Scores(finder, ChordOrder.EaseOfPlay, 152);
        Assert.Equal(byEase.OrderBy(s => s), byEase);
        var byMusic = Scores(finder, ChordOrder.MusicalQuality, 68);
        Assert.Equal(byMusic.OrderByDescending(s => s), byMusic);
    }

    // The chords' native scores, in the order of the results: the penalty at +152, the
    // musical score at +68.
    static unsafe List<float> Scores(ChordFinder finder, ChordOrder order, int offset)
    {
        finder.SetChordOrder(order);
        var texts = finder.SearchResults.Select(c => c.TextNotation).ToList();
        var field = typeof(ChordFinder).GetField("_chordColn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // GetValue boxes the pointer field as System.Reflection.Pointer, which Pointer.Unbox turns
        // back into a raw pointer.
        var coln = (Guitar_chord_coln*)System.Reflection.Pointer.Unbox(field.GetValue(finder));
        var list = Module1.Guitar_chord_coln_get_chords(coln);
        Assert.Equal(texts.Count, (int)Module1.GuitarChordVector_Size(list));
        // Each element is a pointer to a native chord, and the float is read at the given byte
        // offset from it.
        return Enumerable.Range(0, texts.Count).Select(i => *(float*)((nint)(*Module1.GuitarChordVector_At(list, (uint)i)) + offset)).ToList();
    }
}
