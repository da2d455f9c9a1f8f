/*
 * Tests DefaultViewModel, which builds one view model per element of a layout tab, and
 * DCSUIManager, which lists project files in a folder under a base directory read from an
 * environment variable. The first test checks the values the view models start with, switches
 * editability, and starts the timer so model values flow into the view models. The second test
 * writes projects into a temp folder, selects one, and passes edited values both ways between view
 * models, manager and layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DCSUIComponent;
using DynamicCellSupervisor;
using DynamicCellSupervisor.ViewModels;
using WAIASApplicationLibrary;
using Xunit;

namespace CellSupervision.Tests
{
    public class DynamicCellSupervisorTests
    {
        [Fact]
        public void DefaultViewModelBuildsOneViewModelPerItemAndFollowsTheirValues()
        {
            DCSUITab tab = DcsLayoutTests.SampleLayout().Tabs[0];
            var vm = new DefaultViewModel(new DCSUIManager(), tab);

            // Frames and labels come before the items, although the tab keeps them in separate
            // lists. Each view model's Name is its kind, not the name of the item.
            Assert.Equal(new[] { typeof(ItemFrameViewModel), typeof(ItemLabelViewModel), typeof(ItemLedViewModel), typeof(ItemTextAndBoxViewModel), typeof(ItemCheckboxViewModel) },
                vm.Items.Select(i => i.GetType()));
            Assert.Equal(new[] { "ItemFrame", "ItemLabel", "ItemLed", "ItemTextAndBox", "ItemCheckbox" }, vm.Items.Select(i => i.Name));
            var led = (ItemLedViewModel)vm.Items[2];
            var box = (ItemTextAndBoxViewModel)vm.Items[3];
            var check = (ItemCheckboxViewModel)vm.Items[4];
            // The box's OriginX of 20 comes from the shared item's ItemOriginX, not from the text
            // box's own OriginX of 120. The frame keeps its width of 300.
            Assert.Equal(new[] { 20, 30, 300 }, new[] { box.OriginX, box.OriginY, ((ItemFrameViewModel)vm.Items[0]).Width });
            Assert.Equal("7", box.ItemValue);
            Assert.True(box.IsEditable && box.IsEnabled && box.IsVertical);
            // The LED's data value "true" shows the green image, and "false" later shows the gray
            // one.
            Assert.Equal("/Images/GreenCircle16.png", led.ImageString);
            Assert.True(check.Status);

            // False disables the editable box and the checkbox, and true enables them again.
            vm.UpdateEditableControls(false);
            Assert.False(box.IsEnabled || check.IsEnabled);
            vm.UpdateEditableControls(true);
            Assert.True(box.IsEnabled);

            // New values are written into the tab items' data, not the view models: Items[0] is
            // the LED and Items[1] the text box. The timer copies them only while
            // IsStateMachineStarted is true, and the loop polls for up to 40 × 100 ms, about 4 s.
            tab.Items[0].UIData.ItemValue = "false";
            tab.Items[1].UIData.ItemValue = "8";
            vm.IsStateMachineStarted = true;
            vm.StartTimer();
            for (int i = 0; i < 40 && box.ItemValue != "8"; i++) Thread.Sleep(100);
            // The flag is cleared before the asserts so the timer stops copying.
            vm.IsStateMachineStarted = false;
            Assert.Equal("8", box.ItemValue);
            Assert.Equal("/Images/GrayCircle16.png", led.ImageString);
        }

        [Fact]
        public void ManagerListsTheProjectsOfItsFolderAndHandsBackTheCurrentOnesData()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dcs-" + Guid.NewGuid().ToString("N"));
            // The old value is restored in finally so other tests still see the original base
            // directory.
            string old = Environment.GetEnvironmentVariable(ApplicationSetting.BaseDirVariable);
            Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, dir);
            try
            {
                var mgr = new DCSUIManager();
                // Before the project folder exists, an empty list comes back, not an exception.
                Assert.Empty(mgr.GetProjects());
                Directory.CreateDirectory(DCSUIManager.GetProjectDir());
                Assert.True(mgr.WriteProjectToFile(DcsProjectFileTests.SampleProject("Weld"), Path.Combine(DCSUIManager.GetProjectDir(), "b.xml")));
                Assert.True(mgr.WriteProjectToFile(DcsProjectFileTests.SampleProject("Press"), Path.Combine(DCSUIManager.GetProjectDir(), "a.xml")));
                // c.xml is malformed and must be left out. Press, from a.xml, comes before Weld,
                // from b.xml.
                File.WriteAllText(Path.Combine(DCSUIManager.GetProjectDir(), "c.xml"), "<Project>");

                var projects = mgr.GetProjects();
                Assert.Equal(new[] { "Press", "Weld" }, projects.Select(p => p.ProjectName));
                mgr.SetCurrentProject(projects[0]);
                Assert.Same(projects[0], mgr.GetCurrentProject());
                // The available data are the three items' data in tab order, and only Speed is
                // editable.
                Assert.Equal(new[] { "Lamp", "Speed", "Enable" }, mgr.GetAvailableUIData().Select(d => d.Name));
                Assert.Equal("Speed", mgr.GetEditableItems().Single().Name);

                var tab = new DefaultViewModel(mgr, projects[0].Layout.Tabs[0]);
                ((ItemTextAndBoxViewModel)tab.Items[3]).ItemValue = "12";
                // The edited config value is stored under the current project's name. Any other
                // project name gets an empty map.
                tab.SendUpdatedData();
                Assert.Equal("12", mgr.GetUpdatedCfgItems("Press")["Speed"]);
                Assert.Empty(mgr.GetUpdatedCfgItems("Other"));

                var data = mgr.GetAvailableUIData();
                data[0].ItemValue = "false";
                // The data's value is written back into the matching layout item's own ItemValue,
                // which changes from "true" to "false" for the LED.
                mgr.UpdateDisplayItems(data);
                Assert.Equal("false", projects[0].Layout.Tabs[0].Items[0].ItemValue);
            }
            finally
            {
                Environment.SetEnvironmentVariable(ApplicationSetting.BaseDirVariable, old);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
