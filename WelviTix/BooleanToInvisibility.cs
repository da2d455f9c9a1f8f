/*
 * Inverted visibility: true collapses the element and false shows it. Reading back, any state
 * other than Visible, including Hidden, gives true.
 */
using System.Windows;


namespace WelviTix
{
    public class BooleanToInvisibility : ConverterBase<bool, Visibility>
    {
        public override Visibility Convert(bool i_X)
        {
            return i_X ? Visibility.Collapsed : Visibility.Visible;
        }
        public override bool Convert(Visibility i_X)
        {
            return i_X != Visibility.Visible;
        }
    }
}
