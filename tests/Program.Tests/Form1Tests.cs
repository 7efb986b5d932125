/*
 * Drives Form1 through reflection against real sockets, files and settings. Each test gets its own
 * temporary folder as the current directory, holding a port file with a free port, while the
 * constructor resets the saved address, autoload and counters and removes Client.bin. Get reads
 * private fields, Call invokes private methods, and Pump runs the message loop so the form's
 * timers can fire before an assertion.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using PS3.PROXi.GUI;
using PS3.PROXi.Properties;
using Xunit;

namespace Program.Tests
{
    public class Form1Tests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder for its
        /// relative files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "form-" + Guid.NewGuid().ToString("N"));
        private readonly Form1 form = new Form1();
        private readonly int port = ProxyTests.FreePort();

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
            // The form opens its files by relative name, such as the port file below and the
            // game-folder file, so they must be in the current directory before Show.
            Environment.CurrentDirectory = folder;
            // The form listens on the number in this file; the first test checks that this number
            // is then saved as the port setting.
            File.WriteAllText("yoPORT-Here(999)", port.ToString());
            Settings.Default.ip = "127.0.0.1";
            Settings.Default.autoload = false;
            Settings.Default.processed = 0L;
            Settings.Default.notprossed = 0L;
            // The form loads the persisted values, so without Save, counters left by an earlier
            // test would show.
            Settings.Default.Save();
            File.Delete(Application.StartupPath + @"\Client.bin");
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, Any).GetValue(form);
        }

        private void Call(string name, params object[] args)
        {
            MethodInfo method = typeof(Form1).GetMethod(name, Any);
            // Event handlers take a sender and EventArgs; given no arguments, the form itself and
            // EventArgs.Empty are passed, while Log gets its two strings as given.
            if (args.Length == 0 && method.GetParameters().Length == 2)
                args = new object[] { form, EventArgs.Empty };
            method.Invoke(form, args);
        }

        private object Listener()
        {
            // The field is static, so it is read with a null target.
            return typeof(Form1).GetField("httpListener", Any).GetValue(null);
        }

        /// <summary>Runs the form's message loop until the condition holds or 5 s pass.</summary>
        private static bool Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 20 ms; the last done() is returned so that a timeout reaches Assert.True
            // as false.
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        [Fact]
        public void StartListensOnSettingsAddressAndPortFile()
        {
            form.Show();
            // Show starts the listener from the Firstlaunch timer rather than at once, hence the
            // wait.
            Assert.True(Pump(() => Listener() != null));
            using (TcpClient client = new TcpClient())
                client.Connect(IPAddress.Loopback, port);
            Settings.Default.Reload();
            Assert.Equal(port.ToString(), Settings.Default.port);
            Assert.Equal("127.0.0.1", Settings.Default.ip);
        }

        [Fact]
        public void AutoloadLeavesTheListenerRunning()
        {
            Settings.Default.port = port.ToString();
            Settings.Default.autoload = true;
            Settings.Default.Save();
            form.Show();
            // The timer turns itself off after its tick; the connect below shows the listener is
            // still up after autoload ran.
            Assert.True(Pump(() => !Get<Timer>("Firstlaunch").Enabled));
            using (TcpClient client = new TcpClient())
                client.Connect(IPAddress.Loopback, port);
        }

        [Fact]
        public void PortFileThatIsNotANumberThrowsBeforeListening()
        {
            File.WriteAllText("yoPORT-Here(999)", "port");
            form.Show();
            // Call invokes by reflection, so the FormatException from parsing the port arrives
            // wrapped in TargetInvocationException, and no listener has been created.
            Exception thrown = Assert.Throws<TargetInvocationException>(() => Call("Firstlaunch_Tick"));
            Assert.IsType<FormatException>(thrown.InnerException);
            Assert.Null(Listener());
        }

        [Fact]
        public void StartButtonTogglesListener()
        {
            form.Show();
            Get<TextBox>("txtport").Text = port.ToString();
            // Clicks alternate: the first starts a listener on the txtport port and sets the
            // button text to Start; the second clears the field, sets Stoped, and the port then
            // refuses connections.
            Call("BtnStart_Click");
            Assert.NotNull(Listener());
            Assert.Equal("Start", Get<Button>("btnStart").Text);
            Call("BtnStart_Click");
            Assert.Null(Listener());
            Assert.Equal("Stoped", Get<Button>("btnStart").Text);
            Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
        }

        [Fact]
        public void LogCountsFiltersAndShowsEntries()
        {
            form.Show();
            Call("Log", "http://host/a.txt", "");
            Call("Log", "http://host/b.txt", "");
            // An empty second argument counts as not replaced, a non-empty one as replaced and is
            // listed with ' ||| ' and the local path.
            Call("Log", "http://host/c.txt", "/local/c.txt");
            Get<TextBox>("txtfilter").Text = "*.txt";
            // With the mask *.txt set, d.bin is neither listed nor counted: three entries remain,
            // newest first, and notreplaced stays 2.
            Call("Log", "http://host/d.bin", "");
            ListBox logs = Get<ListBox>("Logs");
            Assert.Equal(3, logs.Items.Count);
            Assert.EndsWith("] [module replaced] http://host/c.txt ||| /local/c.txt", logs.Items[0].ToString());
            Assert.EndsWith("] [file not catched] http://host/b.txt", logs.Items[1].ToString());
            Assert.Equal(1L, form.replaced);
            Assert.Equal(2L, form.notreplaced);
            // The update timer copies replaced 1 to lblprocess, notreplaced 2 to lblnotprocess and
            // both into the tray icon text.
            Call("updateTimer_Tick");
            Assert.Equal("2", Get<Label>("lblnotprocess").Text);
            Assert.Equal("1", Get<Label>("lblprocess").Text);
            Assert.Equal("Processed : 1  Not Processed : 2", Get<NotifyIcon>("notifyIcon").Text);
        }

        [Fact]
        public void CopyUrlTakesTheUrlOfTheSelectedEntry()
        {
            form.Show();
            Call("Log", "http://host/a.txt", "");
            Call("Log", "http://host/b.txt", "/local/b.txt");
            ListBox logs = Get<ListBox>("Logs");
            logs.SelectedIndex = 1;
            Call("btnCopie_Click");
            // Index 1 holds a.txt because the newest entry is first; the local path after ' ||| '
            // is left out, as the second copy shows.
            Assert.Equal("http://host/a.txt", Clipboard.GetText());
            logs.SelectedIndex = 0;
            Call("btnCopie_Click");
            Assert.Equal("http://host/b.txt", Clipboard.GetText());
        }

        [Fact]
        public void SettingsAreSavedAndCleaned()
        {
            form.Show();
            Get<TextBox>("txtip").Text = "127.0.0.2";
            Get<TextBox>("txtport").Text = "8081";
            Get<Label>("lblnotprocess").Text = "5";
            Get<Label>("lblprocess").Text = "7";
            Get<CheckBox>("checkBox2").Checked = true;
            // savecfg stores lblnotprocess into processed, lblprocess into notprossed and
            // checkBox2 into exporttime, as the asserts below check.
            Call("savecfg");
            Settings.Default.Reload();
            Assert.Equal("127.0.0.2", Settings.Default.ip);
            Assert.Equal("8081", Settings.Default.port);
            Assert.Equal(5L, Settings.Default.processed);
            Assert.Equal(7L, Settings.Default.notprossed);
            Assert.True(Settings.Default.exporttime);
            Call("btnCleanLogs_Click");
            Settings.Default.Reload();
            Assert.Equal(0L, Settings.Default.processed);
            Assert.Equal(0L, Settings.Default.notprossed);
            Assert.Equal("0", Get<Label>("lblnotprocess").Text);
            // exporttime is put back to its default so later tests start from False.
            Settings.Default.exporttime = false;
            Settings.Default.Save();
        }

        [Fact]
        public void GameFolderIsListedEachSecond()
        {
            string game = Path.Combine(folder, "game");
            Directory.CreateDirectory(game);
            File.WriteAllBytes(Path.Combine(game, "a.bin"), new byte[3000]);
            File.WriteAllBytes(Path.Combine(game, "b.txt"), new byte[1500]);
            // The form reads the game folder path from this file and lists the folder again every
            // second.
            File.WriteAllText("dev_hdd0(exple)", game);
            form.Show();
            DataGridView grid = Get<DataGridView>("gameBase");
            Assert.True(Pump(() => grid.Rows.Count == 2));
            // Row order is not fixed, so name and size pairs are joined and sorted before
            // comparing.
            string[] rows = { grid.Rows[0].Cells[0].Value + " " + grid.Rows[0].Cells[1].Value, grid.Rows[1].Cells[0].Value + " " + grid.Rows[1].Cells[1].Value };
            Array.Sort(rows);
            // Names lose their extension and the grid shows whole Ko: 3000 bytes gives 2 and 1500
            // bytes gives 1.
            Assert.Equal(new[] { "a 2Ko", "b 1Ko" }, rows);
            // The title shows 3 for the same 3000 bytes and, once a.bin is gone, 2 for 1500 bytes,
            // so it rounds differently from the grid.
            Assert.Equal("PS3Proxi Peso Maximum :  3- Ko", form.Text);
            File.Delete(Path.Combine(game, "a.bin"));
            Assert.True(Pump(() => grid.Rows.Count == 1));
            Assert.Equal("PS3Proxi Peso Maximum :  2- Ko", form.Text);
        }

        [Fact]
        public void ClientBinFillsThePatchTable()
        {
            DataSet saved = new DataSet("data1416");
            DataTable table = saved.Tables.Add("patch");
            table.Columns.Add("PathOn");
            table.Columns.Add("patchCp");
            table.Rows.Add("/dev_hdd0/a", "a.patch");
            table.Rows.Add("/dev_hdd0/b", "b.patch");
            // Client.bin is the XML of a DataSet whose patch table has PathOn and patchCp columns;
            // the form loads it at Show.
            saved.WriteXml(Application.StartupPath + @"\Client.bin");
            form.Show();
            DataTable read = Get<DataSet>("dataSetpart").Tables[0];
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("b.patch", read.Rows[1]["patchCp"]);
            // panel4 is a public static field holding one UserControl1 per patch row, with patchCp
            // in textBox2.
            Panel panel = (Panel)typeof(Form1).GetField("panel4").GetValue(null);
            Assert.Equal(2, panel.Controls.Count);
            Assert.Equal("b.patch", ((PS3.ProxyServer.GUI.UserControl1)panel.Controls[1]).textBox2.Text);
        }

        [Fact]
        public void WithoutClientBinTheEmptyPatchTableExists()
        {
            form.Show();
            DataTable table = Get<DataSet>("dataSetpart").Tables[0];
            Assert.Equal("patch", table.TableName);
            Assert.Equal(0, table.Rows.Count);
            Assert.True(table.Columns.Contains("PathOn") && table.Columns.Contains("patchCp"));
        }
    }
}
