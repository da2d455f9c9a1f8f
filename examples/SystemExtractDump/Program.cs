/*
 * Prints the events of a system-extract file with their fields nested to any depth, then its PLC
 * items and active components, and exits with 1 when the file does not validate, after printing
 * everything anyway.
 */
using System;
using ASSystemDataHelper;

// Prints the events (with their fields), PLC items and active components of a SystemExtract.xml.
// With no argument, SystemExtract.xml in ApplicationSetting.GetSystemDataDir() is read.
class Program
{
    /// <summary>
    /// Recurses into each field's Fields, adding two spaces per level: a column of an event field
    /// prints at six spaces, one of its columns at eight.
    /// </summary>
    static void Print(AsEventField field, string indent)
    {
        Console.WriteLine(indent + field.FieldName + " : " + field.FieldType + (field.Enums.Count > 0 ? " {" + string.Join(", ", field.Enums) + "}" : ""));
        foreach (AsEventField column in field.Fields)
            Print(column, indent + "  ");
    }

    static int Main(string[] args)
    {
        // A null path lets each helper call fall back to its default file.
        string file = args.Length > 0 ? args[0] : null;
        Console.WriteLine("Events:");
        foreach (AsEvent evt in AsSystemDataHelper.GetAllEvents(file))
        {
            Console.WriteLine("  " + evt.EventName);
            foreach (AsEventField field in evt.FieldsList)
                Print(field, "    ");
        }
        Console.WriteLine("PLC items:");
        foreach (AsPlcItem item in AsSystemDataHelper.GetPlcData(file))
            Console.WriteLine("  " + item.Name + " (" + item.UniqueName + ") : " + item.ValueType + " - " + item.Description);
        Console.WriteLine("Active components:");
        foreach (string component in AsSystemDataHelper.GetActiveComponents(file))
            Console.WriteLine("  " + component);
        return AsSystemDataHelper.IsValid(file) ? 0 : 1;
    }
}
