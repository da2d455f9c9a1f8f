/*
 * Unit tests for several base libraries: the typed settings collection and its XML file helper,
 * the bounded logger with its worker thread, disk writer and named pipe, the localized string
 * tables, and the comparison a PLC trigger makes. Each test builds its own objects and temporary
 * files. The pipe test uses a pipe name made unique by a GUID, and the UI culture test restores
 * the culture it changes.
 */
using System;
using System.Globalization;
using System.IO;
using AS_DynamicCellSUpervisorData;
using CalvoLix;
using GarviTo;
using ObbeBex;
using Xunit;

namespace CellSupervision.Tests
{
    public class GarviToSettingsTests
    {
        [Fact]
        public void SetValueValidatesAndNormalisesPerType()
        {
            // Each parameter is declared with its type and, for integer and string, a range (1 to
            // 65535 for the port, length 1 to 8 for the name); the SetValue calls below are
            // checked against these.
            var cfg = new ConfigSettings();
            cfg.AppendParameterBoolean("Enabled", false);
            cfg.AppendParameterInteger("Port", 4561, 1, 65535);
            cfg.AppendParameterByteArray("Key", new byte[] { 1, 2 });
            cfg.AppendParameterString("Name", "cell", 1, 8);

            // Names are matched after trimming and regardless of case, and the boolean accepts
            // "yes" and stores it as "1".
            Assert.True(cfg.SetValue(" enabled ", "yes"));
            Assert.Equal("1", cfg.GetValue("ENABLED"));
            // Byte arrays take hex text and read back in upper case: "0aff" becomes "0AFF".
            Assert.True(cfg.SetValue("Key", "0aff"));
            Assert.Equal("0AFF", cfg.GetValue("key"));
            Assert.True(cfg.SetValue("Port", "80"));
            Assert.Equal("80", cfg.GetValue("Port"));

            // Each rejected value returns false: 70000 is above the range, "abc" is not a number,
            // the three hex digits of "abc" don't make whole bytes, "far too long" has 12
            // characters against a maximum of 8, and an undeclared name has nothing to set.
            Assert.False(cfg.SetValue("Port", "70000"));
            Assert.False(cfg.SetValue("Port", "abc"));
            Assert.False(cfg.SetValue("Key", "abc"));
            Assert.False(cfg.SetValue("Name", "far too long"));
            Assert.False(cfg.SetValue("Missing", "1"));
            // A failed set keeps the previous value "80", and an undeclared name reads as an empty
            // string, not null.
            Assert.Equal("80", cfg.GetValue("Port"));
            Assert.Equal("", cfg.GetValue("Missing"));
        }

