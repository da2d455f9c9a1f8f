/*
 * Builds WCF client factories and channels for the configuration service, in the same way as the
 * cell-supervisor proxy: NetTcp with security mode None, a fresh opened factory on each GetFactory
 * call, and fault handlers that close or abort and then throw ApplicationException.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace CellSupervisor
{
    public class ConfigServiceProxy
    {
        private System.ServiceModel.ChannelFactory<RenmeVex.IConfigWCFService> _factory;

        public ConfigServiceProxy()
        {
        }
        #region"interface for client"

        /// <summary>
        /// Returns null when the address is null or empty.
        /// </summary>
        public RenmeVex.IConfigWCFService GetChannel(string address)
        {
            System.ServiceModel.NetTcpBinding bind = new System.ServiceModel.NetTcpBinding();
            bind.Security.Mode = System.ServiceModel.SecurityMode.None;          
            return this.CreateChannel<RenmeVex.IConfigWCFService>(bind, address);
        }

        /// <summary>
        /// The caller owns the returned factory and must close or abort it.
        /// </summary>
        public ChannelFactory<RenmeVex.IConfigWCFService> GetFactory(string address)
        {
            System.ServiceModel.NetTcpBinding bind = new System.ServiceModel.NetTcpBinding();
            bind.Security.Mode = System.ServiceModel.SecurityMode.None;
            return this.CreateFactoryInstance<RenmeVex.IConfigWCFService>(bind, address);
        }

        #endregion
        #region"core definiations"

        public T CreateChannel<T>(Binding binding, string endpointAddress)
        {
            ChannelFactory<T> factory = GetFactory<T>(binding, endpointAddress);
            if (factory == null)
            {
                return default(T);
            }
            T channel = factory.CreateChannel();
            ((IClientChannel)channel).Faulted += new EventHandler(ChannelFaulted);
            return channel;
        }

        /// <summary>
        /// Close is tried first; if it throws, Abort still releases the channel before the
        /// exception is raised.
        /// </summary>
        private void ChannelFaulted(object sender, EventArgs e)
        {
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
                // The created factory is returned without being kept in _factory.
                return CreateFactoryInstance<T>(binding, endpointAddress);
            }
            return _factory as ChannelFactory<T>;
        }

        private ChannelFactory<T> CreateFactoryInstance<T>(Binding binding, string endpointAddress)
        {
            ChannelFactory factory = null;
            if (!string.IsNullOrEmpty(endpointAddress))
            {
                // Only a non-empty address builds a factory, and it is opened before it is
                // returned.
                factory = new ChannelFactory<T>(binding, new EndpointAddress(endpointAddress));
                factory.Faulted += new EventHandler(FactoryFaulted);
                factory.Open();
            }
            return factory as ChannelFactory<T>;
        }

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
