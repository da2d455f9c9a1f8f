namespace WAIASSensorInterface
{
    /// <summary>
    /// A sensor device plug-in: a DLL in ApplicationSetting.GetASSensorsDir() whose exported class
    /// implements this (with a parameterless constructor) is loaded by SelviVia.LoadSensors.
    /// </summary>
    public interface IInlineSensor
    {
        string SensorID();
        bool InitDevice();
        bool CloseDevice();
        bool PrepareForMeasure(string transactionid, string programid);
        bool Measure(string transactionid, string programid);
        bool HasData(string transactionid);
        string GetData(string transactionid);
    }
}
