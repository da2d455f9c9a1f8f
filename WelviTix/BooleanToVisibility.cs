/*
 * Maps true to Visible and false to Collapsed. Reading back, only Visible gives true, so Hidden
 * and Collapsed both give false.
 */
using System.Windows;

namespace WelviTix
{
    public class BooleanToVisibility : ConverterBase<bool,Visibility>
    {
        public override Visibility Convert(bool i_X)
        {
            return i_X ? Visibility.Visible : Visibility.Collapsed;
        }
        public override bool Convert(Visibility i_X)
        {
            return i_X == Visibility.Visible;
        }
    }
}
