/*
 * Declares the handler type for navigation requests that carry NavigateViewsEventArgs.
 */
namespace EvviRa
{
    public delegate void NavigationRequestedDelegate (object sender, NavigateViewsEventArgs e);
}
