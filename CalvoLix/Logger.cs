using System.Threading;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;
using System.IO.Pipes;

namespace CalvoLix
{
    /// <summary>
    /// Keeps at most Size entries in memory. A background thread can rewrite them all to a text
    /// file, and a named pipe can stream each new entry to one connected client.
    /// </summary>
    public class Logger
    {
        private ThreadBase prvThread = new ThreadBase();
        private List<LoggerEntry> prvList = new List<LoggerEntry>();

        private int prvQueueHead;
        private int prvQueueTail;
        /// <summary>
        /// Ring buffer feeding the pipe thread. Add advances the head, PipeThread advances the
        /// tail, and head == tail means nothing is waiting to be sent.
        /// </summary>
        private LoggerEntry[] prvQueue = new LoggerEntry[4096];

        /// <summary>
        /// Never below 16; every constructor and the Size setter clamp smaller values up to 16.
        /// </summary>
        private int prvMaxSize = 3000;
        private bool prvUpdateDisp = true;
        private bool prvUpdateDisk = true;
        private string prvFilename = "";
        private string prvPipeName ="";

        private bool prvIsPipeRunning;
        private bool prvPipeCancel;
        private Thread prvPipeThread;
        private Thread prvPCThread;

        private NamedPipeServerStream prvPipe;
        private bool prvWaitingForConnect;

        public Logger(int size)
        {
            if (size < 16)
            {
                prvMaxSize = 16;
            }
            else
            {
                prvMaxSize = size;
            }
        }

        public Logger(int size, string pipename)
        {
            if (size < 16)
            {
                prvMaxSize = 16;
            }
            else
            {
                prvMaxSize = size;
            }

            // Slots are created once here because Add copies fields into the existing slot instead
            // of storing a new object.
            for (int i = 0; i < prvQueue.Length; i++)
            {
                prvQueue[i] = new LoggerEntry();
            }
            
            if(pipename!=null)
            {
                if (pipename.Trim() != "")
                {
                    // The name is trimmed and upper-cased; a null or blank name leaves prvPipeName
                    // empty, so no pipe thread is started and Add never touches the queue.
                    prvPipeName = pipename.Trim().ToUpper();
                }
            }

            if (prvPipeName != "")
            {
                ThreadStart d = new ThreadStart(this.PipeThread);
                prvPipeThread = new Thread(d);
                prvPipeThread.Start();
            }
        }

        ~Logger()
        {
            // Can block the finalizer for up to 5 seconds while the pipe thread winds down.
            Stop();
        }

        // ---- SETTINGS ------------------------------------------
        public bool IsRunning
        {
            get
            {
                return prvThread.IsRunning;
            }
        }

        public bool IsCanceled
        {
            get
            {
                return prvThread.IsCanceled;
            }
        }

        public bool HasChanged
        {
            get
            {
                return prvUpdateDisp;
            }
        }

        public int Size
        {
            get
            {
                return prvMaxSize;
            }
            // Setting a different value discards every current entry; setting the same value keeps
            // them.
            set
            {
                if (value != prvMaxSize)
                {
                    lock (prvList)
                    {
                        if (value < 16)
                        {
                            prvMaxSize = 16;
                        }
                        else
                        {
                            prvMaxSize = value;
                        }
                        prvList.Clear();
                    }
                }
            }
        }

        // --------------------------------------------------------

        /// <summary>
        /// Clears all entries
        /// </summary>
        public void Clear()
        {
            // Clear the list
            lock (prvList)
            {
                prvList.Clear();
                prvUpdateDisp = true;
                prvUpdateDisk = true;
            }
        }

        /// <summary>
        /// Adds an entry of type information to the log
        /// </summary>
        public void Add(string text)
        {
            Add(LoggerEntryType.Information, text);
        }

