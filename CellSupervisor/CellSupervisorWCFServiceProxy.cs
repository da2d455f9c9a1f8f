/*
 * Creates WCF client factories and channels for the cell-supervisor service over NetTcp with
 * security mode None. GetFactory(address) returns a fresh, opened factory that the caller must
 * close. GetChannel goes through CreateChannel<T>, which gets a factory from GetFactory<T>,
 * creates a channel and attaches a fault handler. The fault handlers for channels and factories
 * both shut the object down and then throw an ApplicationException.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace CellSupervisor
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class CellSupervisorWCFServiceProxy
    {
        private System.ServiceModel.ChannelFactory<MelsaNix.ICellSupervisorWCFService> _factory;

        public CellSupervisorWCFServiceProxy()
        {
        }
        #region"interface for client"
        /// <summary>
        /// Returns null when the address is null or empty, because no factory is built.
        /// </summary>
        public MelsaNix.ICellSupervisorWCFService GetChannel(string address)
        {
            System.ServiceModel.NetTcpBinding bind = new System.ServiceModel.NetTcpBinding();
            bind.Security.Mode = System.ServiceModel.SecurityMode.None;
            return this.CreateChannel<MelsaNix.ICellSupervisorWCFService>(bind, address);
        }

        /// <summary>
        /// Each call makes a new factory, so calling it twice gives two independent factories.
        /// </summary>
        public ChannelFactory<MelsaNix.ICellSupervisorWCFService> GetFactory(string address)
        {
            System.ServiceModel.NetTcpBinding bind = new System.ServiceModel.NetTcpBinding();
            bind.Security.Mode = System.ServiceModel.SecurityMode.None;
            return this.CreateFactoryInstance<MelsaNix.ICellSupervisorWCFService>(bind, address);        
        }

        #endregion
        #region"core definiations"

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public T CreateChannel<T>(Binding binding, string endpointAddress)
        {
            ChannelFactory<T> factory = this.GetFactory<T>(binding, endpointAddress);
            if (factory == null)
            {
                // default(T) is null for the interface type, so callers must check for null.
                return default(T);
            }
            T channel = factory.CreateChannel();
            ((IClientChannel)channel).Faulted += new EventHandler(ChannelFaulted);
            return channel;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails")]
        private void ChannelFaulted(object sender, EventArgs e)
        {
            // Close is tried first; if it throws, as it does on a faulted object, Abort releases
            // the channel anyway.
            IClientChannel channel = (IClientChannel)sender;
            try
            {
                channel.Close();
            }
            catch
            {
                channel.Abort();
            }
            throw new ApplicationException("Exc_ChannelFailure");
        }

        public ChannelFactory<T> GetFactory<T>(Binding binding, string endpointAddress)
        {
            if (_factory == null)
            {
                // The new factory is handed back and is not kept in _factory.
                return this.CreateFactoryInstance<T>(binding, endpointAddress);
            }
            return _factory as ChannelFactory<T>;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "factory=new System.ServiceModel.ChannelFactory<T>(binding,endpointAddress)"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private ChannelFactory<T> CreateFactoryInstance<T>(Binding binding, string endpointAddress)
        {
            ChannelFactory factory = null;
            // A null or empty address gives a null factory, which CreateChannel<T> turns into
            // default(T).
            if (!string.IsNullOrEmpty(endpointAddress))
            {
                factory = new ChannelFactory<T>(binding, new EndpointAddress(endpointAddress));
                factory.Faulted += new EventHandler(FactoryFaulted);
                // The factory is opened before it is returned, so callers can create channels
                // straight away.
                factory.Open();
            }
            return factory as ChannelFactory<T>;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails")]
        private void FactoryFaulted(object sender, EventArgs args)
        {
            ChannelFactory factory = (ChannelFactory)sender;
            try
            {
                factory.Close();
            }
            catch
            {
                factory.Abort();
            }
            throw new ApplicationException("Exc_ChannelFactoryFailure");
        }


        #endregion

    }
}
