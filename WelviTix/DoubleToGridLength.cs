/*
 * Converts a double to a fixed pixel GridLength and back through Value, which discards the unit
 * type.
 */
using System.Windows;

namespace WelviTix
{
    public class DoubleToGridLength : ConverterBase<double, GridLength>
    {
        public override GridLength Convert(double i_X)
        {
            return new GridLength(i_X);
        }
        public override double Convert(GridLength i_X)
        {
            return i_X.Value;
        }
    }
}
