namespace EvviRa
{
    // Class holds the components that represent the View and the logic for a Yes/No Popup.

    public class YesNoPopupViewModel : PopupObject
    {
        /// <summary>
        /// Yes reports Ok (equal to Yes) and No reports PopupResult.No.
        /// </summary>
        public YesNoPopupViewModel(string yesText, string noText)
        {
            Option1Text = yesText;
            Option1Command = new RelayCommand(p => this.OnOk(), null);
            Option2Text = noText;
            Option2Command = new RelayCommand(p => this.OnNo(), null);
        }

        private void OnOk()
        {
            CloseWithResult(PopupResult.Ok);
        }

        private void OnNo()
        {
            CloseWithResult(PopupResult.No);
        }
    }
}
