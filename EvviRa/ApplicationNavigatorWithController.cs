/*
 * A navigator that also hosts one always-visible controller view in its own panel. The
 * controller's view model gets this navigator but is not added to the navigable list, so
 * SetActiveView, GetView and the base view loop skip it. Instead, every Navigate call reports the
 * controller as the target, and every mediator message reaches the controller unfiltered.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvviRa
{
    public class ApplicationNavigatorWithController : ApplicationNavigatorBase
    {
        private ANViewEntry _controller;
        public ANViewEntry Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        private Panel _controlSpace;
        public Panel ControlSpace  
        {
            get { return _controlSpace; }
            set { _controlSpace = value; }
        }

        /// <summary>
        /// ControlSpace is assigned before SetControllerView because that method adds the view to
        /// it. controllerPanel must be a Panel.
        /// </summary>
        public ApplicationNavigatorWithController(Window window, object chromePanel, object activityPanel, object controllerPanel, Control hubview, ViewModelObject hubViewModel) :
            base(window, chromePanel, activityPanel)
        {
            ControlSpace = (Panel)controllerPanel;
            SetControllerView(hubview, hubViewModel);
        }

        public ApplicationNavigatorWithController(ApplicationNavigatorBase parent, object activityPanel, object controllerPanel, Control hubview, ViewModelObject hubViewModel): 
            base(parent, activityPanel)
        {
            ControlSpace = (Panel)controllerPanel;
            SetControllerView(hubview, hubViewModel);
        }

        /// <summary>
        /// Only the constructors call this, when no views have been appended yet, so the duplicate
        /// check finds nothing. The view is shown at once and never collapsed by this navigator.
        /// </summary>
        private void SetControllerView(Control view, ViewModelObject viewModel)
        {
            ANViewEntry newentry = null;

            if (ViewModelExists(viewModel) == true)
            {
               //-- This view and viewmodel already added
               //
               return;    
            }

            newentry = new ANViewEntry(view, viewModel);
            newentry.View.Visibility = Visibility.Visible;
            viewModel.Navigator = this;
            newentry.View.DataContext = viewModel;

            Controller = newentry;
            ControlSpace.Children.Add(newentry.View);
        }

        /// <summary>
        /// NavigationRequested subscribers therefore always receive the controller entry along with
        /// the directive, whatever the source.
        /// </summary>
        protected override ANViewEntry OnNavigate(ViewModelObject srceViewModel, string directive)
        {
            //-- This nav will never change views -- always return the
            //   controller
            return Controller;
        }

        /// <summary>
        /// Runs before the base delivers to registered appended views. The controller gets every
        /// message without the IsRegisteredToReceiveMediatorMessage check.
        /// </summary>
        protected override void ProcessMediatorMessage(MediatorMessage msg)
        {
            if (Controller != null)
            {
                if (Controller.ViewModel != null)
                {
                    Controller.ViewModel.PushMediatorMessage(msg);
                }
            }
        }

    }
}
