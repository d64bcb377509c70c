// Prints every voicing of a chord name, as ChordMate's window lists them:
//   ChordSearch NAME [TUNING [CAPO [SPAN]]]   e.g. ChordSearch Am "D3 A3 D4 G4 B4 E5" 2 4
using System;
using System.Collections.Generic;
using BrideMex;

// Exit codes: 2 for a missing name or unreadable tuning, 1 for a chord name the finder rejects, 0
// after printing.
if (args.Length == 0)
{
    Console.Error.WriteLine("usage: ChordSearch NAME [TUNING [CAPO [SPAN]]]");
    return 2;
}
List<int> tuning = ChordFinder.GetStandardTuning();
if (args.Length > 1)
{
    tuning = new List<int>();
    for (int index = 0; index < args[1].Length;)
    {
        // ParsePitch moves index past the note, or leaves it in place on failure, so the error
        // shows the text from the bad pitch on.
        int pitch = ChordFinder.ParsePitch(args[1], index, out index);
        if (pitch == -1)
        {
            Console.Error.WriteLine("Cannot read the string pitch starting from {0}.", args[1].Substring(index));
            return 2;
        }
        tuning.Add(pitch);
        while (index < args[1].Length && (args[1][index] == ' ' || args[1][index] == ',')) index++;
    }
}
var finder = new ChordFinder();
finder.SetGuitar(tuning, 12, args.Length > 2 ? int.Parse(args[2]) : 0, args.Length > 3 ? int.Parse(args[3]) : 4);
finder.ChordSpec = args[0];
try
{
    finder.Search();
}
catch (InvalidChordSpecException e)
{
    Console.Error.WriteLine(e.Message);
    return 1;
}
foreach (GuitarChord chord in finder.SearchResults)
{
    // BarreStartString counts from 0, so 1 is added to print strings from 1.
    Console.WriteLine("{0,-20} start fret {1,2}{2}", chord.TextNotation, chord.StartFret,
        chord.HasBarre ? string.Format("  barre at fret {0} from string {1}", chord.BarreFret, chord.BarreStartString + 1) : "");
}
Console.WriteLine("{0} voicings of {1}", finder.SearchResults.Count, args[0]);
// The printed results are managed objects; Terminate frees the native engine, after which the
// finder cannot be used.
finder.Terminate();
return 0;
