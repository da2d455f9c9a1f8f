/*
 * xUnit tests that write a fixed system-data XML extract to a temporary file and check what the
 * helper classes read from it. xUnit builds a new instance for each test, so the constructor gives
 * every test its own copy of the file and Dispose removes it afterwards. The tests check events
 * with nested table and enum fields, PLC items and components. They also check that a snapshot
 * built from those results survives export to a file and import back. The last two tests check the
 * null result and error text when snapshot import gets bad input.
 */
using System;
using System.IO;
using System.Linq;
using ASSystemDataHelper;
using Xunit;

namespace CellSupervision.Tests
{
    public class SystemDataHelperTests : IDisposable
    {
        /// <summary>
        /// The childless "Empty" table comes first and the childless "Off" enum sits just before
        /// "Last", so reading them must not pull in following siblings; the "Alarm" event has no
        /// fields at all.
        /// </summary>
        private const string Extract =
            "<SystemData><Events><Event Name=\"PartDone\">" +
            "<Field Name=\"Empty\" Type=\"table\" />" +
            "<Field Name=\"Count\" Type=\"int\" />" +
            "<Field Name=\"Rows\" Type=\"table\"><Field Name=\"X\" Type=\"double\" /><Field Name=\"Y\" Type=\"double\" /></Field>" +
            "<Field Name=\"Mode\" Type=\"enum\"><Value Name=\"Auto\" Type=\"int\" /><Value Name=\"Manual\" Type=\"int\" /></Field>" +
            "<Field Name=\"Off\" Type=\"enum\" /><Field Name=\"Last\" Type=\"int\" />" +
            "</Event><Event Name=\"Alarm\" /></Events>" +
            "<PlcData><PlcItem Name=\"Speed\" UniqueName=\"PLC1.Speed\" Description=\"Belt speed\" ValueType=\"int\" /></PlcData>" +
            "<ActiveComponents><Component Name=\"EventBus\" /><Component Name=\"Sensors\" /></ActiveComponents></SystemData>";

        /// <summary>
        /// The Guid in the name keeps test instances from sharing a file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "i3-extract-" + Guid.NewGuid().ToString("N") + ".xml");

        public SystemDataHelperTests()
        {
            File.WriteAllText(file, Extract);
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void ReadsEventsWithTableFieldsPlcItemsAndComponents()
        {
            var events = AsSystemDataHelper.GetAllEvents(file);
            Assert.Equal(new[] { "PartDone", "Alarm" }, events.Select(e => e.EventName));
            var fields = events[0].FieldsList;
            // The childless table and enum must not swallow the fields after them.
            Assert.Equal(new[] { "Empty", "Count", "Rows", "Mode", "Off", "Last" }, fields.Select(f => f.FieldName));
            // The indexes follow the expected order: Empty 0, Count 1, Rows 2, Mode 3, Off 4, Last
            // 5.
            Assert.Empty(fields[4].Enums);
            Assert.Empty(fields[0].Fields);
            Assert.Equal(new[] { "X", "Y" }, fields[2].Fields.Select(f => f.FieldName));
            // A field nested in a table points back to that table field through ParentObject.
            Assert.Same(fields[2], fields[2].Fields[0].ParentObject);
            Assert.Equal(new[] { "Auto", "Manual" }, fields[3].Enums);

            var plc = AsSystemDataHelper.GetPlcData(file).Single();
            Assert.Equal(new[] { "Speed", "PLC1.Speed", "Belt speed", "int" }, new[] { plc.Name, plc.UniqueName, plc.Description, plc.ValueType });
            Assert.Equal(new[] { "EventBus", "Sensors" }, AsSystemDataHelper.GetActiveComponents(file));
            Assert.True(AsSystemDataHelper.IsValid(file));
            // A missing path yields false instead of an exception.
            Assert.False(AsSystemDataHelper.IsValid(file + ".missing"));
        }

        [Fact]
        public void SnapshotRoundTripsThroughAFile()
        {
            var sm = new AsSystemSnapshot
            {
                Events = AsSystemDataHelper.GetAllEvents(file),
                PlcItems = AsSystemDataHelper.GetPlcData(file),
                Components = AsSystemDataHelper.GetActiveComponents(file)
            };
            string snap = file + ".snapshot";
            Assert.True(ImportExportHelper.ExportXmlAsFile(sm, snap));
            string err = "";
            var back = ImportExportHelper.ImportXmlFromFile(snap, ref err);
            // The snapshot file is deleted before the assertions, so it is removed even when one
            // of them fails.
            File.Delete(snap);

            Assert.Equal("", err);
            // Exporting both snapshots to strings and comparing them checks the whole snapshot in
            // one step.
            Assert.Equal(ImportExportHelper.ExportXmlAsString(sm), ImportExportHelper.ExportXmlAsString(back));
            Assert.Equal(new[] { "X", "Y" }, back.Events[0].FieldsList[2].Fields.Select(f => f.FieldName));
            // ParentEvent on the imported copy refers to the imported event, so import rebuilds
            // the back-links.
            Assert.Same(back.Events[0], back.Events[0].FieldsList[2].Fields[1].ParentEvent);
            Assert.Equal(new[] { "Auto", "Manual" }, back.Events[0].FieldsList[3].Enums);
        }

        [Fact]
        public void SnapshotImportRefusesAFieldWithoutType()
        {
            string err = "";
            // The EventField has no ValueType attribute, so import returns null and puts the
            // reason in err.
            Assert.Null(ImportExportHelper.ImportXmlFromString(
                "<SystemSnapshot><EventList><Event Name=\"E\"><FieldList><EventField Name=\"F\" /></FieldList></Event></EventList></SystemSnapshot>", ref err));
            Assert.Contains("ValueType attribute not found", err);
        }

        [Fact]
        public void SnapshotImportOfAMissingFileGivesAnError()
        {
            string err = "";
            Assert.Null(ImportExportHelper.ImportXmlFromFile(file + ".missing", ref err));
            Assert.Equal("Unable to parse XML : unable to load file", err);
        }
    }
}
