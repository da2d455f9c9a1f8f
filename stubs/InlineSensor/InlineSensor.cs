// Stand-in for a sensor device plug-in (an IInlineSensor DLL loaded by SelviVia from the ASSensors
// folder). No device is driven: the sensor "SENSOR1" must be initialised and prepared for a
// transaction before it measures it, and its measured data is computed from the command.
using System.Collections.Generic;
using WAIASSensorInterface;

namespace InlineSensor
{
    public class InlineSensor : IInlineSensor
    {
        private bool prvInitialized = false;
        private readonly Dictionary<string, string> prvPrepared = new Dictionary<string, string>();
        private readonly Dictionary<string, string> prvData = new Dictionary<string, string>();

        public string SensorID()
        {
            return "SENSOR1";
        }

        public bool InitDevice()
        {
            prvInitialized = true;
            return true;
        }

        public bool CloseDevice()
        {
            prvInitialized = false;
            prvPrepared.Clear();
            return true;
        }

        public bool PrepareForMeasure(string transactionid, string programid)
        {
            if (prvInitialized == false)
            {
                return false;
            }
            prvPrepared[transactionid] = programid;
            return true;
        }

        /// <summary>
        /// Only a transaction prepared with the same program is measured.
        /// </summary>
        public bool Measure(string transactionid, string programid)
        {
            string prepared;
            if (prvInitialized == false || prvPrepared.TryGetValue(transactionid, out prepared) == false || prepared != programid)
            {
                return false;
            }
            prvPrepared.Remove(transactionid);
            prvData[transactionid] = SensorID() + ";" + transactionid + ";" + programid;
            return true;
        }

        public bool HasData(string transactionid)
        {
            return prvData.ContainsKey(transactionid);
        }

        public string GetData(string transactionid)
        {
            string data;
            prvData.TryGetValue(transactionid, out data);
            prvData.Remove(transactionid);
            return data ?? "";
        }
    }
}
