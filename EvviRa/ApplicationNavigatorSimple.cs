/*
 * Adds nothing to the base navigator. Its constructors forward to the root and child forms, giving
 * a concrete navigator with the default OnNavigate.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvviRa
{
    public class ApplicationNavigatorSimple : ApplicationNavigatorBase
    {
        public ApplicationNavigatorSimple(Window window, object chromePanel, object activityPanel) : base(window, chromePanel, activityPanel)
        {
        }

        public ApplicationNavigatorSimple(ApplicationNavigatorBase parent, object activityPanel): base(parent, activityPanel)
        {
        }
    }
}
