/*
 * Base view model for popups. It holds trimmed text and caption and up to three option labels and
 * commands. Assigning InitializationData runs the virtual InitializePopup hook. A subclass closes
 * the popup through one of the CloseWithResult overloads, which stores a PopupResultObject in
 * Results and then raises PopupCompleted. Whoever shows the popup must subscribe to PopupCompleted
 * before any option command can run, because a close with no subscriber throws.
 */
using System;
using System.Windows.Input;

namespace EvviRa
{
    public class PopupObject: ObservableObject
    {
        private string _text;
        private string _caption;
        private object _initializationData;

        public PopupObject()
        {
        }

        public PopupObject(string i_Text, string i_Caption)
        {
            Text = i_Text;
            Caption = i_Caption;
        }

        /// <summary>
        /// Results is null until a close method runs, and each close replaces it.
        /// </summary>
        PopupResultObject _popupResultData;
        public PopupResultObject Results
        {
            get { return _popupResultData; }
        }

        public string Text
        {
            get { return _text; }
            // A null or whitespace-only value stores "" without calling OnPropertyChanged. Any
            // other value is stored trimmed, so "  Hi " becomes "Hi".
            set
            {
                if (value != null)
                {
                    if (value.Trim() != "")
                    {
                        _text = value.Trim();
                        OnPropertyChanged("Text");
                        return;
                    }
                }
                _text = "";
            }
        }

        public string Caption
        {
            get { return _caption; }
            // This follows the same trimming and empty-string rule as Text.
            set
            {
                if (value != null)
                {
                    if (value.Trim() != "")
                    {
                        _caption = value.Trim();
                        OnPropertyChanged("Caption");
                        return;
                    }
                }
                _caption = "";
            }
        }

        public object InitializationData
        {
            get { return _initializationData; }
            // Every assignment reruns InitializePopup, including null or a repeated value.
            set
            {
                _initializationData = value;
                InitializePopup();
            }
        }

        public ICommand Option1Command { get; set; }

        public ICommand Option2Command { get; set; }

        public ICommand Option3Command { get; set; }

        public string Option1Text { get; set; }

        public string Option2Text { get; set; }

        public string Option3Text { get; set; }

        protected virtual void InitializePopup()
        {
        }

        public event PopupCompetedDelegate PopupCompleted;

        /// <summary>
        /// A dismiss-only close is reported as Ok, so callers cannot tell it apart from an explicit
        /// Ok.
        /// </summary>
        protected void CloseNoResult()
        {
            CloseWithResult(PopupResult.Ok);
        }

        protected void CloseWithResult (PopupResult result)
        {
           CloseWithResult(result, null);
        }

        protected void CloseWithResult(PopupResult result, object resultData)
        {
            // Throwing here stops a close from vanishing unseen when nobody is listening.
            if (PopupCompleted == null)
                throw new Exception("PopupCompleted event handler not initialized.");

            // The result is stored before the event is raised, so handlers that read Results see
            // the new value.
            _popupResultData = new PopupResultObject(result, resultData);

            PopupCompleted(this, new EventArgs());
        }

        /// <summary>
        /// Integer overloads record PopupResult.Custom and keep the number in CustomResultCode.
        /// </summary>
        protected void CloseWithResult(int customResult)
        {
            CloseWithResult(customResult, null);
        }

        protected void CloseWithResult(int customResult, object resultData)
        {
            if (PopupCompleted == null)
                throw new Exception("PopupCompleted event handler not initialized.");

            _popupResultData = new PopupResultObject(customResult, resultData);

            PopupCompleted(this, new EventArgs());
        }

    }
}
