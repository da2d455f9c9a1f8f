/*
 * Tracks the liveness of named components from event-bus messages. Each ActiveEBComponent holds
 * one component's active, disconnected and timed-out flags, its last live time, machine state and
 * error details. The collection finds components by normalized name and applies messages to them
 * under a lock on itself. Live messages add unknown names or refresh known ones, while disconnect
 * and status messages only update existing entries. CheckActiveStatus is polled to mark components
 * whose last live message is too old, and DataChanged collects every change until ResetChangeFlag
 * clears it.
 */
using System;
using System.Collections.Generic;
using WAIASEventBusFoundation;

namespace WelnoTec
{
    public class ActiveEBComponent
{
    #region Constants...

    /// <summary>
    /// Milliseconds after the last live message before CheckActiveStatus marks a component timed
    /// out; 6000 ms is six seconds.
    /// </summary>
    private const int MAXMSECSTIMEOUT = 6000;

    #endregion Constants...

    #region Private Variables...

    private bool prvActive = false;
    private int prvErrorFacility = 0;
    private string prvName = "";
    /// <summary>
    /// A new component starts inactive, disconnected and timed out until a live message arrives.
    /// </summary>
    private bool prvDisconnected = true;
    private bool prvTimedOut = true;
    private ASESys_ComponentStateType prvMachineState = ASESys_ComponentStateType.ASESys_ComponentState_Stopped;
    private DateTime prvLastLiveMessage = DateTime.Now;
    private string prvErrorCode = "";
    /// <summary>
    /// Starts true so a newly created component counts as a change.
    /// </summary>
    private bool prvDataChanged = true;

    #endregion Private Variables...

    #region Constructors...

    public ActiveEBComponent(string name)
    {
        Name = name;
    }

    /// <summary>
    /// With active true the component is marked live at once, setting LastLiveMessage to the
    /// current time.
    /// </summary>
    public ActiveEBComponent(string name, bool active)
    {
        Name = name;
        if (active)
        {
            RefreshActiveStatus();
        }
    }

    /// <summary>
    /// Used by Clone. The flags and time are written directly, while the other values go through
    /// their setters and are normalized the same way. DataChanged is not an argument and stays at
    /// its initial true.
    /// </summary>
    public ActiveEBComponent(string name, bool active, bool disconnected, bool timedout, DateTime lastlivemessage, ASESys_ComponentStateType machinestate, string errorcode, int errorfacility)
    {
        this.Name = name;
        prvActive = active;
        prvDisconnected = disconnected;
        prvTimedOut = timedout;
        prvLastLiveMessage = lastlivemessage;
        this.MachineState = machinestate;
        this.ErrorCode = errorcode;
        this.ErrorFacility = errorfacility;
    }

    #endregion Constructors...

    #region Public Variables...

    public string ErrorCode
    {
        get { return prvErrorCode; }

        // Null becomes empty, then the code is trimmed and upper-cased, so " e12 " is stored as
        // "E12". DataChanged is raised only when the stored form differs from the old one.
        set
        {
            string temp = prvErrorCode;
            prvErrorCode = value;
            if (prvErrorCode == null) prvErrorCode = "";
            prvErrorCode = prvErrorCode.Trim().ToUpper();
            if (temp != prvErrorCode)
            {
                prvDataChanged = true;
            }
        }
    }

    public int ErrorFacility
    {
        get { return prvErrorFacility; }

        set
        {
            int temp = prvErrorFacility;
            prvErrorFacility = value;
            if (temp != prvErrorFacility)
            {
                prvDataChanged = true;
            }
        }
    }

    public ASESys_ComponentStateType MachineState
    {
        get { return prvMachineState; }

        set
        {
            ASESys_ComponentStateType temp = prvMachineState;
            prvMachineState = value;
            if (temp != prvMachineState)
            {
                prvDataChanged = true;
            }
        }
    }

    public string Name
    {
        get { return prvName; }

        // Names are compared everywhere in this stored form, so the collection normalizes lookup
        // names the same way before searching.
        set
        {
            string temp = prvName;
            prvName = value;
            if (prvName == null) prvName = "";
            prvName = prvName.Trim().ToUpper();
            // Truncates after trimming, then trims again in case the cut leaves a trailing space,
            // so a stored name can be shorter than 32 characters.
            if (prvName.Length > 32) prvName = prvName.Substring(0, 32).Trim();
            if (temp != prvName)
            {
                prvDataChanged = true;
            }
        }
    }

    /// <summary>
    /// Set by any change and cleared only by callers, such as ResetChangeFlag in the collection.
    /// </summary>
    public bool DataChanged
    {
        get { return prvDataChanged; }
        set { prvDataChanged = value; }
    }

    public bool Active
    {
        get { return prvActive; }
    }

    public bool Disconnected
    {
        get { return prvDisconnected; }
    }

    public bool TimedOut
    {
        get { return prvTimedOut; }
    }

    public DateTime LastLiveMessage
    {
        get { return prvLastLiveMessage; }
    }

    #endregion Public Variables...

    #region Methods...
    
