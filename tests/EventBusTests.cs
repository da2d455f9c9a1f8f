/*
 * Each test starts an in-process BusServer on port 0, so the system picks a free port. The server
 * loads the connection table found in the Data folder beside the test binaries. EventBusClient
 * instances connect over loopback: each registers the message types it wants, connects, then sets
 * its filters. Receive polls until a message arrives or about 3 s pass. Other tests cover a
 * connect with no server, detecting a dropped server, ThreadBase start-up, and the active
 * component list.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EventBusServer;
using WAIASEventBusFoundation;
using WAIASEventBusFoundation.FixedSensorManager;
using WelnoTec;
using Xunit;

namespace CellSupervision.Tests
{
    /// <summary>
    /// EventBusClient (017) against the event-bus stand-in on 127.0.0.1.
    /// </summary>
    public class EventBusClientTests : IDisposable
    {
        private readonly BusServer _server;

        public EventBusClientTests()
        {
            string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "eventbus", "ConnectionTable.xml");
            // The actual port chosen is read back from _server.Port when clients connect.
            _server = new BusServer(0, table);
            _server.Start();
        }

        public void Dispose()
        {
            // In ServerClosingConnectionLeavesClientNotConnected the test has already stopped the
            // server, so Stop runs a second time there.
            _server.Stop();
        }

        private EventBusClient Connect(string name, params int[] types)
        {
            var client = new EventBusClient(name);
            foreach (int type in types)
            {
                // Types are registered before connecting and filters are set after, so the filter
                // sent covers exactly the registered types.
                Assert.True(client.RegisterMessageObject(type));
            }
            Assert.True(client.Connect("127.0.0.1", _server.Port));
            Assert.True(client.SetFilters());
            return client;
        }

        private static GenericEventMessageObject Receive(EventBusClient client, ref string from)
        {
            GenericEventMessageObject msg = null;
            // The client's Receive returns false while nothing is waiting. After 300 × 10 ms the
            // loop returns null, which makes the caller's IsType or cast fail.
            for (int i = 0; i < 300 && !client.Receive(ref msg, ref from); i++)
            {
                Thread.Sleep(10);
            }
            return msg;
        }

        [Fact]
        public void MessageReachesFilteredClientWithFieldsAndSender()
        {
            var sender = Connect("Sender");
            // The sender registers no types, and the receiver asks only for Sensor_Measure.
            var receiver = Connect("Receiver", (int)GenericEventMessageFactory.GenericEventMessageType.Sensor_Measure);
            try
            {
                Assert.True(sender.Send(new ASE_GenSensor_Measure { SensorID = "S1", TransactionID = "T7", ProgramID = "P2" }));
                string from = "";
                var measure = Assert.IsType<ASE_GenSensor_Measure>(Receive(receiver, ref from));
                // The sender's name arrives upper-cased and may be padded, so it is trimmed before
                // comparing.
                Assert.Equal("SENDER", from.Trim());
                Assert.Equal(new[] { "S1", "T7", "P2" }, new[] { measure.SensorID, measure.TransactionID, measure.ProgramID });
            }
            finally
            {
                sender.Disconnect();
                receiver.Disconnect();
            }
        }

        [Fact]
        public void TypeOutsideFilterIsNotDelivered()
        {
            var sender = Connect("Sender");
            var receiver = Connect("Receiver", (int)GenericEventMessageFactory.GenericEventMessageType.Sensor_Measure);
            // Decoded if it came, but outside the filter the client set.
            receiver.RegisterMessageObject((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_InitDevice);
            try
            {
                sender.Send(new ASE_GenSensor_InitDevice { SensorID = "S1" });
                sender.Send(new ASE_GenSensor_Measure { SensorID = "S2" });
                string from = "";
                var measure = Assert.IsType<ASE_GenSensor_Measure>(Receive(receiver, ref from));
                Assert.Equal("S2", measure.SensorID);
                // A count of 0 after taking the measure shows the InitDevice sent first is not
                // waiting behind it.
                Assert.Equal(0, receiver.ReceivedMessages);
            }
            finally
            {
                sender.Disconnect();
                receiver.Disconnect();
            }
        }

        [Fact]
        public void ConnectionTableRequestIsAnsweredWithTheTable()
        {
            // As 001 ConnectionHelper asks for it, but with the address given.
            var client = new EventBusClient("CellSupervisorWebApp");
            // Type 6 is registered with an explicit response class, so the reply decodes as
            // ASESys_ConnectionTableResponse.
            client.RegisterMessageObject(6, typeof(ASESys_ConnectionTableResponse));
            Assert.True(client.Connect("127.0.0.1", _server.Port));
            try
            {
                Assert.True(client.SetFilters());
                client.Send(new ASESys_ConnectionTableRequest());
                string from = "";
                var table = (ASESys_ConnectionTableResponse)Receive(client, ref from);
                // Connection IDs in the table are upper-case, including CELLSUPERVISORWEBAPP for
                // this client's own name.
                var options = table.Connections.Single(c => c.ID == "OPTIONSMANAGER");
                Assert.Equal("127.0.0.1", options.Parameters.Single(p => p.ID == "IPADDRESS").Value);
                Assert.Equal("net.tcp", options.Parameters.Single(p => p.ID == "BINDING").Value);
                Assert.Contains(table.Connections, c => c.ID == "CELLSUPERVISOR");
                Assert.Contains(table.Connections, c => c.ID == "CELLSUPERVISORWEBAPP");
            }
            finally
            {
                client.Disconnect();
            }
        }

        [Fact]
        public void ConnectToPortWithoutServerFails()
        {
            // The listener takes a free port and releases it at once, so nothing listens there.
            // Connect must then return false rather than throw.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.False(new EventBusClient("Nobody").Connect("127.0.0.1", port));
        }

        [Fact]
        public void ServerClosingConnectionLeavesClientNotConnected()
        {
            var client = Connect("Dropped");
            // Stopping the server drops the connection. The client is polled for up to about 3 s
            // until IsConnected turns false.
            _server.Stop();
            for (int i = 0; i < 300 && client.IsConnected; i++)
            {
                Thread.Sleep(10);
            }
            Assert.False(client.IsConnected);
        }

        [Fact]
        public void StartThreadReportsFastWorkerStarted()
        {
            // Even a worker that finishes at once must be reported as started.
            Assert.True(new ThreadBase().StartThread(() => { }));
        }

        [Fact]
        public void ComponentNamedInMixedCaseIsFound()
        {
            var components = new ActiveEBComponentCollection();
            // The first refresh of an unknown name returns true and adds it, and the second
            // returns false because it is known. FlagDisconnected then marks that single entry.
            Assert.True(components.RefreshActiveStatus("Sensor1"));
            Assert.False(components.RefreshActiveStatus("Sensor1"));
            Assert.True(components.FlagDisconnected("Sensor1"));
            Assert.Single(components);
            Assert.True(components[0].Disconnected);
        }
    }
}
