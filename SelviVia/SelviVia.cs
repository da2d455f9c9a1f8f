/*
 * Receives sensor messages from the event bus as the FIXEDSENSORMANAGER component and forwards
 * init, close, prepare and measure requests to plug-in sensors loaded from DLLs. The worker thread
 * loads every IInlineSensor class in the sensors directory once, then polls for incoming messages
 * until terminating and dispatches each one by event type. Every handler first rebuilds
 * ActiveSensors from ActiveSensors.xml and looks up the sensor whose ID equals the message's
 * SensorID, so only listed sensors can be driven. Measure results go back to the message's source
 * as a device-data message. SetLicensingActive runs at thread start and SetLicensingExpired on
 * exit.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CalvoLix;
using WAIASSensorInterface;
using GalleVex;
using WAIASEventBusFoundation;
using WAIASEventBusFoundation.FixedSensorManager;
using WelnoTec;
using WAIASApplicationLibrary;

namespace SelviVia
{
    public class SelviVia : ProcessHandler
    {
        /// <summary>
        /// Not read anywhere.
        /// </summary>
        private const int DATE_YEAR_CHECK_THRESHOLD = 2999;
        private String _connectionString = String.Empty;
        private CalvoLix.Logger prvLog;
        /// <summary>
        /// Starts as an empty list so InlineSensors is never null before the worker thread runs;
        /// the worker later replaces it with the list LoadSensors returns rather than filling it.
        /// </summary>
        private List<IInlineSensor> prvInlineSensors = new List<IInlineSensor>();

        /// <summary>
        /// Leaves prvLog null, so LogInfo, LogWarn and LogError all return without writing
        /// anything.
        /// </summary>
        public SelviVia() : base("FIXEDSENSORMANAGER")
        {
            // nop
        }

        public SelviVia(Logger log) : base("FIXEDSENSORMANAGER", log)
        {
            this.prvLog = log;
        }

        /// <summary>
        /// Same as the logger constructor but also passes the event bus address and port to the
        /// base class, with an empty string as the second base argument.
        /// </summary>
        public SelviVia(Logger log, string eventbusaddress, int eventbusport) : base("FIXEDSENSORMANAGER", "", log, eventbusaddress, eventbusport)
        {
            this.prvLog = log;
        }

        public List<IInlineSensor> InlineSensors
        {
            get { return prvInlineSensors; }
        }

        /// <summary>
        /// Subset of InlineSensors whose IDs appear in ActiveSensors.xml; null until the first
        /// handler runs SetActiveSensors, after which the same list is cleared and refilled on each
        /// message.
        /// </summary>
        public List<IInlineSensor> ActiveSensors { get;set;}

        /// <summary>
        /// The worker loop's switch handles only these four message types; any other event type
        /// reaching it falls to the default case and is dropped.
        /// </summary>
        protected override void DefineMessagesToReceive()
        {
            AppendMessageToReceive((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_InitDevice);
            AppendMessageToReceive((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_CloseDevice);
            AppendMessageToReceive((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_PrepareMeasure);
            AppendMessageToReceive((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_Measure);

        }

        protected override void ProcessWorkerThead()
        {
            // v0.0.0.16 enable licensing
            SetLicensingActive();

            // Sensors are loaded once per worker thread start, so DLLs added to the sensors
            // directory afterwards are not seen until the thread starts again.
            prvInlineSensors = LoadSensors(ApplicationSetting.GetASSensorsDir());

            LogInfo("Worker Thread Started.");

            // The component reports itself initialized only after sensor loading has returned.
            SetMachineState(ASESys_ComponentStateType.STATE_INITIALIZED);

            while (IsTerminating == false)
            {
                // While disconnected the loop checks again every 10 ms and reads no messages.
                if (IsConnected == false)
                {
                    System.Threading.Thread.Sleep(10);
                    continue;
                }

                string sourceId = string.Empty;
                ASE_GenSensor_InitDevice initDevice = null;
                ASE_GenSensor_CloseDevice closeDevice = null;
                ASE_GenSensor_PrepareMeasure prepareForMeasure = null;
                ASE_GenSensor_Measure measure = null;

                // A fresh object on each pass; GetNextIncomingMessage fills or replaces it by
                // reference, and it is checked for null afterwards.
                GenericEventMessageObject message = new GenericEventMessageObject();

                // At most one message is taken per pass, followed by the 1 ms sleep at the end of
                // the loop.
                if (ReceivedEventCount > 0)
                {
                    GetNextIncomingMessage(ref message, ref sourceId);

                    if (message != null)
                    {
                        LogInfo(string.Format("Recieved events: {0}", message.EventType.ToString()));

                        // v0.0.0.19, updated to new message format processing
                        switch (message.EventType)
                        {
                            case (int)GenericEventMessageFactory.GenericEventMessageType.Sensor_InitDevice:
                                // A direct cast throws on a type mismatch rather than giving null,
                                // so the null checks only catch a null message.
                                initDevice = (ASE_GenSensor_InitDevice)message;
                                if (initDevice == null)
                                {
                                    break;
                                }
                                LogInfo("Recieved event: ASE_GenSensor_InitDevice.");
                                InitilizeDevice(initDevice);
                                break;
                            case (int)GenericEventMessageFactory.GenericEventMessageType.Sensor_CloseDevice:
                                closeDevice = (ASE_GenSensor_CloseDevice)message;
                                if (closeDevice == null)
                                {
                                    break;
                                }
                                LogInfo("Recieved event: ASE_GenSensor_CloseDevice.");
                                CloseDevice(closeDevice);
                                break;
                            case (int)GenericEventMessageFactory.GenericEventMessageType.Sensor_PrepareMeasure:
                                prepareForMeasure = (ASE_GenSensor_PrepareMeasure)message;
                                if (prepareForMeasure == null)
                                {
                                    break;
                                }
                                LogInfo("Recieved event: ASE_GenSensor_PrepareMeasure.");
                                PrepareMeasure(prepareForMeasure);
                                break;
                            // Measure is the only handler that receives sourceId, because its
                            // reply is addressed back to the sender.
                            case (int)GenericEventMessageFactory.GenericEventMessageType.Sensor_Measure:
                                measure = (ASE_GenSensor_Measure)message;
                                if (measure != null)
                                {
                                    LogInfo("Recieved event: ASE_GenSensor_Measure.");
                                    Measure(measure, sourceId);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                System.Threading.Thread.Sleep(1);
            }


            // Reached only after IsTerminating becomes true; licensing is then switched off.
            LogInfo("Worker Thread Stopped.");

            // v0.0.0.16 disable licensing
            SetLicensingExpired();
        }

        /// <summary>
        /// All three log helpers trim the text, prefix it with the worker thread tag and write it
        /// at their own level; with no logger they do nothing.
        /// </summary>
        private void LogInfo(string text)
        {
            if (this.prvLog == null)
            {
                return;
            }
            this.prvLog.Add(LoggerEntryType.Information, "Worker Thread: " + text.Trim());
        }

        private void LogWarn(string text)
        {
            if (this.prvLog == null)
            {
                return;
            }
            this.prvLog.Add(LoggerEntryType.Warning, "Worker Thread: " + text.Trim());
        }

        private void LogError(string text)
        {
            if (this.prvLog == null)
            {
                return;
            }
            this.prvLog.Add(LoggerEntryType.Error, "Worker Thread: " + text.Trim());
        }

        /// <summary>
        /// Scans only the top level of assemblyPath for DLLs; a missing directory gives an empty
        /// list rather than an error. Every exported class assignable to IInlineSensor yields one
        /// instance created through its parameterless constructor, so a DLL with two such classes
        /// adds two sensors, in enumeration order.
        /// </summary>
        public List<IInlineSensor> LoadSensors(string assemblyPath)
        {
            List<IInlineSensor> sensors = new List<IInlineSensor>();

            // Check directory is available
            if (!Directory.Exists(assemblyPath))
            {
                return sensors;
            }

            // Read list of DLLs in Sensor directory
            var dllFileNames = Directory.EnumerateFiles(assemblyPath, "*.dll", SearchOption.TopDirectoryOnly);

            foreach (string dllPath in dllFileNames)
            {
                // 1) load DLL
                var assembly = Assembly.LoadFrom(dllPath);

                // 2) check that this DLL implements IInlineSensor and add if found
                foreach (Type type in assembly.GetExportedTypes())
                {
                    if ((type.IsClass == true)
                    && (typeof(IInlineSensor).IsAssignableFrom(type)))
                    {
                        IInlineSensor sensor = Activator.CreateInstance(type) as IInlineSensor;
                        sensors.Add(sensor);
                    }
                }
            }
            return sensors;
        }

        /// <summary>
        /// Returns null when the file does not exist, and an empty list when the file loads as null
        /// (logged) or loading throws (message logged); SetActiveSensors treats null and empty
        /// alike.
        /// </summary>
        private List<String> LoadSensorInfo(string fileName)
        {
            List<string> result = new List<string>();

            try
            {
                if (!File.Exists(fileName))
                {
                    return null;
                }
                else
                {
                    AvailableSensors availableSensors = GarviTo.DALNEZOConfigHelper.Load<AvailableSensors>(fileName);
                    if (availableSensors != null)
                    {
                        // IDs are split on commas without trimming, so a stored value of "A, B"
                        // gives "A" and " B", and " B" will not match a sensor reporting "B".
                        result = availableSensors.SensorList();
                    }
                    else
                    {
                        LogError("Cannot read the active sensors file " + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds ActiveSensors from ActiveSensors.xml on every call, so each handled message
        /// rereads the file and edits take effect on the next message; once created, the same list
        /// object is reused.
        /// </summary>
        private void SetActiveSensors()
        {
            // Check if sensor list is already set
            if (ActiveSensors == null)
            {
                ActiveSensors = new List<IInlineSensor>();
            }
            else
            {
                ActiveSensors.Clear();
            }

            // Get list of active sensor names
            // this info is used to create list of active sensors
            var fileName = Path.Combine(ApplicationSetting.GetASSensorsDir(), "ActiveSensors.xml");
            var availableSensorInfo = LoadSensorInfo(fileName);

            // With no file or no IDs, ActiveSensors stays empty: init, close and prepare then log
            // a failure, and Measure sends nothing yet logs success.
            if ((availableSensorInfo == null) || (availableSensorInfo.Count == 0))
            {
                return;
            }

            foreach(IInlineSensor sensor in InlineSensors)
            {
                // Matching is an exact, case-sensitive comparison with each sensor's SensorID();
                // IDs in the file with no loaded sensor are ignored.
                if ((availableSensorInfo.Any(s => s == sensor.SensorID()) == true))
                {
                    ActiveSensors.Add(sensor);
                }
            }
        }

        private void InitilizeDevice(ASE_GenSensor_InitDevice messageObj)
        {
            // Set active sensors
            SetActiveSensors();

            if ((messageObj == null) || (ActiveSensors == null))
            {
                return;
            }

            bool succeeded = false;

            try
            {
                // If two loaded sensors report the same ID, only the first in load order is used.
                IInlineSensor currentSensor = ActiveSensors.FirstOrDefault(s => s.SensorID() == messageObj.SensorID);
                if (currentSensor != null)
                {
                    // An unknown SensorID leaves succeeded false and is logged as a failure, the same
                    // as a device refusing.
                    succeeded = currentSensor.InitDevice();
                }
            }
            catch (Exception err)
            {
                // A thrown exception logs only its message and returns, so neither the success nor
                // the failure line is written.
                LogError(err.Message);
                return;
            }

            if (succeeded == true) 
            {
                LogInfo("Initilize device: Successful");
            }
            else
            {
                LogError("Initilize device: Failed");
            }
        }

        /// <summary>
        /// Same flow as InitilizeDevice: refresh active sensors, find the sensor by ID, call
        /// CloseDevice and log the outcome.
        /// </summary>
        private void CloseDevice(ASE_GenSensor_CloseDevice messageObj)
        {
            // Set active sensors
            SetActiveSensors();

            if ((messageObj == null) || (ActiveSensors == null))
            {
                return;
            }

            bool succeeded = false;

            try
            {
                IInlineSensor currentSensor = ActiveSensors.FirstOrDefault(s => s.SensorID() == messageObj.SensorID);
                if (currentSensor != null)
                {
                    succeeded = currentSensor.CloseDevice();
                }
            }
            catch (Exception err)
            {
                LogError(err.Message);
                return;
            }

            if (succeeded == true)
            {
                LogInfo("Close device: Successful");
            }
            else
            {
                LogError("Close device: Failed");
            }
        }

        private void PrepareMeasure(ASE_GenSensor_PrepareMeasure messageObj)
        {
            // Set active sensors
            SetActiveSensors();

            if ((messageObj == null) || (ActiveSensors == null))
            {
                return;
            }

            // Stays -1 when no active sensor matches; 1 means the sensor accepted, 0 that it
            // refused, and anything other than 1 is logged as a failure.
            int result = -1;

            try
            {
                IInlineSensor currentSensor = ActiveSensors.FirstOrDefault(s => s.SensorID() == messageObj.SensorID);
                if (currentSensor != null)
                {
                    result = currentSensor.PrepareForMeasure(messageObj.TransactionID, messageObj.ProgramID) ? 1 : 0;
                }
            }
            catch (Exception err)
            {
                LogError(err.Message);
                return;
            }

            if (result == 1)
            {
                LogInfo("Prepare measure: Successful");
            }
            else
            {
                LogError("Prepare measure: Failed");
            }
        }

        private void Measure(ASE_GenSensor_Measure messageObj, string sourceId)
        {
            // Set active sensors
            SetActiveSensors();

            if ((messageObj == null) || (ActiveSensors == null))
            {
                return;
            }

            String data = string.Empty;

            try
            {
                IInlineSensor currentSensor = ActiveSensors.FirstOrDefault(s => s.SensorID() == messageObj.SensorID);
                if (currentSensor != null)
                {
                    // data stays empty when Measure returns false or HasData reports nothing for
                    // the transaction.
                    if (currentSensor.Measure(messageObj.TransactionID, messageObj.ProgramID) == true)
                    {
                        if (currentSensor.HasData(messageObj.TransactionID) == true)
                        {
                            data = currentSensor.GetData(messageObj.TransactionID);
                        }
                    }

                    // Sent for every matched sensor, even with empty data, so the requester gets a
                    // reply whenever the sensor ID is active; an unmatched ID sends nothing.
                    SendDeviceData(messageObj.SensorID, messageObj.TransactionID, data, sourceId);
                }
            }
            catch (Exception err)
            {
                LogError(err.Message);
                return;
            }

            LogInfo("Measure: Successful");
        }

        /// <summary>
        /// Builds a device-data message carrying the sensor and transaction IDs and the measured
        /// text, addressed to destinationId; a null or empty sensorId sends nothing.
        /// </summary>
        private void SendDeviceData(string sensorId, string transactionId, string data, string destinationId)
        {
            if (string.IsNullOrEmpty(sensorId))
            {
                return;
            }

            try
            {
                ASE_GenSensor_DeviceData deviceData = new ASE_GenSensor_DeviceData();
                deviceData.SensorID = sensorId;
                deviceData.TransactionID = transactionId;
                deviceData.Data = data;

                // A false return from SendOutgoingMessage is logged; an exception logs its message
                // and returns before the final log line.
                if (!SendOutgoingMessage(deviceData, destinationId))
                {
                    LogError("Send device data failed -- ASE_GenSensor_DeviceData");
                }
            }
            catch (Exception err)
            {
                LogError(err.Message);
                return;
            }

            LogError("Send device data successful -- ASE_GenSensor_DeviceData");
        }

    }
}
