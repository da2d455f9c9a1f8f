// Stand-in for the event-bus server, another program that is not in the tree. It listens on
// 127.0.0.1 only (no UDP discovery), speaks the framing and message encoding of
// WAIASEventBusFoundation/WelnoTec.EventMessageHelper, registers clients (session id and key),
// keeps their filters, routes each message to its destination id or to every other client whose
// filter takes its type, answers ASESys_ConnectionTableRequest from a connection-table file plus
// the registered clients, and keeps the clients' ASESys_Live/Status in an ActiveEBComponentCollection.
// Start: mono EventBusServer.exe <port> <connectionTable.xml>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using WAIASEventBusFoundation;
using WelnoTec;
using Ids = WAIASEventBusFoundation.GenericEventMessageFactory.GenericEventMessageType;

namespace EventBusServer
{
    public class BusServer
    {
        private const string SERVERID = "EVENTBUSSERVER";

        private class Session
        {
            public Socket Socket;
            public string EntityID = "";
            public string Key = "";
            public HashSet<int> Filter = new HashSet<int>();
            public ASParameterPairCollection Parameters = new ASParameterPairCollection();
        }

        private readonly string prvTableFile;
        private readonly TcpListener prvListener;
        private readonly List<Session> prvSessions = new List<Session>();
        private readonly EventMessageTypeDecryptionDecoder prvDecoder = new EventMessageTypeDecryptionDecoder();
        private readonly DataReconstructor prvRecon = new DataReconstructor();
        private readonly Random prvRandom = new Random();

        public ActiveEBComponentCollection Components { get; } = new ActiveEBComponentCollection();

        public BusServer(int port, string connectiontablefile)
        {
            prvTableFile = connectiontablefile;
            prvListener = new TcpListener(IPAddress.Loopback, port);
            foreach (KeyValuePair<int, Type> entry in GenericEventMessageType.EventXRef)
            {
                prvDecoder.AppendEventMessageType(entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// The port listened on (the one chosen by the system when 0 was given).
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)prvListener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            prvListener.Start();
            new Thread(AcceptThread) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            prvListener.Stop();
            lock (prvSessions)
            {
                foreach (Session session in prvSessions)
                {
                    session.Socket.Close();
                }
                prvSessions.Clear();
            }
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: EventBusServer.exe <port> <connectionTable.xml>");
                return;
            }
            BusServer server = new BusServer(Convert.ToInt32(args[0]), args[1]);
            server.Start();
            Console.WriteLine("Event bus stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        private void AcceptThread()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = prvListener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session { Socket = socket };
                new Thread(() => ReceiveThread(session)) { IsBackground = true }.Start();
            }
        }

