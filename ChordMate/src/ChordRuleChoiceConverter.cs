/*
 * Turns ChordRuleChoice values into display text for WPF bindings, one way only. Convert checks
 * the exact runtime type, maps each listed member to a spaced, readable label and falls back to
 * the member's own name for any other value. ConvertBack is not supported, so bindings using this
 * converter must not write back to their source.
 */
using System;
using System.Windows.Data;
using BrideMex;

namespace ChordMate
{
    [ValueConversion(typeof(BrideMex.ChordRuleChoice), typeof(string))]
    public class ChordRuleChoiceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The check is for the exact enum type, so any other value gives null and the bound
            // text stays empty.
            if (value.GetType() != typeof(BrideMex.ChordRuleChoice))
                return null;

            ChordRuleChoice chordRuleChoice = (ChordRuleChoice)value;

            switch (chordRuleChoice)
            {
                case ChordRuleChoice.BassNotePitch:
                    return "Bass Note Pitch";
                case ChordRuleChoice.CompleteChord:
                    return "Complete Chord";
                case ChordRuleChoice.EndFret:
                    return "End Fret";
                case ChordRuleChoice.NumberNotes:
                    return "Number of Notes";
                case ChordRuleChoice.SilentStrings:
                    return "Silent Strings";
                case ChordRuleChoice.StartFret:
                    return "Start Fret";
                case ChordRuleChoice.TopNoteDegree:
                    return "Top Note Degree";
                case ChordRuleChoice.TopNotePitch:
                    return "Top Note Pitch";
                // This label differs from the member name, so a search for the shown text will not
                // find it.
                case ChordRuleChoice.ExcludeBarre:
                    return "No Barre";
                case ChordRuleChoice.TopNote:
                    return "Top Note";
                case ChordRuleChoice.BassNote:
                    return "Bass Note";
                // A member not listed above shows its identifier as written, for example with no
                // spaces.
                default:
                    return chordRuleChoice.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws if a binding tries to update its source through this converter.
            throw new NotImplementedException();
        }
    }
}
