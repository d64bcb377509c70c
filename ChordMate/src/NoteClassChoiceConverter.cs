/*
 * Turns NoteClassChoice values into note names for WPF bindings. The seven natural notes show
 * their letter, and the five other members show both enharmonic spellings joined by a slash.
 * Values of another type give null, and unlisted members show their enum name. ConvertBack throws,
 * so only one-way bindings can use this converter.
 */
using System;
using System.Windows.Data;
using BrideMex;

namespace ChordMate
{
    [ValueConversion(typeof(BrideMex.NoteClassChoice), typeof(string))]
    public class NoteClassChoiceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.GetType() != typeof(BrideMex.NoteClassChoice))
                return null;

            NoteClassChoice noteClassChoice = (NoteClassChoice)value;

            switch (noteClassChoice)
            {
                // Cases run upward by semitone from A, giving twelve names in all.
                case NoteClassChoice.A:
                    return "A";
                // Members between natural notes are named by their flat, but the text gives the
                // sharp first, so Bb displays as A♯/B♭.
                case NoteClassChoice.Bb:
                    return "A♯/B♭";
                case NoteClassChoice.B:
                    return "B";
                case NoteClassChoice.C:
                    return "C";
                case NoteClassChoice.Db:
                    return "C♯/D♭";
                case NoteClassChoice.D:
                    return "D";
                case NoteClassChoice.Eb:
                    return "D♯/E♭";
                case NoteClassChoice.E:
                    return "E";
                case NoteClassChoice.F:
                    return "F";
                case NoteClassChoice.Gb:
                    return "F♯/G♭";
                case NoteClassChoice.G:
                    return "G";
                case NoteClassChoice.Ab:
                    return "G♯/A♭";
                default:
                    // Reached only by a member outside the twelve listed, which then shows its
                    // identifier.
                    return noteClassChoice.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing these names back into note classes is not supported.
            throw new NotImplementedException();
        }
    }
}
