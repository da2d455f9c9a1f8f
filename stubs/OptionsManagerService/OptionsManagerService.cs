// Stand-in for the Options Manager WCF service (RenmeVex.IConfigWCFService): the operations the Cell
// Supervisor site calls, working on the data file of OptionsStore; the others are not provided.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RenmeVex;

namespace OptionsManagerService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class OptionsManagerService : IConfigWCFService
    {
        private readonly string dataFile;

        public OptionsManagerService(string dataFile)
        {
            this.dataFile = dataFile;
        }

        public string GetConnectionStrings(string configFilePath, string connectionName)
        {
            NamedValue entry = OptionsStore.Read(dataFile).ConnectionStrings.FirstOrDefault(c => c.Name == connectionName);
            return entry == null ? string.Empty : entry.Value;
        }

        public string GetAppSettings(string configFilePath, string key)
        {
            NamedValue entry = OptionsStore.Read(dataFile).AppSettings.FirstOrDefault(c => c.Name == key);
            return entry == null ? string.Empty : entry.Value;
        }

        public List<string> GetUserAccessPrivileges(string userName, string applicationName)
        {
            return OptionsStore.PrivilegesOf(OptionsStore.Read(dataFile), userName);
        }

        public ComponentCollection GetAvailableComponentsDB()
        {
            return new ComponentCollection(OptionsStore.Read(dataFile).Components.Select(c => c.Component));
        }

        public ConfigDataCollection GetConfigForComponentDB(string componentName)
        {
            ComponentRecord component = FindComponent(OptionsStore.Read(dataFile), componentName);
            return component == null ? new ConfigDataCollection() : new ConfigDataCollection(component.Config);
        }

        public bool CreateConfigForComponentDB(string componentName, ConfigDataCollection data)
        {
            return UpdateConfigForComponentDB(componentName, data);
        }

        /// <summary>Stores the given items' values over the component's items of the same label.</summary>
        public bool UpdateConfigForComponentDB(string componentName, ConfigDataCollection data)
        {
            return OptionsStore.Change(dataFile, options =>
            {
                ComponentRecord component = FindComponent(options, componentName);
                if (component == null || data == null)
                    return false;
                foreach (ConfigData item in data)
                {
                    int index = component.Config.FindIndex(c => c.Label == item.Label);
                    if (index < 0)
                        component.Config.Add(item);
                    else
                        component.Config[index] = item;
                }
                return true;
            });
        }

        public bool UpdateConfigStatusFile(ConfigStatus data, string filename)
        {
            return OptionsStore.Change(dataFile, options =>
            {
                ComponentRecord component = FindComponent(options, data.ComponentId);
                if (component == null)
                    return false;
                component.UpdatedOn = data.UpdatedOn;
                return true;
            });
        }

        public bool CheckUserPassword(string userName, string password)
        {
            UserRecord user = OptionsStore.FindUser(OptionsStore.Read(dataFile), userName);
            return user != null && user.PasswordHash == OptionsStore.Hash(password ?? string.Empty);
        }

        public bool AddRolesToUser(string username, List<string> roles, string applicationName)
        {
            return OptionsStore.Change(dataFile, options =>
            {
                UserRecord user = OptionsStore.FindUser(options, username);
                if (user == null)
                    return false;
                user.Roles = user.Roles.Union(roles).ToList();
                return true;
            });
        }

        public List<string> GetAllUserNames(string applicationName)
        {
            return OptionsStore.Read(dataFile).Users.Select(u => u.Name).ToList();
        }

        public bool RemoveUser(string username, string applicationName)
        {
            return OptionsStore.Change(dataFile, options => options.Users.RemoveAll(u => string.Equals(u.Name, username, StringComparison.OrdinalIgnoreCase)) > 0);
        }

        public bool ResetPassword(string username, string newPassword)
        {
            return OptionsStore.Change(dataFile, options =>
            {
                UserRecord user = OptionsStore.FindUser(options, username);
                if (user == null)
                    return false;
                user.PasswordHash = OptionsStore.Hash(newPassword);
                return true;
            });
        }

        public bool CreateUser(string username, string password, string email, string applicationName)
        {
            return OptionsStore.Change(dataFile, options =>
            {
                if (OptionsStore.FindUser(options, username) != null)
                    return false;
                options.Users.Add(new UserRecord { Name = username, Email = email, PasswordHash = OptionsStore.Hash(password) });
                return true;
            });
        }

        public bool IsUserNameUsed(string username, string applicationName)
        {
            return OptionsStore.FindUser(OptionsStore.Read(dataFile), username) != null;
        }

        public List<string> GetUserRolesForUser(string username, string applicationName)
        {
            UserRecord user = OptionsStore.FindUser(OptionsStore.Read(dataFile), username);
            return user == null ? new List<string>() : user.Roles;
        }

        public bool UpdateRolesForUser(string username, List<string> newRoles, string applicationName)
        {
            return OptionsStore.Change(dataFile, options =>
            {
                UserRecord user = OptionsStore.FindUser(options, username);
                if (user == null)
                    return false;
                user.Roles = newRoles ?? new List<string>();
                return true;
            });
        }

        private static ComponentRecord FindComponent(OptionsData options, string componentName)
        {
            return options.Components.FirstOrDefault(c => string.Equals(c.Component.Name, componentName, StringComparison.OrdinalIgnoreCase));
        }

        // Not called by the site: not provided by this stand-in.
        public bool IsDatabaseUsed() { throw new NotSupportedException(); }
        public string GetApplicationDir() { throw new NotSupportedException(); }
        public string GetWCFDir() { throw new NotSupportedException(); }
        public string GetSmtpClientDir() { throw new NotSupportedException(); }
        public string GetNotificationGroupsDir() { throw new NotSupportedException(); }
        public string GetEventBusDir() { throw new NotSupportedException(); }
        public string GetEventBusConfigDir() { throw new NotSupportedException(); }
        public string GetGatewayConfigDir() { throw new NotSupportedException(); }
        public string GetDBBackupRestoreDir() { throw new NotSupportedException(); }
        public string GetSequenceManagerDir() { throw new NotSupportedException(); }
        public ComponentCollection GetAvailableComponentsFromFile(string filename) { throw new NotSupportedException(); }
        public ConfigDataCollection GetConfigFromXML(string componentId) { throw new NotSupportedException(); }
        public bool SaveConfigToXML(string componentId, ConfigDataCollection data, string filename) { throw new NotSupportedException(); }
        public Guid CreateComponentDB(string componentName) { throw new NotSupportedException(); }
        public Component GetComponentDB(string componentName) { throw new NotSupportedException(); }
        public Guid GetConfigItemIdByNameDB(string componentName, string itemName) { throw new NotSupportedException(); }
    }
}
