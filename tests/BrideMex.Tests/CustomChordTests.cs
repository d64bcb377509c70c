/*
 * Tests ChordFinder.ConstructChord, which reads fret text into a GuitarChord or returns null with
 * an error: an open and a barre shape are checked field by field, G7 results must read back from
 * ToString unchanged, and five bad texts must fail.
 */
using BrideMex;
using Xunit;

public class CustomChordTests
{
    [Fact]
    public void OpenCAndBarreF()
    {
        var c = ChordFinder.ConstructChord("x32010", out string error);
        Assert.Null(error);
        Assert.Equal("X32010", c.TextNotation);
        Assert.False(c.HasBarre);
        Assert.Equal(0, c.StartFret);
        // Notes[0] lies on string 1 because string 0 is muted by x; fret 3 there gives pitch 48,
        // the root.
        Assert.Equal((1, 3, 48, true), (c.Notes[0].GuitarString, c.Notes[0].Fret, c.Notes[0].Pitch, c.Notes[0].IsRoot));
        var f = ChordFinder.ConstructChord("133211", out error);
        Assert.True(f.HasBarre);
        Assert.Equal((1, 0, 5, 1), (f.BarreFret, f.BarreStartString, f.BarreEndString, f.StartFret));
    }

    [Fact]
    public void SearchResultsReadBack()
    {
        foreach (var chord in SearchTests.Search("G7").SearchResults)
        {
            var back = ChordFinder.ConstructChord(chord.ToString(), out string error);
            Assert.Null(error);
            Assert.Equal((chord.TextNotation, chord.StartFret, chord.NumberOfFrets, chord.HasBarre, chord.BarreFret, chord.BarreStartString),
                (back.TextNotation, back.StartFret, back.NumberOfFrets, back.HasBarre, back.BarreFret, back.BarreStartString));
        }
    }

    /// <summary>
    /// Dashes give one field per string, so double dashes leave empty fields, quoted as "" in the
    /// error.
    /// </summary>
    [Theory]
    [InlineData("X3201", "6 strings")]
    [InlineData("X3201Q", "\"Q\"")]
    [InlineData("X-3--0-1-0", "\"\"")]
    [InlineData("XXXXXX", "no sounding")]
    [InlineData("123456", "cannot be fingered")]
    public void TextThatIsNoChordGivesAnError(string text, string part)
    {
        Assert.Null(ChordFinder.ConstructChord(text, out string error));
        Assert.Contains(part, error);
    }
}
