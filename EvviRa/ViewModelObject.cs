/*
 * Base view model that links to a navigator and its mediator, tracks which message IDs it accepts,
 * and forwards popup requests. SetParent takes the parent's Mediator, which PostMediatorMessage
 * needs. The separate Navigator property serves Navigate and the Call*Popup helpers, so both must
 * be set. Incoming messages arrive through PushMediatorMessage and go to the virtual
 * OnMediatorMessageReceived. The registered-ID list is kept here and queried through
 * IsRegisteredToReceiveMediatorMessage. Activate likewise forwards to the virtual OnActivate.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace EvviRa
{
    public delegate void MediatorMessageTransferDelegate (object sender, MediatorMessage message);

    public class ViewModelObject: ObservableObject
    {
        #region Properties

        /// <summary>
        /// SetParent fills only this field and the mediator; Navigator is assigned independently.
        /// </summary>
        private ApplicationNavigatorBase _parent;

        private List<int> _mediatorIDList = new List<int>();
        private Mediator _mediator = null;
        private List<int> _registeredMessages = new List<int>();

        public ApplicationNavigatorBase Navigator { get; set; } 
        #endregion Properties

        public event MediatorMessageTransferDelegate MediatorPost;

        #region Constructors


        public ViewModelObject()
        {
        }

        public void SetParent (ApplicationNavigatorBase parent)
        {
            // Both fields are cleared first, so passing null detaches the view model and later
            // posts return false.
            _mediator = null;
            _parent = null;

            if (parent != null)
            { 
                _parent = parent;
                _mediator = parent.Mediator;
            }
        }

        /// <summary>
        /// No registration check happens here, so any filtering by ID is left to the caller.
        /// </summary>
        public void PushMediatorMessage (MediatorMessage msg)
        {
            OnMediatorMessageReceived(msg);
        }

        public bool IsRegisteredToReceiveMediatorMessage (int id)
        {
            for (int i = 0; i < _registeredMessages.Count; i++)
            {
                if (_registeredMessages[i] == id)
                    return true;
            }
            return false;
        }

        protected virtual void OnMediatorMessageReceived(MediatorMessage message)
        {
            
        }

        /// <summary>
        /// Duplicate IDs are ignored, so each ID appears at most once and the single Remove in
        /// MediatorUnregister is enough to drop it.
        /// </summary>
        protected void MediatorRegister (int messageId)
        {
            if (IsRegisteredToReceiveMediatorMessage(messageId) == true)
                return;

            _registeredMessages.Add(messageId);
        }

        protected void MediatorUnregister (int messageId)

        {
            if (IsRegisteredToReceiveMediatorMessage(messageId) == true)
            { 
                _registeredMessages.Remove(messageId);
            }
        }

        /// <summary>
        /// Returns false when there is no mediator. True means the message was handed to the
        /// mediator, not that anyone received it.
        /// </summary>
        protected bool PostMediatorMessage (int id, object message = null )
        {
            if (_mediator == null)
                return false;

            MediatorMessage msg = new MediatorMessage();
            msg.MessageID = id;
            msg.MessageContents = message;

            _mediator.PostMediatorMessage(msg);

            return true;

        }

        #endregion Constructors

        public void Activate ()
        {
            OnActivate();
        }

        protected virtual void OnActivate()
        {

        }

        protected void Navigate (string directive)
        {
            // Without a Navigator the request is dropped silently.
            if (Navigator == null)
                return;

            Navigator.Navigate (this, directive);
        }

        /// <summary>
        /// Unlike Navigate, the popup helpers use Navigator without a null check, so Navigator must
        /// be set. They also pass caption before text, which is the reverse of their own parameter
        /// order.
        /// </summary>
        public PopupResult CallOkOnlyPopup (string text, string caption)
        {
            PopupResultObject dismissData = null;

            dismissData = Navigator.ShowPopup(PopupType.OkOnly, caption, text, null);

            return dismissData.ResultCode;
        }

        public PopupResult CallOkCancelPopup(string text, string caption)
        {
            PopupResultObject dismissData = null;

            dismissData = Navigator.ShowPopup(PopupType.OkCancel, caption, text, null);

            return dismissData.ResultCode;
        }

        public PopupResult CallYesNoPopup(string text, string caption)
        {
            PopupResultObject dismissData = null;

            dismissData = Navigator.ShowPopup(PopupType.YesNo, caption, text, null);

            return dismissData.ResultCode;
        }

        public PopupResult CallYesNoCancelPopup(string text, string caption)
        {
            PopupResultObject dismissData = null;

            dismissData = Navigator.ShowPopup(PopupType.YesNoCancel, caption, text, null);

            return dismissData.ResultCode;
        }

        /// <summary>
        /// The progress object goes to the navigator as the popup's initialization data.
        /// </summary>
        public PopupResult CallProgressPopup(string text, string caption, IProgressObject initdata)
        {
            PopupResultObject dismissData = null;

            dismissData = Navigator.ShowPopup(PopupType.Progress, caption, text, initdata);

            return dismissData.ResultCode;
        }
        
        /// <summary>
        /// Only ResultCode is returned, so any CustomResultCode or ResultData in the navigator's
        /// PopupResultObject is dropped.
        /// </summary>
        protected PopupResult CallCustomPopup (PopupObject viewmodel, string caption, string text, object initdata = null)
        {
            PopupResultObject dismissData = null;

            dismissData = Navigator.ShowCustomPopup(viewmodel, caption, text, initdata);

            return dismissData.ResultCode;
        }

    }

}
