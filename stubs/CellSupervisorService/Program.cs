// Stand-in host of the Cell Supervisor service: CellSupervisorService.exe PORT DATAFILE OPTIONSFILE
// serves net.tcp://127.0.0.1:PORT/CellSupervisor until it is killed (OPTIONSFILE: the Options Manager
// stand-in's data file, for the users' privileges).
using System;
using System.ServiceModel;
using System.Threading;

namespace CellSupervisorService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            binding.MaxReceivedMessageSize = 4 * 1024 * 1024;
            var host = new ServiceHost(new CellSupervisorService(args[1], args[2]), new Uri("net.tcp://127.0.0.1:" + args[0] + "/"));
            host.AddServiceEndpoint(typeof(MelsaNix.ICellSupervisorWCFService), binding, "CellSupervisor");
            host.Open();
            OptionsManagerService.AcceptWakeup.Watch(host);
            Console.WriteLine("CellSupervisor listening on net.tcp://127.0.0.1:" + args[0] + "/CellSupervisor");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
