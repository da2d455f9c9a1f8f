/*
 * Requests the connection table over the event bus and waits up to five seconds for the reply. It
 * returns null if the client cannot connect, the filters cannot be set, or no message arrives in
 * time.
 */
using WelnoTec;
using WAIASEventBusFoundation;

namespace CellSupervisor
{
    public static class ConnectionHelper
    {
        #region Event Bus - get Database Connection
        public static ASESys_ConnectionTableResponse GetConnectionResponse()
        {
            EventBusClient client = new EventBusClient("CellSupervisorWebApp");
            // Registering the response type lets the client turn incoming messages of that type
            // into ASESys_ConnectionTableResponse objects.
            client.RegisterMessageObject((int)GenericEventMessageFactory.GenericEventMessageType.ASESys_ConnectionTableResponse, typeof(ASESys_ConnectionTableResponse));
            // The EventBusAddress/EventBusPort settings (Web.config) point the client at one event bus
            // instead of the broadcast discovery.
            string busAddress = System.Configuration.ConfigurationManager.AppSettings["EventBusAddress"];
            // When an address is set, EventBusPort must also be set and hold an integer, or
            // int.Parse throws.
            bool connected = string.IsNullOrEmpty(busAddress) ? client.Connect()
                : client.Connect(busAddress, int.Parse(System.Configuration.ConfigurationManager.AppSettings["EventBusPort"]));
            if (!connected) { return null; }
            if (!client.SetFilters()) { client.Disconnect(); return null; }

            ASESys_ConnectionTableRequest request = new ASESys_ConnectionTableRequest();
            client.Send(request);

            ASESys_ConnectionTableResponse response = null;
            GenericEventMessageObject retObj = null;
            string from = string.Empty;

            System.DateTime timeToQuit = System.DateTime.Now;
            System.DateTime timeNow = System.DateTime.Now;
            timeToQuit = timeToQuit.AddSeconds(5);
            // Polls every 10 ms and takes the first message received as the response.
            while (timeToQuit > timeNow)
            {
                if (client.ReceivedMessages > 0)
                {
                    // A failed Receive leaves the response null.
                    if (!client.Receive(ref retObj, ref from)) { break; }
                    response = (ASESys_ConnectionTableResponse)retObj;
                    break;
                }
                System.Threading.Thread.Sleep(10);
                timeNow = System.DateTime.Now;
            }
            // The client is disconnected on both success and timeout.
            client.Disconnect();
            return response;
        }
        #endregion
    }
}
