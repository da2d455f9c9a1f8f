using System;
using System.Threading;

namespace CalvoLix
{
    delegate void ThreadBaseWorkerThreadDelegate();

    /// <summary>
    /// Runs one worker delegate on its own thread. Stopping only raises a flag, which the worker
    /// must poll through IsCanceled.
    /// </summary>
    class ThreadBase
    {
        private volatile bool prvIsRunning;
        protected volatile bool prvCancel;
        private Thread prvThread;
        private string prvErrorText = "";
        private bool prvError;
        private ThreadBaseWorkerThreadDelegate prvThreadBaseWorkerThread;

        public ThreadBase()
        {
        }

        public bool HasError
        {
            get
            {
                return prvError;
            }
        }

        public String ErrorText
        {
            get
            {
                return prvErrorText;
            }
        }

        // -----------------------------------------------------------
        // Thread Interface Routines
        // -----------------------------------------------------------
        public bool IsRunning
        {
            get
            {
                return prvIsRunning;
            }
        }

        public bool IsCanceled
        {
            get
            {
                return prvCancel;
            }
        }


        /// <summary>
        /// Sleeps a thread for specified milliseconds
        /// </summary>
        public void SleepThread(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Begins a worker thread passin a delegate object with the particular 
        /// work mode to execute
        /// </summary>
        public bool StartThread(ThreadBaseWorkerThreadDelegate worker)
        {
            ThreadStart ts;
            int i;

            if (IsRunning)
            {
                return false;
            }

            if (worker == null)
            {
                return false;
            }

            prvCancel = false;
            prvThreadBaseWorkerThread = worker;
            ts = new ThreadStart(WorkerThreadWrapperFunc);
            prvThread = new Thread(ts);
            prvThread.Start();

            // A worker that already returned within the polling interval has ended its thread,
            // which counts as started too.
            for (i = 0; i < 500; i++)
            {
                if (prvIsRunning || !prvThread.IsAlive)
                {
                    break;
                }
                Thread.Sleep(10);
            }

            if (prvIsRunning || !prvThread.IsAlive)
            {
                return true;
            }

            return false;
        }

        public bool StopThread()
        {
            int i;

            // A thread that is not running counts as stopped.
            if (!prvIsRunning)
            {
                return true;
            }

            prvCancel = true;

            // Waits up to 5 seconds for the worker to return; false means it is still running.
            for (i = 0; i < 500; i++)
            {
                if (!prvIsRunning)
                {
                    break;
                }
                Thread.Sleep(10);
            }

            if (!prvIsRunning)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Thread entry point wrapper which calls the delegate...Looks odd, but it saves
        /// us having to rewrite code...
        /// </summary>
        protected void WorkerThreadWrapperFunc()
        {
            // IsRunning is true only from just before the delegate is called until it returns or
            // throws; an exception is kept in HasError and ErrorText.
            prvIsRunning = true;
            try
            {
                prvThreadBaseWorkerThread();
            }
            catch (Exception ex)
            {
                prvErrorText = ex.Message;
                prvError = true;
            }
            prvIsRunning = false;
        }
    }
}
