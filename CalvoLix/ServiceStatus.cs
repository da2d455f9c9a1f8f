/*
 * Holds a service's license state and start and end times, plus a change flag that callers consume
 * by reading it; Reset returns every field to its starting value.
 */
using System;

namespace CalvoLix
{
    public class ServiceStatus
    {
        private bool _isChanged = true;
        public bool IsChanged {
            get {
                // Reading clears the flag, so only the first read after construction or Reset
                // returns true, and the lock keeps two readers from both seeing true.
                lock (this) {
                    bool temp = _isChanged;
                    _isChanged = false;
                    return temp;
                }
            }
        }
        private bool _isLicensed = false;
        public bool IsLicensed {
            set { _isLicensed = value; }
            get { return _isLicensed; }
        }

        /// <summary>
        /// Each date field starts at the same fixed default, which Reset writes back.
        /// </summary>
        private DateTime _licenseExpiration = new DateTime(2000, 1, 1);
        public DateTime LicenseExpiration {
            set { _licenseExpiration = value; }
            get { return _licenseExpiration; }
        }


        private DateTime _timeStarted = new DateTime(2000, 1, 1);
        public DateTime TimeStarted {
            set { _timeStarted = value; }
            get { return _timeStarted; }
        }
        private DateTime _timeEnded = new DateTime(2000, 1, 1);
        public DateTime TimeEnded {
            set { _timeEnded = value; }
            get { return _timeEnded; }
        }

        public void Reset() {
            _isChanged = true;
            _isLicensed = false;
            _licenseExpiration = new DateTime(2000, 1, 1);
            _timeStarted = new DateTime(2000, 1, 1);
            _timeEnded = new DateTime(2000, 1, 1);
        }
    }
}
