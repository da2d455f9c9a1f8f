// Part of the stand-ins' WCF host (Options Manager and Cell Supervisor stand-ins), for two races in Mono's
// net.tcp listener (TcpChannelListener) that leave a new connection unserved, and the site's request in
// its channel Open with it, until the next connection arrives or the accept times out (the binding's
// ReceiveTimeout, 10 minutes):
// - its accepting thread finds the queue of accepted connections empty and then registers a wait handle;
//   a connection queued between the two signals no one. A watch signals the waiting thread whenever a
//   connection is queued.
// - it walks its list of open channels for each new connection while a closing channel removes itself
//   from that list; the walk throws and the connection is dropped. The list is kept empty (it only serves
//   that walk).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace OptionsManagerService
{
    public static class AcceptWakeup
    {
        public static void Watch(ServiceHost host)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            foreach (ChannelDispatcherBase dispatcher in host.ChannelDispatchers)
            {
                object listener = dispatcher.Listener;
                FieldInfo inner;
                // the TCP listener is wrapped by the transaction-flow listener
                while ((inner = listener.GetType().GetField("inner_listener", flags)) != null)
                    listener = inner.GetValue(listener);
                FieldInfo queued = listener.GetType().GetField("accepted_clients", flags);
                FieldInfo waiting = listener.GetType().GetField("accept_handles", flags);
                FieldInfo tracked = listener.GetType().GetField("accepted_channels", flags);
                if (queued == null || waiting == null || tracked == null)
                    continue;
                tracked.SetValue(listener, Activator.CreateInstance(typeof(Untracked<>).MakeGenericType(tracked.FieldType.GetGenericArguments())));
                var clients = (ICollection)queued.GetValue(listener);
                var handles = (IList)waiting.GetValue(listener);
                new Thread(() =>
                {
                    while (true)
                    {
                        Thread.Sleep(50);
                        try
                        {
                            if (clients.Count > 0 && handles.Count > 0)
                                ((EventWaitHandle)handles[0]).Set();
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // the handle was removed meanwhile: its thread is awake
                        }
                    }
                }) { IsBackground = true }.Start();
            }
        }

        private class Untracked<T> : SynchronizedCollection<T>
        {
            protected override void InsertItem(int index, T item)
            {
            }
        }
    }
}
