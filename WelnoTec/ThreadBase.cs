/*
 * Runs one worker delegate on its own thread and tracks whether it is running, canceled or has
 * reported an error. StartThread resets the error and cancel state, starts the worker through a
 * wrapper that sets IsRunning around the call, and waits briefly for it to begin. StopThread sets
 * the cancel flag, which the worker must poll through prvCancel or IsCanceled, and then waits for
 * the worker to finish.
 */
using System;
using System.Threading;

namespace WelnoTec
{
    public class ThreadBase
{
    #region Private Variables...

    private bool prvIsRunning = false;
    /// <summary>
    /// Protected so derived workers can read and set the cancel request.
    /// </summary>
    protected bool prvCancel = false;
    private Thread prvThread;

    private bool prvError = false;
    private string prvErrorText = "";
    private ThreadBaseWorkerThreadDelegate prvThreadBaseWorkerThread;

    public ThreadBase()
    {
    }

    public bool HasError
    {
        get { return prvError; }
    }

    public string ErrorText
    {
        get { return prvErrorText; }
    }

    #endregion

    #region Public Variables...

    public bool IsRunning
    {
        get { return prvIsRunning; }
    }

    public bool IsCanceled
    {
        get { return prvCancel; }
    }

    #endregion

    #region Public Methods...

    public void SleepThread(int milliseconds)
    {
        Thread.Sleep(milliseconds);
    }

    /// <summary>
    /// Records an error for the caller to read through HasError and ErrorText, with null stored as
    /// empty text. Both stay set until the next StartThread.
    /// </summary>
    public void SetError(string text)
    {
        if (text == null)
        {
            prvErrorText = "";
        }
        else
        {
            prvErrorText = text.Trim();
        }
        prvError = true;
    }

    /// <summary>
    /// Returns false if a worker is already running or the delegate is null.
    /// </summary>
    public bool StartThread(ThreadBaseWorkerThreadDelegate worker)
    {
        if (IsRunning == true)
        {
            return false;
        }
        if (worker == null)
        {
            return false;
        }
        prvError = false;
        prvErrorText = "";
        prvCancel = false;
        prvThreadBaseWorkerThread = worker;
        ThreadStart threadStart = new ThreadStart(WorkerThreadWrapperFunc);
        prvThread = new Thread(threadStart);
        prvThread.Start();
        // Spin until we know thread is running, or has already ended (a fast worker), or 5 second timeout
        for (int i = 0; i < 500; i++)
        {
            if (prvIsRunning == true || prvThread.IsAlive == false)
            {
                break;
            }
            Thread.Sleep(10);
        }
        // True when the wrapper has started or the thread has already ended; false only if neither
        // happened within about five seconds.
        if (prvIsRunning == true || prvThread.IsAlive == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true at once when nothing is running.
    /// </summary>
    public bool StopThread()
    {
        if (prvIsRunning == false)
        {
            return true;
        }
        prvCancel = true;
        // Polls every 10 ms up to 500 times, about five seconds, then returns false if the worker
        // has not finished; the thread is not aborted.
        for (int i = 0; i < 500; i++)
        {
            if (prvIsRunning == false)
            {
                break;
            }
            Thread.Sleep(10);
        }
        if (prvIsRunning == false)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region Thread Related...

    /// <summary>
    /// IsRunning is true only while the delegate runs; StartThread and StopThread poll this flag.
    /// </summary>
    protected void WorkerThreadWrapperFunc()
    {
        prvIsRunning = true;
        prvThreadBaseWorkerThread();
        prvIsRunning = false;
    }

    #endregion
}
}
