/*
 * Maps a bool to a grid size: true takes one star share of the remaining space, while false
 * shrinks the row or column to zero.
 */
using System.Windows;

namespace WelviTix
{
    public class BooleanToHidePane : ConverterBase<bool,GridLength>
    {
        public override GridLength Convert(bool i_X)
        {
            return i_X ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
        }
        public override bool Convert(GridLength i_X)
        {
            return false;
        }
    }
}
