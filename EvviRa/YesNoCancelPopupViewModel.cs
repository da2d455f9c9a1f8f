/*
 * Three-button popup view model: option 1 reports Ok, which has the same value as Yes, option 2
 * reports No, and option 3 reports Cancel, each closing through CloseWithResult.
 */
namespace EvviRa
{
    // Class holds the components that represent the View and the logic for a Yes/No/Cancel Popup.

    public class YesNoCancelPopupViewModel : PopupObject
    {
        public YesNoCancelPopupViewModel(string yesText, string noText, string cancelText)
        {
            Option1Text = yesText;
            Option1Command = new RelayCommand(p => this.OnOk(), null);
            Option2Text = noText;
            Option2Command = new RelayCommand(p => this.OnNo(), null);
            Option3Text = cancelText;
            Option3Command = new RelayCommand(p => this.OnCancel(), null);
        }

        /// <summary>
        /// This handles the Yes button. Because Ok and Yes are both 0, callers can compare the
        /// result with either value.
        /// </summary>
        private void OnOk()
        {
            CloseWithResult(PopupResult.Ok);
        }

        private void OnNo()
        {
            CloseWithResult(PopupResult.No);
        }

        private void OnCancel()
        {
            CloseWithResult(PopupResult.Cancel);
        }
    }
}
