/*
 * Message classes for sensor commands and results. Each sets its wire id in its parameterless
 * constructor and carries string fields that XmlSerializer writes as elements. SensorID names the
 * device; PrepareMeasure, Measure and DeviceData also carry a TransactionID that ties a result to
 * a transaction.
 */
using Ids = WAIASEventBusFoundation.GenericEventMessageFactory.GenericEventMessageType;

namespace WAIASEventBusFoundation.FixedSensorManager
{
    public class ASE_GenSensor_InitDevice : GenericEventMessageObject
    {
        /// <summary>
        /// Defaults to empty rather than null, so an unset id is still written as an element.
        /// </summary>
        public string SensorID { get; set; } = "";

        public ASE_GenSensor_InitDevice() : base(Ids.Sensor_InitDevice)
        {
        }
    }

    public class ASE_GenSensor_CloseDevice : GenericEventMessageObject
    {
        public string SensorID { get; set; } = "";

        public ASE_GenSensor_CloseDevice() : base(Ids.Sensor_CloseDevice)
        {
        }
    }

    public class ASE_GenSensor_PrepareMeasure : GenericEventMessageObject
    {
        public string SensorID { get; set; } = "";
        public string TransactionID { get; set; } = "";
        public string ProgramID { get; set; } = "";

        /// <summary>
        /// ProgramID and TransactionID are passed on unchanged; the message checks neither of them.
        /// </summary>
        public ASE_GenSensor_PrepareMeasure() : base(Ids.Sensor_PrepareMeasure)
        {
        }
    }

    public class ASE_GenSensor_Measure : GenericEventMessageObject
    {
        public string SensorID { get; set; } = "";
        public string TransactionID { get; set; } = "";
        public string ProgramID { get; set; } = "";

        public ASE_GenSensor_Measure() : base(Ids.Sensor_Measure)
        {
        }
    }

    /// <summary>
    /// A sensor's measured data, sent back to the Measure command's sender.
    /// </summary>
    public class ASE_GenSensor_DeviceData : GenericEventMessageObject
    {
        public string SensorID { get; set; } = "";
        public string TransactionID { get; set; } = "";
        /// <summary>
        /// The measured data as one string.
        /// </summary>
        public string Data { get; set; } = "";

        public ASE_GenSensor_DeviceData() : base(Ids.Sensor_DeviceData)
        {
        }
    }
}
