/*
 * Keeps one configuration object per web session, holding the cell-supervisor screen layout and
 * reference data fetched from a WCF service. The first read of Current builds the object and
 * stores it in the session. The constructor then calls LoadCSTabs, which uses the service address
 * found in the session. LoadCSTabs walks the layout from tabs to sections to groups to items,
 * records every LED item, and then loads the PLC, event message and event data collections. The
 * property setters treat null as a request to empty the current collection.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace CellSupervisor
{
    public class CSUIConfig // singleton pattern
    {
        #region "local parameters"
        /// <summary>
        /// Sent to GetAvailableCSTabs so the service returns the tabs for this application.
        /// </summary>
        private string _applicationName = "CellSupervisor";

        private MelsaNix.CSTabCollection _availableTabs = new MelsaNix.CSTabCollection();

        private MelsaNix.ASEPLCStatusCollection _availablePLCItems = new MelsaNix.ASEPLCStatusCollection();

        private MelsaNix.ASEMessageFieldCollection _availableEventItems = new MelsaNix.ASEMessageFieldCollection();

        private MelsaNix.ASEMessageFieldCollection _availableEventDataItems = new MelsaNix.ASEMessageFieldCollection();

        /// <summary>
        /// Maps an LED item's description to its on/off state; LoadCSTabs fills it with one entry
        /// per distinct description.
        /// </summary>
        private Dictionary<string, bool> _availableItemLeds = new Dictionary<string, bool>();
      
        #endregion
        #region "constructor(s)"
        public CSUIConfig()
        {
            // Field initializers have already run, so AvailableItemLeds exists when LoadCSTabs
            // clears and fills it.
            _availableTabs = this.LoadCSTabs();
        }
        #endregion

        #region "interface for client"
        public static CSUIConfig Current
        {
            get
            {
                // The whole configuration lives under the session key "AvailableTabs". The "as"
                // cast gives null both when the slot is empty and when it holds another type, and
                // either case replaces the slot with a new instance. This needs a request context
                // with session state.
                CSUIConfig csApp = HttpContext.Current.Session["AvailableTabs"] as CSUIConfig;
                if (csApp == null)
                {
                    csApp = new CSUIConfig();
                    HttpContext.Current.Session["AvailableTabs"] = csApp;
                }
                return csApp;
            }
        }

        public MelsaNix.CSTabCollection AvailableTabs
        {

            get
            {
                return _availableTabs;
            }
            set
            {
                // Assigning null empties the collection already held instead of storing null; the
                // other four setters follow the same rule.
                if (value == null)
                {
                    _availableTabs.Clear();
                }
                else
                {
                    _availableTabs = value;
                }
            }
        }

        public MelsaNix.ASEPLCStatusCollection AvailablePLCItems
        {
            get
            {
                return _availablePLCItems;
            }
            set 
            {
                if (value == null)
                {
                    _availablePLCItems.Clear();
                }
                else
                {
                    _availablePLCItems = value;
                }
            }
        }

        public MelsaNix.ASEMessageFieldCollection AvailableEventItems
        {
            get
            {
                return _availableEventItems;
            }
            set
            {
                if (value == null)
                {
                    _availableEventItems.Clear();
                }
                else
                {
                    _availableEventItems = value;
                }
            }
        }

        public MelsaNix.ASEMessageFieldCollection AvailableEventDataItems
        {
            get
            {
                return _availableEventDataItems;
            }
            set
            {
                if (value == null)
                {
                    _availableEventDataItems.Clear();
                }
                else
                {
                    _availableEventDataItems = value;
                }
            }
        }

        public Dictionary<string, bool> AvailableItemLeds
        {
            get 
            {
                return _availableItemLeds;
            }
            set
            {
                if (value == null)
                {
                    _availableItemLeds.Clear();
                }
                else
                {
                    _availableItemLeds = value;
                }
            }
        }
        #endregion
        #region"Load from Service"
        private MelsaNix.CSTabCollection LoadCSTabs()
        {
            MelsaNix.CSTabCollection oTabs = new MelsaNix.CSTabCollection();
            // With no address in the session no service call is made, so the instance starts with
            // an empty tab collection and empty default collections.
            if (HttpContext.Current.Session["CellSupervisorWCFAddress"] == null)
            {
                return oTabs;
            }
            string address = (string)HttpContext.Current.Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            System.ServiceModel.ChannelFactory<MelsaNix.ICellSupervisorWCFService> factory;
            // The proxy returns a newly created, already opened factory using NetTcp with security
            // mode None; this method owns it and closes or aborts it below.
            factory = proxy.GetFactory(address);
            // The 10-minute operation timeout applies to each of the many sequential calls made on
            // this one channel.
            MelsaNix.ICellSupervisorWCFService wcfService = factory.CreateChannel();
            ((IClientChannel)wcfService).OperationTimeout = System.TimeSpan.FromMinutes(10);
            ((IClientChannel)wcfService).Open();
            try
            {
                if (wcfService != null)
                {
                    // One call is made per tab, section and group, so 2 tabs with 3 sections each
                    // and 2 groups per section cost 1 + 2 + 6 + 12 = 21 layout calls before the
                    // three reference-data calls.
                    oTabs = wcfService.GetAvailableCSTabs(this._applicationName);
                    // Without this clear, LEDs dropped from the configuration would stay after a reload.
                    AvailableItemLeds.Clear(); // in case of reload data
                    foreach (MelsaNix.CSTab tab in oTabs)
                    {
                        // Children are cleared first so only what the service returns now is kept;
                        // a null or empty result leaves the list empty.
                        tab.Sections.Clear();
                        MelsaNix.CSSectionCollection sections = wcfService.GetSectionsForCSTab(tab.Id);
                        if (sections != null && sections.Count > 0)
                        {
                            tab.Sections.AddRange(sections);
                            foreach (MelsaNix.CSSection section in tab.Sections)
                            {
                                section.Groups.Clear();
                                MelsaNix.CSGroupCollection groups = wcfService.GetGroupsForCSSection(section.Id);
                                if (groups != null && groups.Count > 0)
                                {
                                    section.Groups.AddRange(groups);
                                    foreach (MelsaNix.CSGroup group in section.Groups)
                                    {
                                        group.Items.Clear();
                                        MelsaNix.CSItemCollection items = wcfService.GetItemsForCSGroup(group.Id);
                                        if (items != null && items.Count > 0)
                                        {
                                            group.Items.AddRange(items);
                                            // store Led items in Session
                                            foreach (MelsaNix.CSItem item in items)
                                            {
                                                // The category must equal "Led" exactly, including
                                                // case.
                                                if (item.Category == "Led")
                                                {
                                                    // Every LED starts off. LEDs that share a description,
                                                    // even across groups, share one entry.
                                                    AvailableItemLeds[item.ItemDescription] = false;
                                                }
                                            }
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                    // These fields are assigned directly, not through the setters, so whatever the
                    // service returns is stored as is.
                    _availablePLCItems = wcfService.GetPLCItemsFromDB();
                    _availableEventItems = wcfService.GetAllEventMessagesFromDB();
                    _availableEventDataItems = wcfService.GetAllEventsDataFromDB();
                }
            }
            catch
            {
                // A failed call can leave the channel faulted, so both are aborted before the error
                // goes on.
                ((IClientChannel)wcfService).Abort();
                factory.Abort();
                throw;
            }
            ((IClientChannel)wcfService).Close();
            // Close is reached only on success; the constructor stores the returned tabs.
            factory.Close();
            return oTabs;
        }
        #endregion
    }
}
