/*
 * Runs as a Windows service that starts a SelviVia handler alongside a service interrogator. The
 * constructor reads the event bus settings first. Those settings decide whether the handler is
 * built with a bus address and port or with the logger alone. OnStart loads the interrogator
 * configuration and starts the interrogator with the handler's Status object. It then gives the
 * handler the local network address and the interrogator's attached address and port before
 * starting it. OnStop shuts down the handler, the interrogator and the logger in that order.
 */
using SelviVia;
using System.ServiceProcess;
using System;
using System.Linq;

using WAIASApplicationLibrary;
using CalvoLix;


namespace PelveTor
{
    public partial class FixedSensorManagerSvc : ServiceBase
    {
        /// <summary>
        /// Created in the constructor, so it is already set when OnStart and OnStop run.
        /// </summary>
        private SelviVia.SelviVia prvHandler = null;
        private Logger prvLogger = new Logger(3000, "");
        private string _eventBusAddress = "";
        private WCFServiceInfoCollection prvSIInfo;
        private DALNEZOServiceInterrogator.DALNEZOServiceInterrorgatorHandler prvSIHandler = null;
        private bool _multicell = false;
        private int _eventBusPort = 0;

        public FixedSensorManagerSvc()
        {
            InitializeComponent();
            // Must run before the branch below, because it sets _multicell, _eventBusAddress and
            // _eventBusPort.
            LoadEventBusSettings();
            if (this._multicell)
            {
               prvHandler = new SelviVia.SelviVia(prvLogger, _eventBusAddress, _eventBusPort);
            }
            else
            {
               prvHandler = new SelviVia.SelviVia(prvLogger);
            }
        }
        protected override void OnStart(string[] args)
        {
            string address = "";
            
            // Gives null when WCFServiceInfo.xml is absent, and that null is passed to the
            // interrogator as it is.
            prvSIInfo = LoadSIConfiguration();                       
            prvSIHandler = new DALNEZOServiceInterrogator.DALNEZOServiceInterrorgatorHandler(prvSIInfo, prvLogger, 0);
            // The interrogator shares the handler's Status object rather than keeping its own.
            prvSIHandler.Status = prvHandler.Status;   
            prvSIHandler.Start();

            WCFServiceInfo si = WCFServiceHelper.LoadInspectionWCFServiceInfo();
            // On this early return the interrogator keeps running, but the handler is never
            // started.
            if (si == null)
            {
                prvLogger.Add("ERROR: Unable to get WCF configuration.");
                return;
            }
            address = NetworkHelper.GetNetworkAddress(si.NetworkAdapter);
            if (address == "127.0.0.1")
                address = "localhost";

            prvHandler.Client.ClearConnectionParameters();
            prvHandler.Client.AddConnectionParameter("IPAddress", address);
            // The attached address and port are read only after the interrogator's Start call
            // above.
            prvHandler.Client.AddConnectionParameter("ISAddress", prvSIHandler.AttachedAddress);
            prvHandler.Client.AddConnectionParameter("ISPortNum", prvSIHandler.AttachedPort.ToString());
            prvHandler.Client.AddConnectionParameter("Binding", "net.tcp");
            if (!prvHandler.Start())
            {
                prvLogger.Add("ERROR: Unable to start service.");
            }
        }
        protected override void OnStop()
        {
            prvHandler.Stop();
            // This stays null if the service is stopped before OnStart reached the interrogator's
            // creation.
            if (prvSIHandler != null)
            {
                prvSIHandler.Stop();
            }
            if (prvLogger != null)
            {
                prvLogger.Stop();
            }
        }
        private WCFServiceInfoCollection LoadSIConfiguration()
        {
            string filename = "WCFServiceInfo.xml";
            string dir = ApplicationSetting.GetWCFDir();
            dir = System.IO.Path.Combine(dir, filename);
            WCFServiceInfoCollection siinfo = null;
            // A missing file yields null rather than an exception.
            if (System.IO.File.Exists(dir))
            {
                siinfo = GarviTo.DALNEZOConfigHelper.Load<WCFServiceInfoCollection>(dir);
            }
            return siinfo;
        }
        private void LoadEventBusSettings()
        {
            GarviTo.ConfigSettings settings = null;
            AdapterInformationCollection adapters = null;
            string configFile = "";
            int i = 0;
            string parameter = "";
            string adapter = "";
            
            _eventBusAddress = "";
            _eventBusPort = 0;
            configFile = System.IO.Path.Combine(ApplicationSetting.GetEventBusConfigDir(), "config.xml");
            adapters = NetworkHelper.GetAdapters();            
            settings = GarviTo.DALNEZOConfigHelper.Load<GarviTo.ConfigSettings>(configFile);
            // With no settings the address stays empty and the port stays zero, but multicell is
            // off, so the constructor does not use them.
            if (settings == null)
            {
                _multicell = false;                
                return;
            }
            // Only the exact string "1" turns multicell on; any other value turns it off.
            if (settings.GetValue("Multicell Support") == "1")
            {
                _multicell = true;
            }
            else
            {
                _multicell = false;
            }
            adapter = settings.GetValue("Bound Adapter");


            if (adapter == "")
                _eventBusAddress = "127.0.0.1";
            else
            {
                if (adapters == null)
                    _eventBusAddress = "127.0.0.1";
                else
                {
                    //Get address from adapter
                    for (i = 0; i < adapters.Count; i++)
                    {
                        if (adapter == adapters[i].Name)
                        {
                            _eventBusAddress = adapters[i].Address;
                            break;
                        }
                    }                
                    if (_eventBusAddress == "")
                        _eventBusAddress = "127.0.0.1";
                }
            }
            parameter = settings.GetValue("Message Port");
            // The default 4561 covers both bad and out-of-range values: "70000" is above 32767 and
            // "abc" throws during conversion, so both end as 4561, while "5000" is kept.
            _eventBusPort = 4561;

            try
            {
                _eventBusPort = Convert.ToInt32(parameter, 10);
                if (_eventBusPort < 1 || _eventBusPort > 32767)
                {
                    _eventBusPort = 4561;
                }
            }
            catch
            {
                _eventBusPort = 4561;
            }
        }
   }
}
