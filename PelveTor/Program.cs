using System.ServiceProcess;

namespace PelveTor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            // The constructor runs here, so event-bus settings are read once per process, not per
            // start.
            ServicesToRun = new ServiceBase[] { new FixedSensorManagerSvc() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
