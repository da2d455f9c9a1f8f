/*
 * Drives the Notification configuration pages of a running site over HTTP, using a SiteBrowser
 * logged in as admin to create, edit and remove user and PLC destinations, groups and
 * notifications, then reads the returned markup to check the result. Admin opens a page in a fresh
 * browser, and AddUser and AddPLC walk the destination page through its add flow. Select and Ticks
 * scrape the current page to find the values a real browser would post for a list box entry or a
 * check box. The assertions read Page and Location after each request, so the steps in each test
 * follow the page flow: select an entry, press Edit, then press Ok. One test uses two browsers so
 * that one removes a record while the other is still editing it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CellSupervision.Tests
{
    /// <summary>The ~/Notification/ pages, driven over HTTP on the running site (CellSupervisorSiteFixture).</summary>
    [Collection("CellSupervisorSite")]
    public class NotificationPagesTests
    {
        private const string M = SiteBrowser.M;

        /// <summary>
        /// Builds a new SiteBrowser for each call, logs in as admin and opens the named page under
        /// Notification/.
        /// </summary>
        private static SiteBrowser Admin(string page)
        {
            var browser = new SiteBrowser();
            browser.LogIn("admin", "admin123");
            browser.Get("Notification/" + page);
            return browser;
        }

        /// <summary>Selects the list box entry with this text, as its AutoPostBack does.</summary>
        private static void Select(SiteBrowser browser, string listBox, string text)
        {
            // Takes the value attribute of the option whose text is exactly the given text, and
            // that attribute must come last in the tag. For example, <option value="7">Shift
            // A</option> yields "7", and no match yields "".
            string value = Regex.Match(browser.Page, "<option [^>]*value=\"([^\"]*)\">" + Regex.Escape(text) + "</option>").Groups[1].Value;
            // An empty value means no option with this text was found on the page, so the test
            // fails here and does not post a blank selection.
            Assert.NotEqual("", value);
            // Posts the list box as the event target along with its chosen value, so the page
            // handles the change as a selection.
            browser.Post("__EVENTTARGET", M + listBox, M + listBox, value);
        }

        /// <summary>Name and posted value of the check box shown before each text (check box lists and the tree).</summary>
        private static string[] Ticks(SiteBrowser browser, params string[] texts)
        {
            // SelectMany flattens the pairs, so Ticks(b, "A", "B") gives [nameA, valueA, nameB,
            // valueB]. Callers concatenate this with other name/value pairs to form a single post.
            return texts.SelectMany(text =>
            {
                // Finds the check box input followed directly by a label or link holding the text.
                // Group 1 is the input's attribute list.
                string input = Regex.Match(browser.Page, "<input ([^>]*type=\"checkbox\"[^>]*)/>(?:<label[^>]*>|<a[^>]*>)" + Regex.Escape(text) + "<").Groups[1].Value;
                Match value = Regex.Match(input, "value=\"([^\"]*)\"");
                // A check box that has no value attribute posts "on" under the HTML form rules, so
                // that value is used as the fallback.
                return new[] { Regex.Match(input, "name=\"([^\"]*)\"").Groups[1].Value, value.Success ? value.Groups[1].Value : "on" };
            }).ToArray();
        }

        private static void AddPLC(SiteBrowser browser, string name, string item, string onOff)
        {
            // Reloads the destination page so the add flow starts from the same state whatever
            // page the browser showed before.
            browser.Get("Notification/DestinationConfigPage.aspx");
            // Switching the destination type posts back first, so the following Add opens the PLC
            // form instead of the user form.
            browser.Post("__EVENTTARGET", M + "rbtnDestType", M + "rbtnDestType", "PLC");
            browser.Post(M + "btnAddDestination", "Add");
            // Item, on/off state, name and Ok go in one post, so Ok saves the values chosen in the
            // same request.
            browser.Post(M + "listBoxPLCs", item, M + "rbtnOn", onOff, M + "tbName", name, M + "btnOk", "Ok");
        }

        private static void AddUser(SiteBrowser browser, string name, string email)
        {
            browser.Get("Notification/DestinationConfigPage.aspx");
            browser.Post("__EVENTTARGET", M + "rbtnDestType", M + "rbtnDestType", "User");
            browser.Post(M + "btnAddDestination", "Add");
            // The address is added in its own post before the name and Ok are sent, so it is
            // already part of the destination when Ok saves it.
            browser.Post(M + "tbEmail", email, M + "btnAddEmail", "Add");
            browser.Post(M + "tbUserName", name, M + "btnOk", "Ok");
        }

        [Fact]
        public void UserDestination_CreatedWithAddress_EditedInGrid_Removed()
        {
            SiteBrowser admin = Admin("DestinationConfigPage.aspx");
            AddUser(admin, "Ursula", "ursula@example.com");
            // After Ok the browser is back on the configuration page, which shows that the save
            // succeeded.
            Assert.EndsWith("DestinationConfigPage.aspx", admin.Location.AbsolutePath);
            Select(admin, "listBoxDestinations", "Ursula");
            Assert.Contains(">ursula@example.com</option>", admin.Page);

            // no PLC destination yet: with the empty list nothing is selected, so Remove keeps the user
            admin.Post("__EVENTTARGET", M + "rbtnDestType", M + "rbtnDestType", "PLC");
            Assert.DoesNotContain("</option>", admin.Page);
            // Remove is pressed while the empty PLC list is showing, and the Select that follows
            // shows the user entry survived it.
            admin.Post(M + "btnRemoveDestination", "Remove");
            admin.Post("__EVENTTARGET", M + "rbtnDestType", M + "rbtnDestType", "User");
            Select(admin, "listBoxDestinations", "Ursula");

            admin.Post(M + "btnEditDestination", "Edit");
            // The edit form comes back filled with the current name.
            Assert.Contains("value=\"Ursula\"", admin.Page);
            // Edit$0 puts the first row of the address grid into edit mode.
            admin.Post("__EVENTTARGET", M + "gvAddresses", "__EVENTARGUMENT", "Edit$0");
            // Scrapes the generated name of the edit box in that row (ctl02 in the grid's naming),
            // so Update$0 can post the new address under it.
            string address = Regex.Match(admin.Page, "name=\"(" + Regex.Escape(M) + "gvAddresses\\$ctl02\\$ctl\\d+)\"").Groups[1].Value;
            admin.Post("__EVENTTARGET", M + "gvAddresses", "__EVENTARGUMENT", "Update$0", address, "ursula@example.org");
            admin.Post(M + "tbSMS", "5550100", M + "btnAddSMS", "Add");
            admin.Post(M + "tbUserName", "Ursula B", M + "btnOk", "Ok");
            Select(admin, "listBoxDestinations", "Ursula B");
            Assert.Contains(">ursula@example.org</option>", admin.Page);
            Assert.Contains(">5550100</option>", admin.Page);
            // The old address must be gone, which shows the update replaced the address and did
            // not add a second one.
            Assert.DoesNotContain("ursula@example.com", admin.Page);

            admin.Post(M + "btnRemoveDestination", "Remove");
            Assert.DoesNotContain(">Ursula B</option>", admin.Page);
            // A fresh GET checks that the removal was stored and not only dropped from the list on
            // the page that was returned.
            admin.Get("Notification/DestinationConfigPage.aspx");
            Assert.DoesNotContain(">Ursula B</option>", admin.Page);

            // a user with no address yet is saved and listed
            admin.Post(M + "btnAddDestination", "Add");
            admin.Post(M + "tbUserName", "Temp Tester", M + "btnOk", "Ok");
            Assert.EndsWith("DestinationConfigPage.aspx", admin.Location.AbsolutePath);
            Assert.Contains(">Temp Tester</option>", admin.Page);
        }

        [Fact]
        public void UserDestination_NameInUseIsRefused()
        {
            SiteBrowser admin = Admin("DestinationConfigPage.aspx");
            AddUser(admin, "Nadia", "nadia@example.com");
            admin.Post(M + "btnAddDestination", "Add");
            // Adds a second user destination under a name that is already in use.
            admin.Post(M + "tbUserName", "Nadia", M + "btnOk", "Ok");
            // A refused save leaves the browser on the user destination form and does not return
            // to the list.
            Assert.EndsWith("UserDestinationPage.aspx", admin.Location.AbsolutePath);
            // The message label must name the duplicate.
            Assert.Matches("id=\"ctl00_MainContent_lbMessage\"[^>]*>[^<]*Nadia", admin.Page);
            admin.Get("Notification/DestinationConfigPage.aspx");
            // Reloading shows the name listed exactly once, so nothing was stored by the refused
            // save.
            Assert.Single(Regex.Matches(admin.Page, ">Nadia</option>"));
        }

        [Fact]
        public void PLCDestination_CopyName_OffStaysOffWhenEdited_Removed()
        {
            SiteBrowser admin = Admin("DestinationConfigPage.aspx");
            admin.Post("__EVENTTARGET", M + "rbtnDestType", M + "rbtnDestType", "PLC");
            admin.Post(M + "btnAddDestination", "Add");
            // The PLC list offers some items and leaves out others. The test expects RobotRunning
            // to be listed and ConveyorSpeed not.
            Assert.Contains(">RobotRunning</option>", admin.Page);
            Assert.DoesNotContain(">ConveyorSpeed</option>", admin.Page);
            // Copy builds the name from the chosen item and state, so DriveFault with Off gives
            // DriveFault_Off.
            admin.Post(M + "listBoxPLCs", "DriveFault", M + "rbtnOn", "Off", M + "btnCopyName", "Copy");
            Assert.Contains("value=\"DriveFault_Off\"", admin.Page);
            admin.Post(M + "btnOk", "Ok");
            Select(admin, "listBoxDestinations", "DriveFault_Off");
            // The details list shows an Off destination with False after its name.
            Assert.Contains(">DriveFault_Off False</option>", admin.Page);

            admin.Post(M + "btnEditDestination", "Edit");
            // The edit form opens with Off still checked, so a save with no changes keeps it Off.
            Assert.Matches("value=\"Off\" checked=\"checked\"", admin.Page);
            admin.Post(M + "btnOk", "Ok");
            Select(admin, "listBoxDestinations", "DriveFault_Off");
            Assert.Contains(">DriveFault_Off False</option>", admin.Page);

            admin.Post(M + "btnRemoveDestination", "Remove");
            Assert.DoesNotContain(">DriveFault_Off</option>", admin.Page);
        }

        [Fact]
        public void SaveOfDestinationOrGroupRemovedMeanwhile_StaysAndSaysItFailed()
        {
            SiteBrowser admin = Admin("DestinationConfigPage.aspx");
            // A second admin browser, used to remove the record while the first one is editing it.
            SiteBrowser other = Admin("DestinationConfigPage.aspx");
            AddPLC(admin, "GoneLamp", "DriveFault", "On");
            Select(admin, "listBoxDestinations", "GoneLamp");
            admin.Post(M + "btnEditDestination", "Edit");
            other.Post("__EVENTTARGET", M + "rbtnDestType", M + "rbtnDestType", "PLC");
            Select(other, "listBoxDestinations", "GoneLamp");
            other.Post(M + "btnRemoveDestination", "Remove");
            // The first browser saves a destination the other browser has already removed.
            admin.Post(M + "btnOk", "Ok");
            // The save fails, so the browser stays on the PLC form and shows the failure message.
            Assert.EndsWith("PLCDestinationPage.aspx", admin.Location.AbsolutePath);
            Assert.Contains("Destination creation failed", admin.Page);

            // The same sequence for a group: create it, open it for editing, remove it from the
            // other browser, then save.
            admin.Get("Notification/GroupConfigPage.aspx");
            admin.Post(M + "btnAddGroup", "Add");
            admin.Post(M + "groupName", "Gone crew", M + "btnSave", "Save");
            Select(admin, "listBoxGroups", "Gone crew");
            admin.Post(M + "btnEditGroup", "Edit");
            other.Get("Notification/GroupConfigPage.aspx");
            Select(other, "listBoxGroups", "Gone crew");
            other.Post(M + "btnRemoveGroup", "Remove");
            admin.Post(M + "btnSave", "Save");
            // The group form is kept with a "Save failed" message.
            Assert.EndsWith("NotificationGroupPage.aspx", admin.Location.AbsolutePath);
            Assert.Contains("Save failed", admin.Page);
        }

        [Fact]
        public void Group_CreatedWithTwoDestinations_EditedToOne()
        {
            SiteBrowser admin = Admin("DestinationConfigPage.aspx");
            AddUser(admin, "Gina", "gina@example.com");
            AddPLC(admin, "GroupLamp", "RobotRunning", "On");
            admin.Get("Notification/GroupConfigPage.aspx");
            admin.Post(M + "btnAddGroup", "Add");
            // Ticks both destinations and sends the name and Save in the same post.
            admin.Post(Ticks(admin, "Gina", "GroupLamp").Concat(new[] { M + "groupName", "Shift A", M + "btnSave", "Save" }).ToArray());
            Select(admin, "listBoxGroups", "Shift A");
            // The group details table lists each member with its type.
            Assert.Matches("<td>Gina</td><td>USER</td>", admin.Page);
            Assert.Matches("<td>GroupLamp</td><td>PLC</td>", admin.Page);

            admin.Post(M + "btnEditGroup", "Edit");
            // The edit form opens with the existing members checked.
            Assert.Matches("checked=\"checked\"[^>]*/><label[^>]*>GroupLamp<", admin.Page);
            // Sends GroupLamp's check box name with a null value. The test expects this to untick
            // it while the group is renamed.
            admin.Post(M + "groupName", "Shift B", Ticks(admin, "GroupLamp")[0], null, M + "btnSave", "Save");
            Select(admin, "listBoxGroups", "Shift B");
            Assert.Matches("<td>Gina</td><td>USER</td>", admin.Page);
            Assert.DoesNotContain("<td>GroupLamp</td>", admin.Page);
            // The rename replaces the old group entry and does not add a second one.
            Assert.DoesNotContain(">Shift A</option>", admin.Page);
        }

        [Fact]
        public void Notification_CreatedWithGroupAndPLC_ListsBoth_Removed()
        {
            SiteBrowser admin = Admin("DestinationConfigPage.aspx");
            AddPLC(admin, "AlarmHorn", "DriveFault", "On");
            admin.Get("Notification/GroupConfigPage.aspx");
            admin.Post(M + "btnAddGroup", "Add");
            admin.Post(M + "groupName", "Night crew", M + "btnSave", "Save");

            admin.Get("Notification/NotificationConfigPage.aspx");
            admin.Post(M + "btnAddNotification", "Add");
            // A notification's targets can be groups and PLC destinations, and both are ticked in
            // one post together with the name.
            admin.Post(Ticks(admin, "Night crew", "AlarmHorn").Concat(new[] { M + "notificationName", "Drive fault", M + "btnSave", "Save" }).ToArray());
            Select(admin, "listBoxNotifications", "Drive fault");
            // The details table shows a group target as GROUP and a PLC target as PLC.
            Assert.Matches("<td>Night crew</td><td>GROUP</td>", admin.Page);
            Assert.Matches("<td>AlarmHorn</td><td>PLC</td>", admin.Page);

            admin.Post(M + "btnRemoveNotification", "Remove");
            Assert.DoesNotContain(">Drive fault</option>", admin.Page);
        }

        [Fact]
        public void DestinationPage_OpensAtItsUrl()
        {
            // Opens the page directly by URL and not through a link.
            SiteBrowser admin = Admin("DestinationPage.aspx");
            Assert.EndsWith("DestinationPage.aspx", admin.Location.AbsolutePath);
            // Checks the page rendered its own destination-name field.
            Assert.Contains("name=\"" + M + "destName\"", admin.Page);
        }
    }
}
