using System;
using System.Threading; 
using System.Runtime.InteropServices;

namespace WelnoTec {
    /// <summary>
    /// Provides functionality similar to a normal .Net stopwatch object, however the internals use 
    /// the 64-bit Kernel function GetTickCount64.
    /// Since this is a IDisposable, use the using keyword whenever possible.
    /// </summary>
    public class SystemStopwatch : IDisposable {
        [DllImport("kernel32.dll")] private static extern ulong GetTickCount64();

        private ulong _start;
        private ulong _elapsed;
        private Thread _thread;
        private bool _disposed;
        private bool _cancel;
        private ulong _interval;
        private Boolean _finished = true;

        public bool Finished {
            get { return _finished; }
        }

        public long Elapsed
        {
            get { return (long)_elapsed; }
        }

        /// <summary>
        /// Starts a new thread which simulates a stopwatch. The interval input integer must be at least 10 or the value will default
        /// to 10 milliseconds.
        /// </summary>
        /// <param name="interval">Integer measuring milliseconds</param>
        public void Start(int interval)
        {
            ulong internalInterval = 0;
            _finished = false;

            // Intervals below 10 milliseconds, including zero and negative values, are raised to
            // 10.
            if (interval < 10)
            {
                internalInterval = 10;
            }
            else
            {
                internalInterval = (ulong)interval;
            }

            _start = GetTickCount64();
            _interval = _start + internalInterval;
            _elapsed = 0;
            _cancel = false;
            _thread = new Thread(new ThreadStart(WorkerThread));
            _thread.Start();
        }

        /// <summary>
        /// You can call this method at any time and it will bring the stopwatch to an end.
        /// </summary>
        public void Stop()
        {
             // Stop does nothing on a stopwatch that was never started, because _finished starts
             // as true.
             if (_finished) return;
            _cancel = true;
            // The join waits at most one second, so Stop can return while the worker is still
            // running.
            _thread.Join(1000);
        }

        /// <summary>
        /// Keeps running until the interval end tick is reached or until class level bool _cancel = true. On every run we check time and calculate
        /// the new value for _elapsed.
        /// </summary>
        private void WorkerThread()
        {
            ulong tickCount = 0;

            tickCount = GetTickCount64();
            // _interval holds an absolute end tick, not a length; for example a start of 5000 with
            // an interval of 250 ends at tick 5250.
            while (_interval > tickCount)
            {
                // Elapsed is refreshed before the cancel check, so a cancelled run still reports
                // time up to the last sample.
                _elapsed = tickCount - _start;
                if (_cancel)
                {
                    break;
                }
                // The one-millisecond sleep keeps the loop from spinning a core, so elapsed values
                // advance in steps of at least that size.
                System.Threading.Thread.Sleep(1);
                tickCount = GetTickCount64(); 
            }

            // After the loop, elapsed is measured once more, so on a normal finish it is at least
            // the requested interval.
            _elapsed = tickCount - _start;
            _finished = true;
        }

        /// <summary>
        /// Part of the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            if(_disposed) return;
            Stop();
            _disposed = true;
        }
    }
}
