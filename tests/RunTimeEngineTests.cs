/*
 * Runs small DCS_RunTimeEngine state machines against a repository manager that is connected to an
 * in-process BusServer, and checks how triggers, entry actions and stopping behave. The
 * constructor starts the server, connects the manager on the port the server reports, and
 * registers the measure event so event triggers can receive it. A repository container view is
 * used to read back config, PLC and connection items. State, Go and Run build states and
 * transitions and start the machine. Until polls for a condition, because the engine and the bus
 * work asynchronously. Dispose stops the engine and waits for it to go inactive, then disconnects
 * the clients and stops the manager before the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AS_DynamicCellSUpervisorData;
using CalvoLix;
using DCS_RunEngine;
using EventBusServer;
using WAIASCellSupervisorSharedComponents;
using WAIASEventBusFoundation;
using WAIASEventBusFoundation.FixedSensorManager;
using WelnoTec;
using Xunit;
using Ids = WAIASEventBusFoundation.GenericEventMessageFactory.GenericEventMessageType;

namespace CellSupervision.Tests
{
    /// <summary>
    /// DCS_RunTimeEngine (019) with a real repository manager (027) on the event-bus stand-in.
    /// </summary>
    public class RunTimeEngineTests : IDisposable
    {
        private readonly BusServer _server;
        private readonly AutomationServerRepositoryManager _manager;
        private readonly AutomationServerRepositoryContainer _view;
        private readonly List<EventBusClient> _clients = new List<EventBusClient>();
        /// <summary>
        /// Stays null until Run is called, which is why Dispose checks it.
        /// </summary>
        private DCS_RunTimeEngine _engine;

        public RunTimeEngineTests()
        {
            _server = new BusServer(0, "");
            _server.Start();
            _manager = new AutomationServerRepositoryManager("DCS Test", "", new Logger(1024), "127.0.0.1", _server.Port);
            // The manager hears only the event names listed here, so ASE_GenSensor_Measure has to
            // be registered before the event triggers in the tests can fire.
            _manager.AddEventsToListen(new[] { "ASE_GenSensor_Measure" });
            Assert.True(_manager.Start());
            _view = _manager.CreateRepoContainer();
        }

        public void Dispose()
        {
            if (_engine != null)
            {
                _engine.StopMachine();
                // Waits for the engine to go inactive before the bus is torn down underneath it.
                Until(() => !_engine.IsActive, 5000);
            }
            foreach (EventBusClient client in _clients)
            {
                client.Disconnect();
            }
            _manager.Stop();
            _server.Stop();
        }

        /// <summary>
        /// Registers the message types the client should receive and connects. It is kept in
        /// _clients so that Dispose disconnects it.
        /// </summary>
        private EventBusClient Client(string name, params int[] types)
        {
            var client = new EventBusClient(name);
            foreach (int type in types)
            {
                client.RegisterMessageObject(type);
            }
            Assert.True(client.Connect("127.0.0.1", _server.Port));
            Assert.True(client.SetFilters());
            _clients.Add(client);
            return client;
        }

        /// <summary>
        /// Checks the condition every 50 ms and returns true on the first success, or false once
        /// the budget runs out. For example, 1500 ms allows 30 checks.
        /// </summary>
        private static bool Until(Func<bool> done, int milliseconds)
        {
            for (int waited = 0; waited < milliseconds; waited += 50)
            {
                if (done())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        private string Config(string name)
        {
            // Returns null when the config item does not exist.
            ConfigDataItem item = _view.ConfigItems.GetDataItem(name, false);
            return item == null ? null : item.Record.Value;
        }

        private static AS_State State(string name, DCS_StateType type, params AS_Stage[] stages)
        {
            return new AS_State(name, new List<AS_Stage>(stages)) { Type = type };
        }

        private static AS_TransitionStage Go(AS_State destination, params AS_Trigger[] triggers)
        {
            return new AS_TransitionStage(new List<AS_Transition> { new AS_Transition(destination, new List<AS_Trigger>(triggers)) });
        }

        private void Run(params AS_State[] states)
        {
            // Wraps the states in a machine and starts it, keeping the engine so the test and
            // Dispose can stop it.
            _engine = new DCS_RunTimeEngine(_manager, new AS_StateMachine("Test", "Cell", "", new List<AS_State>(states)));
            _engine.StartMachine();
        }

        [Fact]
        public void EventTriggerMovesToStateWhoseActionsSendUpdateAndWriteThenEndsInExit()
        {
            EventBusClient cell = Client("Cell", (int)Ids.Sensor_DeviceData);
            // Count starts at 4, so the ADD action below brings it to 5, which is the value the
            // transition to the exit state waits for.
            _manager.UpdateConfigEntry("Count", "4");

            var sent = new AS_Event("ASE_GenSensor_DeviceData", new List<AS_Data> { new AS_Data("S1") { Name = "SensorID" }, new AS_Data("42") { Name = "Data" } });
            AS_State exit = State("End", DCS_StateType.EXIT, new AS_EntryStage(new List<AS_Data> { new AS_CfgData("Done", "yes") }));
            AS_State run = State("Run", DCS_StateType.NORMAL,
                new AS_EntryStage(new List<AS_Data> { sent, new AS_PlcData("Lamp", "ON"), new AS_DynamicData("Count", DCS_DataObjectType.CONFIG, DCS_DataAction.ADD, new AS_Data("1")) }),
                Go(exit, new AS_DataTrigger(new AS_CfgData("Count"), DCS_TriggerCondition.EQ, new AS_Data("5"))));
            var measured = new AS_EventTrigger(new AS_Event("ASE_GenSensor_Measure"));
            // The event trigger also requires SensorID equal to S1, so a measure for any other
            // sensor leaves the machine in Start.
            measured.DataList.Add(new AS_DataTrigger(new AS_Data { Name = "SensorID" }, DCS_TriggerCondition.EQ, new AS_Data("S1")));
            AS_State start = State("Start", DCS_StateType.STARTUP, Go(run, measured));
            Run(start, run, exit);

            // A measure for another sensor fails the trigger's data condition and moves nothing.
            Thread.Sleep(300);
            Thread.Sleep(300);
            cell.Send(new ASE_GenSensor_Measure { SensorID = "S2" });
            // No Lamp write within 1.5 s shows that the Run state was not entered.
            Assert.False(Until(() => _view.PlcItems.GetDataItem("Lamp", false) != null, 1500));

            GenericEventMessageObject msg = null;
            string from = "";
            Assert.True(Until(() =>
            {
                if (_view.PlcItems.GetDataItem("Lamp", false) == null)
                {
                    // Keeps sending S1 measures until the Lamp write shows the transition fired,
                    // and meanwhile waits for the DeviceData that Run's entry sends.
                    cell.Send(new ASE_GenSensor_Measure { SensorID = "S1" });
                }
                return cell.Receive(ref msg, ref from);
            }, 10000));
            var data = Assert.IsType<ASE_GenSensor_DeviceData>(msg);
            Assert.Equal("S1", data.SensorID);
            Assert.Equal("42", data.Data);
            // The test expects the reply to come from the manager under the name DCSTEST.
            Assert.Equal("DCSTEST", from.Trim());

            Assert.True(Until(() => !_engine.IsActive, 5000));
            // Reading the item as lower-case lamp is expected to find the item written as Lamp.
            Assert.Equal("ON", _view.PlcItems.GetDataItem("lamp", false).Record.Value);
            // 4 + 1 = 5, which was the condition for moving to End.
            Assert.Equal("5", Config("Count"));
            // Done is written by the exit state's entry stage, which shows the machine passed
            // through End.
            Assert.Equal("yes", Config("Done"));
        }

        [Fact]
        public void ConnectionTriggerWaitsForTheComponentsState()
        {
            AS_State exit = State("End", DCS_StateType.EXIT);
            Run(State("Start", DCS_StateType.STARTUP, Go(exit, new AS_ConnectionTrigger("sensor1", DCS_ConnectionState.INITIALIZED))), exit);

            EventBusClient sensor = Client("Sensor1");
            // A Stopped state registers the connection but does not satisfy the INITIALIZED
            // trigger, so the engine stays active.
            sensor.Send(new ASESys_Live { State = (int)ASESys_ComponentStateType.ASESys_ComponentState_Stopped });
            Assert.True(Until(() => _view.Connections.GetDataItem("SENSOR1", true) != null, 3000));
            Assert.False(Until(() => !_engine.IsActive, 1000));

            // The test expects a running component to satisfy the INITIALIZED trigger.
            sensor.Send(new ASESys_Live { State = (int)ASESys_ComponentStateType.STATE_RUNNING });
            Assert.True(Until(() => !_engine.IsActive, 5000));
        }

        [Fact]
        public void StopMachineStopsARunningMachineThroughItsExitState()
        {
            AS_State exit = State("End", DCS_StateType.EXIT, new AS_EntryStage(new List<AS_Data> { new AS_CfgData("Stopped", "yes") }));
            Run(State("Start", DCS_StateType.STARTUP, Go(exit, new AS_EventTrigger(new AS_Event("ASE_GenSensor_Measure")))), exit);
            Thread.Sleep(500);
            Assert.True(_engine.IsActive);

            _engine.StopMachine();
            Assert.True(Until(() => !_engine.IsActive, 5000));
            // Stopped is written only by the exit state's entry, so StopMachine went through End.
            Assert.Equal("yes", Config("Stopped"));
        }

        [Fact]
        public void StateWithNoTransitionWaitsForStopWithoutSpinning()
        {
            Run(State("Start", DCS_StateType.STARTUP, new AS_EntryStage(new List<AS_Data> { new AS_CfgData("Done", "yes") })));
            Assert.True(Until(() => Config("Done") == "yes", 3000));
            Thread.Sleep(1000);
            Assert.True(_engine.IsActive);
            // Fewer than 20 "'nextState' is null" log entries in about a second show that the
            // engine waits and does not loop.
            Assert.True(_manager.m_Logger.GetEntries().Count(e => e.EntryText.Contains("'nextState' is null")) < 20);
        }

        [Fact]
        public void ActionStageWithAFailedSendStaysIncompleteThoughALaterWriteSucceeds()
        {
            AS_State exit = State("End", DCS_StateType.EXIT);
            // The first entry action sends an event that does not exist, and the second writes
            // Sent.
            Run(State("Start", DCS_StateType.STARTUP, new AS_EntryStage(new List<AS_Data> { new AS_Event("ASE_NoSuchEvent"), new AS_CfgData("Sent", "yes") }),
                Go(exit, new AS_DataTrigger(new AS_CfgData("Sent"), DCS_TriggerCondition.EQ, new AS_Data("yes")))), exit);
            Assert.True(Until(() => Config("Sent") == "yes", 3000));
            // Sent is written and the trigger condition holds, yet the machine stays in Start
            // because the failed send leaves the entry stage incomplete.
            Assert.False(Until(() => !_engine.IsActive, 1500));
        }

        [Fact]
        public void TransitionBuiltWithoutListsKeepsTheTriggersAndActionsAddedToIt()
        {
            AS_State exit = State("End", DCS_StateType.EXIT);
            // Built without lists and linked to End only by name, so its triggerList and
            // actionList must exist to accept the additions below.
            var go = new AS_Transition { destinationName = "End" };
            go.triggerList.Add(new AS_DataTrigger(new AS_CfgData("Go"), DCS_TriggerCondition.EQ, new AS_Data("yes")));
            go.actionList.Add(new AS_CfgData("Went", "yes"));
            Run(State("Start", DCS_StateType.STARTUP, new AS_TransitionStage(new List<AS_Transition> { go })), exit);
            Thread.Sleep(500);
            _manager.UpdateConfigEntry("Go", "no");
            // Go set to no leaves the trigger unmet, so the machine stays in Start.
            Assert.False(Until(() => !_engine.IsActive, 1000));

            _manager.UpdateConfigEntry("Go", "yes");
            Assert.True(Until(() => !_engine.IsActive, 5000));
            // The transition's action wrote Went as the machine moved to End.
            Assert.Equal("yes", Config("Went"));
        }
    }
}
