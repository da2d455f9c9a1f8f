using System;
using System.Management;
using System.Collections.Generic;

namespace WelnoTec
{

    /// <summary>
    /// Describes specific error type read from WMI provider.
    /// </summary>
    public class SystemErrorEntry
    {
        /// <summary>
        /// Indicate whether this error requires/indicates an "emergency stop"
        /// </summary>
        public bool Critical = false;

        /// <summary>
        /// Error code form WMI provider.
        /// </summary>
        public String ErrorCode = "";

        /// <summary>
        /// One-line description of error from WMI provider.
        /// </summary>
        public String ErrorDescBrief = "";

        /// <summary>
        /// Long error description from WMI provider.
        /// </summary>
        public String ErrorDescLong = "";

        /// <summary>
        /// Default constructor - does nothing
        /// </summary>
        public SystemErrorEntry() { }

        /// <summary>
        /// Parameterized constructor. Critical is set to false
        /// </summary>
        /// <param name="errorcode">Error code as string.</param>
        /// <param name="errordescbrief">Brief (1-line) error description</param>
        /// <param name="errordesclong">Long error description</param>
        public SystemErrorEntry(String errorcode, String errordescbrief, String errordesclong)
        {
            // Critical is set explicitly, so this constructor always yields a non-critical entry
            // and callers must use the four-argument overload to flag an emergency stop.
            this.Critical = false;
            // Each text argument is trimmed, so none of the three may be null; passing null throws
            // NullReferenceException instead of storing an empty value.
            this.ErrorCode = errorcode.Trim();
            this.ErrorDescBrief = errordescbrief.Trim();
            this.ErrorDescLong = errordesclong.Trim();
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="critical">Set Critical to true/false</param>
        /// <param name="errorcode">Error code as string.</param>
        /// <param name="errordescbrief">Brief (1-line) error description</param>
        /// <param name="errordesclong">Long error description</param>
        public SystemErrorEntry(bool critical, String errorcode, String errordescbrief, String errordesclong)
        {
            // The same trimming rules apply here: errorcode and both descriptions must be
            // non-null.
            this.Critical = critical;
            this.ErrorCode = errorcode.Trim();
            this.ErrorDescBrief = errordescbrief.Trim();
            this.ErrorDescLong = errordesclong.Trim();
        }


    } // End of SystemErrorEntry





    /// <summary>
    /// Collection of SystemError objects
    /// </summary>
    class SystemErrorEntryCollection : System.Collections.Generic.List<SystemErrorEntry>
    {
        /// <summary>
        /// True, if collection contains at least one critical (.Critical = true) error entry
        /// </summary>
        public bool HasCriticalErrors
        {
            // Evaluated fresh on every read by scanning the list, so the result always reflects
            // the current entries.
            get
            {
                int i = 0;

                // An empty list has no critical errors; the loop below would give the same result,
                // so this check only returns early.
                if (this.Count < 1)
                {
                    // Zero errors, Critical = false
                    return false;
                }

                for (i = 0; i < this.Count; i++)
                {
                    // Returns on the first critical entry found, so the result does not depend on
                    // how many critical entries there are or their order.
                    if (true == this[i].Critical)
                    {
                        // Return - critical error found
                        return true;
                    }
                }

                // No critical error found
                return false;
            }
        }

    } // End of SystemErrorEntryCollection
}
