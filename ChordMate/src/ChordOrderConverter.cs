/*
 * Converts between the ChordOrder enum and a plain int index for WPF bindings, such as a selected
 * position in a list. The index 0, 1 and 2 stand for MusicalQuality, EaseOfPlay and ByFret in both
 * directions, so the two switches must be kept in step.
 */
using System;
using System.Windows.Data;
using BrideMex;
using System.Globalization;

namespace ChordMate
{
    [ValueConversion(typeof(ChordOrder), typeof(int))]
    public class ChordOrderConverter : IValueConverter
    {
        /// <summary>
        /// Maps a ChordOrder to a zero-based index, e.g. ByFret to 2. Any other type or value
        /// converts to null.
        /// </summary>
        public object Convert(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            // The check is on the exact runtime type, so an int or a string holding the same
            // number does not count as a ChordOrder.
            if (value.GetType() != typeof(ChordOrder))
                return null;

            ChordOrder order = (ChordOrder)value;

            switch (order)
            {
                case ChordOrder.MusicalQuality:
                    return 0;
                case ChordOrder.EaseOfPlay:
                    return 1;
                case ChordOrder.ByFret:
                    return 2;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Does the reverse of Convert, so 2 turns back into ByFret. A value that isn't an int, or
        /// an index outside 0 to 2, gives null rather than a default order.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value.GetType() != typeof(int))
                return null;

            int index = (int)value;

            switch (index)
            {
                case 0:
                    return ChordOrder.MusicalQuality;
                case 1:
                    return ChordOrder.EaseOfPlay;
                case 2:
                    return ChordOrder.ByFret;
                default:
                    return null;
            }
        }
    }
}
