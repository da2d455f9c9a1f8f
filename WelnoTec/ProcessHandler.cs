using System;
using CalvoLix;
using WAIASEventBusFoundation;

namespace WelnoTec
{
    /// <summary>
    /// The frame of an event-bus process: its bus client, a worker thread running
    /// ProcessWorkerThead, and a thread that keeps the client connected (connect, then set the
    /// filters of the messages named in DefineMessagesToReceive) until Stop.
    /// </summary>
    public class ProcessHandler
    {
        private ThreadBase prvWorker = new ThreadBase();
        private ThreadBase prvConnector = new ThreadBase();
        private Logger prvLogger = null;
        private string prvAddress = "";
        private int prvPort = -1;
        private ASESys_ComponentStateType? prvMachineState = null;
        private volatile bool prvFiltersSet = false;

        public ProcessHandler(string entity)
        {
            Client = new EventBusClient(entity);
        }

        public ProcessHandler(string entity, Logger log) : this(entity)
        {
            prvLogger = log;
        }

        /// <summary>
        /// Connects to the bus at address and port instead of finding it by broadcast; customuid
        /// (SelviVia passes "") is not used by this frame.
        /// </summary>
        public ProcessHandler(string entity, string customuid, Logger log, string address, int port) : this(entity, log)
        {
            prvAddress = address ?? "";
            prvPort = port;
        }

        public EventBusClient Client { get; private set; }

        public ServiceStatus Status { get; } = new ServiceStatus();

        public bool IsTerminating
        {
            get { return prvWorker.IsCanceled; }
        }

        /// <summary>
        /// Connected with the filters set: until then the worker leaves the client's messages to
        /// SetFilters.
        /// </summary>
        public bool IsConnected
        {
            get { return prvFiltersSet && Client.IsConnected; }
        }

        public int ReceivedEventCount
        {
            get { return Client.ReceivedMessages; }
        }

        protected virtual void DefineMessagesToReceive()
        {
        }

        protected virtual void ProcessWorkerThead()
        {
        }

        protected void AppendMessageToReceive(int messageid)
        {
            Client.RegisterMessageObject(messageid);
        }

        /// <summary>
        /// Tells the bus the process's state (ASESys_Status) once the filters are set, and again on
        /// each (re)connection.
        /// </summary>
        protected bool SetMachineState(ASESys_ComponentStateType state)
        {
            prvMachineState = state;
            if (IsConnected == false)
            {
                return false;
            }
            ASESys_Status status = new ASESys_Status();
            status.State = state;
            return Client.Send(status);
        }

        /// <summary>
        /// Marks the run's start in Status. The licence itself is granted by no part of the project:
        /// IsLicensed keeps the value it has.
        /// </summary>
        protected void SetLicensingActive()
        {
            Status.TimeStarted = DateTime.Now;
        }

        protected void SetLicensingExpired()
        {
            Status.IsLicensed = false;
            Status.TimeEnded = DateTime.Now;
        }

        public bool GetNextIncomingMessage(ref GenericEventMessageObject msg, ref string sourceid)
        {
            return Client.Receive(ref msg, ref sourceid);
        }

        public bool SendOutgoingMessage(GenericEventMessageObject msg, string destinationid)
        {
            return Client.Send(msg, destinationid);
        }

        /// <summary>
        /// Starts the worker and the connection; false when already started.
        /// </summary>
        public bool Start()
        {
            if (prvWorker.IsRunning)
            {
                return false;
            }
            Client.ClearRegisteredMessageObjects();
            DefineMessagesToReceive();
            if (prvConnector.StartThread(ConnectorThread) == false)
            {
                return false;
            }
            return prvWorker.StartThread(ProcessWorkerThead);
        }

        public void Stop()
        {
            prvWorker.StopThread();
            prvConnector.StopThread();
            Client.Disconnect();
        }

        private void ConnectorThread()
        {
            while (prvConnector.IsCanceled == false)
            {
                if (Client.IsConnected == false)
                {
                    prvFiltersSet = false;
                    bool connected = prvPort < 0 ? Client.Connect() : Client.Connect(prvAddress, prvPort);
                    prvFiltersSet = connected && Client.SetFilters();
                    if (prvFiltersSet)
                    {
                        Log(LoggerEntryType.Information, "Connected to the event bus.");
                        if (prvMachineState != null)
                        {
                            SetMachineState(prvMachineState.Value);
                        }
                    }
                    else
                    {
                        Log(LoggerEntryType.Warning, "Unable to connect to the event bus.");
                        Client.Disconnect();
                    }
                }
                prvConnector.SleepThread(500);
            }
        }

        private void Log(LoggerEntryType type, string text)
        {
            if (prvLogger != null)
            {
                prvLogger.Add(type, text);
            }
        }
    }
}