        [Fact]
        public void ConfigHelperSavesAndLoadsASettingsFile()
        {
            var cfg = new ConfigSettings();
            cfg.AppendParameterInteger("Message Port", 4561, 1, 65535);
            cfg.SetValue("Message Port", "4600");
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(DALNEZOConfigHelper.Save(cfg, file));
                var back = DALNEZOConfigHelper.Load<ConfigSettings>(file);
                // The round trip keeps both the value and the declared integer type.
                Assert.Equal("4600", back.GetValue("message port"));
                Assert.Equal(ConfigSettingsValueType.IntValue, back.GetParamteter("Message Port").ValueType);
                // A file that isn't well-formed XML and a file that doesn't exist both make Load
                // return null instead of throwing.
                File.WriteAllText(file, "<not xml");
                Assert.Null(DALNEZOConfigHelper.Load<ConfigSettings>(file));
                Assert.Null(DALNEZOConfigHelper.Load<ConfigSettings>(file + ".missing"));
            }
            finally { File.Delete(file); }
        }
    }

    public class CalvoLixLoggerTests
    {
        [Fact]
        public void AddKeepsTrimmedEntriesWithinTheSizeAndClearEmpties()
        {
            // Capacity of 16 entries; a logger with nothing added returns null from GetEntries,
            // not an empty array.
            var log = new Logger(16);
            Assert.Null(log.GetEntries());
            // The whitespace-only entry is expected to be dropped: " first " plus 20 more gives 21
            // entries, so the oldest 5 (first and entry 0 to entry 3) fall out and entry 4 to
            // entry 19 remain; had the blank been kept, the first entry would be entry 5.
            log.Add("   ");
            log.Add(LoggerEntryType.Error, " first ");
            for (int i = 0; i < 20; i++) log.Add("entry " + i);

            LoggerEntry[] entries = log.GetEntries();
            Assert.Equal(16, entries.Length);
            Assert.Equal("entry 4", entries[0].EntryText);
            Assert.Equal("entry 19", entries[15].EntryText);

            log.Clear();
            log.Add(LoggerEntryType.Error, " first ");
            // After Clear the new entry is stored trimmed and keeps its type.
            Assert.Equal("first", log.GetEntries()[0].EntryText);
            Assert.Equal(LoggerEntryType.Error, log.GetEntries()[0].EntryType);
            log.Clear();
            Assert.Null(log.GetEntries());
        }

        [Fact]
        public void ThreadBaseReportsAFastWorkerAndTheErrorOfAThrowingOne()
        {
            // ThreadBase and its worker delegate type are looked up by name in the logger's
            // assembly and driven through reflection.
            Type type = typeof(Logger).Assembly.GetType("CalvoLix.ThreadBase");
            Type worker = typeof(Logger).Assembly.GetType("CalvoLix.ThreadBaseWorkerThreadDelegate");
            object thread = Activator.CreateInstance(type);
            // Delegate.CreateDelegate binds the lambda's target and method to the library's
            // delegate type, which works only if its signature matches Action's: no arguments, no
            // result.
            Func<Action, bool> start = w => (bool)type.GetMethod("StartThread")
                .Invoke(thread, new object[] { Delegate.CreateDelegate(worker, w.Target, w.Method) });

            // StartThread reports success even for a worker that throws; the failure only shows
            // after StopThread, through HasError and ErrorText carrying the exception's message.
            // The same ThreadBase instance is started again after being stopped.
            Assert.True(start(() => { }));
            Assert.True((bool)type.GetMethod("StopThread").Invoke(thread, null));
            Assert.True(start(() => { throw new InvalidOperationException("worker failed"); }));
            Assert.True((bool)type.GetMethod("StopThread").Invoke(thread, null));
            Assert.True((bool)type.GetProperty("HasError").GetValue(thread));
            Assert.Equal("worker failed", type.GetProperty("ErrorText").GetValue(thread));
        }

        [Fact]
        public void StartDiskWriteWritesTheEntriesToTheFile()
        {
            string file = Path.GetTempFileName();
            var log = new Logger(16);
            log.Add(LoggerEntryType.Warning, "disk entry");
            try
            {
                Assert.True(log.StartDiskWrite(file));
                // Polls up to 50 times at 100 ms, about five seconds, until the background writer
                // has put something in the file.
                for (int i = 0; i < 50 && new FileInfo(file).Length == 0; i++) System.Threading.Thread.Sleep(100);
                Assert.True(log.StopDiskWrite());
                // The line is expected to end with the type label, padded to WARN plus three
                // spaces, followed by the entry text.
                Assert.EndsWith("WARN   disk entry", File.ReadAllText(file).TrimEnd());
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ASecondLoggerOnTheSamePipeServesOnceTheFirstStops()
        {
            // The GUID keeps parallel runs from meeting on one pipe.
            string name = "calvolix.test." + Guid.NewGuid().ToString("N");
            var first = new Logger(16, name);
            var second = new Logger(16, name);
            // The pause gives the first logger time to take the pipe before it is stopped; the
            // test then expects the second to serve clients.
            System.Threading.Thread.Sleep(300);
            first.Stop();
            second.Add("retry");
            // Room for exactly one 18-byte record; the text is expected at offset 13, so "hello"
            // fills bytes 13 to 17.
            var rec = new byte[18];
            try
            {
                // The client connects with the upper-cased name, which has to match the name the
                // logger serves under.
                using (var client = new System.IO.Pipes.NamedPipeClientStream(".", name.ToUpper(), System.IO.Pipes.PipeDirection.In))
                {
                    client.Connect(3000);
                    var read = client.ReadAsync(rec, 0, 18);
                    // Entries keep being added until the read completes, for up to 50 rounds of
                    // 100 ms; the record read must hold "hello", not the "retry" added before the
                    // client connected.
                    for (int i = 0; i < 50 && !read.IsCompleted; i++) { second.Add("hello"); read.Wait(100); }
                    // A read that hasn't finished counts as 0 bytes, so the assertion fails
                    // instead of blocking on Result.
                    Assert.Equal(18, read.IsCompleted ? read.Result : 0);
                }
            }
            finally { second.Stop(); }
            // Checked after the finally block, so the logger is stopped even when the read failed.
            Assert.Equal("hello", System.Text.Encoding.ASCII.GetString(rec, 13, 5));
        }
    }

    public class ObbeBexStringsTests
    {
        [Fact]
        public void LoadLocalizedStringPicksTheTableOfTheCulture()
        {
            Assert.Equal("Configuración del servidor AIIS",
                StringsHelper.LoadLocalizedString("WAIASGWCfgAppName", new CultureInfo("es-ES")));
            // The zh table holds keys of its own and lacks some of the others.
            Assert.Equal("WAIASMnuSettings", StringsHelper.LoadLocalizedString("WAIASMnuSettings", new CultureInfo("zh-CN")));
            // The same key gives null for en-US and fr-FR but the key itself for zh-CN, so a key
            // missing from a table is handled differently per table; fr-FR is also expected to
            // give the same text as en-US for WAIASMnuFile.
            Assert.Null(StringsHelper.LoadLocalizedString("WAIASMnuSettings", new CultureInfo("en-US")));
            Assert.Null(StringsHelper.LoadLocalizedString("WAIASMnuSettings", new CultureInfo("fr-FR")));
            Assert.Equal(StringsHelper.LoadLocalizedString("WAIASMnuFile", new CultureInfo("en-US")),
                StringsHelper.LoadLocalizedString("WAIASMnuFile", new CultureInfo("fr-FR")));
            // LoadString without a culture argument is expected to find a key the English table
            // has.
            Assert.NotNull(StringsHelper.LoadString("WAIASMnuFile"));
        }

        [Fact]
        public void LoadStringPicksTheTableOfTheCurrentUICulture()
        {
            // CurrentUICulture is saved and restored in finally so later tests see it unchanged.
            CultureInfo saved = CultureInfo.CurrentUICulture;
            try
            {
                // LoadString is expected to follow CurrentUICulture, giving the same result as
                // LoadLocalizedString with zh-CN.
                CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("WAIASMnuSettings", StringsHelper.LoadString("WAIASMnuSettings"));
                CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
                Assert.NotNull(StringsHelper.LoadString("WAIASSysCfg_WebSiteDlgErr3_2"));
            }
            finally { CultureInfo.CurrentUICulture = saved; }
        }
    }

    public class DataObjectTriggerTests
    {
        [Fact]
        public void EvaluateComparesTheTwoValuesWithTheCondition()
        {
            // With 5 against 3: GT holds, LTE doesn't, NOT_EQ holds, and UNKNOWN never holds.
            var trigger = new AS_PlcTrigger(new AS_PlcData("Speed", 5L), new AS_PlcData("Limit", 3L), DCS_TriggerCondition.GT);
            Assert.True(trigger.Evaluate());
            trigger.Condition = DCS_TriggerCondition.LTE;
            Assert.False(trigger.Evaluate());
            trigger.Condition = DCS_TriggerCondition.NOT_EQ;
            Assert.True(trigger.Evaluate());
            trigger.Condition = DCS_TriggerCondition.UNKNOWN;
            Assert.False(trigger.Evaluate());

            // Values of different types never compare equal, and a missing value is never true.
            var mixed = new AS_PlcTrigger(new AS_PlcData("Speed", 1L), new AS_PlcData("Text", "1"), DCS_TriggerCondition.EQ);
            Assert.False(mixed.Evaluate());
            var empty = new AS_PlcTrigger(new AS_PlcData("Speed", 1L), null, DCS_TriggerCondition.NOT_EQ);
            Assert.False(empty.Evaluate());
        }
    }
}
