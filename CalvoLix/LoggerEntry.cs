/*
 * Holds one log record: its kind, a local timestamp and its text. Every constructor sets the time
 * to DateTime.Now, and the text setter normalizes whatever it is given.
 */
using System;

namespace CalvoLix
{
    /// <summary>
    /// Members take the values 0, 1 and 2 in this order; the pipe writer sends the value as a
    /// single byte, so reordering them changes what clients read.
    /// </summary>
    public enum LoggerEntryType
    {
        Information,
        Warning,
        Error
    }

    public class LoggerEntry
    {
        private LoggerEntryType prvEntryType;
        private DateTime prvEntryTime = System.DateTime.Now;
        private String prvEntryText = "";

        public LoggerEntry()
        {
        }

        public LoggerEntry(String text)
        {
            EntryTime = System.DateTime.Now;
            EntryType =  LoggerEntryType.Information;
            EntryText = text;
        }

        public LoggerEntry(LoggerEntryType type, String text)
        {
            EntryTime = System.DateTime.Now;
            EntryType = type;
            EntryText = text;
        }

        public DateTime EntryTime
        {
            get
            {
                return prvEntryTime;
            }
            set
            {
                prvEntryTime = value;
            }
        }

        public String EntryText
        {
            get
            {
                return prvEntryText;
            }
            set
            {
                // Null becomes an empty string and the rest is trimmed, so the getter never
                // returns null.
                prvEntryText = value;

                if (prvEntryText == null)
                {
                    prvEntryText = "";
                }

                prvEntryText = prvEntryText.Trim();
            }
        }

        public LoggerEntryType EntryType
        {
            get
            {
                return prvEntryType;
            }
            set
            {
                prvEntryType = value;
            }
        }
    }
}
