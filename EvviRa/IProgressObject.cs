namespace EvviRa
{
    /// <summary>
    /// Polled by ProgressPopupViewModel from the UI dispatcher, so each member is read on that
    /// thread every 100 ms.
    /// </summary>
    public interface IProgressObject
    {
        /// <summary>
        /// Request to start process
        /// </summary>
        bool Start();

        /// <summary>
        /// Request to stop an executing process
        /// </summary>
        void Stop();

        /// <summary>
        /// Monitor updates
        /// </summary>
        bool StatusChanged { get; }

        /// <summary>
        /// Monitor completion
        /// </summary>
        bool IsRunning { get; }
        
        /// <summary>
        /// Monitor success
        /// </summary>
        bool IsSuccessful { get; }

        /// <summary>
        /// Monitor progress
        /// </summary>
        decimal PercentComplete { get; }
    }
}
