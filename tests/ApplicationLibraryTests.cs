/*
 * Checks the application library's folder lookup, network adapter listing and loading of service
 * info from XML. Each test runs with an environment variable that points the base data folder at a
 * temporary directory of its own. The constructor sets that variable and Dispose clears it and
 * deletes the folder. xUnit builds a new instance for each test, so files one test writes never
 * reach another.
 */
using System;
using System.IO;
using WAIASApplicationLibrary;
using Xunit;

namespace CellSupervision.Tests
{
    public class ApplicationLibraryTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps repeated or parallel runs apart; the folder only comes
        /// into being when a test creates it.
        /// </summary>
        private readonly string dataDir = Path.Combine(Path.GetTempPath(), "i3-appdata-" + Guid.NewGuid().ToString("N"));

        public ApplicationLibraryTests()
        {
            Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, dataDir);
        }

        public void Dispose()
        {
            // The variable is cleared before the folder is deleted so later code gets the default
            // lookup again; the Exists check covers tests that never created the folder.
            Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, null);
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }

        [Fact]
        public void FoldersFollowTheBaseDirSettingAndFallBackToCommonAppData()
        {
            // With the variable set, the WCF folder is expected to be exactly the WCF subfolder of
            // the base folder.
            Assert.Equal(Path.Combine(dataDir, "WCF"), ApplicationSetting.GetWCFDir());
            // Once the variable is cleared, folders are expected to fall back under the common
            // application data folder; only the prefix is checked, so the subpath below it is left
            // open.
            Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, null);
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Assert.StartsWith(common, ApplicationSetting.GetASSensorsDir());
        }

        [Fact]
        public void AdaptersListedUnderMonoIncludeLoopback()
        {
            AdapterInformationCollection adapters = NetworkHelper.GetAdapters();
            Assert.Contains(adapters, a => a.Address == "127.0.0.1");
            string lo = adapters.Find(a => a.Address == "127.0.0.1").Name;
            // The loopback adapter found by address must map back to the same address through its
            // name.
            Assert.Equal("127.0.0.1", NetworkHelper.GetNetworkAddress(lo));
            // An unknown adapter name is expected to give the loopback address as well, not null
            // or an exception.
            Assert.Equal("127.0.0.1", NetworkHelper.GetNetworkAddress("no-such-adapter"));
        }

        [Fact]
        public void InspectionServiceInfoIsReadFromWCFServiceInfoXml()
        {
            // No WCF folder exists yet, so the loader is expected to give null.
            Assert.Null(WCFServiceHelper.LoadInspectionWCFServiceInfo());
            Directory.CreateDirectory(ApplicationSetting.GetWCFDir());
            // Two entries are written so the loader has to pick the one named Inspection rather
            // than the first; its adapter value comes back as written.
            File.WriteAllText(Path.Combine(ApplicationSetting.GetWCFDir(), "WCFServiceInfo.xml"),
                "<WCFServiceInfoCollection><WCFServiceInfo><Name>Options</Name><NetworkAdapter>eth9</NetworkAdapter></WCFServiceInfo>" +
                "<WCFServiceInfo><Name>Inspection</Name><NetworkAdapter>lo</NetworkAdapter></WCFServiceInfo></WCFServiceInfoCollection>");
            Assert.Equal("lo", WCFServiceHelper.LoadInspectionWCFServiceInfo().NetworkAdapter);
        }
    }
}
