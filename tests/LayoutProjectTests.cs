/*
 * Builds a sample layout with every item kind plus a frame and a label, and a sample project with
 * a two-state machine. Both are checked to survive XML export and import through
 * ImportExportHelper and DCSUIManager. SampleLayout and SampleProject are also used by
 * DynamicCellSupervisorTests. The error test edits the exported XML text to break one value at a
 * time, and expects a null result with a specific error string instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AS_DynamicCellSUpervisorData;
using CyraRo;
using DCSUIComponent;
using GarviTo;
using Xunit;

namespace CellSupervision.Tests
{
    public class DcsLayoutTests
    {
        internal static DCSUILayout SampleLayout()
        {
            // The frame and the label point back to this tab through TabId.
            var tab = new DCSUITab(Guid.NewGuid(), "Main") { DisplayName = "Main tab", TabIndex = 2 };
            // This one item is the template passed to all three item constructors. Each item then
            // overrides some fields in its own initializer.
            var baseItem = new DCSUIItem("Speed", "TextBox") { ItemOriginX = 20, ItemOriginY = 30, FontSize = 11, Bold = true, IsEditable = true, ItemValue = "7", TextColor = "#FF112233" };
            // The first colour is read back as OnColorCode after import.
            tab.Items.Add(new DCSUIItemLed(baseItem, "#FFFF0000", "#FFFFFF00") { HasTag = true, ItemValue = "true", IsEditable = false,
                UIData = new DCSUIData("Lamp", UIDataType.PLC_ITEM) { ItemValue = "true" } });
            // After the round trip, the four numbers come back as OriginX 120, OriginY 30, Width
            // 60 and Height 25.
            tab.Items.Add(new DCSUIItemTextBox(baseItem, 120, 30, 60, 25) { TextDirection = Orientation.Vertical,
                UIData = new DCSUIData("Speed", UIDataType.CONFIG_ITEM) { ItemValue = "7", IsEditable = true, DataType = "INTEGER" } });
            tab.Items.Add(new DCSUIItemCheckbox(baseItem, true) { Italic = true, ItemValue = "True",
                UIData = new DCSUIData("Enable", UIDataType.CONFIG_ITEM) { ItemValue = "True" } });
            tab.Frames.Add(new DCSUIFrame { Name = "Box", TabId = tab.Id, Visible = true, OriginX = 5, OriginY = 6, Width = 300, Height = 200 });
            tab.Labels.Add(new DCSUILabel("Cell 1") { TabId = tab.Id, OriginX = 8, OriginY = 9, FontSize = 18, Underline = true, TextColor = "#FF00FF00" });
            var layout = new DCSUILayout("Cell layout") { Comments = "first", ImageString = "img" };
            layout.Tabs.Add(tab);
            return layout;
        }

        [Fact]
        public void LayoutWithEveryItemKindRoundTripsThroughAFile()
        {
            DCSUILayout layout = SampleLayout();
            // GetTempFileName creates an empty file, which the export overwrites.
            string file = Path.GetTempFileName();
            string err = null;
            try
            {
                Assert.True(ImportExportHelper.ExportXmlAsFile(layout, file));
                DCSUILayout back = ImportExportHelper.ImportXmlFromFile(file, ref err);
                // A successful import sets the error to an empty string, not null.
                Assert.Equal("", err);
                // Exporting both layouts again and comparing the strings checks every field at
                // once. The asserts below then spot-check types and links.
                Assert.Equal(ImportExportHelper.ExportXmlAsString(layout), ImportExportHelper.ExportXmlAsString(back));

                DCSUITab tab = back.Tabs[0];
                Assert.Equal(new[] { "Main", "Main tab" }, new[] { tab.Name, tab.DisplayName });
                var led = Assert.IsType<DCSUIItemLed>(tab.Items[0]);
                var box = Assert.IsType<DCSUIItemTextBox>(tab.Items[1]);
                var check = Assert.IsType<DCSUIItemCheckbox>(tab.Items[2]);
                // Imported items point back to the imported tab, and item Ids are kept.
                Assert.Same(tab, led.Tab);
                Assert.Equal(((DCSUIItemLed)layout.Tabs[0].Items[0]).Id, led.Id);
                Assert.Equal("#FFFF0000", led.OnColorCode);
                Assert.True(led.HasTag);
                Assert.Equal(new[] { 120, 30, 60, 25, 20 }, new[] { box.OriginX, box.OriginY, box.Width, box.Height, box.ItemOriginX });
                Assert.Equal(Orientation.Vertical, box.TextDirection);
                Assert.True(box.IsEditable && box.Bold);
                Assert.Equal(UIDataType.CONFIG_ITEM, box.UIData.SourceType);
                Assert.Equal("CfgItem", box.UIData.StrSourceType);
                // StrSourceType is the text form of SourceType: PLC_ITEM gives "PlcItem" and
                // CONFIG_ITEM gives "CfgItem". The DCSUIData copy constructor keeps it.
                Assert.Equal(new[] { "PlcItem", "PlcItem" }, new[] { layout.Tabs[0].Items[0].UIData.StrSourceType, new DCSUIData(led.UIData).StrSourceType });
                Assert.True(box.UIData.IsEditable);
                Assert.True(check.Status && check.Italic);
                Assert.Equal(300, tab.Frames[0].Width);
                Assert.Equal("Cell 1", tab.Labels[0].Text);
                Assert.True(tab.Labels[0].Underline);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void TextBoxMadeFromAnItemKeepsTheItemsFields()
        {
            var item = new DCSUIItem("Temp", "TextBox") { ItemOriginX = 20, FontSize = 9 };
            var box = new DCSUIItemTextBox(item);
            // Name, ItemId and FontSize are copied from the item. An item at ItemOriginX 20 gives
            // a box with OriginX 120.
            Assert.Equal(new object[] { "Temp", item.ItemId, 9, 120 }, new object[] { box.Name, box.ItemId, box.FontSize, box.OriginX });
        }

        [Fact]
        public void BadLayoutGivesTheErrorTextNotAThrow()
        {
            string xml = ImportExportHelper.ExportXmlAsString(SampleLayout());
            string err = null;

            // Only the label has FontSize 18, so this edit breaks exactly one attribute. The error
            // names the class in parentheses, then the attribute and the node name.
            Assert.Null(ImportExportHelper.ImportXmlFromString(xml.Replace("FontSize=\"18\"", "FontSize=\"big\""), ref err));
            Assert.Equal("(DCSUILabel) Bad / invalid value for FontSize : Label", err);

            // Renaming the LED element gives an unknown node name. StartsWith allows more text to
            // follow.
            Assert.Null(ImportExportHelper.ImportXmlFromString(xml.Replace("ItemLed", "ItemLamp"), ref err));
            Assert.StartsWith("(CreateItem) Bad / invalid DCSUIItem node name : ItemLamp", err);

            // Prefixing "x" makes the tab Id fail to parse as a Guid.
            Assert.Null(ImportExportHelper.ImportXmlFromString(xml.Replace("<Tab Id=\"", "<Tab Id=\"x"), ref err));
            Assert.Equal("(DCSUITab) Bad / invalid value for Id : Tab", err);

            // Truncated XML and a missing file both report "Unable to parse XML : " followed by
            // the parser's message.
            Assert.Null(ImportExportHelper.ImportXmlFromString("<Layout Id=", ref err));
            Assert.StartsWith("Unable to parse XML : ", err);

            Assert.Null(ImportExportHelper.ImportXmlFromFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".missing"), ref err));
            Assert.StartsWith("Unable to parse XML : ", err);
        }
    }

    public class DcsProjectFileTests
    {
        internal static DcsProject SampleProject(string name)
        {
            // Idle is the start-up state. Its one transition leads to Run when config item Speed
            // equals 5 and PLC item Lamp equals "ON".
            var idle = new AS_State("Idle") { Type = DCS_StateType.STARTUP };
            var run = new AS_State("Run") { Type = DCS_StateType.NORMAL };
            // The first argument is read back as DestData and the second as SrcData.
            var trigger = new AS_CfgTrigger(new AS_CfgData("Speed", 5L), new AS_Data(5L), DCS_TriggerCondition.EQ);
            var lamp = new AS_PlcTrigger(new AS_PlcData("Lamp", "ON"), new AS_Data("ON"), DCS_TriggerCondition.EQ);
            // After loading, destinationName "Run" is what links destinationState to the loaded
            // Run state, as Assert.Same below checks.
            var transition = new AS_Transition(run, new List<AS_Trigger> { trigger, lamp }) { destinationName = "Run" };
            idle.StageList.Add(new AS_TransitionStage(new List<AS_Transition> { transition }));
            var project = new DcsProject
            {
                ProjectName = name,
                Layout = DcsLayoutTests.SampleLayout(),
                StateMachine = new AS_StateMachine(name, "Cell1", "demo", new List<AS_State> { idle, run }),
            };
            project.ConfigurationItems.Add(new ConfigSettingParameter { Name = "Speed", DefaultValue = "5" });
            return project;
        }

        [Fact]
        public void ProjectWithAStateMachineRoundTripsThroughAFile()
        {
            string file = Path.GetTempFileName();
            string err = null;
            try
            {
                var mgr = new DynamicCellSupervisor.DCSUIManager();
                Assert.True(mgr.WriteProjectToFile(SampleProject("Press"), file));
                // ReadProjectFile parses the file written just above into a new project instance.
                DcsProject back = mgr.ReadProjectFile(file);

                Assert.Equal("Press", back.ProjectName);
                Assert.Equal(3, back.Layout.Tabs[0].Items.Count);
                Assert.Equal("5", back.ConfigurationItems[0].DefaultValue);
                AS_StateMachine sm = back.StateMachine;
                Assert.Equal(new[] { "Press", "Cell1", "demo" }, new[] { sm.Name, sm.CellID, sm.Description });
                Assert.Equal(DCS_StateType.STARTUP, sm.StateList[0].Type);
                var stage = Assert.IsType<AS_TransitionStage>(sm.StateList[0].StageList[0]);
                AS_Transition transition = stage.TransitionList[0];
                Assert.Same(sm.StateList[1], transition.destinationState);
                Assert.Equal("Run", transition.destinationName);
                var trigger = Assert.IsType<AS_CfgTrigger>(transition.triggerList[0]);
                Assert.Equal("Speed", trigger.DestData.Name);
                // Both sides hold 5 and the condition is EQ, so Evaluate returns true after
                // loading.
                Assert.True(trigger.Evaluate());
                Assert.Equal(5L, trigger.SrcData.IntData);
                Assert.Equal("ON", Assert.IsType<AS_PlcTrigger>(transition.triggerList[1]).SrcData.StrData);

                var doc = new XmlDocument();
                doc.Load(file);
                // Replacing the state machine with an empty element makes ImportXML return false
                // and set the error, rather than throw.
                doc.DocumentElement.SelectSingleNode("StateMachine").InnerXml = "<AS_StateMachine/>";
                Assert.False(back.ImportXML(doc.DocumentElement, ref err));
                Assert.StartsWith("(DcsProject) Bad / invalid state machine", err);
            }
            finally { File.Delete(file); }
        }
    }
}
