// Stand-in data store of the Options Manager service: users, roles with their privileges, components
// with their config values, connection strings and app settings, kept in one XML file that each
// operation reads and each change writes. The Cell Supervisor stand-in reads users and roles from it too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using RenmeVex;

namespace OptionsManagerService
{
    public class OptionsData
    {
        public List<UserRecord> Users = new List<UserRecord>();
        public List<RoleRecord> Roles = new List<RoleRecord>();
        public List<ComponentRecord> Components = new List<ComponentRecord>();
        public List<NamedValue> ConnectionStrings = new List<NamedValue>();
        public List<NamedValue> AppSettings = new List<NamedValue>();
    }

    public class UserRecord
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Email;
        [XmlAttribute] public string PasswordHash;
        public List<string> Roles = new List<string>();
    }

    public class RoleRecord
    {
        [XmlAttribute] public string Name;
        public List<string> Privileges = new List<string>();
    }

    public class ComponentRecord
    {
        public Component Component;
        public List<ConfigData> Config = new List<ConfigData>();
        public DateTime UpdatedOn;
    }

    public class NamedValue
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Value;
    }

    public static class OptionsStore
    {
        private static readonly object gate = new object();
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));

        /// <summary>Runs a change on the file's data under one lock and writes it back.</summary>
        public static T Change<T>(string path, Func<OptionsData, T> change)
        {
            lock (gate)
            {
                OptionsData data = Read(path);
                T result = change(data);
                using (var stream = File.Create(path))
                    serializer.Serialize(stream, data);
                return result;
            }
        }

        public static OptionsData Read(string path)
        {
            lock (gate)
            {
                using (var stream = File.OpenRead(path))
                    return (OptionsData)serializer.Deserialize(stream);
            }
        }

        public static string Hash(string password)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
        }

        public static UserRecord FindUser(OptionsData data, string name)
        {
            return data.Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static List<string> PrivilegesOf(OptionsData data, string userName)
        {
            UserRecord user = FindUser(data, userName);
            if (user == null)
                return new List<string>();
            return data.Roles.Where(r => user.Roles.Contains(r.Name)).SelectMany(r => r.Privileges).Distinct().ToList();
        }
    }
}
