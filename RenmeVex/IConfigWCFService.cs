/*
 * Declares the WCF operations a client calls to read and write component configuration. Two
 * storage paths sit side by side: file-based calls identify a component by a string id and take a
 * file path or name, while the database region keys components by name. IsDatabaseUsed returns a
 * flag a caller can check before choosing between them. The remaining calls read config file
 * entries, return directory strings, and manage users, passwords and roles, mostly scoped by an
 * application name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;


namespace RenmeVex
{
    /// <summary>
    /// This interface defines the operations involved in the configuration WCF service.
    /// </summary>
    [ServiceContract]
    public interface IConfigWCFService
    {
        /// <summary>
        /// Both lookups take the config file path explicitly along with the connection name or key
        /// to read, returning the value as a string.
        /// </summary>
        [OperationContract]
        String GetConnectionStrings(String configFilePath, String connectionName);

        [OperationContract]
        String GetAppSettings(String configFilePath, String key);

        [OperationContract]
        bool IsDatabaseUsed();

        [OperationContract]
        String GetApplicationDir();

        [OperationContract]
        String GetWCFDir();

        [OperationContract]
        String GetSmtpClientDir();

        [OperationContract]
        String GetNotificationGroupsDir();

        [OperationContract]
        String GetEventBusDir();

        [OperationContract]
        String GetEventBusConfigDir();

        [OperationContract]
        String GetGatewayConfigDir();

        [OperationContract]
        String GetDBBackupRestoreDir();

        [OperationContract]
        String GetSequenceManagerDir();

        /// <summary>
        /// File-based calls: the component is identified by a string id, and saving takes the
        /// target filename as a separate argument from the data.
        /// </summary>
        [OperationContract]
        ComponentCollection GetAvailableComponentsFromFile(String filename);


        [OperationContract]
        ConfigDataCollection GetConfigFromXML(String componentId);

        [OperationContract]
        bool SaveConfigToXML(String componentId, ConfigDataCollection data, String filename);

        [OperationContract]
        bool UpdateConfigStatusFile(ConfigStatus data, String filename);

        #region Database operations

        [OperationContract]
        List<String> GetUserAccessPrivileges(String userName, String applicationName);

        /// <summary>
        /// Database calls identify a component by its name; creation returns a Guid, the same type
        /// as Component.Id.
        /// </summary>
        [OperationContract]
        Guid CreateComponentDB(String componentName);

        [OperationContract]
        Component GetComponentDB(String componentName);

        [OperationContract]
        ComponentCollection GetAvailableComponentsDB();

        [OperationContract]
        ConfigDataCollection GetConfigForComponentDB(String componentName);

        /// <summary>
        /// Create and update both take the whole ConfigDataCollection for a component and report
        /// success as a bool.
        /// </summary>
        [OperationContract]
        bool CreateConfigForComponentDB(String componentName, ConfigDataCollection data);

        [OperationContract]
        bool UpdateConfigForComponentDB(String componentName, ConfigDataCollection data);

        [OperationContract]
        Guid GetConfigItemIdByNameDB(String componentName, String itemName);

        /// <summary>
        /// User and role calls take an applicationName, except CheckUserPassword and ResetPassword,
        /// which take only the user name and a password.
        /// </summary>
        [OperationContract]
        bool CheckUserPassword(String userName, String password);

        [OperationContract]
        bool AddRolesToUser(String username, List<String> roles, String applicationName);

        [OperationContract]
        List<String> GetAllUserNames(String applicationName);

        [OperationContract]
        bool RemoveUser(String username, String applicationName);

        [OperationContract]
        bool ResetPassword(String username, String newPassword);

        [OperationContract]
        bool CreateUser(String username, String password, String email, String applicationName);

        [OperationContract]
        bool IsUserNameUsed(String username, String applicationName);

        [OperationContract]
        List<String> GetUserRolesForUser(String username, String applicationName);

        [OperationContract]
        bool UpdateRolesForUser(String username, List<String> newRoles, String applicationName);
        #endregion
    }
}
