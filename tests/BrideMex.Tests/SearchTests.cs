/*
 * Tests ChordFinder's chord search from the outside. A shared helper sets up a finder with a
 * tuning, fret limit, capo and span, sets the chord name and runs Search. The tests then check
 * SearchResults, their text notation and their notes. Other tests cover rejected chord names, the
 * chord type table, pitch name conversion and a saved search. Only the standard tuning list is
 * static; no finder is shared between tests.
 */
using System.Collections.Generic;
using System.Linq;
using BrideMex;
using Xunit;

public class SearchTests
{
    static readonly List<int> Standard = ChordFinder.GetStandardTuning();

    /// <summary>
    /// SetGuitar runs before the spec is set and Search is called. Its 12 and 4 are the bounds
    /// SpanAndFretCountBoundTheVoicings checks: no fret above 12, and fretted notes spanning fewer
    /// than four frets. A null tuning falls back to standard.
    /// </summary>
    internal static ChordFinder Search(string spec, List<int> tuning = null, int capo = 0)
    {
        var finder = new ChordFinder();
        finder.SetGuitar(tuning ?? Standard, 12, capo, 4);
        finder.ChordSpec = spec;
        finder.Search();
        return finder;
    }

    /// <summary>
    /// Projects the results to their notation strings so they can be compared directly with
    /// voicings such as "X32010".
    /// </summary>
    static string[] Texts(ChordFinder finder) => finder.SearchResults.Select(c => c.TextNotation).ToArray();

    [Theory]
    [InlineData("C", "X32010")]
    [InlineData("C", "X35553")]
    [InlineData("Am", "X02210")]
    [InlineData("G7", "320001")]
    [InlineData("D", "XX0232")]
    public void SearchListsTheKnownVoicing(string spec, string voicing)
    {
        Assert.Contains(voicing, Texts(Search(spec)));
    }

    [Theory]
    [InlineData("C", new[] { 0, 4, 7 })]
    [InlineData("F#m7", new[] { 6, 9, 1, 4 })]
    [InlineData("Bbmaj7", new[] { 10, 2, 5, 9 })]
    [InlineData("C7+5", new[] { 0, 4, 8, 10 })]
    public void EveryNoteIsAToneOfTheChord(string spec, int[] classes)
    {
        var finder = Search(spec);
        Assert.NotEmpty(finder.SearchResults);
        // Pitch classes come from pitch modulo 12. For F#m7, a note at pitch 54 gives 54 % 12 = 6,
        // which is in the set.
        Assert.All(finder.SearchResults, c => Assert.All(c.Notes, n => Assert.Contains(n.Pitch % 12, classes)));
        // classes[0] is the root, so every voicing needs a note that is flagged IsRoot and sounds
        // that class.
        Assert.All(finder.SearchResults, c => Assert.Contains(c.Notes, n => n.IsRoot && n.Pitch % 12 == classes[0]));
    }

    [Fact]
    public void SlashChordKeepsTheBass()
    {
        var finder = Search("C/E");
        Assert.NotEmpty(finder.SearchResults);
        // Sorting by pitch finds the lowest sounding note, and its class must be 4 (E), the bass
        // named after the slash.
        Assert.All(finder.SearchResults, c => Assert.Equal(4, c.Notes.OrderBy(n => n.Pitch).First().Pitch % 12));
    }

    [Theory]
    [InlineData("H7", "H7")]
    [InlineData("Cxyz", "xyz")]
    [InlineData("C7+6", "+6")]
    [InlineData("C/", "/")]
    public void NameThatIsNoChordThrows(string spec, string quoted)
    {
        var finder = new ChordFinder();
        finder.ChordSpec = spec;
        var e = Assert.Throws<InvalidChordSpecException>(() => finder.Search());
        // The message must quote the part that failed, for example "+6" from "C7+6".
        Assert.Contains(quoted, e.Message);
    }

    [Fact]
    public void DropTuningAndCapoChangeTheVoicings()
    {
        // Lowering the sixth string to pitch 38 allows an all-open low D shape.
        Assert.Contains("000232", Texts(Search("D", new List<int> { 38, 45, 50, 55, 59, 64 })));
        var capo = Search("C", null, 2);
        Assert.All(capo.SearchResults, c => Assert.True(c.StartFret >= 2 && c.CapoFret == 2));
        Assert.All(capo.SearchResults, c => Assert.All(c.Notes, n => Assert.True(n.Fret >= 2)));
    }

    [Fact]
    public void SpanAndFretCountBoundTheVoicings()
    {
        var finder = Search("C");
        Assert.All(finder.SearchResults, c =>
        {
            var fretted = c.Notes.Where(n => n.Fret > 0).Select(n => n.Fret).ToList();
            Assert.True(fretted.Count == 0 || fretted.Max() - fretted.Min() < 4);
            Assert.True(c.Notes.All(n => n.Fret <= 12));
        });
        // Equal counts mean the search returned no duplicate voicing.
        Assert.Equal(Texts(finder).Length, Texts(finder).Distinct().Count());
    }

    [Fact]
    public void TwoDigitFretsAreSeparated()
    {
        var chord = Search("C").SearchResults.First(c => c.Notes.Any(n => n.Fret >= 10));
        // Once any fret reaches 10, the notation is split by '-', giving one field per string, so
        // six fields for six strings.
        Assert.Equal(6, chord.TextNotation.Split('-').Length);
    }

    [Fact]
    public void ChordTypesListTheTable()
    {
        var types = new ChordFinder().ChordTypes;
        Assert.Contains(types, t => t.Symbol == "" && t.Formula == "1 3 5");
        Assert.Contains(types, t => t.Symbol == "m7♭5" && t.Formula == "1 ♭3 ♭5 ♭7");
        Assert.Contains(types, t => t.Symbol == "dim7" && t.Formula == "1 ♭3 ♭5 ♭♭7");
    }

    [Fact]
    public void PitchNamesReadBack()
    {
        // The pitch numbers work as 12 × octave + class: E3 = 36 + 4 = 40, Bb3 = 36 + 10 = 46, C1
        // = 12.
        Assert.Equal(new List<int> { 40, 45, 50, 55, 59, 64 }, Standard);
        Assert.Equal("E3", ChordFinder.GetPitchName(40, true));
        Assert.Equal("B♭", ChordFinder.GetPitchName(46, false));
        Assert.Equal(46, ChordFinder.GetPitch("Bb3"));
        Assert.Equal(12, ChordFinder.GetPitch("C1"));
        Assert.Throws<System.FormatException>(() => ChordFinder.GetPitch("E"));
        Assert.Throws<System.FormatException>(() => ChordFinder.GetPitch("E3x"));
        // Parsing starts at index 4, the "A" of "A3". It returns 45, and next is 6, just past the
        // parsed name.
        Assert.Equal(45, ChordFinder.ParsePitch("E3, A3", 4, out int next));
        Assert.Equal(6, next);
        Assert.Equal(-1, ChordFinder.ParsePitch("E3, x", 4, out _));
        Assert.Equal("F#", ChordFinder.GetRootNote("F#m7"));
        Assert.Equal("", ChordFinder.GetRootNote("m7"));
    }

    [Fact]
    public void SavedSearchWithABadNameLeavesNoResults()
    {
        var finder = Search("C");
        // A bad name in a saved search leaves the results empty instead of throwing, as Search
        // does.
        finder.DoSavedSearch("Cxyz", null);
        Assert.Empty(finder.SearchResults);
        finder.Terminate();
    }
}
