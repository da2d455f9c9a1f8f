/*
 * Prepares each new session. It sets the language and fetches the connection table, then turns the
 * options manager and cell supervisor entries into WCF addresses stored in the session. It then
 * uses those addresses to cache the default connection string, the connection-string update flag
 * and the Boolean PLC statuses. The steps in Session_Start must run in their given order:
 * SaveConnectionStrings needs ConfigManagerWCFAddress and SaveAvailablePLCs needs
 * CellSupervisorWCFAddress, and SaveWCFBaseAddress writes both. Pages such as the configuration
 * page read these session keys later.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Linq;
using WelnoTec;
using MelsaNix;
using WAIASEventBusFoundation;
using RenmeVex;

namespace CellSupervisor
{
    public class Global : System.Web.HttpApplication
    {

        void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
        }

        void Application_End(object sender, EventArgs e)
        {
            //  Code that runs on application shutdown
        }

        void Application_Error(object sender, EventArgs e)
        {
            // Code that runs when an unhandled error occurs
        }

        void Session_Start(object sender, EventArgs e)
        {
            // Code that runs when a new session is started
            SetLanguageCode();
            // If no connection table comes back, SaveWCFBaseAddress writes no addresses, and the
            // two service steps that depend on them return early.
            WAIASEventBusFoundation.ASESys_ConnectionTableResponse connResponse = null;

            // step 1 : retrieve connection table from the cell supervisor opctions manager.
            connResponse = ConnectionHelper.GetConnectionResponse();

            // step 2 : save the WCF address info to session
            SaveWCFBaseAddress(connResponse);

            // step 3 : save the CSTabs info to session
            SaveCSTabsToSession();

            // step 4: save ConnectionStrings
            SaveConnectionStrings();

            // step 5: save Available PLCs
            SaveAvailablePLCs();
        }

        void Session_End(object sender, EventArgs e)
        {
            // Code that runs when a session ends. 
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer 
            // or SQLServer, the event is not raised.
            Session.RemoveAll();
        }

        /// <summary>
        /// Save WCF connection info to session 
        /// </summary>
        /// <param name="response">connection info retrieved from event bus server</param>
        /// <returns></returns>
        internal bool SaveWCFBaseAddress(WAIASEventBusFoundation.ASESys_ConnectionTableResponse response)
        {
            // A null response writes nothing and returns false; any other response returns true,
            // even when no matching entry was found.
            if (response == null)
                return false;

            var connectionEntries = response.Connections;
            // Connection entry for configuration(opctions) Mananger 
            foreach (var connectionEntry in connectionEntries)
            {
                // Only entries with these two exact IDs are used; a later entry with the same ID
                // overwrites the session values of an earlier one.
                if (connectionEntry != null &&
                    (connectionEntry.ID == "OPTIONSMANAGER" || connectionEntry.ID == "CELLSUPERVISOR"))
                {
                    string ipaddress = string.Empty;
                    string port = string.Empty;
                    string binding = string.Empty;
                    string serviceName = string.Empty;
                    // The data storage setting defaults to XMLFile when the entry has no
                    // DATASTORAGE parameter; the address parts default to empty.
                    string dataStorage = "XMLFile";
                    var parameters = connectionEntry.Parameters;

                    foreach (var parameter in parameters)
                    {
                        // Parameter IDs are upper-cased, so they match regardless of letter case.
                        var paramType = parameter.ID.ToUpper();

                        if (paramType == "IPADDRESS")
                        {
                            ipaddress = (string)parameter.Value;
                        }
                        else if (paramType == "PORTNUM")
                        {
                            port = (string)parameter.Value;
                        }
                        else if (paramType == "BINDING")
                        {
                            binding = (string)parameter.Value;
                        }
                        else if (paramType == "SERVICENAME")
                        {
                            serviceName = (string)parameter.Value;
                        }
                        else if (paramType == "DATASTORAGE")
                        {
                            dataStorage = (string)parameter.Value;
                        }
                    }

                    var wcfAddress = binding + "://" + ipaddress + ":" + port + "/" + serviceName;
                    if (connectionEntry.ID == "OPTIONSMANAGER")
                    {
                        Session["ConfigManagerWCFAddress"] = wcfAddress;
                        Session["ConfigManagerDataStorage"] = dataStorage;
                    }
                    else if (connectionEntry.ID == "CELLSUPERVISOR")
                    {
                        Session["CellSupervisorWCFAddress"] = wcfAddress;
                    }
                }
            }
            return true;
        }
        
        private void SaveCSTabsToSession()
        {
            // The tab configuration object is stored whole, and its LED records are also stored
            // under their own key.
            var availableTabs = new CSUIConfig();
            Session["AvailableTabs"] = availableTabs;
            Session["LedOnBlinkingRecords"] = availableTabs.AvailableItemLeds;
        }

        private void SaveConnectionStrings()
        {
            // Needs the options manager address written by SaveWCFBaseAddress; without it nothing
            // is cached.
            if (Session["ConfigManagerWCFAddress"] == null)
                return;
            var cfgMgrAddress = (String)Session["ConfigManagerWCFAddress"];

            var proxy = new ConfigServiceProxy();
            ChannelFactory<IConfigWCFService> cf = proxy.GetFactory(cfgMgrAddress);
            IConfigWCFService wcfProxy = cf.CreateChannel();
            ((ICommunicationObject)wcfProxy).Open();

            if (wcfProxy != null)
            {
                string connectionStringName = "DefaultConnection";

                string connString = wcfProxy.GetConnectionStrings(string.Empty, connectionStringName);
                // An empty reply leaves the ConnectionStrings key unset.
                if (!string.IsNullOrEmpty(connString))
                {
                    Session["ConnectionStrings"] = connString;
                }

                bool allowConfigUpdate = false;
                string strAllowConfigUpdate = wcfProxy.GetAppSettings("", "AllowConnectionStringsUpdate");
                // The flag is stored only when the setting is present; Convert.ToBoolean accepts
                // text such as true or FALSE in any letter case.
                if (!string.IsNullOrEmpty(strAllowConfigUpdate))
                {
                    allowConfigUpdate = Convert.ToBoolean(strAllowConfigUpdate);
                    Session["AllowConnectionStringsUpdate"] = allowConfigUpdate;
                }
            }
            ((ICommunicationObject)wcfProxy).Close();
            cf.Close();
        }

        private bool SaveAvailablePLCs()
        {
            // Needs the cell supervisor address; returns false without it and true once the
            // service has been queried.
            if (Session["CellSupervisorWCFAddress"] == null)
                return false;

            var csWCFAddress = (String)Session["CellSupervisorWCFAddress"];

            var csProxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> csCF = csProxy.GetFactory(csWCFAddress);
            ICellSupervisorWCFService wcfCSProxy = csCF.CreateChannel();
            ((ICommunicationObject)wcfCSProxy).Open();

            if (wcfCSProxy != null)
            {
                var plcDataSource = new List<ASEPLCStatus>();

                var plcStatusColl = wcfCSProxy.GetPLCStatus();
                foreach (var plcStatus in plcStatusColl)
                {
                    // Only PLCs whose value type is Boolean, in any letter case, are kept.
                    var valueType = plcStatus.ValueType.ToUpper();
                    if (valueType != "BOOLEAN")
                        continue;

                    // A missing unique name is filled from Name, so a PLC named Door with no
                    // unique name is stored as Door.
                    if (string.IsNullOrEmpty(plcStatus.UniqueName))
                        plcStatus.UniqueName = plcStatus.Name;
                    plcDataSource.Add(plcStatus);
                }
                Session["AvailablePLCs"] = plcDataSource;
            }
            ((ICommunicationObject)wcfCSProxy).Close();
            csCF.Close();
            return true;
        }

        private void SetLanguageCode()
        {
            // Fixed to en-GB for every session.
            Session["LanguageCode"] = "en-GB";
        }
    }
}
