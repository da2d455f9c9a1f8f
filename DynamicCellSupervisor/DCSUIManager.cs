using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CyraRo;
using DCSUIComponent;
using WAIASApplicationLibrary;

namespace DynamicCellSupervisor
{
    /// <summary>
    /// The UI manager: the project files of the project folder, the current project's bound data
    /// and the repository data offered for display. The Available* collections are filled by the
    /// main view model's worker, which locks each one while it rebuilds it.
    /// </summary>
    public class DCSUIManager
    {
        private const string PROJECT_FOLDER = "DCSProjects";
        private List<DcsProject> _projects = new List<DcsProject>();
        private DcsProject _currentProject;

        public DCSUIManager()
        {
            AvailableComponents = new Dictionary<string, bool>();
            AvailableCfgItems = new Dictionary<string, string>();
            AvailablePlcItems = new Dictionary<string, string>();
            AvailableEvents = new List<string>();
        }

        public Dictionary<string, bool> AvailableComponents { get; set; }

        public Dictionary<string, string> AvailableCfgItems { get; set; }

        public Dictionary<string, string> AvailablePlcItems { get; set; }

        public List<string> AvailableEvents { get; set; }

        /// <summary>
        /// DCSProjects under the system data folder.
        /// </summary>
        public static string GetProjectDir()
        {
            return Path.Combine(ApplicationSetting.GetSystemDataDir(), PROJECT_FOLDER);
        }

        /// <summary>
        /// Every *.xml file of the project folder, in name order; a file that does not read as a
        /// project is left out.
        /// </summary>
        public List<DcsProject> GetProjects()
        {
            _projects = new List<DcsProject>();
            if (!Directory.Exists(GetProjectDir()))
            {
                return _projects;
            }
            foreach (string file in Directory.GetFiles(GetProjectDir(), "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                DcsProject project = ReadProjectFile(file);
                if (project != null)
                {
                    _projects.Add(project);
                }
            }
            return _projects;
        }

        public DcsProject ReadProjectFile(string filename)
        {
            XmlDocument doc = new XmlDocument();
            DcsProject project = new DcsProject();
            string errdesc = "";

            doc.XmlResolver = null;
            try
            {
                doc.Load(filename);
            }
            catch
            {
                return null;
            }
            return project.ImportXML(doc.DocumentElement, ref errdesc) ? project : null;
        }

        public bool WriteProjectToFile(DcsProject project, string filename)
        {
            XmlDocument doc = new XmlDocument();

            doc.AppendChild(project.ExportXML(doc));
            try
            {
                doc.Save(filename);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public DcsProject GetCurrentProject()
        {
            return _currentProject;
        }

        public void SetCurrentProject(DcsProject project)
        {
            _currentProject = project;
        }

        /// <summary>
        /// The bound data of the current project's items, one entry per data Id (the first item's
        /// entry); the entries are the items' own, so a value set on one reaches its item.
        /// </summary>
        public List<DCSUIData> GetAvailableUIData()
        {
            List<DCSUIData> list = new List<DCSUIData>();
            foreach (DCSUIItem item in Items(_currentProject))
            {
                if (item.UIData != null && !list.Any(d => d.Id == item.UIData.Id))
                {
                    list.Add(item.UIData);
                }
            }
            return list;
        }

        public List<DCSUIData> GetEditableItems()
        {
            return GetAvailableUIData().Where(d => d.IsEditable).ToList();
        }

        /// <summary>
        /// Gives each item of the current project bound to one of the entries (by Id) the entry's
        /// value.
        /// </summary>
        public void UpdateDisplayItems(List<DCSUIData> items)
        {
            foreach (DCSUIItem item in Items(_currentProject))
            {
                DCSUIData data = (item.UIData == null) ? null : items.FirstOrDefault(d => d.Id == item.UIData.Id);
                if (data != null)
                {
                    item.UIData.ItemValue = data.ItemValue;
                    item.ItemValue = data.ItemValue;
                }
            }
        }

        /// <summary>
        /// Name and value of each editable configuration item of the named project, as the operator
        /// left them.
        /// </summary>
        public Dictionary<string, string> GetUpdatedCfgItems(string projectName)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            DcsProject project = _projects.FirstOrDefault(p => p.ProjectName == projectName);
            foreach (DCSUIItem item in Items(project))
            {
                if (item.UIData != null && item.UIData.IsEditable && item.UIData.SourceType == UIDataType.CONFIG_ITEM)
                {
                    result[item.UIData.Name] = item.UIData.ItemValue;
                }
            }
            return result;
        }

        private static IEnumerable<DCSUIItem> Items(DcsProject project)
        {
            if (project == null || project.Layout == null)
            {
                return Enumerable.Empty<DCSUIItem>();
            }
            return project.Layout.Tabs.SelectMany(t => t.Items);
        }
    }
}
