/*
 * Three orientation values; Hide is zero, so default(Orientation) means Hide.
 */
namespace DCSUIComponent
{
    public enum Orientation
    {
        Hide = 0,
        Vertical = 1,
        Horizontal = 2
    }
}
