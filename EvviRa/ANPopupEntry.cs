/*
 * Holds a built-in popup's control and its single view-model instance. The navigator sets the
 * control's DataContext to that view model and listens for its completion event.
 */
using System.Windows.Controls;

namespace EvviRa
{
    public class ANPopupEntry
    {
        private Control _view;
        public Control View
        {
            get { return _view; }
            set { _view = value; }
        }

        private PopupObject _viewModel;
        public PopupObject ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public ANPopupEntry()
        {
        }

        public ANPopupEntry(Control view, PopupObject viwemodel)
        {
            View = view;
            ViewModel = viwemodel;
        }
    }
}
