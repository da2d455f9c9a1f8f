/*
 * Reads a custom-event collection from FILE, plain or encrypted according to --encrypted, lets the
 * user add one event and then one element through two dialogs, writes the whole collection back in
 * the same format and prints every event with its elements; it exits with 2 on missing arguments,
 * 1 when saving fails and 0 when it succeeds.
 */
using System;
using System.IO;
using RaltaVan;
using SOLLETIXLocalizationManager;
using WAIASCustomEventLibrary;

// Usage: CustomEventEditor.exe FILE [--encrypted]
// Loads the custom-event file with 011, opens CustomEventForm (a new event), then EventDataForm
// (an element of the new event, or of the first one), and saves the result back with 011.
class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("usage: CustomEventEditor.exe FILE [--encrypted]");
            return 2;
        }
        string file = args[0];
        // The flag counts only after the file argument: with args[0] equal to "--encrypted",
        // IndexOf returns 0, so that word is taken as the file name and the file is read and saved
        // plain.
        bool encrypted = Array.IndexOf(args, "--encrypted") > 0;
        // These defaults are overwritten through ref when the file is loaded, and whichever values
        // result are written back on save.
        string author = "Example", version = "1.0";
        CustomEventCollection events = new CustomEventCollection();
        // For a file that does not exist yet, the collection stays empty and the save at the end
        // creates the file.
        if (File.Exists(file))
        {
            events = encrypted ? CustomXMLUtility.OpenEncryptedFile(file, ref author, ref version)
                               : CustomXMLUtility.LoadCustomEventsFromFile(file, ref author, ref version);
        }

        // With an empty collection and no event made in the first dialog, target stays null and
        // the element dialog is skipped.
        CustomEvent target = events.Count > 0 ? events[0] : null;
        using (CustomEventForm form = new CustomEventForm(CultureManager.ApplicationUICulture, events))
        {
            form.ShowDialog();
            if (form.CurrentCustomEvent != null)
            {
                events.Add(form.CurrentCustomEvent);
                target = form.CurrentCustomEvent;
            }
        }
        if (target != null)
        {
            using (EventDataForm form = new EventDataForm(target, null, CultureManager.ApplicationUICulture))
            {
                form.ShowDialog();
                if (form.CurrentElement != null)
                    target.EventElements.Add(form.CurrentElement);
            }
        }

        bool saved = encrypted ? CustomXMLUtility.SaveToEncryptedFile(CustomXMLUtility.CreateXmlDocument(events, author, version), file)
                               : CustomXMLUtility.SaveCustomEventsToXMLFile(file, author, version, events);
        foreach (CustomEvent evt in events)
        {
            Console.WriteLine(evt.EventName);
            foreach (EventElement el in evt.EventElements)
                Console.WriteLine("  " + el.ElementName + " : " + el.DataType);
        }
        Console.WriteLine(saved ? "saved " + file : "not saved");
        return saved ? 0 : 1;
    }
}
