/*
 * A message carried by the Mediator: an integer MessageID that view models register for, and an
 * untyped payload the receiver must cast.
 */
namespace EvviRa
{
    public class MediatorMessage
    {
        private int _messageID;
        public int MessageID
        {
            get { return _messageID; }
            set { _messageID = value; }
        }

        private object _messageContents;
        public object MessageContents
        {
            get { return _messageContents; }
            set { _messageContents = value; }
        }

        public MediatorMessage()
        {
        }
    }
}