    /// <summary>
    /// Called on each live message. It always stamps the current time and clears the disconnected
    /// and timed-out flags, but raises DataChanged only when the component goes from inactive to
    /// active, so routine heartbeats do not count as changes.
    /// </summary>
    public void RefreshActiveStatus()
    {
        bool temp = prvActive;
        prvActive = true;
        prvDisconnected = false;
        prvTimedOut = false;
        prvLastLiveMessage = DateTime.Now;
        if (temp != prvActive)
        {
            prvDataChanged = true;
        }
    }

    /// <summary>
    /// Marks an explicit disconnect, as distinct from a timeout; LastLiveMessage is left as it was.
    /// </summary>
    public void FlagDisconnected()
    {
        bool temp = prvActive;
        prvActive = false;
        prvTimedOut = false;
        prvDisconnected = true;
        if (temp != prvActive)
        {
            prvDataChanged = true;
        }
    }

    /// <summary>
    /// Returns true only on the call that moves an active component to timed out; inactive
    /// components and ones still in time return false. Example: a last live message at 10:00:00.000
    /// times out on the first check after 10:00:06.000.
    /// </summary>
    public bool CheckActiveStatus()
    {
        if (prvActive == false)
        {
            return false;
        }
        if (DateTime.Now > prvLastLiveMessage.AddMilliseconds(MAXMSECSTIMEOUT))
        {
            prvActive = false;
            prvTimedOut = true;
            prvDisconnected = false;
            prvDataChanged = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The copy gets DataChanged true regardless of the source's flag.
    /// </summary>
    public ActiveEBComponent Clone()
    {
        return new ActiveEBComponent(prvName, prvActive, prvDisconnected, prvTimedOut, prvLastLiveMessage, prvMachineState, prvErrorCode, prvErrorFacility);
    }

    #endregion Methods...
}

/// <summary>
/// Each method below locks the list itself while searching or changing it.
/// </summary>
public class ActiveEBComponentCollection : List<ActiveEBComponent>
{
    // The form ActiveEBComponent.Name stores a name in: trimmed, upper case, at most 32 characters.
    private static string StoredName(string name)
    {
        return new ActiveEBComponent(name).Name;
    }

    public bool DataChanged
    {
        get
        {
            lock (this)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].DataChanged)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public void ResetChangeFlag()
    {
        int j = 0;
        lock (this)
        {
            for (j = 0; j < this.Count; j++)
            {
                this[j].DataChanged = false;
            }
        }
    }

    /// <summary>
    /// Returns true only when the name was unknown and a new active component was added. A known
    /// name is refreshed, takes the message's state and returns false. Blank names are ignored and
    /// return false. The lookup uses the stored form, so "pump " and "PUMP" find the same entry.
    /// </summary>
    public bool RefreshActiveStatus(ASESys_Live msg, string name)
    {
        if (name.Trim() == "")
        {
            return false;
        }
        string storedName = StoredName(name);
        lock (this)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == storedName)
                {
                    this[i].RefreshActiveStatus();
                    // The state is set after the refresh, so both an activation and a state change
                    // raise DataChanged.
                    this[i].MachineState = (ASESys_ComponentStateType)msg.State;
                    return false;
                }
            }
            // Passes the raw name, which the constructor normalizes to the same stored form used
            // in the lookup.
            ActiveEBComponent component = new ActiveEBComponent(name, true);
            component.MachineState = (ASESys_ComponentStateType)msg.State;
            this.Add(component);
        }
        return true;
    }

    /// <summary>
    /// Same as the overload above but leaves the machine state untouched.
    /// </summary>
    public bool RefreshActiveStatus(string name)
    {
        if (name.Trim() == "")
        {
            return false;
        }
        string storedName = StoredName(name);
        lock (this)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == storedName)
                {
                    this[i].RefreshActiveStatus();
                    return false;
                }
            }
            this.Add(new ActiveEBComponent(name, true));
        }
        return true;
    }

    /// <summary>
    /// Returns true only when a component with that name exists; unknown names are not added.
    /// </summary>
    public bool FlagDisconnected(string name)
    {
        if (name.Trim() == "")
        {
            return false;
        }
        string storedName = StoredName(name);
        lock (this)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == storedName)
                {
                    this[i].FlagDisconnected();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks every component without stopping at the first timeout, so all stale components are
    /// marked in one pass. Returns true if any of them timed out on this call.
    /// </summary>
    public bool CheckActiveStatus()
    {
        bool ret = false;
        lock (this)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].CheckActiveStatus())
                {
                    ret = true;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Copies state and error details from a status message to an existing component. Returns
    /// whether any of the three values differed before the copy; unknown or blank names return
    /// false and add nothing.
    /// </summary>
    public bool UpdateMachineState(string name, ASESys_Status msg)
    {
        if (name.Trim() == "")
        {
            return false;
        }
        bool dataChanged = false;
        string storedName = StoredName(name);
        lock (this)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == storedName)
                {
                    if ((this[i].MachineState != msg.State) ||
                        (this[i].ErrorCode != msg.ErrorCode) ||
                        (this[i].ErrorFacility != msg.ErrorFacility))
                    {
                        dataChanged = true;
                    }
                    // Assigned even when unchanged, because each setter raises DataChanged only
                    // for a real change.
                    this[i].MachineState = msg.State;
                    this[i].ErrorCode = msg.ErrorCode;
                    this[i].ErrorFacility = msg.ErrorFacility;
                    return dataChanged;
                }
            }
        }
        return false;
    }
}
}
