// Stand-in host of the Options Manager service: OptionsManagerService.exe PORT DATAFILE serves
// net.tcp://127.0.0.1:PORT/OptionsManager until it is killed.
using System;
using System.ServiceModel;
using System.Threading;

namespace OptionsManagerService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            var host = new ServiceHost(new OptionsManagerService(args[1]), new Uri("net.tcp://127.0.0.1:" + args[0] + "/"));
            host.AddServiceEndpoint(typeof(RenmeVex.IConfigWCFService), binding, "OptionsManager");
            host.Open();
            AcceptWakeup.Watch(host);
            Console.WriteLine("OptionsManager listening on net.tcp://127.0.0.1:" + args[0] + "/OptionsManager");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
