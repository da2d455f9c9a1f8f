/*
 * Pairs a popup control with the view-model type it expects. AddCustomPopup stores one per type,
 * and ShowCustomPopup binds the caller's view-model instance to the stored control.
 */
using System.Windows.Controls;

namespace EvviRa
{
    public class ANCustomPopupEntry
    {
        private Control _view;
        public Control View
        {
            get { return _view; }
            set { _view = value; }
        }

        private System.Type _viewModelType;
        public System.Type ViewModelType
        {
          get { return _viewModelType; }
          set { _viewModelType = value; }
        }

        public ANCustomPopupEntry()
        {
        }

        public ANCustomPopupEntry(Control view, System.Type viweModelType)
        {
            View = view;
            ViewModelType = viweModelType;
        }

    }
}