        private void ReceiveThread(Session session)
        {
            byte[] prefix = new byte[4];
            try
            {
                while (ReadAll(session.Socket, prefix, 4))
                {
                    int length = (prefix[0] << 24) + (prefix[1] << 16) + (prefix[2] << 8) + prefix[3];
                    byte[] body = new byte[length];
                    EventMessage msg = new EventMessage();
                    if (ReadAll(session.Socket, body, length) == false || msg.ParseMessage(body, length) == false)
                    {
                        break;
                    }
                    if (Handle(session, msg) == false)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            Drop(session);
        }

        /// <summary>
        /// False when the client has unregistered.
        /// </summary>
        private bool Handle(Session session, EventMessage msg)
        {
            if (msg.MessageType == (int)Ids.ASESys_Register)
            {
                ASESys_Register register = (ASESys_Register)EventMessageHelper.DecodeEvent("", msg.MessageType, msg.MessageData, prvDecoder);
                int key;
                lock (prvRandom)
                {
                    key = prvRandom.Next();
                }
                session.EntityID = msg.EntityID.Trim();
                session.Parameters = register == null ? new ASParameterPairCollection() : register.Parameters;
                ASESys_RegisterResponse response = new ASESys_RegisterResponse();
                response.EncryptionKey = key.ToString();
                response.SessionID = prvRecon.CreateSessionID(key);
                SendTo(session, SERVERID, response);
                session.Key = response.EncryptionKey;
                lock (prvSessions)
                {
                    prvSessions.Add(session);
                }
                Components.RefreshActiveStatus(session.EntityID);
                return true;
            }
            if (session.Key == "")
            {
                return true;
            }
            if (msg.MessageType == (int)Ids.ASESys_Unregister)
            {
                return false;
            }
            if (msg.MessageType == (int)Ids.ASESys_SetFilter)
            {
                ASESys_SetFilter filter = (ASESys_SetFilter)EventMessageHelper.DecodeEvent(session.Key, msg.MessageType, msg.MessageData, prvDecoder);
                ASESys_SetFilterResponse response = new ASESys_SetFilterResponse();
                if (filter != null)
                {
                    session.Filter = new HashSet<int>(filter.MessageIDs);
                    response.Success = true;
                }
                SendTo(session, SERVERID, response);
                return true;
            }
            if (msg.MessageType == (int)Ids.ASESys_ConnectionTableRequest)
            {
                SendTo(session, SERVERID, ConnectionTable());
                return true;
            }
            if (msg.MessageType == (int)Ids.ASESys_Live)
            {
                ASESys_Live live = (ASESys_Live)EventMessageHelper.DecodeEvent(session.Key, msg.MessageType, msg.MessageData, prvDecoder);
                if (live != null)
                {
                    Components.RefreshActiveStatus(live, session.EntityID);
                }
            }
            else if (msg.MessageType == (int)Ids.ASESys_Status)
            {
                ASESys_Status status = (ASESys_Status)EventMessageHelper.DecodeEvent(session.Key, msg.MessageType, msg.MessageData, prvDecoder);
                if (status != null)
                {
                    Components.UpdateMachineState(session.EntityID, status);
                }
            }
            Route(session, msg);
            return true;
        }

        /// <summary>
        /// To the client named by the destination id, or, with none, to every other client whose
        /// filter takes the message type; re-enciphered with each receiver's key.
        /// </summary>
        private void Route(Session sender, EventMessage msg)
        {
            byte[] plain = EventMessageHelper.Cipher(sender.Key, msg.MessageData, false);
            if (plain == null)
            {
                return;
            }
            string destination = msg.DestinationID.Trim().ToUpper();
            List<Session> receivers;
            lock (prvSessions)
            {
                receivers = prvSessions.Where(s => destination != "" ? s.EntityID == destination
                    : (s != sender && s.Filter.Contains(msg.MessageType))).ToList();
            }
            foreach (Session receiver in receivers)
            {
                EventMessage outmsg = new EventMessage();
                outmsg.EntityID = msg.EntityID;
                outmsg.DestinationID = msg.DestinationID;
                outmsg.MessageType = msg.MessageType;
                outmsg.MessageData = EventMessageHelper.Cipher(receiver.Key, plain, true);
                Send(receiver, outmsg);
            }
        }

        /// <summary>
        /// The file's entries, then each registered client not named in the file, with the
        /// parameters it registered with. A missing file gives the clients alone.
        /// </summary>
        private ASESys_ConnectionTableResponse ConnectionTable()
        {
            ASESys_ConnectionTableResponse response = new ASESys_ConnectionTableResponse();
            if (System.IO.File.Exists(prvTableFile))
            {
                foreach (XElement element in XDocument.Load(prvTableFile).Root.Elements("Connection"))
                {
                    ASConnectionEntry entry = new ASConnectionEntry();
                    entry.ID = (string)element.Attribute("ID");
                    foreach (XElement parameter in element.Elements("Parameter"))
                    {
                        entry.Parameters.Add(new ASParameterPair((string)parameter.Attribute("ID"), (string)parameter.Attribute("Value")));
                    }
                    response.Connections.Add(entry);
                }
            }
            lock (prvSessions)
            {
                foreach (Session session in prvSessions.Where(s => response.Connections.All(c => c.ID != s.EntityID)))
                {
                    response.Connections.Add(new ASConnectionEntry { ID = session.EntityID, Parameters = session.Parameters.Clone() });
                }
            }
            return response;
        }

        private void SendTo(Session session, string source, GenericEventMessageObject message)
        {
            EventMessage msg = new EventMessage();
            msg.EntityID = source;
            msg.DestinationID = session.EntityID;
            msg.MessageType = message.EventType;
            msg.MessageData = EventMessageHelper.EncodeEvent(session.Key, message);
            Send(session, msg);
        }

        private void Send(Session session, EventMessage msg)
        {
            byte[] buffer = new byte[msg.Size];
            int length = buffer.Length;
            if (msg.MessageData == null || msg.CreateMessage(buffer, ref length) == false)
            {
                return;
            }
            lock (session)
            {
                try
                {
                    session.Socket.Send(buffer, length, SocketFlags.None);
                }
                catch (SocketException)
                {
                }
            }
        }

        private void Drop(Session session)
        {
            lock (prvSessions)
            {
                prvSessions.Remove(session);
            }
            Components.FlagDisconnected(session.EntityID);
            session.Socket.Close();
        }

        private static bool ReadAll(Socket socket, byte[] buffer, int length)
        {
            int read = 0;
            while (read < length)
            {
                int count = socket.Receive(buffer, read, length - read, SocketFlags.None);
                if (count < 1)
                {
                    return false;
                }
                read += count;
            }
            return true;
        }
    }
}
