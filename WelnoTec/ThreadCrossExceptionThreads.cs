namespace WelnoTec
{
    //=============================================================================
    /// <summary>
    /// A method/delegate for BackgroundWorkerThread-thread to be called and started from ThreadBase ctors for threaded operation
    /// </summary>
    public delegate void ThreadBaseWorkerThreadDelegate();
}
