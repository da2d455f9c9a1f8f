/*
 * Models a state machine as plain objects: values stored as text with a type tag, triggers that
 * compare those values, transitions, stages, states, and the machine that holds the states. A
 * machine owns states, and each state owns stages of entry actions, transitions and exit actions.
 * Each transition owns triggers and action values, and a trigger compares an AS_Data destination
 * with a source through the overloaded comparison operators. The Complete flag on each trigger is
 * shared state: it is set elsewhere, cleared by AS_State.Reset, and cleared by
 * AS_EventTrigger.Evaluate when event data fails a check. Many lists are kept by reference when
 * passed in, and several are created empty on first read, so callers and objects share the same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace AS_DynamicCellSUpervisorData
{
    /// <summary>
    /// Common base of the model objects; it gives each instance its own identifier.
    /// </summary>
    [Serializable]
    public abstract class DCS_Object
    {
        /// <summary>
        /// The field initializer runs for every constructor of every subclass, so two objects built
        /// separately get different identifiers unless one is assigned later.
        /// </summary>
        public Guid db_ID = Guid.NewGuid();
        protected DCS_Object()
        {
        }

    }

    /// <summary>
    /// Holds one value as text in data, with type recording which typed setter last wrote it. Each
    /// typed getter converts the text again on every read. After IntData = 42, the text is "42":
    /// StrData returns "42" and DoubleData returns 42.0, but CharData throws because the text is
    /// longer than one character. Source only records where the value comes from and does not
    /// change how it is stored.
    /// </summary>
    [Serializable]
    public class AS_Data : DCS_Object
    {


        public string Name;
        /// <summary>
        /// Changed only by the typed setters and the parameterless constructor. Constructors that
        /// take only a source leave it at UNKNOWN, with data null.
        /// </summary>
        private DCS_DataType type;

        /// <summary>
        /// The single store behind every typed view. Setters write it with ToString in the current
        /// culture, and getters parse it with Convert in the current culture.
        /// </summary>
        private string data;
        private DCS_DataObjectType Source;
        /// <summary>
        /// Independent of data and type; the comparison operators ignore it.
        /// </summary>
        private List<AS_Data> dataList;

        /// <summary>
        /// Leaves data null. With the UNKNOWN tag, this value compares equal to nothing, not even
        /// itself.
        /// </summary>
        public AS_Data()
        {
            this.type = DCS_DataType.UNKNOWN;
            this.Source = DCS_DataObjectType.LITERAL;
        }

        /// <summary>
        /// Each literal constructor goes through the typed setter, so the tag follows the
        /// argument's C# type. new AS_Data(5L) holds "5" as INTEGER and new AS_Data("5") holds "5"
        /// as STRING, and the two compare unequal because their tags differ.
        /// </summary>
        public AS_Data(string Value)
        {
            this.StrData = Value;
            this.Source = DCS_DataObjectType.LITERAL;
        }
        public AS_Data(long Value)
        {
            this.IntData = Value;
            this.Source = DCS_DataObjectType.LITERAL;
        }
        public AS_Data(double Value)
        {
            this.DoubleData = Value;
            this.Source = DCS_DataObjectType.LITERAL;
        }
        public AS_Data(bool Value)
        {
            this.BoolData = Value;
            this.Source = DCS_DataObjectType.LITERAL;
        }
        public AS_Data(char Value)
        {
            this.CharData = Value;
            this.Source = DCS_DataObjectType.LITERAL;
        }
        
        /// <summary>
        /// Leaves the tag UNKNOWN and the text null until a setter runs.
        /// </summary>
        protected AS_Data(DCS_DataObjectType Src)
        {
            this.Source = Src;
        }
        //This one is only used to create an 
        //instance of some derived class, 
        //not to set data source when creating
        //literal values.
        protected AS_Data(string Value, DCS_DataObjectType Src)
        {
            this.StrData = Value;
            this.Source = Src;
        }
        protected AS_Data(long Value, DCS_DataObjectType Src)
        {
            this.IntData = Value;
            this.Source = Src;
        }
        protected AS_Data(double Value, DCS_DataObjectType Src)
        {
            this.DoubleData = Value;
            this.Source = Src;
        }
        protected AS_Data(bool Value, DCS_DataObjectType Src)
        {
            this.BoolData = Value;
            this.Source = Src;
        }
        protected AS_Data(char Value, DCS_DataObjectType Src)
        {
            this.CharData = Value;
            this.Source = Src;
        }

        /// <summary>
        /// Any assignment tags the value STRING, even text that holds a number.
        /// AS_DynamicData.Update writes through this property, so its result is always tagged
        /// STRING.
        /// </summary>
        public string StrData
        {
            get
            {
                return data;
            }
            set
            {
                this.data = value;
                this.type = DCS_DataType.STRING;
            }
        }

        /// <summary>
        /// Convert.ToInt64 parses the stored text: null gives 0, and text such as "3.5" throws
        /// FormatException.
        /// </summary>
        public long IntData
        {
            get
            {
                return System.Convert.ToInt64(data);
            }
            set
            {
                this.data = value.ToString();
                this.type = DCS_DataType.INTEGER;
            }
        }

        /// <summary>
        /// The setter formats with the current culture, so the text may use a comma as the decimal
        /// separator. The getter parses with the culture current at read time, so the round trip
        /// holds only while the culture stays the same.
        /// </summary>
        public double DoubleData
        {
            get
            {
                return System.Convert.ToDouble(data);
            }
            set
            {
                this.data = value.ToString();
                this.type = DCS_DataType.DOUBLE;
            }
        }

        /// <summary>
        /// The setter writes "True" or "False". The getter accepts those without regard to case,
        /// returns false for null text and throws FormatException for other text.
        /// </summary>
        public bool BoolData
        {
            get
            {
                return System.Convert.ToBoolean(data);
            }
            set
            {
                this.data = value.ToString();
                this.type = DCS_DataType.BOOLEAN;
            }
        }

        /// <summary>
        /// The getter needs text of exactly one character: null throws ArgumentNullException and
        /// longer text throws FormatException.
        /// </summary>
        public char CharData
        {
            get
            {
                return System.Convert.ToChar(data);
            }
            set
            {
                this.data = value.ToString();
                this.type = DCS_DataType.CHAR;
            }
        }
        
        /// <summary>
        /// Null for a plain value. A value with children (nested event data) is given its list.
        /// </summary>
        public List<AS_Data> DataList
        {
            // Returns the field as it is, possibly null; unlike AS_Event.EventDataList, it never
            // creates a list.
            get
            {
                return dataList;
            }
            set
            {
                this.dataList = value;
            }
        }

        /// <summary>
        /// Where the value is read from and written to: a config entry, a PLC item, an event or a
        /// literal.
        /// </summary>
        public DCS_DataObjectType ObjectType
        {
            get { return this.Source; }
            set { this.Source = value; }
        }

        /// <summary>
        /// There is no setter, so the tag changes only through the typed setters.
        /// </summary>
        public DCS_DataType Type
        {
            get
            {
                return this.type;
            }
        }
        

        /// <summary>
        /// Decides in steps: both null gives true, exactly one null gives false, and differing tags
        /// give false. Only matching tags reach the typed getters, so INTEGER 5 and DOUBLE 5.0 are
        /// unequal. UNKNOWN and LIST fall through the switch and stay false. The casts to object
        /// keep the null checks from calling this operator again.
        /// </summary>
        public static bool operator ==(AS_Data x, AS_Data y)
        {
            bool retvalue = ((object)x == null && (object)y == null);
            if ((object)x != null && (object)y != null &&
                x.type == y.type)
            {
                switch (x.type)
                {
                    case DCS_DataType.BOOLEAN:
                        retvalue = x.BoolData == y.BoolData;
                        break;
                    case DCS_DataType.CHAR:
                        retvalue = x.CharData == y.CharData;
                        break;
                    case DCS_DataType.DOUBLE:
                        retvalue = x.DoubleData == y.DoubleData;
                        break;
                    case DCS_DataType.INTEGER:
                        retvalue = x.IntData == y.IntData;
                        break;
                    case DCS_DataType.STRING:
                        // String == is ordinal and case-sensitive, while > and < ignore case. For
                        // "abc" and "ABC", ==, > and < are all false, so >= and <= are false too.
                        retvalue = x.StrData == y.StrData;
                        break;
                }
            }
            return retvalue;
        }
        public static bool operator !=(AS_Data x, AS_Data y)
        {
            // Plain negation of ==, so a value against null gives true, and so do two UNKNOWN
            // values.
            return !(x == y);
        }
        /// <summary>
        /// Forwards to operator ==, with the same null and tag rules.
        /// </summary>
        public static bool Equals(AS_Data x, AS_Data y)
        {
            return x == y;
        }

        /// <summary>
        /// The cast throws InvalidCastException for an argument that is not AS_Data. A null
        /// argument passes the cast and gives false.
        /// </summary>
        public override bool Equals(object x)
        {
            return this == (AS_Data)x;
        }
        /// <summary>
        /// Uses the reference-based hash from object and ignores the stored value, so two instances
        /// equal under == can have different hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// The result is false unless both sides are non-null and share a tag. x != null goes
        /// through the overloaded !=, which settles the null cases before any value is read.
        /// Booleans have no order, so a BOOLEAN pair gives false. Strings are compared ignoring
        /// case, using the current culture.
        /// </summary>
        public static bool operator >(AS_Data x, AS_Data y)
        {
            bool retvalue = false;
            if ((x != null) && (y != null) && x.type == y.type)
            {
                switch (x.type)
                {
                    case DCS_DataType.BOOLEAN:
                        break;
                    case DCS_DataType.CHAR:
                        retvalue = x.CharData > y.CharData;
                        break;
                    case DCS_DataType.DOUBLE:
                        retvalue = x.DoubleData > y.DoubleData;
                        break;
                    case DCS_DataType.INTEGER:
                        retvalue = x.IntData > y.IntData;
                        break;
                    case DCS_DataType.STRING:
                        retvalue = string.Compare(x.StrData, y.StrData, true) > 0;
                        break;
                }
            }
            return retvalue;
        }

        /// <summary>
        /// Mirrors operator &gt;, with the same false results for null, mismatched tags, BOOLEAN,
        /// UNKNOWN and LIST.
        /// </summary>
        public static bool operator <(AS_Data x, AS_Data y)
        {
            bool retvalue = false;
            //and see if neither of them is null.
            if ((x != null) && (y != null) && x.type == y.type)
            {
                //now we know that they are the same type,
                //and are both valid references.
                switch (x.type)
                {
                    case DCS_DataType.BOOLEAN:
                        break;
                    case DCS_DataType.CHAR:
                        retvalue = x.CharData < y.CharData;
                        break;
                    case DCS_DataType.DOUBLE:
                        retvalue = x.DoubleData < y.DoubleData;
                        break;
                    case DCS_DataType.INTEGER:
                        retvalue = x.IntData < y.IntData;
                        break;
                    case DCS_DataType.STRING:
                        retvalue = string.Compare(x.StrData, y.StrData, true) < 0;
                        break;
                }
            }
            return retvalue;
        }

        /// <summary>
        /// Built from &gt; and ==, so for BOOLEAN values it reduces to equality, and strings that
        /// differ only in case give false.
        /// </summary>
        public static bool operator >=(AS_Data x, AS_Data y)
        {
            return (x > y || x == y);
        }

        /// <summary>
        /// Built from &lt; and ==, with the same BOOLEAN and case rules as &gt;=.
        /// </summary>
        public static bool operator <=(AS_Data x, AS_Data y)
        {
            return (x < y || x == y);
        }

    }
    
    /// <summary>
    /// Tags the value with the CONFIG source and records its Name. Every public constructor
    /// requires a name, and the value overloads mirror the typed constructors of AS_Data.
    /// </summary>
    [Serializable]
    public class AS_CfgData : AS_Data
    {
        private AS_CfgData()
        {
        }
        public AS_CfgData(string dataName) : base(DCS_DataObjectType.CONFIG)
        {
            this.Name = dataName;
        }
        public AS_CfgData(string dataName, string Value) : base(Value, DCS_DataObjectType.CONFIG)
        {
            this.Name = dataName;
        }
        public AS_CfgData(string dataName, long Value) : base(Value, DCS_DataObjectType.CONFIG)
        {
            this.Name = dataName;
        }
        public AS_CfgData(string dataName, double Value) : base(Value, DCS_DataObjectType.CONFIG)
        {
            this.Name = dataName;
        }
        public AS_CfgData(string dataName, bool Value) : base(Value, DCS_DataObjectType.CONFIG)
        {
            this.Name = dataName;
        }
        public AS_CfgData(string dataName, char Value) : base(Value, DCS_DataObjectType.CONFIG)
        {
            this.Name = dataName;
        }
    }

    /// <summary>
    /// Tags the value with the PLC source and records its Name. It follows the same constructor
    /// pattern as AS_CfgData.
    /// </summary>
    [Serializable]
    public class AS_PlcData : AS_Data
    {
        private AS_PlcData()
        {
        }
        public AS_PlcData(string dataName) : base(DCS_DataObjectType.PLC)
        {
            this.Name = dataName;
        }
        public AS_PlcData(string dataName, string Value) : base(Value, DCS_DataObjectType.PLC)
        {
            this.Name = dataName;
        }
        public AS_PlcData(string dataName, long Value) : base(Value, DCS_DataObjectType.PLC)
        {
            this.Name = dataName;
        }
        public AS_PlcData(string dataName, double Value) : base(Value, DCS_DataObjectType.PLC)
        {
            this.Name = dataName;
        }
        public AS_PlcData(string dataName, bool Value) : base(Value, DCS_DataObjectType.PLC)
        {
            this.Name = dataName;
        }
        public AS_PlcData(string dataName, char Value) : base(Value, DCS_DataObjectType.PLC)
        {
            this.Name = dataName;
        }
    }

    /// <summary>
    /// A value whose ObjectType says where it is read from, combined with sourceData by Update
    /// according to Action.
    /// </summary>
    [Serializable]
    public class AS_DynamicData : AS_Data
    {
        /// <summary>
        /// May be null, in which case Update returns without changing anything.
        /// </summary>
        public AS_Data sourceData;
        /// <summary>
        /// UNKNOWN matches no case in Update, so the value stays as it is.
        /// </summary>
        public DCS_DataAction Action;

        private AS_DynamicData()
        {
        }
        /// <summary>
        /// Sets only the source. The text stays null and the tag UNKNOWN until Update or a setter
        /// writes a value.
        /// </summary>
        public AS_DynamicData(string dataName, DCS_DataObjectType objectType, DCS_DataAction action, AS_Data source) : base(objectType)
        {
            this.Name = dataName;
            this.Action = action;
            this.sourceData = source;
        }

        /// <summary>
        /// ASSIGN takes the source's value. ADD and SUBTRACT work on numbers and leave the value
        /// unchanged when either side is not one.
        /// </summary>
        public void Update()
        {
            double dest, src;

            if (sourceData == null)
            {
                return;
            }
            switch (this.Action)
            {
                // Copies the source's text and retags it STRING, whatever the source's tag. A
                // source set with IntData 7 leaves "7" here, tagged STRING. Null source text is
                // copied as null.
                case DCS_DataAction.ASSIGN:
                    this.StrData = sourceData.StrData;
                    break;
                case DCS_DataAction.ADD:
                case DCS_DataAction.SUBTRACT:
                    // Both texts are parsed with the invariant culture. For example, this "10" and
                    // source "2.5" give "12.5" under ADD and "7.5" under SUBTRACT. Null or text
                    // like "abc" on either side fails the parse and keeps the current value. A
                    // fresh instance has null text, so ADD has no effect until a value is written.
                    if (double.TryParse(this.StrData, NumberStyles.Float, CultureInfo.InvariantCulture, out dest) &&
                        double.TryParse(sourceData.StrData, NumberStyles.Float, CultureInfo.InvariantCulture, out src))
                    {
                        // The result is formatted with the invariant culture, so the next Update
                        // parses it again.
                        this.StrData = ((this.Action == DCS_DataAction.ADD) ? dest + src : dest - src).ToString(CultureInfo.InvariantCulture);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// A named data item of an event. Its value constructors add it to the parent's EventDataList,
    /// but the name-only constructor does not.
    /// </summary>
    [Serializable]
    public class AS_EventData : AS_Data
    {
        /// <summary>
        /// The AS_Event list constructor overwrites this with the event that received the list.
        /// </summary>
        public AS_Event ParentEvent;

        private AS_EventData()
        {
        }
        /// <summary>
        /// Does not call AddToParent, so the caller must put the item into an event's list.
        /// </summary>
        public AS_EventData(AS_Event parentEvent,string dataName): base(DCS_DataObjectType.EVENT)
        {
            this.ParentEvent = parentEvent;
            this.Name = dataName;
        }

        /// <summary>
        /// The item is added after Name and value are set. There is no check for an item of the
        /// same name, so each construction appends a new entry.
        /// </summary>
        public AS_EventData(AS_Event parentEvent,string dataName, string Value) : base(Value, DCS_DataObjectType.EVENT)
        {
            this.ParentEvent = parentEvent;
            this.Name = dataName;
            AddToParent();
        }
        public AS_EventData(AS_Event parentEvent,string dataName, long Value) : base(Value, DCS_DataObjectType.EVENT)
        {
            this.ParentEvent = parentEvent;
            this.Name = dataName;
            AddToParent();
        }
        public AS_EventData(AS_Event parentEvent,string dataName, double Value) : base(Value, DCS_DataObjectType.EVENT)
        {
            this.ParentEvent = parentEvent;
            this.Name = dataName;
            AddToParent();
        }
        public AS_EventData(AS_Event parentEvent,string dataName, bool Value) : base(Value, DCS_DataObjectType.EVENT)
        {
            this.ParentEvent = parentEvent;
            this.Name = dataName;
            AddToParent();
        }
        public AS_EventData(AS_Event parentEvent,string dataName, char Value) : base(Value, DCS_DataObjectType.EVENT)
        {
            this.ParentEvent = parentEvent;
            this.Name = dataName;
            AddToParent();
        }

        /// <summary>
        /// A null parent is skipped. Going through EventDataList creates the parent's list when it
        /// has none yet.
        /// </summary>
        private void AddToParent()
        {
            if (this.ParentEvent != null)
            {
                this.ParentEvent.EventDataList.Add(this);
            }
        }
    }

    /// <summary>
    /// A named event whose data items live in a list of its own.
    /// </summary>
    [Serializable]
    public class AS_Event : AS_Data
    {
        /// <summary>
        /// A separate field from the private list in AS_Data. DataList and EventDataList are
        /// different lists, so items added through one do not appear in the other.
        /// </summary>
        private List<AS_Data> dataList;
        /// <summary>
        /// When true, reading this event's data takes the event off the repository queue.
        /// </summary>
        public bool RemoveFromQueue;
        /// <summary>
        /// The component a sent event goes to; empty sends it to every listener.
        /// </summary>
        public string DestSrcComponent = "";

        private AS_Event()
        {
        }

        /// <summary>
        /// The data list stays null until EventDataList is first read.
        /// </summary>
        public AS_Event(string Name) : base(DCS_DataObjectType.EVENT)
        {
            this.Name = Name;
        }
        /// <summary>
        /// The given list is kept by reference, not copied, and each AS_EventData item's
        /// ParentEvent is overwritten to point at this event. A null list throws
        /// NullReferenceException in the loop.
        /// </summary>
        public AS_Event(string Name, List<AS_Data> list) : base(DCS_DataObjectType.EVENT)
        {
            this.Name = Name;
            this.dataList = list;
            foreach (AS_Data data in list)
            {
                AS_EventData eventData = data as AS_EventData;

                if (eventData != null)
                {
                    eventData.ParentEvent = this;
                }
            }
        }

        /// <summary>
        /// The first read stores a new empty list, so later reads return that same list and keep
        /// anything added to it.
        /// </summary>
        public List<AS_Data> EventDataList
        {
            get
            {
                if (dataList != null)
                {
                    return dataList;
                }
                else
                {
                    return dataList = new List<AS_Data>();
                }
            }
        }
    }

    /// <summary>
    /// The constructor of each action subclass sets Type to its own kind.
    /// </summary>
    [Serializable]
    public abstract class AS_Action : DCS_Object
    {
        public DCS_ActionType Type;
        //This is used to hold the 
        //data from an event.  This way,
        //the state machine can assign
        //the data value tot he destination
        //wherever it may be.
        public AS_Data SrcData;
        public abstract bool Execute();

        /// <summary>
        /// The SrcData part appears only when SrcData is set, and it shows the text whatever the
        /// value's tag is.
        /// </summary>
        public override string ToString()
        {
            return "Type: " + Type.ToString() +
                ((null == SrcData) ? "" : ", SrcData is: " + SrcData.StrData.ToString());
        }
    }

    /// <summary>
    /// Sends Event. Both constructors fix Type at SEND_EVENT.
    /// </summary>
    [Serializable]
    public class AS_ActionEvent : AS_Action
    {
        public AS_Event Event;
        public AS_ActionEvent() : base()
        {
            this.Type = DCS_ActionType.SEND_EVENT;
        }
        public AS_ActionEvent(AS_Event Evnt) : base()
        {
            this.Event = Evnt;
            this.Type = DCS_ActionType.SEND_EVENT;
        }

        public override bool Execute()
        {
            return true;
        }

        /// <summary>
        /// Overrides the base text, so Type and SrcData are not shown.
        /// </summary>
        public override string ToString()
        {
            return "Event" + ((Event == null) ? "" : ": " + this.Event.Name);
        }
    }

    /// <summary>
    /// Assigns to CfgItem. Every constructor fixes Type at ASSIGN_CFG, and SrcData is optional.
    /// </summary>
    [Serializable]
    public class AS_ActionCfg : AS_Action
    {
        public AS_CfgData CfgItem;
        public AS_ActionCfg() : base()
        {
            this.Type = DCS_ActionType.ASSIGN_CFG;
        }
        public AS_ActionCfg(AS_CfgData cfgData) : base()
        {
            this.CfgItem = cfgData;
            this.Type = DCS_ActionType.ASSIGN_CFG;
        }
        public AS_ActionCfg(AS_CfgData cfgData,AS_Data srcData) : base()
        {
            this.CfgItem = cfgData;
            this.SrcData = srcData;
            this.Type = DCS_ActionType.ASSIGN_CFG;
        }

        public override bool Execute()
        {
            return true;
        }

        public override string ToString()
        {
            return "Cfg Item" + (CfgItem == null ? "" : ": " + this.CfgItem.Name);
        }
    }

    /// <summary>
    /// Assigns to PlcItem. Every constructor fixes Type at ASSIGN_PLC, and SrcData is optional.
    /// </summary>
    [Serializable]
    public class AS_ActionPlc : AS_Action
    {
        public AS_PlcData PlcItem;
        public AS_ActionPlc() : base()
        {
            this.Type = DCS_ActionType.ASSIGN_PLC;
        }
        public AS_ActionPlc(AS_PlcData plcData) : base()
        {
            this.PlcItem = plcData;
            this.Type = DCS_ActionType.ASSIGN_PLC;
        }
        public AS_ActionPlc(AS_PlcData plcData, AS_Data srcData) : base()
        {
            this.PlcItem = plcData;
            this.SrcData = srcData;
            this.Type = DCS_ActionType.ASSIGN_PLC;
        }

        public override bool Execute()
        {
            return true;
        }

        public override string ToString()
        {
            return "Plc Item" + (PlcItem == null ? "" : ": " + this.PlcItem.Name);
        }
    }

    /// <summary>
    /// A condition over two values. The Complete flag is shared with the code that drives the state
    /// machine.
    /// </summary>
    [Serializable]
    public abstract class AS_Trigger : DCS_Object
    {
        /// <summary>
        /// Read as DestData op SrcData, so GT means DestData &gt; SrcData.
        /// </summary>
        public DCS_TriggerCondition Condition;
		public DCS_TriggerType TriggerType;
        protected AS_Data _DestData;
        protected AS_Data _SrcData;
        /// <summary>
        /// Set by the run-time engine when an event or connection trigger is met; the state's
        /// Reset clears it.
        /// </summary>
        public bool Complete;
        /// <summary>
        /// With DestData as INTEGER 5 and SrcData as INTEGER 3, GT gives true and LTE false.
        /// Mismatched tags make every condition false except NOT_EQ, which gives true. UNKNOWN, or
        /// a null on either side, gives false.
        /// </summary>
        public virtual bool Evaluate()
        {
            bool retvalue = false;

            //make sure that neither object is currently
            //the null object.
            if (DestData != null && SrcData != null)
            {
                switch (this.Condition)
                {
                    case DCS_TriggerCondition.EQ:
                        retvalue = this.DestData == this.SrcData;
                        break;
                    case DCS_TriggerCondition.GT:
                        retvalue = this.DestData > this.SrcData;
                        break;
                    case DCS_TriggerCondition.GTE:
                        retvalue = this.DestData >= this.SrcData;
                        break;
                    case DCS_TriggerCondition.LT:
                        retvalue = this.DestData < this.SrcData;
                        break;
                    case DCS_TriggerCondition.LTE:
                        retvalue = this.DestData <= this.SrcData;
                        break;
                    case DCS_TriggerCondition.NOT_EQ:
                        retvalue = this.DestData != this.SrcData;
                        break;
                }
            }
            return retvalue;
        }


        /// <summary>
        /// Not virtual. Subclasses hide it with same-named properties over the same field, so the
        /// base Evaluate and the subclass accessors read the same object.
        /// </summary>
        public AS_Data DestData
        {
            get { return this._DestData; }
            set{ this._DestData = value;}

        }
        
        public AS_Data SrcData
        {
            get { return this._SrcData; }
            set { this._SrcData = value; }
            
        }
    }

    /// <summary>
    /// Waits for an event and then checks the conditions on its data.
    /// </summary>
    [Serializable]
    public class AS_EventTrigger : AS_Trigger
    {
      
        /// <summary>
        /// Used for EventName. Evaluate(List&lt;AS_Event&gt;) matches on DestData.Name instead.
        /// </summary>
        public AS_Event Event;
        /// <summary>
        /// Empty accepts the event from any component.
        /// </summary>
        public string SourceComponent = "";
        /// <summary>
        /// Filled by the AS_EventDataTrigger constructors, which add themselves to it.
        /// </summary>
        private List<AS_DataTrigger> _dataList;

        private AS_EventTrigger()
        {
        }
        public AS_EventTrigger(AS_Event _Event): base()
        {
            this.TriggerType = DCS_TriggerType.EVENT;
            this.Event = _Event;
        }
        /// <summary>
        /// The list is kept by reference, not copied.
        /// </summary>
        public AS_EventTrigger(AS_Event _Event, List<AS_DataTrigger> list)
            : base()
        {
            this.TriggerType = DCS_TriggerType.EVENT;
            this.Event = _Event;
            this._dataList = list;
        }

        public string EventName
        {
            get { return (Event == null) ? "" : Event.Name; }
        }

        /// <summary>
        /// The first read stores a new empty list, so triggers added through it are kept.
        /// </summary>
        public List<AS_DataTrigger> DataList
        {
            get
            {
                if (_dataList != null)
                {
                    return _dataList;
                }
                else
                {
                    return _dataList = new List<AS_DataTrigger>();
                }
            }
        }

        /// <summary>
        /// True once the run-time engine has seen the event (Complete) and every condition on its
        /// data holds. An event whose data fails a condition does not count: Complete is cleared
        /// so that the next event of the type is checked.
        /// </summary>
        public override bool Evaluate()
        {
            // Data triggers are checked only when Complete is already true. TrueForAll is true for
            // an empty list, so without data triggers this returns Complete as it stands.
            if (Complete && DataList.TrueForAll(i => i.Evaluate()) == false)
            {
                Complete = false;
            }
            return Complete;
        }

        /// <summary>
        /// True when any event in the list has the same Name as DestData. No constructor sets
        /// DestData, so it must be assigned first; a null DestData or list throws
        /// NullReferenceException.
        /// </summary>
        public bool Evaluate(List<AS_Event> eventList)
        {
            return !(null == eventList.Find(i => i.Name == this.DestData.Name));
        }
    }

    /// <summary>
    /// Compares DestData with SrcData; the run-time engine reads both from their sources first.
    /// </summary>
    [Serializable]
    public class AS_DataTrigger : AS_Trigger
    {
        /// <summary>
        /// DestData and SrcData start null, so Evaluate gives false until both are set.
        /// </summary>
        public AS_DataTrigger() : base()
        {
            this.TriggerType = DCS_TriggerType.DATA;
        }
        public AS_DataTrigger(AS_Data destData, DCS_TriggerCondition condition, AS_Data srcData) : base()
        {
            this.TriggerType = DCS_TriggerType.DATA;
            this._DestData = destData;
            this.Condition = condition;
            this._SrcData = srcData;
        }
    }

    /// <summary>
    /// Met while the named component is in RequiredState; the run-time engine sets Complete on
    /// every pass.
    /// </summary>
    [Serializable]
    public class AS_ConnectionTrigger : AS_Trigger
    {
        /// <summary>
        /// Holds the name of the component the trigger watches.
        /// </summary>
        public string ConnectionName = "";
        public DCS_ConnectionState RequiredState;

        public AS_ConnectionTrigger(string connectionName, DCS_ConnectionState requiredState) : base()
        {
            this.TriggerType = DCS_TriggerType.CONNECTION;
            this.ConnectionName = connectionName;
            this.RequiredState = requiredState;
        }

        /// <summary>
        /// Ignores DestData, SrcData and Condition; the result is only the Complete flag.
        /// </summary>
        public override bool Evaluate()
        {
            return Complete;
        }
    }

    /// <summary>
    /// A condition on one data item of an event. Both public constructors add it to the parent's
    /// DataList, so the parent's Evaluate includes it. TriggerType is set to EVENT_DATA after the
    /// base constructor has set DATA.
    /// </summary>
    [Serializable]
    public class AS_EventDataTrigger : AS_DataTrigger
    {
        public AS_EventTrigger TriggerParent;

        private AS_EventDataTrigger()
        {
        }
        /// <summary>
        /// A null parent leaves the trigger standalone. Constructing twice with one parent adds two
        /// entries.
        /// </summary>
        public AS_EventDataTrigger(AS_EventTrigger parent) : base()
        {
            this.TriggerType = DCS_TriggerType.EVENT_DATA;
            this.TriggerParent = parent;
            if (parent != null)
            {
                parent.DataList.Add(this);
            }
        }
        public AS_EventDataTrigger(AS_EventTrigger parent, AS_EventData destData, DCS_TriggerCondition condition, AS_Data srcData) : base()
        {
            this.TriggerType = DCS_TriggerType.EVENT_DATA;
            this.TriggerParent = parent;
            this._DestData = destData;
            this.Condition = condition;
            this._SrcData = srcData;
            if (parent != null)
            {
                parent.DataList.Add(this);
            }
        }

        /// <summary>
        /// Hides the base property with the same behavior. It is typed AS_Data, so any value is
        /// accepted even though the constructor takes AS_EventData.
        /// </summary>
        public AS_Data DestData
        {
            get 
            {
                return this._DestData;
            }
            set
            {
                this._DestData = value;
            }
        }

        public AS_Data SrcData
        {
            get
            {
                return _SrcData;
            }
            set
            {
                this._SrcData = value;
            }

        }
    }

    /// <summary>
    /// Compares a config value. Its constructor takes the condition last, unlike AS_DataTrigger.
    /// </summary>
    [Serializable]
    public class AS_CfgTrigger : AS_Trigger
    {
        
        public AS_CfgTrigger() : base()
        {
            this.TriggerType = DCS_TriggerType.CFG_DATA;
        }
        public AS_CfgTrigger(AS_CfgData destData, AS_Data srcData, DCS_TriggerCondition condition) : base()
        {
            this.TriggerType = DCS_TriggerType.CFG_DATA;
            this._DestData = destData;
            this._SrcData = srcData;
            this.Condition = condition;
        }


        /// <summary>
        /// The getter casts, so a non-config value stored through the base setter throws
        /// InvalidCastException here; null passes the cast.
        /// </summary>
        public AS_CfgData DestData
        {
            get
            {
                return (AS_CfgData)this._DestData;
            }
            set
            {
                this._DestData = value;
            }
        }

        public AS_Data SrcData
        {
            get
            {
                // The constructor accepts any AS_Data as the source, such as a literal value.
                return this._SrcData;
            }
            set
            {
                this._SrcData = value;
            }
        }
    }

    /// <summary>
    /// Compares a PLC value, with the same argument order as AS_CfgTrigger.
    /// </summary>
    [Serializable]
    public class AS_PlcTrigger : AS_Trigger
    {
     
        public AS_PlcTrigger() : base()
        {
            this.TriggerType = DCS_TriggerType.PLC_DATA;
        }
        public AS_PlcTrigger(AS_PlcData destData, AS_Data srcData, DCS_TriggerCondition condition) : base()
        {
            this.TriggerType = DCS_TriggerType.PLC_DATA;
            this._DestData = destData;
            this._SrcData = srcData;
            this.Condition = condition;
        }

        /// <summary>
        /// The getter casts, so a non-PLC value stored through the base setter throws
        /// InvalidCastException here.
        /// </summary>
        public AS_PlcData DestData
        {
            get
            {
                return (AS_PlcData)this._DestData;
            }
            set
            {
                this._DestData = value;
            }
        }

        public AS_Data SrcData
        {
            get
            {
                // A literal or config source is accepted by the constructor as well.
                return this._SrcData;
            }
            set
            {
                this._SrcData = value;
            }
        }
    }

    /// <summary>
    /// Leads to a destination state once all its triggers hold.
    /// </summary>
    [Serializable]
    public class AS_Transition : DCS_Object
    {
        /// <summary>
        /// destinationName is copied from this at construction only, so later changes to this field
        /// do not update the name.
        /// </summary>
        public AS_State destinationState;
        /// <summary>
        /// The run-time engine looks the destination state up by this name.
        /// </summary>
        public string destinationName = "";
        /// <summary>
        /// Kept by reference when given, and may be null until triggerList is first read.
        /// </summary>
        private List<AS_Trigger> _triggerList;
        public List<AS_Trigger> triggerList
        {
            // When no list was given, the first call stores a new empty list, so items added to it
            // are kept.
            get
            {
                if (_triggerList != null)
                {
                    return _triggerList;
                }
                else
                {
                    return _triggerList = new List<AS_Trigger>();
                }
            }
        }
        private List<AS_Data> _actionList;
        /// <summary>
        /// The same rule applies as for triggerList: with no list given, the first call stores a new
        /// empty list.
        /// </summary>
        public List<AS_Data> actionList
        {
            get
            {
                if (_actionList != null)
                {
                    return _actionList;
                }
                else
                {
                    return _actionList = new List<AS_Data>();
                }
            }
        }

        /// <summary>
        /// Leaves the destination null and destinationName empty.
        /// </summary>
        public AS_Transition()
        {
        }
        public AS_Transition(AS_State destination, List<AS_Trigger> triggers)
        {
            this.destinationState = destination;
            this.destinationName = (destination == null) ? "" : destination.Name;
            this._triggerList = triggers;
        }
        public AS_Transition(AS_State destination, List<AS_Trigger> triggers, List<AS_Data> actions)
        {
            this.destinationState = destination;
            this.destinationName = (destination == null) ? "" : destination.Name;
            this._triggerList = triggers;
            this._actionList = actions;
        }

        /// <summary>
        /// With no triggers the result is true. The triggers are checked in order, and evaluation
        /// stops at the first one that is false. The run-time engine runs the actions.
        /// </summary>
        public bool IsComplete()
        {
            // The order of triggers matters. With [event trigger not Complete, data trigger], the
            // loop stops at the first and never evaluates the second. Because
            // AS_EventTrigger.Evaluate can clear Complete, triggers after the first false one keep
            // their flags unchanged.
            bool retvalue = true;
            foreach (AS_Trigger trig in this.triggerList)
            {
                if (!trig.Evaluate())
                {
                    retvalue = false;
                    break;
                }
            }

            return retvalue;
        }
    }

    /// <summary>
    /// Its kind is fixed at construction and can only be read.
    /// </summary>
    [Serializable]
    public abstract class AS_Stage : DCS_Object
    {
        protected DCS_StageType _Type;
        /// <summary>
        /// Private, so every subclass must pass a stage type.
        /// </summary>
        private AS_Stage()
        {
        }

        public AS_Stage(DCS_StageType type)
        {
            this._Type = type;
        }

        #region Properties
        public DCS_StageType Type
        {
            get { return this._Type; }
        }
        #endregion //properties
    }

    /// <summary>
    /// Holds the action values of an entry or exit stage.
    /// </summary>
    [Serializable]
    public abstract class AS_ActionStage : AS_Stage
    {
        private List<AS_Data> _List;
        /// <summary>
        /// Starts with an empty list. The list overload keeps the given reference, which may be
        /// null.
        /// </summary>
        protected AS_ActionStage(DCS_StageType type) : base(type)
        {
            this._List = new List<AS_Data>();
        }
        protected AS_ActionStage(DCS_StageType type, List<AS_Data> list) : base(type)
        {
            this._List = list;
        }
        #region Properties
     
        /// <summary>
        /// There is no setter, so changes are made to the list in place.
        /// </summary>
        public List<AS_Data> ActionList
        {
           get { return this._List; }
        }
        #endregion
    }

    /// <summary>
    /// An action stage of kind ENTRY.
    /// </summary>
    [Serializable]
    public class AS_EntryStage : AS_ActionStage
    {
        public AS_EntryStage() : base(DCS_StageType.ENTRY)
        {}
        public AS_EntryStage(List<AS_Data> list) : base(DCS_StageType.ENTRY,list)
        {}
    }

    /// <summary>
    /// An action stage of kind EXIT.
    /// </summary>
    [Serializable]
    public class AS_ExitStage : AS_ActionStage
    {
        public AS_ExitStage() : base(DCS_StageType.EXIT)
        { }
        public AS_ExitStage(List<AS_Data> list): base(DCS_StageType.EXIT,list)
        { }
    }

    /// <summary>
    /// Holds the transitions a state can take. The list constructor may store null, which
    /// AS_State.Reset skips.
    /// </summary>
    [Serializable]
    public class AS_TransitionStage : AS_Stage
    {
        private List<AS_Transition> _List;
        /// <summary>
        /// Set by the run-time engine to the state of the transition that completed.
        /// </summary>
        public AS_State destinationState;
        public AS_TransitionStage() : base(DCS_StageType.TRANSITION)
        {
            this._List = new List<AS_Transition>();
        }
        public AS_TransitionStage(List<AS_Transition> list) : base(DCS_StageType.TRANSITION)
        {
            this._List = list;
        }

        public List<AS_Transition> TransitionList
        {
            get 
            {
                return _List;
            }
        }

    }

    /// <summary>
    /// A named state built from stages.
    /// </summary>
    [Serializable]
    public class AS_State : DCS_Object
    {
        private List<AS_Stage> _Stages;
        public string Name = "";
        /// <summary>
        /// No constructor sets it, so it stays UNKNOWN unless assigned.
        /// </summary>
        public DCS_StateType Type;
        /// <summary>
        /// When true, the events queued before the state starts are dropped.
        /// </summary>
        public bool RemoveEvents;
        private AS_State()
        {
        }
        public AS_State(string name)
        {
            this.Name = name;
            this._Stages = new List<AS_Stage>();
        }
        /// <summary>
        /// The stage list is kept by reference and may be null, which Reset tolerates.
        /// </summary>
        public AS_State(string name, List<AS_Stage> stageList)
        {
            this.Name = name;
            this._Stages = stageList;
        }

        #region Properties
        public List<AS_Stage> StageList
        {
            get {
                return _Stages;
            }
        }

        #endregion

        /// <summary>
        /// Clears the completion of every trigger in the state's transition stages.
        /// </summary>
        public void Reset()
        {
            // Skips a null stage list, stages that are not transition stages, and transition
            // stages with a null list.
            if (_Stages == null)
            {
                return;
            }
            foreach (AS_Stage stage in _Stages)
            {
                AS_TransitionStage transStage = stage as AS_TransitionStage;

                if (transStage != null && transStage.TransitionList != null)
                {
                    foreach (AS_Transition trans in transStage.TransitionList)
                    {
                        // Reading triggerList stores an empty list for a transition built without
                        // one.
                        foreach (AS_Trigger trig in trans.triggerList)
                        {
                            // Reaches only the triggers in triggerList. Data triggers nested in an
                            // AS_EventTrigger's DataList keep their flags.
                            trig.Complete = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Name, CellID and Description are set at construction and can only be read.
    /// </summary>
    [Serializable]
    public class AS_StateMachine : DCS_Object
    {
        private List<AS_State> _StateList;
        private string _Name = "";
        private string _CellID = "";
        private string _Description = "";
        private AS_StateMachine()
        {
        }
        public AS_StateMachine(string name)
        {
            this._Name = name;
            this._StateList = new List<AS_State>();
        }
        /// <summary>
        /// Leaves the state list null, so StateList returns null.
        /// </summary>
        public AS_StateMachine(string name, string cellID, string description)
        {
            this._Name = name;
            this._CellID = cellID;
            this._Description = description;
        }
        public AS_StateMachine(string name, string cellID, string description, List<AS_State> stateList)
        {
            this._Name = name;
            this._CellID = cellID;
            this._Description = description;
            this._StateList = stateList;
        }
        #region Properties
        public string Name
        {
            get{return _Name;}
        }
        public string CellID
        {
            get { return this._CellID; }
        }
        public string Description
        {
            get { return this._Description; }
        }
        /// <summary>
        /// There is no setter, so the list given or created at construction is the one used.
        /// </summary>
        public List<AS_State> StateList
        {
            get{return _StateList;}
        }
        #endregion

        public bool UpdateAllElements()
        { 
            return false;
        }
    }

    /// <summary>
    /// An internal contract with an Active flag, Start and End calls and a completion check.
    /// </summary>
    internal interface IActionable
    {
        bool Active { get;set;}
        void Start();
        void End();
        bool IsComplete();
    }

    //Enumerations
    public enum DCS_DataType
    {
        /// <summary>
        /// The tag of a value that no typed setter has written; comparisons treat it as equal to
        /// nothing.
        /// </summary>
        UNKNOWN = 0,
        BOOLEAN = 1,
        CHAR = 2,
        DOUBLE = 3,
        INTEGER = 4,
        STRING = 5,
        /// <summary>
        /// No AS_Data setter produces this tag, and comparisons treat it like UNKNOWN.
        /// </summary>
        LIST = 6
    }

    /// <summary>
    /// Stored in AS_Data.ObjectType. The public AS_Data constructors set LITERAL, and each subclass
    /// passes its own.
    /// </summary>
    public enum DCS_DataObjectType
    {
        UNKNOWN = 0,
        EVENT = 1,
        CONFIG = 2,
        PLC = 3,
        LITERAL = 4,
        REUSE = 5
    }

    /// <summary>
    /// Each trigger subclass constructor sets its own kind; AS_EventDataTrigger replaces DATA with
    /// EVENT_DATA.
    /// </summary>
    public enum DCS_TriggerType
    {
        UNKNOWN = 0,
        EVENT = 1, 
        EVENT_DATA = 2,
        CFG_DATA = 3,
        PLC_DATA = 4,
        CONNECTION = 5,
        DATA = 6
    }

    /// <summary>
    /// Read as DestData op SrcData in AS_Trigger.Evaluate; UNKNOWN makes it return false.
    /// </summary>
    public enum DCS_TriggerCondition
    {
        UNKNOWN = 0,
        EQ = 1,
        NOT_EQ = 2,
        GT = 3,
        LT = 4,
        GTE = 5,
        LTE = 6
    }

    /// <summary>
    /// Each stage subclass passes its fixed kind to AS_Stage.
    /// </summary>
    public enum DCS_StageType
    {
        UNKNOWN = 0,
        ENTRY = 1,
        TRANSITION = 2,
        EXIT = 3
    }

    /// <summary>
    /// Held in AS_State.Type, which starts as UNKNOWN.
    /// </summary>
    public enum DCS_StateType
    {
        UNKNOWN = 0,
        STARTUP = 1,
        NORMAL = 2,
        BACKGROUND = 3,
        EXIT = 4
    }

    /// <summary>
    /// The component state a connection trigger waits for: ALIVE is any live state.
    /// </summary>
    public enum DCS_ConnectionState
    {
        ALIVE = 0,
        INITIALIZED = 1,
        ERROR = 2
    }

    /// <summary>
    /// Chooses how AS_DynamicData.Update combines values; UNKNOWN leaves the value unchanged.
    /// </summary>
    public enum DCS_DataAction
    {
        UNKNOWN = 0,
        ASSIGN = 1,
        ADD = 2,
        SUBTRACT = 3
    }

    /// <summary>
    /// Each action subclass constructor sets its own kind.
    /// </summary>
    public enum DCS_ActionType
    {
        UNKNOWN = 0,
        SEND_EVENT = 1,
        ASSIGN_CFG = 2,
        ASSIGN_PLC = 3
    }
}
