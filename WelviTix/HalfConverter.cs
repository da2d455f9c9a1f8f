/*
 * Halves a bound number for one-way use, so a width of 300 becomes 150; converting back yields
 * null.
 */
using System;
using System.Windows.Data;

namespace WelviTix
{
    public class HalfConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
           // The value must be a boxed double; a boxed int or a null throws on this cast.
           var val =  (double) value;
            return val / 2;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