        /// <summary>
        /// Adds a entry to the log
        /// </summary>
        public void Add(LoggerEntryType type, string text)
        {
            // The text is ignored when null or only whitespace, and is stored trimmed.
            LoggerEntry entry = null;
            DateTime entrytime = System.DateTime.Now;

            if (text == null)
            {
                return;
            }

            if (text.Trim() == "")
            {
                return;
            }

            entry = new LoggerEntry(type, text.Trim());
            // Reuse the entry's own timestamp so the list and the pipe record carry the same time.
            entrytime = entry.EntryTime;

            // Update List
            lock (prvList)
            {
                prvList.Add(entry);
                // Drop the oldest entry once the limit is passed, so the list never holds more
                // than prvMaxSize entries.
                if (prvList.Count > prvMaxSize)
                {
                    prvList.RemoveAt(0);
                }

                // Both flags are raised, so the display reader and the disk writer each pick up
                // the change on their own.
                prvUpdateDisp = true;
                prvUpdateDisk = true;
            }

            // Update our pipe queue
            if(!prvWaitingForConnect && prvPipeName !="")
            {
                lock (prvQueue)
                {
                    prvQueue[prvQueueHead].EntryText = text.Trim();
                    prvQueue[prvQueueHead].EntryType = type;
                    prvQueue[prvQueueHead].EntryTime = entrytime;
                    prvQueueHead++;
                    if (prvQueueHead >= prvQueue.Length)
                    {
                        prvQueueHead = 0;
                    }
                    // A full queue drops its oldest entry, so the head never overtakes the tail.
                    if (prvQueueHead == prvQueueTail)
                    {
                        prvQueueTail++;
                        if (prvQueueTail >= prvQueue.Length)
                        {
                            prvQueueTail = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an array of all logger entries
        /// </summary>
        public LoggerEntry[] GetEntries()
        {
            LoggerEntry[] arr = null;


            // An empty log returns null, not an empty array.
            if (prvList.Count < 1)
            {
                return null;
            }

            lock (prvList)
            {
                arr = prvList.ToArray();
                // HasChanged stays false until the next Add or Clear.
                prvUpdateDisp = false;
            }
            return arr;
        }

        /// <summary>
        /// Starts a background thread to write all entries to disk
        /// </summary>
        public bool StartDiskWrite(string filename)
        {
            string s;
            int i;

            // Make sure we are not started
            if (filename == null)
            {
                return false;
            }

            // Returns false for a null or blank name, a missing parent directory, or a writer that
            // is already running.
            if (filename.Trim() == "")
            {
                return false;
            }

            s = System.IO.Path.GetFullPath(filename.Trim());

            // Paths of three characters or fewer, such as "C:\", are a drive root and skip the
            // directory check. For "C:\logs\app.txt" the check is on "C:\logs".
            if (s.Length > 3)
            {
                i = s.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                s = s.Substring(0, i);

                if (!Directory.Exists(s))
                {
                    return false;
                }
            }

            prvFilename = System.IO.Path.GetFullPath(filename.Trim());

            if (!prvThread.StartThread(new ThreadBaseWorkerThreadDelegate(this.WorkerThread)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops the disk writer thread
        /// </summary>
        public bool StopDiskWrite()
        {
            return prvThread.StopThread();
        }

        /// <summary>
        /// This should be called to kill the pipe thread...The routine conducts a
        /// 5 second wait before we give up on killing the thread.  We are implementing
        /// a 'Blocking' call type!
        /// </summary>
        public void Stop()
        {
            // Does nothing unless the pipe thread is running; waits at most 5000 ms for it to
            // exit.
            if (prvIsPipeRunning)
            {
                prvPipeCancel = true;
                prvPipeThread.Join(5000);
            }
        }

        // -------------------------------------------------------
        // Worker threads that do the actual disk writtin
        // -------------------------------------------------------

        /// <summary>
        /// Worker thread that does the work
        /// </summary>
        private void WorkerThread()
        {
            // Polls every 100 ms. Each time the disk flag is set, the whole file is rewritten from
            // the current list, because StreamWriter(path) truncates the file.
            LoggerEntry[] arr = null;
            StreamWriter sw = null;
            int i;
            StringBuilder sb = new StringBuilder();

            // Read the entry list
            while (!IsCanceled)
            {
                if (!prvUpdateDisk)
                {
                    prvThread.SleepThread(100);
                    continue;
                }

                // Get a list of items to write
                arr = GetDiskEntries();

                // Open a text file for output
                try
                {
                    sw = new StreamWriter(prvFilename);
                }
                catch
                {
                    prvThread.SleepThread(100);
                    continue;
                }

                if (sw == null)
                {
                    prvThread.SleepThread(100);
                    continue;
                }

                // Dump the file
                if (arr == null)
                {
                    // Nothing new to write, so bail out
                    sw.Close();
                    sw = null;
                    prvThread.SleepThread(100);
                    continue;
                }

                for (i = 0; i < arr.Length; i++)
                {
                    // Line layout, e.g. "yyyy.MM.dd  HH:mm:ss.fff   WARN   text" with a 24-hour
                    // clock; each level tag is four letters wide.
                    sb.Clear();
                    sb.Append(arr[i].EntryTime.Year.ToString("0000"));
                    sb.Append(".");
                    sb.Append(arr[i].EntryTime.Month.ToString("00"));
                    sb.Append(".");
                    sb.Append(arr[i].EntryTime.Day.ToString("00"));
                    sb.Append("  ");
                    sb.Append(arr[i].EntryTime.Hour.ToString("00"));
                    sb.Append(":");
                    sb.Append(arr[i].EntryTime.Minute.ToString("00"));
                    sb.Append(":");
                    sb.Append(arr[i].EntryTime.Second.ToString("00"));
                    sb.Append(".");
                    sb.Append(arr[i].EntryTime.Millisecond.ToString("000"));
                    sb.Append("   ");

                    switch (arr[i].EntryType)
                    {
                        case LoggerEntryType.Error:
                            sb.Append("EROR   ");
                            break;
                        case LoggerEntryType.Warning:
                            sb.Append("WARN   ");
                            break;
                        default:
                            sb.Append("INFO   ");
                            break;
                    }

                    sb.Append(arr[i].EntryText);

                    try
                    {
                        sw.WriteLine(sb.ToString());
                    }
                    catch
                    {
                        // A write failure abandons the rest of this pass; the file is closed with
                        // whatever lines were written.
                        break;
                    }
                }

                sw.Close();
                sw = null;
                prvThread.SleepThread(100);
            }
        }


        /// <summary>
        /// Worker thread for dealing with our pipe...Here we will do a synchronous
        /// data push to the client...Since all the sends (when connected) are from
        /// this thread, we shouldn't have to many syncronization issues
        /// </summary>
        private void PipeThread()
        {
            LoggerEntry entry = new LoggerEntry();
            int lp1;
            int count;
            long binaryTime;
            byte[] lengthBytes = null;
            byte[] timeBytes = null;
            byte[] rec = new byte[4096];
            byte[] data;
            bool errFlag = false;

            prvIsPipeRunning = true;

            // Kickoff the connection thread...
            KickoffConnectionTHread();

            // Start sending stuff out...
            while (!prvPipeCancel)
            {

                // If we are waiting for a connect, then empty the queue
                if (prvWaitingForConnect)
                {
                    // With no client, the queue is emptied by moving the tail to the head, so a
                    // new client only sees entries logged after it connects.
                    lock (prvQueue)
                    {
                        prvQueueTail = prvQueueHead;
                    }
                    Thread.Sleep(1);
                    continue;
                }

                errFlag = false;

                // At most 25 entries per pass, after which cancel and errors are checked again.
                for (lp1 = 0; lp1 < 25; lp1++)
                {

                    // Check for a cancellation or empty queue
                    if (prvPipeCancel || prvQueueHead == prvQueueTail)
                    {
                        break;
                    }

                    // Get a single item
                    lock (prvQueue)
                    {
                        entry.EntryText = prvQueue[prvQueueTail].EntryText;
                        entry.EntryTime = prvQueue[prvQueueTail].EntryTime;
                        entry.EntryType = prvQueue[prvQueueTail].EntryType;
                        prvQueueTail++;
                        if (prvQueueTail >= prvQueue.Length)
                        {
                            prvQueueTail = 0;
                        }
                    }

                    // Convert out stuff to binary data
                    data = System.Text.Encoding.ASCII.GetBytes(entry.EntryText);

                    // The buffer only grows and is reused; it must fit 4 length bytes, 1 type
                    // byte, 8 time bytes and the text.
                    if (rec.Length < data.Length + 8  + 4 + 1)
                    {
                        rec = new byte[data.Length + 8 + 4 + 1];
                    }

                    binaryTime = entry.EntryTime.ToBinary();
                    // Record: int length (type + time + text), type byte, DateTime.ToBinary value,
                    // then ASCII text, in machine byte order. For "Hello", count = 5 + 8 + 1 = 14
                    // and 18 bytes are written. Non-ASCII characters become '?'.
                    count = data.Length + 8 + 1;
                    lengthBytes = System.BitConverter.GetBytes(count);
                    timeBytes = System.BitConverter.GetBytes(binaryTime);
                    
                    System.Array.Copy(lengthBytes, 0, rec, 0, lengthBytes.Length);
                    rec[4] = (byte) entry.EntryType;
                    System.Array.Copy(timeBytes, 0, rec, 5, timeBytes.Length);
                    System.Array.Copy(data, 0, rec, 13, data.Length);

                    // Push data out the pipe
                    try
                    {
                        prvPipe.Write(rec, 0, count + 4);
                    }
                    catch
                    {
                        errFlag = true;
                        break;
                    }

                    try
                    {
                        // This routine will block until the data is actually
                        // read by the client...This is needed since we are trying
                        // to maintain as close to real time as possible
                        prvPipe.WaitForPipeDrain();
                    }
                    catch
                    {
                        errFlag = true;
                        break;
                    }
                }

                if (!prvPipeCancel)
                {
                    if (errFlag)
                    {
                        errFlag = false;
                        try
                        {
                            // After a write or drain failure, the client is dropped and the pipe
                            // waits for a new one.
                            prvPipe.Disconnect();
                        }
                        catch
                        {
                        }
                        KickoffConnectionTHread();
                    }
                }
            }

            if (prvPipe != null)
            {
                if (prvWaitingForConnect)
                {
                    // Wait for the thread to exit...By opening, and closing a pipe connection
                    // we know the connection threads will exit...The timeout covers a connection
                    // thread whose wait has just failed, so nothing is listening.
                    NamedPipeClientStream tempPipe = new NamedPipeClientStream(".", prvPipeName, PipeDirection.In);
                    try
                    {
                        tempPipe.Connect(1000);
                        tempPipe.Dispose();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        prvPipe.Disconnect();
                    }
                    catch
                    {
                    }
                }

                try
                {
                    prvPipe.Close();
                }
                catch
                {
                }

                prvPipe.Dispose();
                prvPipe = null;
            }

            prvIsPipeRunning = false;
        }

        /// <summary>
        /// Connection handler thread...Only 1 can exist at any time...
        /// </summary>
        private void KickoffConnectionTHread()
        {
            ThreadStart d;

            // Only one connection thread at a time; the flag is set before it starts so Add stops
            // queuing and PipeThread starts discarding at once.
            if(prvWaitingForConnect)
            {
                return;
            }

            prvWaitingForConnect = true;

            d = new ThreadStart(this.ConnectHandlerThread);
            prvPCThread = new Thread(d);
            prvPCThread.Start();
        }

        private void ConnectHandlerThread()
        {
            if(prvPipe == null)
            {
                // Created once, with one instance, outbound only, byte mode; later calls reuse it
                // after Disconnect.
                try
                {
                    prvPipe = new NamedPipeServerStream(prvPipeName, PipeDirection.Out,
                        1, PipeTransmissionMode.Byte, PipeOptions.None, 8192, 8192);
                }
                catch
                {
                    // The name is held by another server; as after a failed wait below, the next
                    // failed write tries again.
                    prvWaitingForConnect = false;
                    return;
                }
            }
            else
            {  // Disconnect from the prior stream..
                try
                {
                    prvPipe.Disconnect();
                }
                catch
                {
                }
            }

            try
            {
                // Wait untill someone connects...
                prvPipe.WaitForConnection();
            }
            catch
            {
                // This will typically occur if the pipe gets disconnected inadvertantly
                // We will try to stay alive in this case
                prvWaitingForConnect = false;
                // The flag is cleared, so the pipe thread's next write fails and kicks off a new
                // connection thread.
                return;
            }

            prvWaitingForConnect = false;
        }

        /// <summary>
        /// Same as GetEntries, but clears the disk flag instead, so reading for display does not
        /// hide changes from the disk writer.
        /// </summary>
        private LoggerEntry[] GetDiskEntries()
        {
            LoggerEntry[] arr = null;

            if (prvList.Count < 1)
            {
                return null;
            }

            lock (prvList)
            {
                arr = prvList.ToArray();
                prvUpdateDisk = false;
            }
            return arr;
        }

    }
}
