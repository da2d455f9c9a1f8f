/*
 * Connects a client identity to an event bus server over TCP and exchanges typed event messages
 * with it through two in-memory queues. Connect starts a worker thread that either finds the
 * server by UDP broadcast or uses a given address and port, opens the socket, starts a second pump
 * thread that moves bytes both ways, and registers to get a session ID and encryption key. Callers
 * add messages with Send and take them with Receive. The pump thread drains the outgoing queue in
 * 1024-byte slices and rebuilds length-prefixed frames into the incoming queue. Only message IDs
 * registered with the decoder are decoded and queued, so register types before connecting and call
 * SetFilters afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using System.Management;
using WAIASEventBusFoundation;

namespace WelnoTec
{
    public class EventBusClient
    {
        /// <summary>
        /// Default UDP port for the discovery broadcast; it is copied into prvIDPort and can be
        /// changed through IDPort or the two-argument constructor.
        /// </summary>
        private const int UDPDISCOVERYPORT = 4560;
        /// <summary>
        /// Default TCP port, used by Connect(string) and as the fallback when a discovery reply
        /// gives no port or a port that does not parse.
        /// </summary>
        private const int TCPCOMMUNICATIONSPORT = 4561;

        /// <summary>
        /// Pairs a message with the entity IDs of its envelope; outgoing items carry this client's
        /// EntityID as SourceID, and incoming items carry the parsed envelope's EntityID.
        /// </summary>
        private class MessageItem
        {
            public GenericEventMessageObject Msg = null;
            public string SourceID = "";
            public string DestinationID = "";

            public MessageItem()
            {
            }

            public MessageItem(GenericEventMessageObject msg, string sourceid, string destinationid)
            {
                Msg = msg;
                SourceID = sourceid;
                DestinationID = destinationid;
            }
        }

        /// <summary>
        /// Runs WorkerThread; its IsRunning flag locks the port setters, and its IsCanceled flag
        /// ends the discovery, registration and connection loops.
        /// </summary>
        private ThreadBase prvThread = new ThreadBase();

        /// <summary>
        /// Set true by WorkerThread only after Register succeeds, and cleared by the pump thread
        /// when the socket drops; Connect polls it to decide success.
        /// </summary>
        private bool prvIsConnected = false;
        private Socket prvSocket = null;
        /// <summary>
        /// Shared between caller threads and the pump thread; Enqueue, Dequeue and Clear are done
        /// under a lock on the queue itself.
        /// </summary>
        private Queue<MessageItem> prvOutgoing = new Queue<MessageItem>();
        private Queue<MessageItem> prvIncoming = new Queue<MessageItem>();
        /// <summary>
        /// Both are empty until Register stores the values from the server's response; the key is
        /// then passed to every encode and decode.
        /// </summary>
        private string prvEncryptionKey = "";
        private string prvSessionID = "";

        /// <summary>
        /// Send buffer reused for each frame and replaced with a larger one when a frame does not
        /// fit; the pump thread and SendMessage both write into it.
        /// </summary>
        private byte[] prvOutMsg = new byte[4096];
        /// <summary>
        /// Holds one incoming frame while it is rebuilt; it grows to fit the largest frame seen and
        /// never shrinks.
        /// </summary>
        private byte[] prvInMsg = new byte[4096];
        /// <summary>
        /// Each socket read takes at most this many bytes, 1024, before they are appended to the
        /// ring buffer.
        /// </summary>
        private byte[] prvInBuffer = new byte[1024];
        /// <summary>
        /// 256 KiB ring buffer that sits between raw socket reads and frame parsing in
        /// GetIncomingMessage.
        /// </summary>
        private ECHRingBuffer prvReceiveBuffer = new ECHRingBuffer(1024 * 256);
        /// <summary>
        /// Length of the frame being rebuilt; 0 means the next 4 bytes in the ring buffer are a new
        /// length prefix.
        /// </summary>
        private uint prvMsgSize = 0;

        private int prvIDPort = EventBusClient.UDPDISCOVERYPORT;
        private int prvMessagePort = EventBusClient.TCPCOMMUNICATIONSPORT;
        /// <summary>
        /// Set by the two Connect overloads; when true WorkerThread skips UDP discovery and uses
        /// prvPassAddress and prvPassPort.
        /// </summary>
        private bool prvDirectConnect = false;

        private string prvServerAddress = "127.0.0.1";
        /// <summary>
        /// Message IDs that GetIncomingMessage will decode and queue; frames of any other type are
        /// read and dropped. SetFilters sends this set to the server.
        /// </summary>
        private HashSet<int> prvRegisteredMessages = new HashSet<int>();

        private EventMessageTypeDecryptionDecoder prvDecoder = new EventMessageTypeDecryptionDecoder();

        private string prvEntityID = "";

        /// <summary>
        /// Register derives prvWorkingKey from the session ID through this object; LocateServer
        /// parses prvInitialKey from the discovery reply.
        /// </summary>
        private DataReconstructor prvRecon = new DataReconstructor();
        private int prvInitialKey = -1;
        private int prvWorkingKey = -1;

        private ASParameterPairCollection prvConnectParameters = new ASParameterPairCollection();

        /// <summary>
        /// Target given to Connect(string, int); WorkerThread copies these into prvServerAddress
        /// and prvMessagePort.
        /// </summary>
        private string prvPassAddress = "";
        private int prvPassPort = -1;

        /// <summary>
        /// Count of bytes of the current frame already copied into prvInMsg; reset to 0 when a new
        /// length prefix is read.
        /// </summary>
        private int prvMessageInLen = 0;
        /// <summary>
        /// Total length and next offset of the frame being sent by the asynchronous path in
        /// KickoffSend and SendCallback.
        /// </summary>
        private int prvOutboundLen = 0;
        private int prvOutboundStart = 0;

        /// <summary>
        /// Staging area for bytes taken from the ring buffer before they are copied into prvInMsg;
        /// it is replaced together with prvInMsg, so it is at least as large as any frame.
        /// </summary>
        private byte[] prvMessageInTemp = new byte[1024 * 8];
        /// <summary>
        /// Set by WorkerThread to stop the pump thread; WorkerThread then sleeps 100 ms before
        /// closing the socket so the pump loop can leave first.
        /// </summary>
        private bool prvKillReceive = false;

        /// <summary>
        /// Both constructors normalize the entity ID and then install the two system response
        /// types, without which Register and SetFilters could never see their replies.
        /// </summary>
        public EventBusClient(string entityid)
        {
            this.EntityID = entityid;

            this.ClearRegisteredMessageObjects();
        }

        public EventBusClient(string entityid, int idport)
        {
            this.EntityID = entityid;
            this.IDPort = idport;

            this.ClearRegisteredMessageObjects();
        }

        public string EntityID
        {
            get
            {
                return prvEntityID;
            }
            // Normalizes to exactly 32 characters: trims, upper-cases, keeps only 0-9 and A-Z,
            // truncates to 32 and pads right with spaces. Example: " ab-12 " becomes "AB12"
            // followed by 28 spaces. A value with no letters or digits becomes 32 spaces, which
            // both Connect overloads refuse.
            set
            {
                int i = 0;
                string newvalue = "";


                // The ID is stamped on every envelope of the session, so changes are silently
                // ignored while connected.
                if (prvIsConnected == true)
                {
                    return;
                }

                prvEntityID = value;

                if (prvEntityID == null)
                {
                    prvEntityID = "";
                }

                prvEntityID = prvEntityID.Trim().ToUpper();

                for (i = 0; i < prvEntityID.Length; i++)
                {
                    if ((prvEntityID[i] >= '0' && prvEntityID[i] <= '9') || (prvEntityID[i] >= 'A' && prvEntityID[i] <= 'Z'))
                    {
                        newvalue += prvEntityID[i];
                    }
                }

                prvEntityID = newvalue.Trim();

                if (prvEntityID.Length > 32)
                {
                    prvEntityID = prvEntityID.Substring(0, 32);                   
                }

                if (prvEntityID.Length < 32)
                {
                    prvEntityID = prvEntityID.PadRight(32, ' ');
                }
            }
        }

        /// <summary>
        /// Same value as RecvQueueSize: the number of decoded messages waiting for Receive.
        /// </summary>
        public int ReceivedMessages
        {
            get
            {
                return this.prvIncoming.Count;
            }
        }

        public bool IsConnected
        {
            get
            {
                return this.prvIsConnected;
            }
        }

        /// <summary>
        /// Changes are ignored while the worker thread runs, and values are clamped to 0..65535.
        /// Connect resets the field to 0 and the worker then fills it from the discovery reply or
        /// the Connect arguments, so a value set beforehand does not carry into a connection.
        /// </summary>
        public int MessagePort
        {
            get
            {
                return this.prvMessagePort;
            }
            set
            {
                if (this.prvThread.IsRunning == true)
                {
                    return;
                }

                this.prvMessagePort = value;

                if (this.prvMessagePort < 0)
                {
                    this.prvMessagePort = 0;
                }

                if (this.prvMessagePort > UInt16.MaxValue)
                {
                    this.prvMessagePort = UInt16.MaxValue;
                }
            }
        }

        /// <summary>
        /// UDP port that LocateServer broadcasts to; ignored while the worker runs and clamped to
        /// 0..65535. Unlike MessagePort, Connect does not reset it.
        /// </summary>
        public int IDPort
        {
            get
            {
                return this.prvIDPort;
            }
            set
            {
                if (this.prvThread.IsRunning == true)
                {
                    return;
                }

                this.prvIDPort = value;

                if (this.prvIDPort < 0)
                {
                    this.prvIDPort = 0;
                }

                if (this.prvIDPort > UInt16.MaxValue)
                {
                    this.prvIDPort = UInt16.MaxValue;
                }
            }
        }

        public int SendQueueSize
        {
            get
            {
                if (this.prvOutgoing == null)
                {
                    return 0;
                }

                return this.prvOutgoing.Count;
            }
        }

        public int RecvQueueSize
        {
            get
            {
                if (this.prvIncoming == null)
                {
                    return 0;
                }

                return this.prvIncoming.Count;
            }
        }

        /// <summary>
        /// Empty from the start of Connect until the worker resolves the server, then holds the
        /// address actually used.
        /// </summary>
        public string EventBusAddress
        {
            get
            {
                return this.prvServerAddress;
            }
        }

        /// <summary>
        /// Returns the same field as MessagePort.
        /// </summary>
        public int EventBusBasePort
        {
            get
            {
                return this.prvMessagePort;
            }
        }

        /// <summary>
        /// Parameters are cloned into the register message when the worker connects, so changes
        /// after that point only affect the next connection.
        /// </summary>
        public void ClearConnectionParameters()
        {
            lock (this.prvConnectParameters)
            {
                this.prvConnectParameters.Clear();
            }
        }

        /// <summary>
        /// Keys are trimmed and upper-cased, and a null value is stored as an empty string; a null
        /// or blank key is refused with false. Values are stored as given.
        /// </summary>
        public bool AddConnectionParameter(string key, string value)
        {
            if (key == null) return false;
            if (key.Trim() == "") return false;

            lock (this.prvConnectParameters)
            {
                if (value == null)
                {
                    this.prvConnectParameters.Add(new ASParameterPair(key.Trim().ToUpper(), ""));
                }
                else
                {
                    this.prvConnectParameters.Add(new ASParameterPair(key.Trim().ToUpper(), value));
                }
            }

            return true;
        }

        /// <summary>
        /// Queries WMI for IP-enabled network adapters and takes the first address of each; this
        /// needs System.Management and the Windows WMI service.
        /// </summary>
        public string[] GetIPAddresses()
        {
            string ipaddress = "";
            List<string> addresses = new List<string>();

            string[] rval = null;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * From Win32_NetworkAdapterConfiguration WHERE IPEnabled = 1");
            ManagementObjectCollection collection = searcher.Get();

            foreach (ManagementObject item in collection)
            {
                try
                {
                    // Adapters whose IPAddress property is missing or empty make the cast or index
                    // throw, and they are skipped.
                    ipaddress = ((string[])item["IPAddress"])[0];
                    addresses.Add(ipaddress);
                }
                catch
                {
                }
            }

            // With no usable adapter the result is the single loopback address, so callers always
            // get at least one entry.
            if (addresses.Count  < 1)
            {
                rval = new string[1];
                rval[0] = "127.0.0.1";
            }
            else
            {
                rval = addresses.ToArray();
            }

            collection.Dispose();
            searcher.Dispose();

            return rval;
        }

        /// <summary>
        /// Adds the type to the decoder and the ID to the filter set, so incoming frames of that ID
        /// are decoded and queued. Register before Connect or before calling SetFilters for the
        /// server to learn of it.
        /// </summary>
        public bool RegisterMessageObject(int messageid, Type messagetype)
        {
            this.prvDecoder.AppendEventMessageType(messageid, messagetype);
            this.prvRegisteredMessages.Add(messageid);

            return true;
        }

        public bool RegisterMessageObject(int messageid)
        {
            Type temp = null;

            // Looks up the type for a known message ID; an unknown ID gives null, and the method
            // returns false without registering anything.
            temp = GenericEventMessageType.GetTypeForMessage(messageid);

            if (temp == null)
            {
                return false;
            }

            this.prvDecoder.AppendEventMessageType(messageid, temp);
            this.prvRegisteredMessages.Add(messageid);

            return true;
        }

        /// <summary>
        /// Empties the decoder's type table and then adds back RegisterResponse and
        /// SetFilterResponse. Both must stay registered, since Register and SetFilters wait for
        /// these replies and unregistered frames are dropped.
        /// </summary>
        public bool ClearRegisteredMessageObjects()
        {
            this.prvDecoder.ClearEventMessageTypes();
            this.prvDecoder.AppendEventMessageType((int)GenericEventMessageFactory.GenericEventMessageType.ASESys_RegisterResponse, typeof(ASESys_RegisterResponse));
            this.prvRegisteredMessages.Add((int)GenericEventMessageFactory.GenericEventMessageType.ASESys_RegisterResponse);

            this.prvDecoder.AppendEventMessageType((int)GenericEventMessageFactory.GenericEventMessageType.ASESys_SetFilterResponse, typeof(ASESys_SetFilterResponse));
            this.prvRegisteredMessages.Add((int)GenericEventMessageFactory.GenericEventMessageType.ASESys_SetFilterResponse);

            return true;
        }

        /// <summary>
        /// Discovery path: the worker broadcasts for a server on IDPort, so no address is needed.
        /// </summary>
        public bool Connect()
        {
            if (this.IsConnected == true) return false;
            // An entity ID of 32 spaces is what the setter produces from input with no letters or
            // digits.
            if (this.prvEntityID == (new string(' ', 32))) return false;

            this.prvPassAddress = "";
            this.prvPassPort = -1;
            this.prvDirectConnect = false;

            // Queues, key, session and frame state from an earlier connection are cleared so
            // nothing stale is sent or decoded with the new session.
            this.prvOutgoing.Clear();
            this.prvIncoming.Clear();
            this.prvEncryptionKey = "";
            this.prvSessionID = "";

            this.prvReceiveBuffer.Clear();
            this.prvMsgSize = 0;

            this.prvServerAddress = "";
            this.prvMessagePort = 0;
            if (this.prvThread.StartThread(new ThreadBaseWorkerThreadDelegate(this.WorkerThread)) == false) return false;

            // Waits up to 30 s, polling every 10 ms. It returns early with false if the worker
            // thread ends, which happens when discovery, the TCP connect or registration fails.
            DateTime dt = DateTime.Now;
            DateTime timeout = dt.AddSeconds(30.0);

            while (timeout > dt)
            {
                if (this.IsConnected == true) break;
                if (this.prvThread.IsRunning == false) break;

                this.prvThread.SleepThread(10);

                dt = DateTime.Now;
            }

            if (this.IsConnected == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Direct connection to the given address on the default TCP port.
        /// </summary>
        public bool Connect(string ipaddress)
        {
            return Connect(ipaddress, TCPCOMMUNICATIONSPORT);
        }

        /// <summary>
        /// Same flow as Connect() but skips discovery; the port must be in 0..65535 and the address
        /// non-blank.
        /// </summary>
        public bool Connect(string ipaddress, int port)
        {
            if (this.IsConnected == true) return false;
            if (this.prvEntityID == (new string(' ', 32))) return false;

            if (ipaddress == null) return false;
            if (ipaddress.Trim() == "") return false;

            if (port < 0 || port > UInt16.MaxValue) return false;
            this.prvPassPort = port;

            this.prvPassAddress = ipaddress.Trim();
            this.prvPassPort = port;

            this.prvDirectConnect = true;

            this.prvOutgoing.Clear();
            this.prvIncoming.Clear();
            this.prvEncryptionKey = "";
            this.prvSessionID = "";

            this.prvReceiveBuffer.Clear();
            this.prvMsgSize = 0;

            this.prvServerAddress = "";
            this.prvMessagePort = 0;
            if (this.prvThread.StartThread(new ThreadBaseWorkerThreadDelegate(this.WorkerThread)) == false) return false;

            DateTime dt = DateTime.Now;
            DateTime timeout = dt.AddSeconds(30.0);

            while (timeout > dt)
            {
                if (this.IsConnected == true) break;
                if (this.prvThread.IsRunning == false) break;

                this.prvThread.SleepThread(10);

                dt = DateTime.Now;
            }

            if (this.IsConnected == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends every registered message ID to the server and waits for its SetFilterResponse. It
        /// returns true only if a response arrives with Success set.
        /// </summary>
        public bool SetFilters()
        {
            ASESys_SetFilter msg = null;

            ASESys_SetFilterResponse resp = null;

            GenericEventMessageObject responsemessage = new GenericEventMessageObject();

            int[] mids = this.prvRegisteredMessages.ToArray();
            string sourceid = "";

            if (this.IsConnected == false)
            {
                return false;
            }

            msg = new ASESys_SetFilter(mids);
            msg.SessionID = this.prvSessionID;

            // The receive queue is emptied first so an earlier response cannot be taken as the
            // reply to this request; anything queued before the call is lost.
            this.ClearReceiveQueue();

            if (this.Send(msg) == false)
            {
                return false;
            }

            // Waits up to 50 s, which is far longer than the 10 s Register allows.
            DateTime dt = DateTime.Now;
            DateTime timeout = dt.AddMilliseconds(50000);

            while (this.IsConnected == true)
            {
                if (timeout < dt)
                {
                    break;
                }

                if (this.RecvQueueSize < 1)
                {
                    this.prvThread.SleepThread(1);
                    dt = DateTime.Now;
                }
                else if (this.Receive(ref responsemessage, ref sourceid) == false)
                {
                    this.prvThread.SleepThread(1);
                    dt = DateTime.Now;
                }
                else
                {
                    // Any other message that arrives while waiting is taken from the queue and
                    // discarded, so callers do not see it.
                    if (responsemessage.EventType != (int)GenericEventMessageFactory.GenericEventMessageType.ASESys_SetFilterResponse)
                    {
                        this.prvThread.SleepThread(1);
                        dt = DateTime.Now;
                        continue;
                    }

                    resp = (ASESys_SetFilterResponse)responsemessage;

                    if (resp.Success == false)
                    {
                        break;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// StopThread cancels the worker. The worker then sends Unregister, waits about 2 s, stops
        /// the pump and closes the socket.
        /// </summary>
        public void Disconnect()
        {
            if (this.IsConnected == false)
            {
                return;
            }

            this.prvThread.StopThread();
        }

        public void ClearSendQueue()
        {
            lock (this.prvOutgoing)
            {
                this.prvOutgoing.Clear();
            }
        }

        public void ClearReceiveQueue()
        {
            lock (this.prvIncoming)
            {
                this.prvIncoming.Clear();
            }
        }

        /// <summary>
        /// Uses a destination of 32 spaces, the same width as an entity ID.
        /// </summary>
        public bool Send(GenericEventMessageObject msg)
        {
            return Send(msg, new string(' ', 32));               
        }

        /// <summary>
        /// Only queues the message; the pump thread encodes and transmits it later, so true does
        /// not mean it reached the server.
        /// </summary>
        public bool Send(GenericEventMessageObject msg, string destinationid)
        {
            if (this.IsConnected == false)
            {
                return false;
            }

            if (msg == null)
            {
                return false;
            }

            if (destinationid == null)
            {
                return false;
            }

            // Back-pressure: waits up to 5 s for the outgoing queue to drop below 5 items,
            // checking every 1 ms. After the timeout the message is queued anyway.
            DateTime dt = DateTime.Now;
            DateTime timeout = dt.AddMilliseconds(5000);

            while (timeout > dt)
            {
                if (this.prvOutgoing.Count < 5)
                {
                    break;
                }

                Thread.Sleep(1);

                dt = DateTime.Now;
            }
            
            lock (this.prvOutgoing)
            {
                this.prvOutgoing.Enqueue(new MessageItem(msg, this.prvEntityID, destinationid));
            }

            return true;
        }

        /// <summary>
        /// Takes the oldest decoded message and its source entity ID; it returns false, leaving the
        /// refs unchanged, when the queue is empty.
        /// </summary>
        public bool Receive(ref GenericEventMessageObject msg, ref string sourceid)
        {
            MessageItem temp = null;

            // Checked without the lock as a fast path; Dequeue itself happens under the lock.
            if (this.prvIncoming.Count < 1)
            {
                return false;
            }

            lock (this.prvIncoming)
            {
                temp = this.prvIncoming.Dequeue();
            }

            if (temp == null)
            {
                return false;
            }

            if (temp.Msg == null)
            {
                return false;
            }

            msg = temp.Msg;
            sourceid = temp.SourceID;

            return true;
        }

        /// <summary>
        /// Runs on prvThread for the whole connection. It resolves the server, opens TCP, starts
        /// the pump, registers, then idles until it is canceled or the link drops. Each early
        /// return leaves prvIsConnected false, which ends the wait in Connect.
        /// </summary>
        private void WorkerThread()
        {
            bool hostdown = false;
           

            Thread thread = null;
            ThreadStart del = null;

            if (this.prvDirectConnect == false)
            {
                if (this.LocateServer() == false)
                {
                    return;
                }
            }
            else
            {
                this.prvServerAddress = this.prvPassAddress;
                this.prvMessagePort = this.prvPassPort;
            }

            // The socket is IPv4 only, so the resolved address must be IPv4.
            this.prvSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            this.prvSocket.SendBufferSize = 8192;
            this.prvSocket.ReceiveBufferSize = 8192;
            this.prvKillReceive = false;

            try
            {
                this.prvSocket.Connect(this.prvServerAddress, this.prvMessagePort);
            }
            catch
            {
                this.prvSocket.Close();
                return;
            }

            // The pump must start before Register, because Register waits for its response in
            // prvIncoming and only the pump thread fills that queue.
            del = new ThreadStart(this.MessageProcThread);
            thread = new Thread(del);
            thread.Start();

            // On failure the pump is stopped and given 100 ms to leave before the socket is closed
            // under it.
            if (this.Register() == false)
            {
                this.prvKillReceive = true;
                this.prvThread.SleepThread(100);
                this.prvSocket.Close();

                return;
            }

            this.prvIsConnected = true;

            // Idles until Disconnect cancels the thread or the pump thread clears prvIsConnected
            // after the socket drops.
            while (this.prvThread.IsCanceled == false)
            {
                if (this.prvIsConnected == false)
                {
                    break;
                }

                this.prvThread.SleepThread(1);
            }

            // hostdown starts false and is not changed in this method, so Unregister is always
            // attempted; Unregister itself returns at once if the socket is already closed.
            if (hostdown == false)
            {
                this.Unregister();
            }

            this.prvKillReceive = true;
            this.prvThread.SleepThread(100);

            try
            {
                this.prvSocket.Close();
            }
            catch
            {
            }

            this.prvIsConnected = false;
        }

        /// <summary>
        /// Pump loop on its own thread: each round makes 50 passes of connection check, one send
        /// slice and one receive read, then parses whatever frames are complete and sleeps 1 ms.
        /// </summary>
        private void MessageProcThread()
        {
            int recv = 0;

            int i = 0;

            int outlen = 0;
            int sent = 0;

            int canread = 0;

            MessageItem item = null;
            GenericEventMessageObject msg = null;
            EventMessage msg_envelope = null;

            while (this.prvKillReceive == false)
            {
                for (i = 0; i < 50; i++)
                {
                    // A dropped connection clears prvIsConnected, which in turn ends the idle loop
                    // in WorkerThread.
                    if (this.IsSocketConnected() == false)
                    {
                        this.prvIsConnected = false;
                        return;
                    }

                    // A new message is taken only after the previous frame has been fully sent;
                    // sent equal to outlen means idle, and both start at 0.
                    if ((sent == outlen) && (this.prvOutgoing.Count > 0))
                    {
                        lock (this.prvOutgoing)
                        {
                            item = this.prvOutgoing.Dequeue();
                        }

                        msg = item.Msg;
                        // The current session ID is stamped on the message as it is encoded, and
                        // the payload is encoded with the session's encryption key.
                        msg.SessionID = this.prvSessionID;

                        msg_envelope = new EventMessage();
                        msg_envelope.EntityID = this.prvEntityID;
                        msg_envelope.DestinationID = item.DestinationID;
                        msg_envelope.MessageData = EventMessageHelper.EncodeEvent(this.prvEncryptionKey, msg);
                        msg_envelope.MessageType = msg.EventType;

                        // The buffer is sized to the envelope plus 4 bytes, presumably to leave
                        // room for the length prefix that CreateMessage writes; outlen comes back
                        // as the real frame length.
                        if (this.prvOutMsg.Length < (msg_envelope.Size + 4))
                        {
                            this.prvOutMsg = new byte[msg_envelope.Size + 4];
                        }

                        outlen = this.prvOutMsg.Length;

                        msg_envelope.CreateMessage(this.prvOutMsg, ref outlen);

                        sent = 0;
                    }

                    if (sent < outlen)
                    {
                        try
                        {
                            // Sends at most 1024 bytes per pass, so a large frame goes out over
                            // several passes mixed with reads. Example: a 2500-byte frame goes out
                            // as 1024, 1024 and 452 bytes.
                            if ((outlen - sent) > 1024)
                            {
                                this.prvSocket.Send(this.prvOutMsg, sent, 1024, SocketFlags.None);
                                sent += 1024;
                            }
                            else
                            {
                                this.prvSocket.Send(this.prvOutMsg, sent, (outlen - sent), SocketFlags.None);
                                sent = outlen;
                            }
                        }
                        catch
                        {
                            // A send error marks the frame as done, so the rest of that message is
                            // dropped and the next one is taken.
                            sent = outlen;
                        }
                    }

                    try
                    {
                        canread = this.prvSocket.Available;
                    }
                    catch
                    {
                    }

                    // Reads only when data is waiting, so the pump never blocks in Receive.
                    if (canread > 0)
                    {
                        try
                        {
                            recv = this.prvSocket.Receive(this.prvInBuffer, this.prvInBuffer.Length, SocketFlags.None);
                        }
                        catch
                        {
                            recv = 0;
                        }

                        if (recv > 0)
                        {
                            this.prvReceiveBuffer.Add(this.prvInBuffer, recv);
                        }
                    }
                }

                // Frames are parsed once per round, after up to 50 reads have been added to the
                // ring buffer.
                this.GetIncomingMessage();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Rebuilds frames from the ring buffer. Each frame is a 4-byte length followed by that
        /// many bytes, and a frame may span several calls because prvMsgSize and prvMessageInLen
        /// keep the progress. It returns false only on a ring buffer read error or a length
        /// overrun.
        /// </summary>
        private bool GetIncomingMessage()
        {
            int len = 0;
            EventMessage msg = null;
            int avail = 0;

            GenericEventMessageObject messageobj = null;

            MessageItem item = null;
            ASESys_MessageFormatError error = null;

            while (true)
            {
                if (this.prvMsgSize == 0)
                {
                    avail = this.prvReceiveBuffer.BytesAvailable;

                    // Fewer than 4 bytes cannot hold a length prefix yet, so the method waits for
                    // the next call.
                    if (avail < 4)
                    {
                        break;
                    }

                    if (this.prvReceiveBuffer.GetUInt32(ref this.prvMsgSize) == false)
                    {
                        break;
                    }

                    // Both buffers grow together so the staging copy can always hold the whole
                    // remainder of the frame.
                    if (this.prvInMsg.Length < this.prvMsgSize)
                    {
                        this.prvInMsg = new byte[this.prvMsgSize];
                        this.prvMessageInTemp = new byte[this.prvMsgSize];
                    }

                    this.prvMessageInLen = 0;
                }

                len = this.prvReceiveBuffer.BytesAvailable;

                if (len < 1)
                {
                    break;
                }

                // Reads are capped at the bytes still missing from this frame, so bytes of the
                // next frame stay in the ring buffer.
                if (len > (this.prvMsgSize - this.prvMessageInLen))
                {
                    len = (int)(this.prvMsgSize - this.prvMessageInLen);
                }

                if (this.prvReceiveBuffer.GetBytes(this.prvMessageInTemp, ref len) == false)
                {
                    return false;
                }

                if ((len + this.prvMessageInLen) > this.prvMsgSize)
                {
                    return false;
                }

                Array.Copy(this.prvMessageInTemp, 0, this.prvInMsg, this.prvMessageInLen, len);
                this.prvMessageInLen += len;

                // Partial frame, kept for the next call. Example: with a 100-byte frame and 60
                // bytes buffered, 60 are copied now; the next call copies the remaining 40 and
                // parses.
                if (this.prvMessageInLen < this.prvMsgSize)
                {
                    break;
                }

                msg = new EventMessage();
                msg.EntityID = this.prvEntityID;
                // The envelope is tagged with the server's IP as seen from this socket before
                // parsing.
                msg.Address = ((IPEndPoint)this.prvSocket.RemoteEndPoint).Address.ToString();

                msg.ParseMessage(this.prvInMsg, this.prvMessageInLen);

                // Frames of unregistered types are consumed and discarded, but the frame state is
                // still reset below so parsing stays aligned.
                if (this.prvRegisteredMessages.Contains(msg.MessageType) == true)
                {
                    messageobj = (GenericEventMessageObject)EventMessageHelper.DecodeEvent(this.prvEncryptionKey, msg.MessageType, msg.MessageData, this.prvDecoder);

                    if (messageobj != null)
                    {
                        // For a format error the envelope's DestinationID is copied into
                        // SourceComponent before the message is queued.
                        if (messageobj.EventType == (int)GenericEventMessageFactory.GenericEventMessageType.ASESys_MessageFormatError)
                        {
                            error = (ASESys_MessageFormatError)messageobj;
                            error.SourceComponent = msg.DestinationID;
                        }

                        item = new MessageItem(messageobj, msg.EntityID, msg.DestinationID);

                        lock (this.prvIncoming)
                        {
                            this.prvIncoming.Enqueue(item);
                        }
                    }
                }

                // Resets to expect a new length prefix, then loops to parse any further complete
                // frames.
                this.prvMsgSize = 0;
            }

            return true;
        }

        /// <summary>
        /// Continues an asynchronous send begun by KickoffSend: after each completed slice it
        /// starts the next slice of up to 1024 bytes, and it resets the progress counters once
        /// prvOutboundStart reaches prvOutboundLen.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                this.prvSocket.EndSend(ar);
            }
            catch
            {
                return;
            }

            if (this.prvOutboundStart >= this.prvOutboundLen)
            {
                this.prvOutboundLen = 0;
                this.prvOutboundStart = 0;

                return;
            }

            try
            {
                if ((this.prvOutboundLen - this.prvOutboundStart) > 1024)
                {
                    this.prvSocket.BeginSend(this.prvOutMsg, this.prvOutboundStart, 1024, SocketFlags.None, new AsyncCallback(this.SendCallback), null);
                    this.prvOutboundStart += 1024;
                }
                else
                {
                    this.prvSocket.BeginSend(this.prvOutMsg, this.prvOutboundStart, (this.prvOutboundLen - this.prvOutboundStart), SocketFlags.None, new AsyncCallback(this.SendCallback), null);
                    // Advances by the bytes requested, not by the bytes EndSend reports.
                    this.prvOutboundStart += (this.prvOutboundLen - this.prvOutboundStart);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asynchronous receive loop: appends the received bytes to the ring buffer and starts the
        /// next receive. Zero bytes, which means the peer closed, or any socket error clears
        /// prvIsConnected.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            int recv = 0;

            try
            {
                recv = this.prvSocket.EndReceive(ar);
            }
            catch
            {
                this.prvIsConnected = false;
                return;
            }

            if (recv == 0)
            {
                this.prvIsConnected = false;
                return;
            }

            // If the ring buffer refuses the data, the loop stops without starting another
            // receive.
            if (this.prvReceiveBuffer.Add(this.prvInBuffer, recv) == false)
            {
                return;
            }

            try
            {
                this.prvSocket.BeginReceive(this.prvInBuffer, 0, this.prvInBuffer.Length, SocketFlags.None, new AsyncCallback(this.ReceiveCallback), null);
            }
            catch
            {
                this.prvIsConnected = false;
                return;
            }
        }

        /// <summary>
        /// Takes one queued message, encodes it like the pump thread does, and starts an
        /// asynchronous chunked send that SendCallback carries on. It does nothing when the queue
        /// is empty or encoding fails.
        /// </summary>
        private void KickoffSend()
        {
            EventMessage msg = null;
            GenericEventMessageObject msg_in = null;
            MessageItem msgitem = null;
            int outlen = 0;

            if (this.prvOutgoing.Count < 1)
            {
                return;
            }

            lock (this.prvOutgoing)
            {
                msgitem = this.prvOutgoing.Dequeue();
            }

            msg_in = msgitem.Msg;
            msg_in.SessionID = this.prvSessionID;

            msg = new EventMessage();
            msg.EntityID = this.prvEntityID;
            msg.DestinationID = msgitem.DestinationID;
            msg.MessageData = EventMessageHelper.EncodeEvent(this.prvEncryptionKey, msg_in);
            msg.MessageType = msg_in.EventType;

            if (msg.Size > this.prvOutMsg.Length)
            {
                this.prvOutMsg = new byte[msg.Size];
            }

            outlen = this.prvOutMsg.Length;

            if (msg.CreateMessage(this.prvOutMsg, ref outlen) == false)
            {
                return;
            }

            if (outlen < 1)
            {
                return;
            }

            this.prvOutboundStart = 0;
            this.prvOutboundLen = outlen;

            try
            {
                if (this.prvOutboundLen > 1024)
                {
                    this.prvSocket.BeginSend(this.prvOutMsg, this.prvOutboundStart, 1024, SocketFlags.None, new AsyncCallback(this.SendCallback), null);
                    this.prvOutboundStart += 1024;
                }
                else
                {
                    this.prvSocket.BeginSend(this.prvOutMsg, this.prvOutboundStart, this.prvOutboundLen, SocketFlags.None, new AsyncCallback(this.SendCallback), null);
                    this.prvOutboundStart += this.prvOutboundLen;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Socket.Poll takes microseconds, hence the factor of 1000; true means the socket can be
        /// written within the given milliseconds.
        /// </summary>
        private bool WaitForOkToSend(int milliseconds)
        {
            if (this.prvSocket.Poll((milliseconds * 1000), SelectMode.SelectWrite) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends a register message with the connection parameters and waits up to 10 s for a
        /// RegisterResponse. On success it stores the encryption key and session ID and derives the
        /// working key. This runs before prvIsConnected is set, so it uses SendMessage directly
        /// rather than the outgoing queue.
        /// </summary>
        private bool Register()
        {
            ASESys_Register msg = null;
            ASESys_RegisterResponse resp = null;

            EventMessage datamsg = null;

            GenericEventMessageObject responsemessage = null;

            MessageItem responseitem = null;

            // A clone is taken under the lock so callers can change the parameter list while the
            // message is in flight.
            msg = new ASESys_Register(0);

            lock (this.prvConnectParameters)
            {
                msg.Parameters = this.prvConnectParameters.Clone();
            }

            datamsg = new EventMessage();

            datamsg.EntityID = this.prvEntityID;
            // Encoded with an empty key, because the encryption key only arrives in the response.
            datamsg.MessageData = EventMessageHelper.EncodeEvent("", msg);
            datamsg.MessageType = msg.EventType;

            if (this.SendMessage(datamsg) == false)
            {
                return false;
            }

            DateTime dt = DateTime.Now;
            DateTime waituntil = dt.AddSeconds(10.0);

            while (this.prvThread.IsCanceled == false)
            {
                if (waituntil < dt)
                {
                    return false;
                }

                if (this.prvIncoming.Count > 0)
                {
                    lock (this.prvIncoming)
                    {
                        responseitem = this.prvIncoming.Dequeue();
                    }

                    responsemessage = responseitem.Msg;

                    // Other messages that arrive first are dequeued and discarded.
                    if (responsemessage.EventType != (int)GenericEventMessageFactory.GenericEventMessageType.ASESys_RegisterResponse)
                    {
                        this.prvThread.SleepThread(1);
                        dt = DateTime.Now;
                        continue;
                    }

                    resp = (ASESys_RegisterResponse)responsemessage;

                    this.prvEncryptionKey = resp.EncryptionKey;
                    this.prvSessionID = resp.SessionID;
                    this.prvRecon.KeyFromSessionID(this.prvSessionID, ref this.prvWorkingKey);

                    return true;
                }

                this.prvThread.SleepThread(1);
                dt = DateTime.Now;
            }

            return false;
        }
                                
        /// <summary>
        /// Sends an unregister message for the current session and then waits a fixed 2 s,
        /// presumably so it can go out before the socket is closed. No reply is awaited.
        /// </summary>
        private void Unregister()
        {
            ASESys_Unregister msg = null;

            int[] mids = this.prvRegisteredMessages.ToArray();

            EventMessage datamsg = null;

            // Skips everything if the link is already down.
            if (this.IsSocketConnected() == false)
            {
                return;
            }

            msg = new ASESys_Unregister();
            msg.SessionID = this.prvSessionID;                

            datamsg = new EventMessage();

            datamsg.EntityID = this.prvEntityID;
            datamsg.MessageData = EventMessageHelper.EncodeEvent(this.prvEncryptionKey, msg);
            datamsg.MessageType = msg.EventType;

            if (this.SendMessage(datamsg) == false)
            {
                return;
            }

            DateTime dt = DateTime.Now;
            DateTime waituntil = dt.AddSeconds(2);

            while (waituntil > dt)
            {
                this.prvThread.SleepThread(1);
                dt = DateTime.Now;
            }
        }

        /// <summary>
        /// Broadcasts a fixed ASCII request to IDPort every 250 ms for up to 5 s and waits for a
        /// reply that starts with the expected response prefix. From the reply it takes the server
        /// address, an optional port and an integer key. It returns false on timeout, cancellation,
        /// a socket error or a malformed reply.
        /// </summary>
        private bool LocateServer()
        {
            UdpClient udp = null;

            DateTime dt = DateTime.Now;
            DateTime timeout = dt.AddSeconds(5.0);

            IPEndPoint addr = null;
            int avail = 0;
            DateTime waituntil;
            byte[] request = Encoding.ASCII.GetBytes("DalbeTorASEventBus>>Request");
            byte[] response = null;

            string resp = "";
            int index = 0;

            string temp = "";
            string addrtemp = "";
            string portnum = "";
            string keynum = "";

            // Port 0 binds an ephemeral local port; broadcasting must be enabled explicitly before
            // sending to the broadcast address.
            udp = new UdpClient(0);
            udp.EnableBroadcast = true;

            dt = DateTime.Now;
           
            timeout = dt.AddSeconds(5.0);

            while (this.prvThread.IsCanceled == false)
            {
                if (timeout < dt)
                {
                    return false;
                }

                try
                {
                    // The request goes to the limited broadcast address, so it only reaches the
                    // local network segment.
                    addr = new IPEndPoint(System.Net.IPAddress.Broadcast, this.prvIDPort);

                    udp.Send(request, request.Length, addr);
                }
                catch
                {
                    return false;
                }

                dt = DateTime.Now;
                // Each broadcast gets a 250 ms listening window before it is sent again, so there
                // are about 20 tries within the 5 s limit.
                waituntil = dt.AddMilliseconds(250.0);

                while (this.prvThread.IsCanceled == false) 
                {
                    if (waituntil < dt)
                    {
                        break;
                    }

                    try
                    {
                        avail = udp.Available;
                    }
                    catch
                    {
                        try
                        {
                            udp.Close();
                        }
                        catch
                        {
                        }

                        return false;
                    }

                    if (avail < 1)
                    {
                        this.prvThread.SleepThread(1);
                        dt = DateTime.Now;
                        continue;
                    }

                    try
                    {
                        // Receive overwrites addr with the sender's endpoint; the address used for
                        // TCP comes from the reply text, not from this endpoint.
                        addr = new IPEndPoint(IPAddress.Any, this.prvIDPort);

                        response = udp.Receive(ref addr);
                    }
                    catch
                    {
                        try
                        {
                            udp.Close();
                        }
                        catch
                        {
                        }

                        return false;
                    }

                    if (response == null)
                    {
                        this.prvThread.SleepThread(1);
                        dt = DateTime.Now;
                        continue;
                    }

                    if (response.Length < 1)
                    {
                        this.prvThread.SleepThread(1);
                        dt = DateTime.Now;
                        continue;
                    }

                    resp = Encoding.ASCII.GetString(response);

                    // Replies that do not begin with the response prefix are ignored, and
                    // listening continues.
                    if (resp.IndexOf("DalbeTorASEventBus>>Response!") != 0)
                    {
                        this.prvThread.SleepThread(1);
                        dt = DateTime.Now;
                        continue;
                    }

                    index = resp.IndexOf('!');
                    temp = resp.Substring(index + 1);

                    index = temp.IndexOf('%');
                    
                    // A reply without '%' aborts discovery instead of waiting for another reply.
                    if (index < 0)
                    {
                        return false;
                    }

                    keynum = temp.Substring(index + 1).Trim();
                    temp = temp.Substring(0, index);

                    try
                    {
                        // A key that is not a base-10 integer also aborts discovery.
                        this.prvInitialKey = Convert.ToInt32(keynum, 10);
                    }
                    catch
                    {
                        return false;
                    }

                    index = temp.IndexOf(':');

                    if (index > -1)
                    {
                        portnum = temp.Substring(index + 1).Trim();
                        temp = temp.Substring(0, index);
                    }

                    if (temp.Trim() == "")
                    {
                        try
                        {
                            udp.Close();
                        }
                        catch
                        {
                        }

                        return false;
                    }

                    this.prvServerAddress = temp.Trim();

                    if (portnum != "")
                    {
                        try
                        {
                            // ToUInt16 refuses values outside 0..65535 and non-numeric text, and
                            // either case falls back to the default TCP port.
                            this.prvMessagePort = Convert.ToUInt16(portnum, 10);
                        }
                        catch
                        {
                            this.prvMessagePort = EventBusClient.TCPCOMMUNICATIONSPORT;
                        }
                    }
                    else
                    {
                        this.prvMessagePort = EventBusClient.TCPCOMMUNICATIONSPORT;
                    }

                    try
                    {
                        udp.Close();
                    }
                    catch
                    {
                    }

                    return true;
                }

                this.prvThread.SleepThread(1);
                dt = DateTime.Now;
            }

            try
            {
                udp.Close();
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Encodes the envelope into the shared send buffer and writes it in one blocking Send
        /// call. It returns false if the socket looks closed, encoding fails or the send throws.
        /// </summary>
        private bool SendMessage(EventMessage msg)
        {
            int outsize = 0;

            if (this.IsSocketConnected() == false)
            {
                return false;
            }

            if (msg.Size > this.prvOutMsg.Length)
            {
                this.prvOutMsg = new byte[msg.Size];
            }

            outsize = this.prvOutMsg.Length;

            if (msg.CreateMessage(this.prvOutMsg, ref outsize) == false)
            {
                return false;
            }
            
            if (outsize < 1)
            {
                return false;
            }

            try
            {
                // Register and Unregister send through here while the pump thread is also running.
                this.prvSocket.Send(this.prvOutMsg, outsize, SocketFlags.None);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A socket that polls readable but has no bytes available has been closed by the peer;
        /// this is the usual Poll-and-Available test. The poll waits 10 microseconds, and any
        /// exception, such as a disposed socket, counts as disconnected.
        /// </summary>
        private bool IsSocketConnected()
        {
            int recv = 0;
            bool check = false;

            try
            {
                check = this.prvSocket.Poll(10, SelectMode.SelectRead);

                recv = this.prvSocket.Available;

                if ((check == true) && (recv < 1))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
