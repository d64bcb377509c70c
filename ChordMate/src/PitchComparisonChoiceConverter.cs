/*
 * Turns PitchComparisonChoice values into display text for WPF bindings. The four comparisons get
 * spaced labels, other members show their enum name and values of another type give null. Only
 * one-way use is supported, because ConvertBack throws.
 */
using System;
using System.Windows.Data;
using BrideMex;

namespace ChordMate
{
    [ValueConversion(typeof(BrideMex.PitchComparisonChoice), typeof(string))]
    public class PitchComparisonChoiceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the exact enum type is accepted, so other values leave the bound text empty.
            if (value.GetType() != typeof(BrideMex.PitchComparisonChoice))
                return null;

            PitchComparisonChoice pitchComparisonChoice = (PitchComparisonChoice)value;

            switch (pitchComparisonChoice)
            {
                case PitchComparisonChoice.HigherThan:
                    return "Higher Than";
                case PitchComparisonChoice.LowerThan:
                    return "Lower Than";
                case PitchComparisonChoice.NotHigherThan:
                    return "Not Higher Than";
                case PitchComparisonChoice.NotLowerThan:
                    return "Not Lower Than";
                default:
                    // An unlisted member falls back to its identifier.
                    return pitchComparisonChoice.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that write back would throw here, so they must be one-way.
            throw new NotImplementedException();
        }
    }
}
