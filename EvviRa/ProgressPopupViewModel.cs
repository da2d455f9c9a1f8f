/*
 * Popup view model that starts an IProgressObject and polls it on a DispatcherTimer, copying its
 * percentage into Progress. SetProcess starts the process and, only if Start succeeds, creates the
 * 100 ms timer. Each tick stops the timer and checks the process. When it has finished, the popup
 * closes with Ok on success, after Progress is set to 100, or with Cancel otherwise. While it
 * still runs, Progress is updated if StatusChanged is true and the timer is restarted. The single
 * button stops the process and the timer and closes with Cancel.
 */
using System;
using System.Windows.Threading;

namespace EvviRa
{
    public class ProgressPopupViewModel : PopupObject
    {
        /// <summary>
        /// The timer stays null until SetProcess gets a successful Start.
        /// </summary>
        DispatcherTimer _timer = null;
        Dispatcher      _dispatcher = null;
        /// <summary>
        /// Kept as an int, so a fractional percentage is truncated before it is shown.
        /// </summary>
        int             _progress = 0;
        IProgressObject _process = null;
 
        public ProgressPopupViewModel(string cancelText, Dispatcher dispatcher)
        {
            Option1Text = cancelText;
            Option1Command = new RelayCommand(p => this.OnCancel(), null);
            _progress = 0;
            _dispatcher = dispatcher;
        }

        // 0-100       
        public int Minimum 
        {
            get { return 0; }
        }

        public int Maximum
        {
            get { return 100; }
        }

        public decimal Progress
        {
            get { return _progress; }
        }

        public IProgressObject Process
        {
            get { return _process; }
        }

        /// <summary>
        /// Set the process that will be monitored in this view model.
        /// <returns>True if start succeeds, otherwise False</returns>
        /// </summary>
        public bool SetProcess(IProgressObject i_Obj)
        {
            bool startSucceed = false;

            // Only one process is available at a time, prohibit attempts to 
            // set a process every time this view model is bound to a view 
            // model

            if (_process != null)
            {
                if (_process.IsRunning)
                {
                    return false;
                }
            }

            // Progress resets before the null check, so even a rejected null argument clears the
            // shown progress.
            _progress = 0;
            OnPropertyChanged("Progress");

            if (i_Obj == null)
                return false;

            _process = i_Obj;
            // If Start fails, no timer is created, but _process still refers to the new object.
            startSucceed = _process.Start();

            if (startSucceed == false)
                return false;

            // The timer uses a 100 ms interval and runs PollRoutine on the supplied dispatcher.
            _timer = new DispatcherTimer(
                new TimeSpan(0, 0, 0, 0, 100),
                DispatcherPriority.Normal,
                PollRoutine,
                _dispatcher);

            _timer.Start();

            return startSucceed;
        }

        private void OnCancel()
        {
            if (_process != null)
                _process.Stop();

            // The timer is null if Cancel is pressed before any process has started, and the catch
            // absorbs the resulting exception.
            try
            {
                _timer.Stop();
            }
            catch
            {
                // Eat any exceptions
            }

            CloseWithResult(PopupResult.Cancel);
        }

        /// <summary>
        /// Stopping the timer at the start of every tick, and restarting it only while the process
        /// runs, means no tick fires after the popup closes.
        /// </summary>
        private void PollRoutine(object obj, EventArgs e)
        {
                _timer.Stop();

                // If done, shut timer down and return result

                if (_process.IsRunning == false)
                {
                    if (_process.IsSuccessful == true)
                    {
                        // Progress is raised to Maximum before closing, so a finished run shows
                        // 100 even if the last reported percentage was lower.
                        OnDone();

                        CloseWithResult(PopupResult.Ok);
                    }
                    else
                        CloseWithResult(PopupResult.Cancel);
                }
                else
                {
                    if (_process.StatusChanged == true)
                    {
                        // For example, a PercentComplete of 42.7 becomes 42.
                        _progress = (int)_process.PercentComplete;
                        OnPropertyChanged("Progress");
                    }
                    // Repetitively launch timer till the process finishes
                    _timer.Start();
                }
        }

        private void OnDone()
        {
            _progress = Maximum;
            OnPropertyChanged("Progress");
        }
    }
}
