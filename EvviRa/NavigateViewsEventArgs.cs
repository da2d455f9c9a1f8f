/*
 * Carries the target view entry and the normalised directive to NavigationRequested subscribers.
 * The constructor trims and lowercases, so passing a null directive throws there.
 */
using System;

namespace EvviRa
{
    public class NavigateViewsEventArgs : EventArgs
    {
        public string Directive = "";
        public ANViewEntry ViewEntry = null;

        public NavigateViewsEventArgs()
        {
        }

        public NavigateViewsEventArgs(ANViewEntry entry, string directive)
        {
            ViewEntry = entry;
            Directive = directive.Trim().ToLower();
        }
    }
}
