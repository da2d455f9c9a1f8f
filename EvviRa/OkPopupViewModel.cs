namespace EvviRa
{
    // Class holds the components that represent the View and the logic for an Ok Popup

    public class OkPopupViewModel : PopupObject
    {
        /// <summary>
        /// Only Option1 is set, and it closes through CloseNoResult, which reports Ok.
        /// </summary>
        public OkPopupViewModel(string okText)
        {
            Option1Text = okText;
            Option1Command = new RelayCommand(p => this.OnOk(), null);
        }

        private void OnOk()
        {
            CloseNoResult();
        }
    }
}
