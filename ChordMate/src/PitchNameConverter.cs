/*
 * Converts between integer pitches and their names in both directions through ChordFinder, so a
 * text field can edit a pitch. A value of the wrong type gives null both ways, and a name that
 * fails to parse leaves the source unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Media;

using BrideMex;

namespace ChordMate
{
    [ValueConversion(typeof(Int32), typeof(string))]
    public class PitchNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.GetType() != typeof(Int32))
                return null;

            // The integer goes straight to ChordFinder, which builds the name.
            return ChordFinder.GetPitchName((int)value, true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string input gives null, which the binding passes on to the source.
            if (value.GetType() != typeof(String))
                return null;

            // Parses the name back to a pitch; text that is no note name leaves the source as it was.
            try
            {
                return ChordFinder.GetPitch((string)value);
            }
            catch (FormatException)
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
