using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using CalvoLix;
using WAIASApplicationLibrary;

namespace DALNEZOServiceInterrogator
{
    /// <summary>
    /// What a service interrogator answers: the hosting service's status.
    /// </summary>
    [ServiceContract]
    public interface IServiceInterrogator
    {
        [OperationContract]
        ServiceStatus GetStatus();
    }

    /// <summary>
    /// Lets others query a service's Status over net.tcp, at the address of the adapter that the
    /// first WCFServiceInfo entry names. With no entries it attaches nowhere (AttachedAddress "",
    /// AttachedPort 0).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DALNEZOServiceInterrorgatorHandler : IServiceInterrogator
    {
        private readonly WCFServiceInfoCollection prvInfo;
        private readonly Logger prvLogger;
        private readonly int prvPort;
        private ServiceHost prvHost = null;

        /// <summary>
        /// port 0 takes a free port.
        /// </summary>
        public DALNEZOServiceInterrorgatorHandler(WCFServiceInfoCollection info, Logger log, int port)
        {
            prvInfo = info;
            prvLogger = log;
            prvPort = port;
        }

        public ServiceStatus Status { get; set; } = new ServiceStatus();

        public string AttachedAddress { get; private set; } = "";

        public int AttachedPort { get; private set; }

        public ServiceStatus GetStatus()
        {
            return Status;
        }

        public bool Start()
        {
            // Start returns false when a host is already open or there are no entries, so a second
            // Start needs a Stop in between.
            if (prvHost != null || prvInfo == null || prvInfo.Count < 1)
            {
                return false;
            }
            string address = NetworkHelper.GetNetworkAddress(prvInfo[0].NetworkAdapter);
            int port = prvPort;
            try
            {
                if (port == 0)
                {
                    TcpListener probe = new TcpListener(IPAddress.Parse(address), 0);
                    probe.Start();
                    // The port is read back from the bound endpoint, for example 49731. The probe
                    // listener is then stopped so the host can bind that port.
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                // Passing an instance to ServiceHost requires InstanceContextMode.Single, which
                // the class attribute sets.
                prvHost = new ServiceHost(this);
                prvHost.AddServiceEndpoint(typeof(IServiceInterrogator), new NetTcpBinding(SecurityMode.None),
                    "net.tcp://" + address + ":" + port + "/ServiceInterrogator");
                prvHost.Open();
            }
            catch (Exception ex)
            {
                // The host is cleared so that a later Start can retry.
                prvHost = null;
                prvLogger?.Add(LoggerEntryType.Error, "Service interrogator: " + ex.Message);
                return false;
            }
            // These are set only after Open succeeds, so after a failed Start they keep "" and 0,
            // or their previous values.
            AttachedAddress = address;
            AttachedPort = port;
            prvLogger?.Add(LoggerEntryType.Information, "Service interrogator attached at " + address + ":" + port);
            return true;
        }

        public void Stop()
        {
            // Calling Stop without a successful Start does nothing. AttachedAddress and
            // AttachedPort keep their last values after a Stop.
            if (prvHost != null)
            {
                prvHost.Close();
                prvHost = null;
            }
        }
    }
}
