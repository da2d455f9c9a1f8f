/*
 * Describes typed configuration settings as two parallel lists. Parameters carry a name, a value
 * type, bounds kept as text and, for ordinals, the allowed integer codes. Values hold the current
 * text for each name. The AppendParameter methods register a parameter under its trimmed,
 * upper-cased name and seed a matching value with the default rendered by ConvertValue. SetValue
 * finds both entries by case-insensitive name, checks the input with IsValidValue, which parses it
 * with NormalizeValue and applies the type's bounds, and then stores the canonical text from
 * ConvertValue. GetValue returns that text, or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GarviTo
{
	/// <summary>
	/// Selects which parse and range rules ConfigSettingParameter applies to a value's text; a new
	/// parameter starts as StringValue.
	/// </summary>
	public enum ConfigSettingsValueType
	{
		ByteArrayValue, //0
		IntValue, //1
		FloatValue, //2
		DateTimeValue, //3
		StringValue, //4
		BooleanValue, //5
		OrdinalValue, //6
	}
    
	/// <summary>
	/// One allowed choice of an ordinal parameter: an integer code and a label. The label setter
	/// turns null into an empty string and trims it.
	/// </summary>
	public class ConfigSettingParameterOrdinal
	{
		private int prvValue = 0;
		public int Value
        {
            get { return prvValue; }
            set { prvValue = value; }
        }

		private string prvName = "";
		public string Name
        {
            get { return prvName; }
            set
            {
                prvName = value;
                if(prvName == null)
                {
                    prvName = "";
                }
                prvName = prvName.Trim();
            }
        }
	}

    public class ConfigSettingParameterOrdinalCollection : List<ConfigSettingParameterOrdinal>
    {
    }

	/// <summary>
	/// Schema entry for one setting. Minimum, Maximum and DefaultValue are kept as text and parsed
	/// in the type's own format each time a value is validated, so they must be parseable for that
	/// type. The Name setter maps null to an empty string but, unlike the ordinal label, does not
	/// trim.
	/// </summary>
	public class ConfigSettingParameter
	{
		private string prvName = "";
		public string Name 
        {
            get { return prvName; }
            set
            {
                prvName = value;
                if(prvName == null)
                {
                    prvName = "";
                }
            }
        }

		private ConfigSettingsValueType prvValueType = ConfigSettingsValueType.StringValue;
		public ConfigSettingsValueType ValueType 
        {
            get { return prvValueType; }
            set{ prvValueType = value; }
        }

		/// <summary>
		/// For IntValue, FloatValue and DateTimeValue this is the inclusive lower bound; for
		/// StringValue it is the minimum length in characters.
		/// </summary>
		private string prvMinimum = "";
		public string Minimum
        {
            get { return prvMinimum; }
            set
            {
                prvMinimum = value;
                if(prvMinimum == null)
                {
                    prvMinimum = "";
                }
            }
        }

		private string prvMaximum = "";
		public string Maximum 
        {
            get { return prvMaximum; }
            set
            {
                prvMaximum = value;
                if(prvMaximum== null)
                {
                    prvMaximum= "";
                }
            }
        }

        /// <summary>
        /// Holds the default as the same canonical text that the value list is seeded with.
        /// </summary>
        private string prvDefaultValue = "";
		public string DefaultValue
        {
            get { return prvDefaultValue; }
            set
            {
                prvDefaultValue = value;
                if(prvDefaultValue == null)
                {
                    prvDefaultValue = "";
                }
            }
        }

        /// <summary>
        /// The allowed codes for an OrdinalValue parameter; ValidateOrdinal accepts a value only
        /// when its integer equals one of these codes.
        /// </summary>
        private ConfigSettingParameterOrdinalCollection prvOrdinals = new ConfigSettingParameterOrdinalCollection();
        public ConfigSettingParameterOrdinalCollection Ordinals 
        {
            get { return prvOrdinals; }
            set{ prvOrdinals = value; }
        }
        public void ClearOrdinals()
        {
            prvOrdinals.Clear();
        }
        /// <summary>
        /// Adds a code with its trimmed label. It refuses a null or blank label and any entry whose
        /// code, or whose label compared upper-cased, already exists. For example, with (1, "Low")
        /// present, AppendOrdinal(2, " low") and AppendOrdinal(1, "High") both return false.
        /// </summary>
        public bool AppendOrdinal(int value, string id)
        {
            int n = 0;
            ConfigSettingParameterOrdinal obj = null;
            if(id == null)
            {
                return false;
            }
            if(id.Trim() == "")
            {
                return false;
            }
            // With an empty list the duplicate scan has nothing to compare, so the first entry is
            // added straight away.
            if(prvOrdinals.Count < 1)
            {
                obj = new ConfigSettingParameterOrdinal();
                obj.Name = id.Trim();
                obj.Value = value;
                prvOrdinals.Add(obj);
                return true;
            }
            for(n = 0 ; n < prvOrdinals.Count ; n ++)
            {
                if(prvOrdinals[n].Value == value)
                {
                    return false;
                }
                // Stored labels were already trimmed by the ordinal's setter, so only the new id
                // needs trimming before the case-insensitive compare.
                if(prvOrdinals[n].Name.ToUpper() == id.Trim().ToUpper())
                {
                    return false;
                }
            }
            obj = new ConfigSettingParameterOrdinal();
            obj.Name = id.Trim();
            obj.Value = value;
            prvOrdinals.Add(obj);
            return true;
        }

        public string Description 
        {
            get { return prvDescription; }
            set
            {
                prvDescription = value;
                if(prvDescription == null)
                {
                    prvDescription = "";
                }
            }
        }
        private string prvDescription = "";

        /// <summary>
        /// Returns false for null and for any type not handled below. Otherwise the per-type
        /// validator decides, and each of those first parses the text with NormalizeValue.
        /// </summary>
        public bool IsValidValue(string value)
        {
            if( value==null )
            {
                return false;
            }
            switch(prvValueType)
            {
                case ConfigSettingsValueType.BooleanValue:
                    if( !ValidateBoolean(value) )
                    {
                        return false;
                    }
                    return true;
                case ConfigSettingsValueType.ByteArrayValue:
                    if( !ValidateByteArray(value) )
                    {
                        return false;
                    }
                    return true;
                case ConfigSettingsValueType.DateTimeValue:
                    if( !ValidateDateTime(value) )
                    {
                        return false;
                    }
                    return true;
                case ConfigSettingsValueType.FloatValue:
                    if( !ValidateFloat(value) )
                    {
                        return false;
                    }
                    return true;
                case ConfigSettingsValueType.IntValue:
                    if( !ValidateInteger(value) )
                    {
                        return false;
                    }
                    return true;
                case ConfigSettingsValueType.OrdinalValue:
                    if( !ValidateOrdinal(value) )
                    {
                        return false;
                    }
                    return true;
                case ConfigSettingsValueType.StringValue:
                    if( !ValidateString(value) )
                    {
                        return false;
                    }
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Parses text according to ValueType and returns the boxed result: bool, byte[], DateTime,
        /// double, long for IntValue, int for OrdinalValue, or the string unchanged. err starts
        /// true and is cleared only on success, so a failed parse returns null with err still set.
        /// Callers unbox with exactly these types.
        /// </summary>
        public object NormalizeValue(string value, ref bool err)
        {
            err = true;
            object rslt = null;

            int intvalue = 0;
            long lngvalue = 0;
            double dblvalue = 0;
            string strvalue = "";
            DateTime datevalue;
            int n = 0;
            byte[] barray = null;
            byte btemp = 0;

            if( value==null )
            {
                return rslt;
            }

            switch(prvValueType)
            {
                case ConfigSettingsValueType.BooleanValue:
                    // The word forms are compared upper-cased but untrimmed. "yes" and "True"
                    // match, while "yes " falls through to the numeric parse and fails there.
                    if(value.ToUpper() == "Y" || value.ToUpper() == "YES" || value.ToUpper() == "T" || value.ToUpper() == "TRUE")
                    {
                        err = false;
                        rslt = true;
                        return rslt;
                    }
                    if(value.ToUpper() == "N" || value.ToUpper() == "NO" || value.ToUpper() == "F" || value.ToUpper() == "FALSE")
                    {
                        err = false;
                        rslt = false;
                        return rslt;
                    }
                    //check numeric
                    try
                    {
                        // Any base-10 integer is also accepted: "0" gives false, and any other
                        // value, such as "-3" or "1", gives true.
                        intvalue = Convert.ToInt32(value.Trim(), 10);
                    }
                    catch
                    {
                        return rslt;
                    }
                    err = false;
                    if(intvalue == 0)
                    {
                        rslt = false;                        
                    }
                    else
                    {
                        rslt = true;
                    }
                    return rslt;
                case ConfigSettingsValueType.ByteArrayValue:
                    // Expects two hex digits per byte after trimming: "0aFF" becomes {0x0A, 0xFF},
                    // while "0AF" (odd length) or an empty string is rejected.
                    if(value.Trim().Length<2)
                    {
                        return rslt;
                    }
                    if(( value.Trim().Length % 2 ) != 0)
                    {
                        return rslt;
                    }
                    barray = new byte[ value.Trim().Length / 2];
                    for(n = 0 ; n < barray.Length ; n ++)
                    {
                        // Each pair is prefixed with "0x", a prefix Convert.ToByte accepts in base
                        // 16. A pair with a non-hex character throws, and the whole value is
                        // rejected.
                        strvalue = "0x" + value.Trim().Substring(n*2, 2);
                        try
                        {
                            btemp = Convert.ToByte(strvalue, 16);
                        }
                        catch
                        {
                            return rslt;
                        }
                        barray[n] = btemp;
                    }
                    err = false;
                    rslt = barray;
                    return rslt;
                case ConfigSettingsValueType.DateTimeValue:
                   try
                    {
                        // Convert.ToDateTime follows the current culture, and so does the double
                        // parse below.
                        datevalue = Convert.ToDateTime(value.Trim());
                    }
                    catch
                    {
                        return rslt;
                    }
                    err = false;
                    rslt = datevalue;
                    return rslt;
                case ConfigSettingsValueType.FloatValue:
                    try
                    {
                        dblvalue = Convert.ToDouble(value.Trim());
                    }
                    catch
                    {
                        return rslt;
                    }
                    err = false;
                    rslt = dblvalue;
                    return rslt;
                case ConfigSettingsValueType.IntValue:
                    try
                    {
                        // Parsed as a 64-bit base-10 integer, so IntValue results are boxed as
                        // long; OrdinalValue below uses a 32-bit int instead.
                        lngvalue = Convert.ToInt64(value.Trim(), 10);
                    }
                    catch
                    {
                        return rslt;
                    }
                    err = false;
                    rslt = lngvalue;
                    return rslt;
                case ConfigSettingsValueType.OrdinalValue:
                    try
                    {
                        intvalue = Convert.ToInt32(value.Trim(), 10);
                    }
                    catch
                    {
                        return rslt;
                    }
                    err = false;
                    rslt = intvalue;
                    return rslt;
                case ConfigSettingsValueType.StringValue:
                    // Strings are returned as given, untrimmed, and always succeed; ValidateString
                    // applies the length limits.
                    rslt = value;
                    err = false;
                    return rslt;
                default:
                    return rslt;
            }
        }

        /// <summary>
        /// Booleans are stored as "1" or "0", which NormalizeValue reads back through its numeric
        /// branch.
        /// </summary>
        public string ConvertValue(bool value)
        {
            if( value )
            {
                return "1";
            }
            return "0";
        }
        public string ConvertValue(int value)
        {
            return value.ToString();
        }
        public string ConvertValue(double value)
        {
            return value.ToString();
        }
        public string ConvertValue(DateTime value)
        {
            return value.ToString();
        }
        public string ConvertValue(Int64 value)
        {
            return value.ToString();
        }
        /// <summary>
        /// Renders each byte as two upper-case hex digits, so {0x0A, 0xFF} gives "0AFF"; null or
        /// empty input gives an empty string.
        /// </summary>
        public string ConvertValue(byte[] value)
        {
            int n = 0;
            StringBuilder sb = null;
            if(value == null)
            {
                return "";
            }
            if(value.Length < 1)
            {
                return "";
            }
            sb = new StringBuilder();
            for(n = 0 ; n < value.Length ; n ++)
            {
                sb.Append(value[n].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// A byte-array value is valid whenever NormalizeValue can parse it.
        /// </summary>
        private bool ValidateByteArray(string value)
        {
            bool err = false;
            NormalizeValue(value, ref err);
            if( err )
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts a parsed integer within the inclusive range from Minimum to Maximum. The bounds
        /// are reparsed from text on every call, and a bound that cannot be read as base 10 makes
        /// Convert.ToInt64 throw, which nothing here catches. Example: bounds "1" and "10" accept
        /// "10" and reject "11".
        /// </summary>
        private bool ValidateInteger(string value)
        {
            long temp = 0;
            bool err = false;
            object rslt = NormalizeValue(value, ref err);
            if(err)
            {
                return false;
            }
            temp = (long)rslt;
            long minimum = Convert.ToInt64(prvMinimum, 10);
            long maximum = Convert.ToInt64(prvMaximum, 10);
            if(( temp < minimum) || ( temp > maximum))
            {
                return false;
            }
            return true;
        }
        private bool ValidateFloat(string value)
        {
            double temp = 0;
            bool err = false;
            object rslt = NormalizeValue(value, ref err);
            if(err)
            {
                return false;
            }
            // The unbox works because NormalizeValue boxes a double for FloatValue. Bounds are
            // inclusive and parsed with the same culture-dependent conversion as the value.
            temp = (double)rslt;
            double minimum = Convert.ToDouble(prvMinimum);
            double maximum = Convert.ToDouble(prvMaximum);
            if(( temp < minimum) || ( temp > maximum))
            {
                return false;
            }
            return true;
        }
        private bool ValidateDateTime(string value)
        {
            DateTime temp;
            bool err = false;
            object rslt = NormalizeValue(value, ref err);
            if(err)
            {
                return false;
            }
            // Bounds are inclusive. When set by AppendParameterDateTime, they were written by
            // DateTime.ToString and are read back here by Convert.ToDateTime, both following the
            // current culture.
            temp = (DateTime)rslt;
            DateTime minimum = Convert.ToDateTime(prvMinimum);
            DateTime maximum = Convert.ToDateTime(prvMaximum);
            if(( temp < minimum) || ( temp > maximum))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the untrimmed length against Minimum and Maximum as inclusive integer limits:
        /// with "1" and "3", "abc" passes while "abcd" and "" fail.
        /// </summary>
        private bool ValidateString(string value)
        {
            string temp = "";
            bool err = false;
            int nMin = 0;
            int nMax = 0;
            temp = (string)NormalizeValue(value, ref err);
            if(err)
            {
                return false;
            }
            nMin = Convert.ToInt32(prvMinimum, 10);
            nMax = Convert.ToInt32(prvMaximum, 10);
            if(( temp.Length < nMin) || ( temp.Length > nMax))
            {
                return false;
            }
            return true;
        }
        private bool ValidateBoolean(string value)
        {
            bool err = false;
            NormalizeValue(value, ref err);
            if(err)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The value must be the integer code of an existing ordinal, not its label. With ordinals
        /// (1, "Low") and (2, "High"), "2" is valid, "High" fails to parse and "3" matches no code.
        /// </summary>
        private bool ValidateOrdinal(string value)
        {
            int n = 0;
            int temp = 0;
            bool err = false;
            object rslt = NormalizeValue(value, ref err);
            if(err)
            {
                return false;
            }
            temp = (int)rslt;
            for(n = 0 ; n < prvOrdinals.Count ; n ++)
            {
                if(prvOrdinals[n].Value == temp)
                {
                    return true;
                }
            }
            return false;
        }
	}
    public class ConfigSettingParameterCollection : List<ConfigSettingParameter>
    {
    }
	/// <summary>
	/// The current text of one setting, paired with its parameter by name; the name is trimmed and
	/// a null text becomes an empty string.
	/// </summary>
	public class ConfigSettingsValue
	{
		private string prvName = "";
		public string Name 
        {
            get { return prvName; }
            set
            {
                prvName = value;
                if(prvName == null)
                {
                    prvName = "";
                }
                prvName = prvName.Trim();
            }
        }

		private string prvValue = "";
		public string Value 
        {
            get{ return prvValue; }
            set
            {
                prvValue = value;
                if(prvValue == null)
                {
                    prvValue = "";
                }
            }
        }
	}
    public class ConfigSettingsValueCollection : List<ConfigSettingsValue>
    {
    }

	/// <summary>
	/// Owns the parameter list and the value list. Only the AppendParameter methods add to both, so
	/// after replacing either collection through its setter, keeping names paired is up to the
	/// caller.
	/// </summary>
	public class ConfigSettings
	{
		private ConfigSettingParameterCollection prvParameters = new ConfigSettingParameterCollection();
        public ConfigSettingParameterCollection Parameters
        {
            get { return prvParameters; }
            set
            {
                // Assigning null empties the current list in place rather than storing null, so
                // the lookups below never see a null collection.
                if(value == null)
                {
                    prvParameters.Clear();
                    return;
                }
                prvParameters = value;
            }
        }

		private ConfigSettingsValueCollection prvValues = new ConfigSettingsValueCollection();
        public ConfigSettingsValueCollection Values
        {
            get { return prvValues; }
            set
            {
                if(value == null)
                {
                    prvValues.Clear();
                    return;
                }
                prvValues = value;
            }
        }

		/// <summary>
		/// Returns the first parameter whose name equals the trimmed argument ignoring case, or
		/// null for a null, blank or unknown name.
		/// </summary>
		public ConfigSettingParameter GetParamteter(string name)
        {
            int n = 0;
            if(name == null)
            {
                return null;
            }
            if(name.Trim() == "")
            {
                return null;
            }
            for(n = 0 ; n < prvParameters.Count ; n ++)
            {
                // Both sides are upper-cased because parameters assigned through the Parameters
                // setter need not have upper-case names.
                if(prvParameters[n].Name.ToUpper() == name.Trim().ToUpper())
                {
                    return prvParameters[n];
                }
            }
            return null;
        }
		/// <summary>
		/// A missing name and a stored empty string both yield "", so the result alone cannot tell
		/// them apart.
		/// </summary>
		public string GetValue(string name)
        {
            int n = 0;
            if(name == null)
            {
                return "";
            }
            if(name.Trim() == "")
            {
                return "";
            }
            for(n = 0 ; n < prvValues.Count ; n ++)
            {
                if(prvValues[n].Name.ToUpper() == name.Trim().ToUpper())
                {
                    return prvValues[n].Value;
                }
            }
            return "";
        }
        /// <summary>
        /// Succeeds only when both a parameter and a value entry carry the name and the text passes
        /// IsValidValue. Otherwise it returns false and leaves the stored value untouched.
        /// </summary>
        public bool SetValue(string name, string value)
        {
            int n = 0;
            int intvalue = 0;
            Int64 lngvalue = 0;
            double dblvalue = 0;
            DateTime datevalue;
            bool boolvalue = false;
            byte[] barray = null;
            bool err = false;
            ConfigSettingParameter parameter = null;

            if(name == null)
            {
                return false;
            }
            if(name.Trim() == "")
            {
                return false;
            }
            //peform the check of name exists.
            for(n = 0 ; n < prvParameters.Count ; n ++)
            {
                if(prvParameters[n].Name.ToUpper() == name.Trim().ToUpper())
                {
                    parameter = prvParameters[n];
                    break;
                }
            }
            if(parameter == null)
            {
                return false;
            }
            // The value entry is looked up only after the parameter is found, and validation runs
            // only once that entry exists. A name with a parameter but no value entry returns
            // false without checking the text.
            for(n = 0 ; n < prvValues.Count ; n ++)
            {
                if(prvValues[n].Name.ToUpper() == name.Trim().ToUpper())
                {
                    if( !parameter.IsValidValue(value) )
                    {
                        return false;
                    }
                    // Stores the canonical form rather than the input: "yes" becomes "1", " 042"
                    // becomes "42" and "0aff" becomes "0AFF". The err flag from this second parse
                    // is not checked because IsValidValue has just parsed the same text
                    // successfully.
                    switch(parameter.ValueType)
                    {
                        case ConfigSettingsValueType.BooleanValue:
                            boolvalue = (bool)parameter.NormalizeValue(value, ref err);
                            prvValues[n].Value = parameter.ConvertValue(boolvalue);
                            break;
                        case ConfigSettingsValueType.ByteArrayValue:
                            barray = (byte[])parameter.NormalizeValue(value, ref err);
                            prvValues[n].Value = parameter.ConvertValue(barray);
                            break;
                        case ConfigSettingsValueType.DateTimeValue:
                            datevalue = (DateTime)parameter.NormalizeValue(value, ref err);
                            prvValues[n].Value = parameter.ConvertValue(datevalue);
                            break;
                        case ConfigSettingsValueType.FloatValue:
                            dblvalue = (double)parameter.NormalizeValue(value, ref err);
                            prvValues[n].Value = parameter.ConvertValue(dblvalue);
                            break;
                        case ConfigSettingsValueType.IntValue:
                            lngvalue = (Int64)parameter.NormalizeValue(value, ref err);
                            prvValues[n].Value = parameter.ConvertValue(lngvalue);
                            break;
                        case ConfigSettingsValueType.OrdinalValue:
                            intvalue = (int)parameter.NormalizeValue(value, ref err);
                            prvValues[n].Value = parameter.ConvertValue(intvalue);
                            break;
                        case ConfigSettingsValueType.StringValue:
                            // String values are kept exactly as given, with no trimming or case
                            // change.
                            prvValues[n].Value = value;
                            break;
                    }
                    return true;
                }
            }
            return false;
        }
		/// <summary>
		/// Like every AppendParameter method, this rejects a null, blank or already registered
		/// name. It stores the name trimmed and upper-cased, renders the default through
		/// ConvertValue, and then seeds the value list with that text.
		/// </summary>
		public bool AppendParameterByteArray(string name, byte[] defaultvalue)
        {
            ConfigSettingParameter obj = null;
            if( !CheckName(name) )
            {
                return false;
            }
            if(defaultvalue == null)
            {
                return false;
            }
            obj = new ConfigSettingParameter();
			obj.Name = name.Trim().ToUpper();
			// ConvertValue picks its overload by the argument's static type and does not read
			// ValueType, so calling it before ValueType is assigned gives the same text.
			obj.DefaultValue = obj.ConvertValue(defaultvalue);
			obj.ValueType = ConfigSettingsValueType.ByteArrayValue;
			obj.Minimum = "0";
			obj.Maximum = defaultvalue.Length.ToString();
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
		public bool AppendParameterInteger(string name, Int64 defaultvalue, Int64 minimum, Int64 maximum)
        {
            ConfigSettingParameter obj = null;
            if( !CheckName(name) )
            {
                return false;
            }
            // An inverted range is refused; equal bounds are allowed and admit a single value.
            if(minimum>maximum)
            {
                return false;
            }
            obj = new ConfigSettingParameter();
			obj.Name = name.Trim().ToUpper();
			obj.DefaultValue = obj.ConvertValue(defaultvalue);
			obj.ValueType = ConfigSettingsValueType.IntValue;
			obj.Minimum = minimum.ToString();
			obj.Maximum = maximum.ToString();
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
		public bool AppendParameterFloat(string name, double defaultvalue, double minimum, double maximum)
        {
            ConfigSettingParameter obj = null;
            if( !CheckName(name) )
            {
                return false;
            }
            if(minimum>maximum)
            {
                return false;
            }
            obj = new ConfigSettingParameter();
			obj.Name =  name.Trim().ToUpper();
			obj.DefaultValue = obj.ConvertValue(defaultvalue);
			obj.ValueType = ConfigSettingsValueType.FloatValue;
			obj.Minimum = minimum.ToString();
			obj.Maximum = maximum.ToString();
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
		public bool AppendParameterDateTime(string name, DateTime defaultvalue, DateTime minimum, DateTime maximum)
        {
            ConfigSettingParameter obj = null;
            if( !CheckName(name) )
            {
                return false;
            }
            if(minimum>maximum)
            {
                return false;
            }
            obj = new ConfigSettingParameter();
			obj.Name = name.Trim().ToUpper();
			obj.DefaultValue = obj.ConvertValue(defaultvalue);
			obj.ValueType = ConfigSettingsValueType.DateTimeValue;
			// Bounds are saved with DateTime.ToString, the current-culture text that
			// ValidateDateTime parses back.
			obj.Minimum = minimum.ToString();
			obj.Maximum = maximum.ToString();
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
		public bool AppendParameterString(string name, string defaultvalue, int minimum, int maximum)
        {
            ConfigSettingParameter obj = null;
            if( !CheckName(name) )
            {
                return false;
            }
            if(defaultvalue == null)
            {
                return false;
            }
            if(minimum>maximum)
            {
                return false;
            }
            obj = new ConfigSettingParameter();
			obj.Name = name.Trim().ToUpper();
			// The string default is stored as given, without passing through ConvertValue.
			obj.DefaultValue = defaultvalue;
			obj.ValueType = ConfigSettingsValueType.StringValue;
			obj.Minimum = minimum.ToString();
			obj.Maximum = maximum.ToString();
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
		public bool AppendParameterBoolean(string name, bool defaultvalue)
        {
            ConfigSettingParameter obj = null;
            if( !CheckName(name) )
            {
                return false;
            }
            obj = new ConfigSettingParameter();
			obj.Name = name.Trim().ToUpper();
			obj.DefaultValue = obj.ConvertValue(defaultvalue);
			obj.ValueType = ConfigSettingsValueType.BooleanValue;
			// Boolean parameters record bounds "0" and "1", matching the texts ConvertValue
			// produces.
			obj.Minimum = "0";
			obj.Maximum = "1";
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
		public bool AppendParameterOrdinal(string name, int defaultvalue, ConfigSettingParameterOrdinal[] values)
        {
            ConfigSettingParameter obj = null;
            int n = 0;
            bool found = false;

            if( !CheckName(name) )
            {
                return false;
            }
            if(values == null)
            {
                return false;
            }
            if(values.Length < 1)
            {
                return false;
            }

            // The default must equal one of the supplied codes; otherwise nothing is registered.
            for(n = 0 ; n < values.Length ; n ++)
            {
                if(defaultvalue == values[n].Value)
                {
                    found = true;
                    break;
                }
            }
            if(!found)
            {
                return false;
            }

            obj = new ConfigSettingParameter();
			obj.Name = name.Trim().ToUpper();
			obj.DefaultValue = obj.ConvertValue(defaultvalue);
			obj.ValueType = ConfigSettingsValueType.OrdinalValue;
			// Ordinal validation checks membership in Ordinals and does not read these bounds.
			obj.Minimum = "0";
			obj.Maximum = "0";
            // A duplicate code or label among the supplied ordinals makes AppendOrdinal fail. The
            // method then returns false before the parameter is added, leaving the collection
            // unchanged.
            for(n = 0 ; n < values.Length ; n ++)
            {
                if(!obj.AppendOrdinal(values[n].Value, values[n].Name))
                {
                    return false;
                }
            }
			prvParameters.Add(obj);
			this.AddValue(obj.Name, obj.DefaultValue);
			return true;
        }
        /// <summary>
        /// Returns true only for a non-blank name that no registered parameter already uses,
        /// compared upper-cased after trimming.
        /// </summary>
        private bool CheckName(string name)
        {
            int n = 0;
            if(name == null)
            {
                return false;
            }
            if(name.Trim() == "")
            {
                return false;
            }
            if(prvParameters.Count < 1)
            {
                return true;
            }
            for(n = 0 ; n < prvParameters.Count ; n ++)
            {
                if(prvParameters[n].Name.ToUpper() == name.Trim().ToUpper())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Adds a value entry only if no entry with the same name exists. The AppendParameter
        /// methods ignore the result, so a value already present under that name keeps its text
        /// while the new parameter is still added.
        /// </summary>
        private bool AddValue(string name, string value)
        {
            int n = 0;
            ConfigSettingsValue obj = null;
            if(name == null)
            {
                return false;
            }
            if(name.Trim() == "")
            {
                return false;
            }
            if(prvValues.Count < 1)
            {
                obj = new ConfigSettingsValue();
                obj.Name = name.Trim();
                obj.Value = value;
                prvValues.Add(obj);
                return true;
            }
            for(n = 0 ; n < prvValues.Count ; n ++)
            {
                if(prvValues[n].Name.ToUpper() == name.Trim().ToUpper())
                {
                    return false;
                }
            }
            obj = new ConfigSettingsValue();
            obj.Name = name.Trim();
            obj.Value = value;
            prvValues.Add(obj);
            return true;
        }
	}
}
