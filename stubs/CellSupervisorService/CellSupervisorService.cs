// Stand-in for the Cell Supervisor WCF service (MelsaNix.ICellSupervisorWCFService): the tab tree,
// localized names, PLC items and their status, event messages and fields (from the data file of
// CellSupervisorData) and the users' privileges (from the Options Manager stand-in's data file). The
// notification operations are in CellSupervisorService.Notifications.cs; the others are not provided.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using MelsaNix;
using OptionsManagerService;

namespace CellSupervisorService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class CellSupervisorService : MelsaNix.ICellSupervisorWCFService
    {
        private readonly string dataFile;
        private readonly string optionsFile;

        public CellSupervisorService(string dataFile, string optionsFile)
        {
            this.dataFile = dataFile;
            this.optionsFile = optionsFile;
        }

        /// <summary>The folder of the data files.</summary>
        public string DataDirectory
        {
            get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(dataFile)); }
        }

        public List<string> GetAllUserAccessPrivileges(string userName, string applicationName)
        {
            return OptionsStore.PrivilegesOf(OptionsStore.Read(optionsFile), userName);
        }

        public CSTabCollection GetAvailableCSTabs(string applicationName)
        {
            CSTabCollection tabs = CellSupervisorData.Read(dataFile).Tabs;
            tabs.ForEach(t => t.Sections = new CSSectionCollection());
            return tabs;
        }

        public CSSectionCollection GetSectionsForCSTab(Guid tabId)
        {
            CSTab tab = CellSupervisorData.Read(dataFile).Tabs.FirstOrDefault(t => t.Id == tabId);
            if (tab == null)
                return new CSSectionCollection();
            tab.Sections.ForEach(s => s.Groups = new CSGroupCollection());
            return tab.Sections;
        }

        public CSGroupCollection GetGroupsForCSSection(Guid sectionId)
        {
            CSSection section = Sections(CellSupervisorData.Read(dataFile)).FirstOrDefault(s => s.Id == sectionId);
            if (section == null)
                return new CSGroupCollection();
            section.Groups.ForEach(g => g.Items = new CSItemCollection());
            return section.Groups;
        }

        /// <summary>The group's items, each with the current value of its PLC item or event field.</summary>
        public CSItemCollection GetItemsForCSGroup(Guid groupId)
        {
            CellSupervisorData data = CellSupervisorData.Read(dataFile);
            CSGroup group = Sections(data).SelectMany(s => s.Groups).FirstOrDefault(g => g.Id == groupId);
            if (group == null)
                return new CSItemCollection();
            foreach (CSItem item in group.Items)
            {
                string value = item.SourceType == "PLC"
                    ? data.PLCItems.Where(p => p.Name == item.FieldName).Select(p => p.Value).FirstOrDefault()
                    : FindEventItem(data, item.FieldName)?.Value;
                if (value != null)
                    item.ItemValue = value;
            }
            return group.Items;
        }

        public ASEPLCStatusCollection GetPLCStatus()
        {
            return CellSupervisorData.Read(dataFile).PLCItems;
        }

        public ASEPLCStatusCollection GetPLCItemsFromDB()
        {
            return CellSupervisorData.Read(dataFile).PLCItems;
        }

        public ASEMessageFieldCollection GetAllEventMessagesFromDB()
        {
            return CellSupervisorData.Read(dataFile).EventMessages;
        }

        public ASEMessageFieldCollection GetAllEventsDataFromDB()
        {
            return CellSupervisorData.Read(dataFile).EventFields;
        }

        public ASEMessageField GetEventItem(string name)
        {
            return FindEventItem(CellSupervisorData.Read(dataFile), name);
        }

        public Dictionary<string, string> GetLocalizedTab(Guid tabId) { return Localized(tabId); }
        public Dictionary<string, string> GetLocalizedSection(Guid sectionId) { return Localized(sectionId); }
        public Dictionary<string, string> GetLocalizedGroup(Guid groupId) { return Localized(groupId); }
        public Dictionary<string, string> GetLocalizedItem(Guid itemId) { return Localized(itemId); }

        private Dictionary<string, string> Localized(Guid id)
        {
            return CellSupervisorData.Read(dataFile).LocalizedNames.Where(n => n.Id == id).ToDictionary(n => n.Culture, n => n.Text);
        }

        private static IEnumerable<CSSection> Sections(CellSupervisorData data)
        {
            return data.Tabs.SelectMany(t => t.Sections);
        }

        private static ASEMessageField FindEventItem(CellSupervisorData data, string name)
        {
            return data.EventMessages.Concat(data.EventFields).FirstOrDefault(f => f.Name == name);
        }

        // Not called by the site's pages: not provided by this stand-in.
        public string GetConnectionStrings(string configFilePath, string connectionName) { throw new NotSupportedException(); }
        public void StartSystem() { throw new NotSupportedException(); }
        public void StopSystem() { throw new NotSupportedException(); }
        public LineActivity GetLineActivity() { throw new NotSupportedException(); }
        public bool IsGeneralLineInfoChanged() { throw new NotSupportedException(); }
        public Dictionary<string, string> GetGeneralLineInfo() { throw new NotSupportedException(); }
        public bool IsLineStatusChanged() { throw new NotSupportedException(); }
        public LineStatusCode GetLineStatusCode() { throw new NotSupportedException(); }
        public LineStatusInfoCollection GetLineStatusInfoCollection() { throw new NotSupportedException(); }
        public bool IsLineError() { throw new NotSupportedException(); }
        public bool IsPLCStatusChanged() { throw new NotSupportedException(); }
        public bool IsSystemStatusChanged() { throw new NotSupportedException(); }
        public SystemStatusCode GetSystemStatus() { throw new NotSupportedException(); }
        public bool IsComponentStatusChanged() { throw new NotSupportedException(); }
        public ActiveComponentCollection GetComponentStatus() { throw new NotSupportedException(); }
        public ASEMessageFieldCollection GetAllEventMessages() { throw new NotSupportedException(); }
        public ASEMessageFieldCollection GetAllEventsData() { throw new NotSupportedException(); }
        public List<CultureInfo> GetAvailableCultures() { throw new NotSupportedException(); }
    }
}
