/*
 * Round-trips a sample event collection through CustomXMLUtility, once as a plain XML file and
 * once as an encrypted file. The checks cover event names, active flags, data types, a nested
 * object and its parent links, plus the section and version strings returned through ref
 * parameters. xUnit builds a new instance per test, so each test gets its own temp file, which
 * Dispose deletes.
 */
using System;
using System.IO;
using WAIASCustomEventLibrary;
using Xunit;

namespace CellSupervision.Tests
{
    public class CustomEventLibraryTests : IDisposable
    {
        /// <summary>
        /// The "N" GUID format gives a name without separators that is unique per test instance, so
        /// tests never share a file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "i3-events-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(file);
        }

        private static CustomEventCollection Sample()
        {
            // The first event and the nested element are inactive, while the second event keeps
            // its default, so loading must restore both false and true flags.
            var evt = new CustomEvent("ASECus_Shop_Paid") { IsActive = false };
            var obj = new CustomObject("Lines", evt, null);
            obj.CustomElements.Add(new EventElement("Qty", "int", evt, obj) { IsActive = false });
            evt.EventElements.Add(new EventElement("Amount", "double", evt, null));
            evt.EventElements.Add(obj);
            return new CustomEventCollection { evt, new CustomEvent("ASECus_Idle") };
        }

        private static void AssertSample(CustomEventCollection events, string section, string version)
        {
            Assert.Equal("Tester", section);
            Assert.Equal("1.2", version);
            Assert.Equal(2, events.Count);
            CustomEvent evt = events[0];
            Assert.Equal("ASECus_Shop_Paid", evt.EventName);
            Assert.False(evt.IsActive);
            Assert.True(events[1].IsActive);
            Assert.Equal("double", evt.EventElements[0].DataType);
            var obj = Assert.IsType<CustomObject>(evt.EventElements[1]);
            Assert.Equal("Lines", obj.ElementName);
            EventElement qty = obj.CustomElements[0];
            Assert.Equal(new[] { "Qty", "int" }, new[] { qty.ElementName, qty.DataType });
            Assert.False(qty.IsActive);
            // After loading, the nested element is linked back to the loaded object and event
            // instances, not to copies.
            Assert.Same(obj, qty.ParentObject);
            Assert.Same(evt, qty.ParentEvent);
        }

        [Fact]
        public void PlainFileRoundTrip()
        {
            Assert.True(CustomXMLUtility.SaveCustomEventsToXMLFile(file, "Tester", "1.2", Sample()));
            string section = "", version = "";
            AssertSample(CustomXMLUtility.LoadCustomEventsFromFile(file, ref section, ref version), section, version);
        }

        [Fact]
        public void EncryptedFileRoundTrip()
        {
            Assert.True(CustomXMLUtility.SaveToEncryptedFile(CustomXMLUtility.CreateXmlDocument(Sample(), "Tester", "1.2"), file));
            // The saved bytes must not contain the plain event-name prefix, which shows the
            // content is not written as readable XML.
            Assert.DoesNotContain("ASECus_", File.ReadAllText(file));
            string section = "", version = "";
            AssertSample(CustomXMLUtility.OpenEncryptedFile(file, ref section, ref version), section, version);
            // A plain file is not an encrypted one: nothing is read from it.
            CustomXMLUtility.SaveCustomEventsToXMLFile(file, "Tester", "1.2", Sample());
            // The result is an empty collection, not null and not an exception.
            Assert.Empty(CustomXMLUtility.OpenEncryptedFile(file, ref section, ref version));
        }
    }
}
