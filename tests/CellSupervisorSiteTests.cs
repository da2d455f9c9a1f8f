using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace CellSupervision.Tests
{
    /// <summary>Starts the site and its stand-ins with scripts/start-site.sh (on the first free port base of 46625, 46650,
    /// 46675, in a run folder of this process) and stops them after.</summary>
    public sealed class CellSupervisorSiteFixture : IDisposable
    {
        /// <summary>
        /// Static because SiteBrowser gets no fixture and reads the base address from here; set
        /// once the port base is chosen.
        /// </summary>
        public static string Url;
        /// <summary>
        /// Named by process id so two test processes on one machine get separate run folders; the
        /// scripts get it as RUN_DIR.
        /// </summary>
        public readonly string RunDir = Path.Combine(Path.GetTempPath(), "cellsupervisor-site-tests-" + Process.GetCurrentProcess().Id);
        private readonly string root;
        private readonly int portBase;

        public CellSupervisorSiteFixture()
        {
            root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until one holds scripts/start-site.sh; the
            // loop has no other stop, so the script must exist in a folder above the binaries.
            while (!File.Exists(Path.Combine(root, "scripts", "start-site.sh")))
                root = Path.GetDirectoryName(root);
            // Takes the first base whose ports base, base+1, base+5, base+10 and base+20 can all
            // bind on loopback right now; if 46625 or one of its offsets is busy, 46650 is tried
            // next, and First throws when none of the three bases is free.
            portBase = new[] { 46625, 46650, 46675 }.First(b => new[] { 0, 1, 5, 10, 20 }.All(offset => PortFree(b + offset)));
            Url = "http://127.0.0.1:" + portBase + "/";
            // A non-zero exit of the start script fails the fixture and so every test in the
            // collection.
            if (Script("start-site.sh") != 0)
                throw new InvalidOperationException("scripts/start-site.sh failed; logs in " + RunDir + "/logs");
        }

        /// <summary>
        /// Binds and at once releases a listener on loopback; a SocketException, as when the port
        /// is in use, counts as not free.
        /// </summary>
        private static bool PortFree(int port)
        {
            try
            {
                var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, port);
                listener.Start();
                listener.Stop();
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Files the tests edit sit under RUN_DIR/data.
        /// </summary>
        public string DataFile(string name)
        {
            return Path.Combine(RunDir, "data", name);
        }

        public void Dispose()
        {
            // The processes are stopped before the run folder is deleted; the stop script's exit
            // code is ignored.
            Script("stop-site.sh");
            Directory.Delete(RunDir, true);
        }

        private int Script(string name)
        {
            // Runs the script with bash and waits for it; RUN_DIR and PORT_BASE pass on the
            // fixture's choices, and the exit code goes back to the caller.
            var info = new ProcessStartInfo("bash", Path.Combine(root, "scripts", name)) { UseShellExecute = false };
            info.EnvironmentVariables["RUN_DIR"] = RunDir;
            info.EnvironmentVariables["PORT_BASE"] = portBase.ToString();
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }

    /// <summary>A browser's part: cookies, GET, and POST of the page's form (hidden fields, view state, inputs).</summary>
    public sealed class SiteBrowser
    {
        /// <summary>
        /// Prefix of the names of controls in the main content area; the tests build form field
        /// names from it.
        /// </summary>
        public const string M = "ctl00$MainContent$";
        private readonly HttpClient client;
        /// <summary>
        /// Page and Location hold the last response: Post builds its form from Page and sends it to
        /// Location.
        /// </summary>
        public string Page;
        public Uri Location;

        public SiteBrowser()
        {
            // A cookie container per browser keeps each login session apart; the ten-minute
            // timeout lets slow page loads finish instead of failing the request.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(CellSupervisorSiteFixture.Url), Timeout = TimeSpan.FromMinutes(10) };
        }

        public string Get(string path)
        {
            return Answer(client.GetAsync(path).Result);
        }

        /// <summary>Posts the current page's form with the given fields set (a null value leaves a field out).</summary>
        public string Post(params string[] nameValues)
        {
            // Collects inputs the way a browser submits them: inputs without a name, submit
            // buttons, and unchecked checkboxes and radios are left out; an input without a type
            // counts as text; a checked checkbox without a value sends "on" and other inputs
            // without a value send an empty string.
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Page, "<input [^>]*>"))
            {
                var attributes = Attributes(input.Value);
                string type = attributes.ContainsKey("type") ? attributes["type"] : "text";
                if (!attributes.ContainsKey("name") || type == "submit" || ((type == "checkbox" || type == "radio") && !attributes.ContainsKey("checked")))
                    continue;
                form[attributes["name"]] = attributes.ContainsKey("value") ? attributes["value"] : (type == "checkbox" ? "on" : "");
            }
            // For each select only the option marked selected is sent, so a select without one
            // sends nothing and, with several selected, the last wins; the select's name must be
            // written in double quotes to match.
            foreach (Match select in Regex.Matches(Page, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                foreach (Match option in Regex.Matches(select.Groups[2].Value, "<option [^>]*>"))
                {
                    var attributes = Attributes(option.Value);
                    if (attributes.ContainsKey("selected"))
                        form[WebUtility.HtmlDecode(select.Groups[1].Value)] = attributes["value"];
                }
            }
            // Pairs are applied after the page's fields so they override them or, with null,
            // remove them; nameValues must alternate name and value with an even count, or i + 1
            // runs past the end.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                if (nameValues[i + 1] == null)
                    form.Remove(nameValues[i]);
                else
                    form[nameValues[i]] = nameValues[i + 1];
            }
            // ASP.NET postbacks go back to the page's own address, hence Location.
            return Answer(client.PostAsync(Location, new FormUrlEncodedContent(form)).Result);
        }

        public string LogIn(string user, string password)
        {
            // Fetching the login page first gives the form with its hidden state, which the post
            // replays with the credentials and the clicked button's name.
            Get("Account/CustomLogin.aspx");
            return Post(M + "UserName", user, M + "Password", password, M + "LoginButton", "Log in");
        }

        private string Answer(HttpResponseMessage response)
        {
            // With the default handler following redirects, RequestMessage.RequestUri is the final
            // address, so Location shows where a login ended up.
            Location = response.RequestMessage.RequestUri;
            // Page is stored before the status check so a failing assertion shows the body as its
            // message.
            Page = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, Page);
            return Page;
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            var attributes = new Dictionary<string, string>();
            // Only name="value" pairs in double quotes are seen, so bare attributes such as a lone
            // checked are missed and the form logic relies on pages writing checked="checked";
            // values are HTML-decoded and a repeated attribute keeps its last value.
            foreach (Match attribute in Regex.Matches(tag, "([\\w-]+)=\"([^\"]*)\""))
                attributes[attribute.Groups[1].Value] = WebUtility.HtmlDecode(attribute.Groups[2].Value);
            return attributes;
        }
    }

    /// <summary>
    /// xUnit builds the fixture once for all classes in this collection and runs their tests one
    /// after another, not in parallel.
    /// </summary>
    [CollectionDefinition("CellSupervisorSite")]
    public class CellSupervisorSiteCollection : ICollectionFixture<CellSupervisorSiteFixture>
    {
    }

    [Collection("CellSupervisorSite")]
    public class CellSupervisorSiteTests
    {
        private const string M = SiteBrowser.M;
        private readonly CellSupervisorSiteFixture site;

        public CellSupervisorSiteTests(CellSupervisorSiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Each call is a fresh browser with its own cookies, so admin sessions don't interfere
        /// with each other.
        /// </summary>
        private static SiteBrowser Admin()
        {
            var browser = new SiteBrowser();
            browser.LogIn("admin", "admin123");
            return browser;
        }

        /// <summary>
        /// roleIndex is the position of the role's checkbox in the role list and role its value, so
        /// callers must pass a matching pair such as "2" and "SystemIntegrator".
        /// </summary>
        private static void CreateUser(string name, string password, string roleIndex, string role)
        {
            SiteBrowser admin = Admin();
            admin.Get("Account/Register.aspx");
            admin.Post(M + "UserName", name, M + "Email", name + "@localhost", M + "Password", password, M + "ConfirmPassword", password,
                M + "CBLUserRoles$" + roleIndex, role, M + "CreateUserButton", "Create user");
            Assert.Contains("User create success", admin.Page);
        }

        [Fact]
        public void LogIn_RightPasswordOpensDashboard_WrongPasswordSaysSo()
        {
            var browser = new SiteBrowser();
            // A wrong password keeps the browser on the login page with the failure text; the same
            // browser then logs in and lands on the dashboard with its user name shown.
            browser.LogIn("admin", "wrong-password");
            Assert.EndsWith("/Account/CustomLogin.aspx", browser.Location.AbsolutePath);
            Assert.Contains("Login Failed!", browser.Page);

            browser.LogIn("admin", "admin123");
            Assert.EndsWith("/Main/DetailsPage.aspx", browser.Location.AbsolutePath);
            Assert.Contains("<span>admin</span>", browser.Page);
        }

        [Fact]
        public void Register_CreatesUserWithRole_WhoLogsIn_AndNameCannotBeTakenTwice()
        {
            CreateUser("integrator1", "integrator1", "2", "SystemIntegrator");

            var user = new SiteBrowser();
            user.LogIn("integrator1", "integrator1");
            Assert.EndsWith("/Main/DetailsPage.aspx", user.Location.AbsolutePath);
            // Posting Timer1 as the event target triggers the dashboard's timer postback, after
            // which the tab links are rendered.
            user.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
            Assert.Contains(">Maintenance</a>", user.Page);

            SiteBrowser admin = Admin();
            admin.Get("Account/Register.aspx");
            // No role box is set in this post; the duplicate name must be reported and nothing
            // created.
            admin.Post(M + "UserName", "integrator1", M + "Email", "x@localhost", M + "Password", "another1", M + "ConfirmPassword", "another1",
                M + "CreateUserButton", "Create user");
            Assert.Contains("User name in use", admin.Page);
            Assert.DoesNotContain("User create success", admin.Page);
        }

        [Fact]
        public void ChangePassword_NewPasswordLogsIn_OldOneNoLonger()
        {
            CreateUser("changer1", "oldpass1", "1", "Everybody");
            var user = new SiteBrowser();
            user.LogIn("changer1", "oldpass1");
            user.Get("Account/ChangePassword.aspx");
            // The change-password page fills in the user name, so only the new password pair is
            // posted.
            Assert.Contains("value=\"changer1\"", user.Page);
            user.Post(M + "NewPassword", "newpass1", M + "ConfirmNewPassword", "newpass1", M + "ChangePasswordPushButton", "Change password");

            // Fresh browsers try both passwords, so the earlier login session plays no part.
            Assert.EndsWith("/Account/CustomLogin.aspx", LastLocation("changer1", "oldpass1"));
            Assert.EndsWith("/Main/DetailsPage.aspx", LastLocation("changer1", "newpass1"));

            // removed meanwhile: the change fails and says so
            SiteBrowser admin = Admin();
            // Removing takes four posts: select the user (the list's postback), choose RemoveUser
            // (the radio list's postback), submit to get the confirmation, then submit again with
            // the confirm box checked.
            admin.Get("Account/UserManagement.aspx");
            admin.Post("__EVENTTARGET", M + "listBoxAllUsers", M + "listBoxAllUsers", "changer1");
            admin.Post("__EVENTTARGET", M + "rblAction", M + "rblAction", "RemoveUser");
            admin.Post(M + "btnSubmit", "Ok");
            admin.Post(M + "chxConfirm", "on", M + "btnSubmit", "Ok");
            // The user's browser still holds the change-password page, so this post replays it for
            // a user that no longer exists.
            user.Post(M + "NewPassword", "newpass2", M + "ConfirmNewPassword", "newpass2", M + "ChangePasswordPushButton", "Change password");
            Assert.Contains("Password change failed", user.Page);
        }

        private static string LastLocation(string user, string password)
        {
            var browser = new SiteBrowser();
            browser.LogIn(user, password);
            return browser.Location.AbsolutePath;
        }

        [Fact]
        public void UserManagement_UpdatesRoles_ThenRemovesUser()
        {
            CreateUser("managed1", "managed1", "1", "Everybody");
            SiteBrowser admin = Admin();
            admin.Get("Account/UserManagement.aspx");
            admin.Post("__EVENTTARGET", M + "listBoxAllUsers", M + "listBoxAllUsers", "managed1");
            // The pattern accepts checked before or after the value attribute.
            Assert.Matches("<input[^>]*checked=\"checked\"[^>]*value=\"Everybody\"|<input[^>]*value=\"Everybody\"[^>]*checked", admin.Page);

            var managed = new SiteBrowser();
            managed.LogIn("managed1", "managed1");
            managed.Get("Config/GeneralConfigPage.aspx");
            // A user with only Everybody sees the ChangePassword link but not Register.
            Assert.Contains("ChangePassword.aspx", managed.Page);
            Assert.DoesNotContain("Register.aspx", managed.Page);

            // Ticks Administrator (box 0) and unticks Everybody (box 1) by leaving it out of the
            // form.
            admin.Post(M + "CBLUserRoles$0", "Administrator", M + "CBLUserRoles$1", null, M + "btnSubmit", "Ok");
            Assert.Contains("User role update success", admin.Page);
            managed.Get("Config/GeneralConfigPage.aspx");
            // The role change takes effect in the session that was already open, without a new
            // login.
            Assert.Contains("Register.aspx", managed.Page);

            admin.Post("__EVENTTARGET", M + "rblAction", M + "rblAction", "RemoveUser");
            admin.Post(M + "btnSubmit", "Ok");
            Assert.Contains("User remove confirm managed1", admin.Page);
            admin.Post(M + "chxConfirm", "on", M + "btnSubmit", "Ok");
            Assert.Contains("User removed managed1", admin.Page);
            // The removed user's option must be gone from the list.
            Assert.DoesNotContain("<option value=\"managed1\"", admin.Page);
            Assert.EndsWith("/Account/CustomLogin.aspx", LastLocation("managed1", "managed1"));
        }

        [Fact]
        public void GeneralConfig_EditsAndSavesValue_ReadBackLater()
        {
            SiteBrowser admin = Admin();
            admin.Get("Config/GeneralConfigPage.aspx");
            // The default component shows 1000 and doesn't list InstallKey.
            Assert.Contains("<span>1000</span>", admin.Page);
            Assert.DoesNotContain("InstallKey", admin.Page);

            // Edit$N is the grid's edit command for row N; row 1, holding True, is edited as a
            // drop-down with True selected, then row 0 is edited as a text box.
            admin.Post("__EVENTTARGET", M + "gvConfigItems", "__EVENTARGUMENT", "Edit$1");
            Assert.Matches("<select[^>]*ddlValueOptions[^>]*>\\s*<option selected=\"selected\" value=\"True\">", admin.Page);
            admin.Post("__EVENTTARGET", M + "gvConfigItems", "__EVENTARGUMENT", "Edit$0");
            // Names of controls inside the grid are generated, so the text box name and the update
            // link's postback target are read from the page; &#39; is the encoded quote in the
            // link's script.
            string textBox = Regex.Match(admin.Page, "name=\"([^\"]*tbValueOptions)\"").Groups[1].Value;
            string update = Regex.Match(admin.Page, "__doPostBack\\(&#39;(ctl00\\$MainContent\\$gvConfigItems\\$ctl\\d+\\$ctl\\d+)&#39;").Groups[1].Value;
            admin.Post("__EVENTTARGET", update, "__EVENTARGUMENT", "", textBox, "2500");
            Assert.Contains("<span>2500</span>", admin.Page);

            // A new session reads 2500, so the value was saved and not only kept in the first
            // session's page state.
            SiteBrowser later = Admin();
            later.Get("Config/GeneralConfigPage.aspx");
            Assert.Contains("<span>2500</span>", later.Page);
        }

        [Fact]
        public void GeneralConfig_UserWithoutEditPrivilegeCannotSave()
        {
            var user = new SiteBrowser();
            user.LogIn("operator", "operator1");
            user.Get("Config/GeneralConfigPage.aspx");
            // The operator switches to PLCManager, edits row 0 and posts OnChange from its
            // drop-down.
            user.Post("__EVENTTARGET", M + "rblComponents", M + "rblComponents", "PLCManager");
            user.Post("__EVENTTARGET", M + "gvConfigItems", "__EVENTARGUMENT", "Edit$0");
            string list = Regex.Match(user.Page, "name=\"([^\"]*ddlValueOptions)\"").Groups[1].Value;
            string update = Regex.Match(user.Page, "__doPostBack\\(&#39;(ctl00\\$MainContent\\$gvConfigItems\\$ctl\\d+\\$ctl\\d+)&#39;").Groups[1].Value;
            user.Post("__EVENTTARGET", update, "__EVENTARGUMENT", "", list, "OnChange");

            SiteBrowser admin = Admin();
            admin.Get("Config/GeneralConfigPage.aspx");
            admin.Post("__EVENTTARGET", M + "rblComponents", M + "rblComponents", "PLCManager");
            // The administrator still sees Cyclic, so the operator's save did not go through.
            Assert.Contains("<span>Cyclic</span>", admin.Page);
        }

        [Fact]
        public void LanguageSwitch_ShowsSpanishTexts_AndBackToEnglish()
        {
            var browser = new SiteBrowser();
            browser.Get("Account/CustomLogin.aspx");
            Assert.Contains("<h2>Log in</h2>", browser.Page);
            // The language switch is a postback of a master page button.
            browser.Post("__EVENTTARGET", "ctl00$btnSetSpanish");
            Assert.Contains("<h2>Iniciar sesión</h2>", browser.Page);

            // The language choice carries across the login in the same session, and the
            // dashboard's Timer1 postback renders Spanish tab and LED texts.
            browser.Post(M + "UserName", "admin", M + "Password", "admin123", M + "LoginButton", "Iniciar sesión");
            browser.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
            Assert.Contains(">Vista principal</a>", browser.Page);
            Assert.Contains(">Robot en marcha</span>", browser.Page);

            browser.Post("__EVENTTARGET", "ctl00$btnSetEnglish");
            Assert.Contains("System components", browser.Page);
        }

        [Fact]
        public void Dashboard_AdministratorSeesBothTabs_OperatorOnlyHis()
        {
            SiteBrowser admin = Admin();
            admin.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
            Assert.Contains(">Main View</a>", admin.Page);
            Assert.Contains(">Maintenance</a>", admin.Page);

            var operatorBrowser = new SiteBrowser();
            operatorBrowser.LogIn("operator", "operator1");
            operatorBrowser.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
            Assert.Contains(">Main View</a>", operatorBrowser.Page);
            // The operator is expected to see neither the Maintenance tab nor the Drive fault LED.
            Assert.DoesNotContain(">Maintenance</a>", operatorBrowser.Page);
            Assert.DoesNotContain("Drive fault", operatorBrowser.Page);
        }

        private static string LedColour(string page, string label)
        {
            // Reads the colour from the LED image name just before the label cell:
            // ".../GreenCircle16.png" /></td><td><span>Robot running</span>" gives "Green"; the
            // label goes into the pattern as is, so it must hold no regex special characters.
            return Regex.Match(page, "/(\\w+)Circle16\\.png\"\\s*/></td><td><span[^>]*>" + label + "</span>").Groups[1].Value;
        }

        private static string TextValue(string page, string label)
        {
            // Takes the first value attribute after the label's span, searching lazily across
            // lines; gives an empty string when there is none.
            return Regex.Match(page, ">" + label + "</span>.*?value=\"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void Dashboard_LedAndTextBoxFollowTheServiceValues()
        {
            SiteBrowser admin = Admin();
            admin.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
            Assert.Equal("Green", LedColour(admin.Page, "Robot running"));
            Assert.Equal("42", TextValue(admin.Page, "Part count"));

            string file = site.DataFile("cellsupervisor.xml");
            string data = File.ReadAllText(file);
            try
            {
                // Replace needs the file's exact text with no whitespace between the elements; if
                // it differs nothing changes and the asserts fail.
                File.WriteAllText(file, data.Replace("<Name>RobotRunning</Name><Value>True</Value>", "<Name>RobotRunning</Name><Value>False</Value>")
                    .Replace("<Name>PartCount</Name><Value>42</Value>", "<Name>PartCount</Name><Value>43</Value>"));
                // A later timer postback in the same session shows the new values, so the
                // dashboard picks up the edited file without a new login.
                admin.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
                Assert.Equal("Red", LedColour(admin.Page, "Robot running"));
                Assert.Equal("43", TextValue(admin.Page, "Part count"));
            }
            finally
            {
                // The original text goes back in finally because other tests read the same file.
                File.WriteAllText(file, data);
            }
        }

        [Fact]
        public void Dashboard_LedsSharingADescription_BothShown()
        {
            string file = site.DataFile("cellsupervisor.xml");
            string data = File.ReadAllText(file);
            try
            {
                // Gives the Drive fault LED the Robot running description, so two items share one
                // label and both must still be rendered.
                File.WriteAllText(file, data.Replace("<ItemDescription>Drive fault</ItemDescription>", "<ItemDescription>Robot running</ItemDescription>"));
                SiteBrowser admin = Admin();
                admin.Post("__EVENTTARGET", "ctl00$MainContent$Timer1");
                Assert.Equal(2, Regex.Matches(admin.Page, ">Robot running</span>").Count);
            }
            finally
            {
                File.WriteAllText(file, data);
            }
        }

        [Fact]
        public void Dashboard_ComponentStatusFollowsTheConnectionTable()
        {
            SiteBrowser admin = Admin();
            admin.Post("__EVENTTARGET", "ctl00$MainContent$Timer2");
            // The Timer2 postback refreshes component status: the supervisor and config manager
            // show green, the PLC manager gray.
            Assert.Matches("ilCellSupervisor_imgItem\" src=\"[^\"]*GreenCircle16", admin.Page);
            Assert.Matches("ilConfigMgr_imgItem\" src=\"[^\"]*GreenCircle16", admin.Page);
            Assert.Matches("ilPLCMgr_imgItem\" src=\"[^\"]*GrayCircle16", admin.Page);

            string file = site.DataFile("ConnectionTable.xml");
            string table = File.ReadAllText(file);
            try
            {
                // Adding Connection entries before the closing tag lists PLCMANAGER and SEQUENCER
                // as connected; PLCMANAGER turns green and SEQUENCER is expected as an LED
                // labelled with its id.
                File.WriteAllText(file, table.Replace("</ConnectionTable>", "<Connection ID=\"PLCMANAGER\" /><Connection ID=\"SEQUENCER\" /></ConnectionTable>"));
                admin.Post("__EVENTTARGET", "ctl00$MainContent$Timer2");
                Assert.Matches("ilPLCMgr_imgItem\" src=\"[^\"]*GreenCircle16", admin.Page);
                Assert.Equal("Green", LedColour(admin.Page, "SEQUENCER"));
            }
            finally
            {
                // Restored in finally so other tests see the original connection table.
                File.WriteAllText(file, table);
            }
        }
    }
}
