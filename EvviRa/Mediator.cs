/*
 * Queues messages posted from any thread and delivers them on the dispatcher thread that built the
 * Mediator, through a 10 ms DispatcherTimer. Posting works only while running. Start clears the
 * queue and starts the timer, and Stop only sets a flag that the next tick acts on. Each tick
 * removes up to 50 messages under the lock and raises MediatorMessageReceived for each one outside
 * it. Messages posted by handlers wait for a later tick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace EvviRa
{
    public class Mediator
    {
        Queue<MediatorMessage> _mediatorQueue = new Queue<MediatorMessage>();
        private DispatcherTimer _mediatorTimer = null;

        public event MediatorMessageTransferDelegate MediatorMessageReceived;

        private bool _isRunning = false;
        private bool _cancel = false;

        public Mediator()
        {
            // The timer is bound to the constructing thread's dispatcher, so ticks and handlers
            // run on that thread.
            _mediatorTimer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher.CurrentDispatcher);
            _mediatorTimer.Interval = TimeSpan.FromMilliseconds(10);
            _mediatorTimer.Tick += new EventHandler(_mediatorTimer_Tick);
        }

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
        }

        /// <summary>
        /// Returns false if already running with no Stop pending. After Stop but before the next
        /// tick, this clears the queue, cancels the pending stop so the timer keeps running, and
        /// returns true.
        /// </summary>
        public bool Start()
        {
            if (IsRunning == true && _cancel == false)
            {
                //-- Do nothing as we're already active (a pending Stop falls through to a restart)
                //
                return false;
            }

            //
            //-- This guarantees an empty message Q
            //
            lock (_mediatorQueue)
            {
                 _mediatorQueue.Clear();
            }

            _cancel = false;
            _mediatorTimer.Start();
            _isRunning = true;

            return true;
        }

        /// <summary>
        /// Deferred: messages can still be posted and stay queued until the next tick stops the
        /// timer. A later Start discards them.
        /// </summary>
        public void Stop()
        {
            if (_isRunning == false)
            {
                return;
            }

            _cancel = true; 
        }

        public bool PostMediatorMessage(MediatorMessage msg)
        {
            if (_isRunning == false)
            {
                return false;
            }

            //-- This is a thread safe set
            //
            lock (_mediatorQueue)
            {
                _mediatorQueue.Enqueue(msg);
            }

            return true;
        }

        /// <summary>
        /// The timer is disabled while the batch is handled, so no tick re-enters while a handler
        /// is running, including one blocked in ShowPopup's nested dispatcher loop. Delivery
        /// resumes when the method re-enables it.
        /// </summary>
        private void _mediatorTimer_Tick(object sender, EventArgs e)
        {
            //
            //-- NOTE:  If the below code takes too long to exec, you can disable and
            //          reenabled the timer at the end of this method...
            //
            _mediatorTimer.IsEnabled = false;
            MediatorMessage[] msgs = null;
            int idx;


            // A pending Stop takes effect here, leaving any queued messages in place.
            if (_cancel == true)
            {
                _mediatorTimer.Stop();
                _isRunning = false;
                return;
            }
            
            if (_mediatorQueue.Count < 1)
            {
                _mediatorTimer.IsEnabled = true;
                return;
            }

            //
            //-- This is a thread safe set
            //
            lock (_mediatorQueue)
            {
                // The batch is capped at 50 per tick; for example, 120 queued messages go out as
                // 50, 50 and 20 over three ticks.
                if (_mediatorQueue.Count > 50)
                {
                    msgs = new MediatorMessage[50];
                }
                else
                {
                    msgs = new MediatorMessage[_mediatorQueue.Count];
                }

                for (idx = 0; idx < msgs.Length; idx++)
                {
                    msgs[idx] = _mediatorQueue.Dequeue();
                }
            }

            //
            //-- Send out the messages
            //
            if (MediatorMessageReceived != null)
            {
                // With no subscribers, the dequeued batch is dropped.
                for (idx = 0; idx < msgs.Length; idx++)
                {
                    MediatorMessageReceived(this, msgs[idx]);
                }
            }

            _mediatorTimer.IsEnabled = true;
        }

    }
}
