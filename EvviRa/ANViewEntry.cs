/*
 * Pairs a navigable view control with its view model. The navigator keeps these in the order they
 * were added, toggles the control's Visibility to switch screens, and routes mediator messages to
 * the view model.
 */
using System.Windows.Controls;

namespace EvviRa
{
    public class ANViewEntry
    {  
        private Control _view;
        public Control  View
        {
            get { return _view; }
            set { _view = value; }
        }
        
        private ViewModelObject _viewModel;
        public ViewModelObject ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public ANViewEntry()
        {
        }

        public ANViewEntry(Control view, ViewModelObject viwemodel)
        {
            View = view;
            ViewModel = viwemodel;
        }
    }
}
