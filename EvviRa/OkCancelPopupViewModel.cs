/*
 * A two-button popup view model: option 1 closes the popup with Ok and option 2 closes it with
 * Cancel, both through PopupObject.CloseWithResult.
 */
namespace EvviRa
{
    public class OkCancelPopupViewModel : PopupObject
    {
        public OkCancelPopupViewModel(string okText, string cancelText)
        {
            Option1Text = okText;
            // A null predicate makes RelayCommand.CanExecute return true.
            Option1Command = new RelayCommand(p => this.OnOk(), null);
            Option2Text = cancelText;
            Option2Command = new RelayCommand(p => this.OnCancel(), null);
        }

        private void OnOk()
        {
            CloseWithResult(PopupResult.Ok);
        }

        private void OnCancel()
        {
            CloseWithResult(PopupResult.Cancel);
        }
    }
}
