// Sends InitDevice, PrepareMeasure, Measure and CloseDevice for one sensor over the event bus at
// 127.0.0.1:PORT and prints the ASE_GenSensor_DeviceData reply to Measure.
// Usage: mono SensorCommand.exe <port> <sensorId> <transactionId> <programId>
using System;
using System.Threading;
using WAIASEventBusFoundation;
using WAIASEventBusFoundation.FixedSensorManager;
using WelnoTec;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.WriteLine("usage: SensorCommand.exe <port> <sensorId> <transactionId> <programId>");
            return 2;
        }
        EventBusClient client = new EventBusClient("SensorCommand");
        // Only DeviceData is registered, so SetFilters asks the bus for that message type alone
        // and the receive loop below sees no other kind.
        client.RegisterMessageObject((int)GenericEventMessageFactory.GenericEventMessageType.Sensor_DeviceData);
        // SetFilters runs only after Connect succeeds; either failure ends with exit code 1. A
        // port that is not a number makes Convert.ToInt32 throw.
        if (!client.Connect("127.0.0.1", Convert.ToInt32(args[0])) || !client.SetFilters())
        {
            Console.WriteLine("no event bus on 127.0.0.1:" + args[0]);
            return 1;
        }
        // The four commands go out back to back without waiting for any answer, so the reply to
        // Measure is read only after CloseDevice has been sent.
        client.Send(new ASE_GenSensor_InitDevice { SensorID = args[1] });
        client.Send(new ASE_GenSensor_PrepareMeasure { SensorID = args[1], TransactionID = args[2], ProgramID = args[3] });
        client.Send(new ASE_GenSensor_Measure { SensorID = args[1], TransactionID = args[2], ProgramID = args[3] });
        client.Send(new ASE_GenSensor_CloseDevice { SensorID = args[1] });
        GenericEventMessageObject reply = null;
        string from = "";
        // Polls at most 500 times with a 10 ms sleep, about five seconds or more, and stops at the
        // first message received.
        for (int i = 0; i < 500 && !client.Receive(ref reply, ref from); i++)
        {
            Thread.Sleep(10);
        }
        client.Disconnect();
        // The cast gives null both when nothing arrived and when the message is of another type;
        // both cases are reported the same way.
        ASE_GenSensor_DeviceData data = reply as ASE_GenSensor_DeviceData;
        if (data == null)
        {
            Console.WriteLine("no DeviceData reply");
            return 1;
        }
        Console.WriteLine("DeviceData from " + from.Trim() + ": sensor " + data.SensorID + ", transaction " + data.TransactionID + ", data '" + data.Data + "'");
        return 0;
    }
}
