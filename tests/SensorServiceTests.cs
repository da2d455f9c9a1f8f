/*
 * Runs the fixed sensor manager handler and FixedSensorManagerSvc against a BusServer. Each test
 * instance copies the Data/fsm tree from the test output into its own temporary directory and
 * points ApplicationSetting.BaseDirVariable at it. StartHandler starts the bus, the handler and a
 * client for DeviceData, then waits up to about 5 s for FIXEDSENSORMANAGER to report initialized.
 * Measure sends a measure and polls up to about 5 s for the reply, returning null if none arrives.
 * Dispose stops whatever was started, restores the variable and deletes the directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CalvoLix;
using EventBusServer;
using PelveTor;
using WAIASApplicationLibrary;
using WAIASEventBusFoundation;
using WAIASEventBusFoundation.FixedSensorManager;
using WelnoTec;
using Xunit;

namespace CellSupervision.Tests
{
    /// <summary>
    /// The Fixed Sensor Manager (018 with 005) against the event-bus stand-in, its folders laid
    /// out from PelveTor/data with the stand-in sensor DLL.
    /// </summary>
    public class SensorServiceTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each test its own directory, because xUnit builds a new instance for each
        /// test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fsm-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so that Dispose can put the process-wide variable back.
        /// </summary>
        private readonly string _oldDataDir = Environment.GetEnvironmentVariable(ApplicationSetting.BaseDirVariable);
        private BusServer _server;
        private SelviVia.SelviVia _handler;
        private EventBusClient _client;

        public SensorServiceTests()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "fsm");
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                // Strips the source folder and its separator, so for example
                // Data/fsm/EventBus/config.xml is copied to EventBus/config.xml under _dir.
                string target = Path.Combine(_dir, file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Set before any handler or service is built, so that both read their files from the
            // copied tree.
            Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, _dir);
        }

        public void Dispose()
        {
            // Null-conditional calls because the constructor test never calls StartHandler.
            _client?.Disconnect();
            _handler?.Stop();
            _server?.Stop();
            Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, _oldDataDir);
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The bus, the handler as the multi-cell service builds it, and a client taking DeviceData.
        /// </summary>
        private void StartHandler()
        {
            _server = new BusServer(0, "");
            _server.Start();
            _handler = new SelviVia.SelviVia(new Logger(100, ""), "127.0.0.1", _server.Port);
            Assert.True(_handler.Start());
            _client = new EventBusClient("Tester");
            _client.RegisterMessageObject((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_DeviceData);
            Assert.True(_client.Connect("127.0.0.1", _server.Port));
            Assert.True(_client.SetFilters());
            // Polls every 10 ms for up to 500 rounds and carries on without failing if the state
            // is never reported.
            for (int i = 0; i < 500 && !_server.Components.Any(c => c.Name == "FIXEDSENSORMANAGER" && c.MachineState == ASESys_ComponentStateType.STATE_INITIALIZED); i++)
            {
                Thread.Sleep(10);
            }
        }

        private ASE_GenSensor_DeviceData Measure(string sensor, string transaction)
        {
            _client.Send(new ASE_GenSensor_Measure { SensorID = sensor, TransactionID = transaction, ProgramID = "P1" });
            GenericEventMessageObject reply = null;
            string from = "";
            // If no reply arrives in 500 tries, reply stays null and the cast returns null, which
            // the unlisted-sensor test relies on.
            for (int i = 0; i < 500 && !_client.Receive(ref reply, ref from); i++)
            {
                Thread.Sleep(10);
            }
            return (ASE_GenSensor_DeviceData)reply;
        }

        [Fact]
        public void InitPrepareMeasureGivesDeviceDataForTheTransaction()
        {
            StartHandler();
            _client.Send(new ASE_GenSensor_InitDevice { SensorID = "SENSOR1" });
            _client.Send(new ASE_GenSensor_PrepareMeasure { SensorID = "SENSOR1", TransactionID = "T1", ProgramID = "P1" });
            var data = Measure("SENSOR1", "T1");
            // The test expects the data to be the sensor, transaction and program joined by
            // semicolons.
            Assert.Equal(new[] { "SENSOR1", "T1", "SENSOR1;T1;P1" }, new[] { data.SensorID, data.TransactionID, data.Data });
        }

        [Fact]
        public void MeasureAfterCloseGivesEmptyData()
        {
            StartHandler();
            _client.Send(new ASE_GenSensor_InitDevice { SensorID = "SENSOR1" });
            _client.Send(new ASE_GenSensor_PrepareMeasure { SensorID = "SENSOR1", TransactionID = "T2", ProgramID = "P1" });
            _client.Send(new ASE_GenSensor_CloseDevice { SensorID = "SENSOR1" });
            var data = Measure("SENSOR1", "T2");
            // After CloseDevice the measure still gets a reply for the same sensor and
            // transaction, but with empty data.
            Assert.Equal(new[] { "SENSOR1", "T2", "" }, new[] { data.SensorID, data.TransactionID, data.Data });
        }

        [Fact]
        public void SensorNotListedGetsNoReply()
        {
            StartHandler();
            // Rewrites the active sensor list after the handler has started so that it lists only
            // OTHER. The test expects the handler to refuse SENSOR1 at measure time.
            File.WriteAllText(Path.Combine(_dir, "ASSensors", "ActiveSensors.xml"),
                "<AvailableSensors><SensorIds>OTHER</SensorIds></AvailableSensors>");
            Assert.Null(Measure("SENSOR1", "T3"));
        }

        private static object Field(FixedSensorManagerSvc svc, string name)
        {
            // Reads a private instance field by reflection.
            return typeof(FixedSensorManagerSvc).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(svc);
        }

        [Fact]
        public void ConstructorReadsConfigAndFallsBackTo4561()
        {
            string config = Path.Combine(_dir, "EventBus", "config.xml");
            // Changes the configured port from 4561 to 4570, so the service must read the value
            // from the file.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<Value>4561</Value>", "<Value>4570</Value>"));
            var svc = new FixedSensorManagerSvc();
            Assert.Equal(new object[] { true, "127.0.0.1", 4570 }, new[] { Field(svc, "_multicell"), Field(svc, "_eventBusAddress"), Field(svc, "_eventBusPort") });

            File.WriteAllText(config, File.ReadAllText(config).Replace("<Value>4570</Value>", "<Value>40000</Value>"));
            // With 40000 in the file, the test expects the service to fall back to port 4561.
            Assert.Equal(4561, Field(new FixedSensorManagerSvc(), "_eventBusPort"));
        }
    }
}
