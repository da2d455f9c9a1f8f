/*
 * Carries how a popup closed: either a standard PopupResult, or Custom plus an integer code, each
 * with optional data.
 */
namespace EvviRa
{
    public class PopupResultObject
    {
        /// <summary>
        /// The default is Cancel, so an instance built with the parameterless constructor reads as
        /// cancelled.
        /// </summary>
        PopupResult _resultCode = PopupResult.Cancel;
        public PopupResult ResultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        int _customResultCode = 0;
        public int CustomResultCode
        {
            get { return _customResultCode; }
            set { _customResultCode = value; }
        }

        object _resultData = null;
        public object ResultData
        {
            get { return _resultData; }
            set { _resultData = value; }
        }

        public PopupResultObject()
        {
        }

        public PopupResultObject(PopupResult result) // Used to create a Ok results as well
        {
            ResultCode = result;
        }

        public PopupResultObject(PopupResult result, object resultData)
        {
            ResultCode = result;
            ResultData = resultData;
        }

        /// <summary>
        /// Both integer constructors force ResultCode to Custom. Callers must read CustomResultCode
        /// to get the actual value, for example 7.
        /// </summary>
        public PopupResultObject(int customResultCode)
        {
            ResultCode = PopupResult.Custom;
            CustomResultCode = customResultCode;
        }

        public PopupResultObject(int customResultCode, object resultData)
        {
            ResultCode = PopupResult.Custom;
            CustomResultCode = customResultCode;
            ResultData = resultData;
        }
    }
}
