namespace MelsaNix
{
    /// <summary>
    /// Status codes of the line.
    /// </summary>
    public enum LineStatusCode
    {
        /// <summary>
        /// An unassigned LineStatusCode defaults to zero and reads as LineMoving, not Other.
        /// </summary>
        LineMoving = 0,
        InPosition = 1,
        Ready = 2,
        Measuring = 3,
        MeasureComplete = 4,
        Other = 5
    }

    /// <summary>
    /// Status codes of a process.
    /// </summary>
    public enum ProcessStatusCode
    {
        Initializing = 0,
        Ready = 1,
        Processing = 2,
        Stopped = 3
    }

    /// <summary>
    /// Status codes of the system.
    /// </summary>
    public enum SystemStatusCode
    {
        /// <summary>
        /// An unassigned SystemStatusCode defaults to zero and reads as Ready.
        /// </summary>
        Ready = 0,
        Active = 1,
        Error = 2,
        Other = 3
    }

    /// <summary>
    /// Types of notification destinations.
    /// </summary>
    public enum SOLLETIXNotificationType
    {
        /// <summary>
        /// Zero is the default of an unset field of this type, so a destination whose type was
        /// never assigned reads as UNDEFINED.
        /// </summary>
        UNDEFINED = 0,
        NOTIFY_USER = 1,
        NOTIFY_PLC = 2,
        NOTIFY_EMAIL = 3,
        NOTIFY_SMS = 4
    }
}
