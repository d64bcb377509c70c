/*
 * Turns FretComparisonChoice values into display text for WPF bindings. Each of the four listed
 * comparisons gets a spaced label, and any other value shows its enum name. Values of another type
 * give null. Only one-way use is supported, because ConvertBack throws.
 */
using System;
using System.Windows.Data;
using BrideMex;

namespace ChordMate
{
    [ValueConversion(typeof(BrideMex.FretComparisonChoice), typeof(string))]
    public class FretComparisonChoiceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an exact FretComparisonChoice passes; boxed integers or other enums return
            // null.
            if (value.GetType() != typeof(BrideMex.FretComparisonChoice))
                return null;

            FretComparisonChoice fretComparisonChoice = (FretComparisonChoice)value;

            switch (fretComparisonChoice)
            {
                case FretComparisonChoice.GreaterThan:
                    return "Greater Than";
                case FretComparisonChoice.LessThan:
                    return "Less Than";
                case FretComparisonChoice.NotGreaterThan:
                    return "Not Greater Than";
                case FretComparisonChoice.NotLessThan:
                    return "Not Less Than";
                default:
                    // An unlisted member is shown by its identifier instead of failing.
                    return fretComparisonChoice.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that write back would throw here, so they must be one-way.
            throw new NotImplementedException();
        }
    }
}
