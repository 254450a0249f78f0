using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MJPEG.Forms;
using Xunit;
using static MJPEG.Tests.Reflect;
using ZedGraph;

namespace MJPEG.Tests
{
    /// <summary>
    /// The main window, created directly behind the licence check; its handlers and the code
    /// behind its activation gate are called by reflection.
    /// </summary>
    public abstract class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Handlers and controls are private instance members, so lookups need NonPublic as well as
        /// Instance.
        /// </summary>
        protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// A unique folder for each test, removed with its contents in Dispose.
        /// </summary>
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "fm" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The settings file sits beside the executable, so every test uses the same file. The
        /// constructor deletes it so that no saved values carry over.
        /// </summary>
        protected readonly string settingsFile = Path.Combine(Application.StartupPath, "MJPEG.xml");
        protected FormMain form;

        protected MainWindowTests()
        {
            Directory.CreateDirectory(dir);
            // Each test starts from the defaults: no settings file and fresh settings.
            File.Delete(settingsFile);
            // Settings has a non-public constructor, which Activator reaches only with nonPublic
            // set to true.
            Settings.Instance = (Settings)Activator.CreateInstance(typeof(Settings), true);
        }

        public void Dispose()
        {
            // Null when the test never opened a window.
            if (form != null)
                form.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>Shows a new main window, which runs FormLoad.</summary>
        protected void Open(params string[] args)
        {
            form = new FormMain { Args = args };
            form.Show();
        }

        protected T Get<T>(string name)
        {
            return Reflect.Get<T>(form, name);
        }

        protected object Call(string name, params object[] args)
        {
            return typeof(FormMain).GetMethod(name, Any).Invoke(form, args);
        }

        protected void Click(string handler)
        {
            Call(handler, form, EventArgs.Empty);
        }

        protected string Log
        {
            // The log is the text box followed by whatever logBuilder still holds.
            get { return Get<TextBox>("logTextBox").Text + Get<StringBuilder>("logBuilder"); }
        }

        protected Data Channel(int index)
        {
            return Get<Data[]>("channelData")[index];
        }


        /// <summary>Runs a handler that shows a file dialog, and accepts the dialog with this file.</summary>
        protected void WithDialog(string dialog, string file, string handler)
        {
            Get<FileDialog>(dialog).FileName = file;
            Accepting(handler);
        }

        /// <summary>Runs a handler that shows a modal window, and accepts that window.</summary>
        protected void Accepting(string handler)
        {
            // The timer ticks on the UI thread while the handler's modal loop runs, so it can
            // press the accept button. Click below returns only after that window closes.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Copied first, because pressing the button closes a form and changes
                // Application.OpenForms during the loop.
                foreach (Form open in new ArrayList(Application.OpenForms))
                    if (open.Modal && open.AcceptButton != null)
                    {
                        // Stopped before pressing, so a later tick cannot click a second time.
                        timer.Stop();
                        open.AcceptButton.PerformClick();
                    }
            };
            timer.Start();
            Click(handler);
            timer.Dispose();
        }
    }

    public class FormMainTests : MainWindowTests
    {
        [Fact]
        public void FormLoadReadsTheSettingsAndSetsUpTheWindowWithoutError()
        {
            // IPs[0] goes to hostTextBox, IPs[1] to dnsTextBox and MACs[0] to zipBox.
            Settings.Instance.IPs = new List<string> { "10.0.0.1", "10.0.0.2" };
            Settings.Instance.MACs = new List<string> { "02-00-00-00-00-01", "" };
            // DataFormat.MAC shows as index 1 of dataFormatComboBox.
            Settings.Instance.DataFormat = DataFormat.MAC;
            Settings.Save(settingsFile);
            string logFile = Path.Combine(Application.StartupPath, "MJPEG.log");
            // Deleted so that the version check below reads only what this start wrote.
            File.Delete(logFile);

            Open();

            Assert.DoesNotContain("Error", Log);
            Assert.Equal("10.0.0.1", Get<TextBox>("hostTextBox").Text);
            Assert.Equal("10.0.0.2", Get<TextBox>("dnsTextBox").Text);
            Assert.Equal("02-00-00-00-00-01", Get<TextBox>("zipBox").Text);
            Assert.Equal(1, Get<ComboBox>("dataFormatComboBox").SelectedIndex);
            // The loopback adapter must be listed, as an entry ending in ": lo".
            Assert.Contains(Get<ComboBox>("adapterComboBox").Items.Cast<string>(), item => item.EndsWith(": lo"));
            Assert.Equal(6, Get<ZedGraphControl>("graphControl").GraphPane.CurveList.Count);
            Assert.Equal(3, Get<ZedGraphControl>("secondGraph").GraphPane.CurveList.Count);
            Assert.Equal(Environment.ProcessorCount, Get<ListView>("cpuListView").Items.Count);
            Assert.Contains(Environment.ProcessorCount + " core", Log);
            Assert.Contains("PcapDotNet Version-1.0.0.0", File.ReadAllText(logFile));
            // The live mode is on, the denominator 1 chosen.
            Assert.True(Get<RadioButton>("liveModeRadio").Checked);
            Assert.Equal(1, Get<UserInput>("captureOptions").Denom);
        }

        [Fact]
        public void ArgumentsAreAppliedAfterTheSettings()
        {
            string pcap = Path.Combine(dir, "Cap.pcap");
            // "nonsense", "key#value" and "a#b#c" are a bare unknown word, an unknown key and a
            // three-part argument. Each logs its own numbered error.
            Open("pcapfile#" + pcap, "waterfile#" + Path.Combine(dir, "rec"), "flag#cvp", "viewmode#0", "start",
                "nonsense", "key#value", "a#b#c");

            // The whole argument is lowercased.
            Assert.Equal(pcap.ToLower(), Get<TextBox>("pcapFileTextBox").Text);
            // Unlike pcapfile, the waterfile path keeps its case.
            Assert.Equal(Path.Combine(dir, "rec"), Get<TextBox>("mjpegPathTextBox").Text);
            // No "t": the file mode; "c", "v", "p": MJPEG, checks and view.
            Assert.False(Get<RadioButton>("liveModeRadio").Checked);
            Assert.True(Get<CheckBox>("mjpegCheckBox").Checked && Get<CheckBox>("checkFramesCheckBox").Checked && Get<CheckBox>("viewCheckBox").Checked);
            // viewmode#0 selects camera index 0 and collapses the graph splitter to 0.
            Assert.Equal(0, Get<ComboBox>("cameraComboBox").SelectedIndex);
            Assert.Equal(0, Get<SplitContainer>("graphSplitter").SplitterDistance);
            // "start" is the compact mode.
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Assert.Contains("Err1-nonsense,Nothing", Log);
            Assert.Contains("Err2-key#value,ErrWord", Log);
            Assert.Contains("Err3-a#b#c,SelfWord Test", Log);
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndLoadedOnTheNextStart()
        {
            Open();
            Get<TextBox>("hostTextBox").Text = "10.1.2.3";
            Get<TextBox>("nameBox").Text = "02-00-00-00-00-06";
            Get<ComboBox>("dataFormatComboBox").SelectedIndex = 1;
            Get<TextBox>("pcapFileTextBox").Text = Path.Combine(dir, "cap.pcap");
            // Closing runs the save. The file can exist only afterwards, since the constructor
            // deleted it.
            form.Close();
            Assert.True(File.Exists(settingsFile));

            // Fresh settings, so the values below can only come from the file.
            Settings.Instance = (Settings)Activator.CreateInstance(typeof(Settings), true);
            Open();
            Assert.Equal("10.1.2.3", Get<TextBox>("hostTextBox").Text);
            Assert.Equal("02-00-00-00-00-06", Get<TextBox>("nameBox").Text);
            Assert.Equal(1, Get<ComboBox>("dataFormatComboBox").SelectedIndex);
            Assert.Equal(Path.Combine(dir, "cap.pcap"), Get<TextBox>("pcapFileTextBox").Text);
        }

        [Fact]
        public void ViewControlsChangeTheLayoutRatesGraphAndLog()
        {
            Open();
            Get<ComboBox>("layoutComboBox").SelectedIndex = 2;
            Assert.Equal(1, Get<TableLayoutPanel>("layoutPanel").RowStyles[3].Height);
            Get<ComboBox>("layoutComboBox").SelectedIndex = 0;
            Assert.Equal(0, Get<TableLayoutPanel>("layoutPanel").RowStyles[1].Height);

            Get<ComboBox>("fpsComboBox").SelectedIndex = 0;
            // Index 0 is 60 frames per second: 1000 / 60 = 16 ms in integer division.
            Assert.Equal(1000 / 60, Get<System.Windows.Forms.Timer>("refreshTimer").Interval);
            Get<ComboBox>("denomComboBox").SelectedIndex = 3;
            // Index 3 of denomComboBox gives denominator 8.
            Assert.Equal(8, Get<UserInput>("captureOptions").Denom);

            Click("OnCompactToggleClick");
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Click("OnCompactToggleClick");
            Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);

            Get<ComboBox>("graphTypeComboBox").SelectedIndex = 1;
            // Index 1 selects t1_Duration, whose Y axis title is "Image size".
            Assert.Equal(CaptureStatus.t1_Duration, Get<CaptureStatus>("graphType"));
            Assert.Equal("Image size", Get<ZedGraphControl>("graphControl").GraphPane.YAxis.Title.Text);
            Get<CheckBox>("autoYScaleCheckBox").Checked = false;
            Assert.False(Get<ZedGraphControl>("graphControl").GraphPane.YAxis.Scale.MaxAuto);

            // The last processor left checked cannot be unchecked.
            ListView cpus = Get<ListView>("cpuListView");
            // The items are unchecked in order, and the handler refuses the last one, so only the
            // final item stays checked.
            foreach (ListViewItem item in cpus.Items)
                item.Checked = false;
            Assert.True(cpus.Items[cpus.Items.Count - 1].Checked);

            Click("ClearLogClick");
            Assert.Equal("", Get<TextBox>("logTextBox").Text);

            // The tray menu opens the file its text box names.
            string script = Path.Combine(dir, "open.sh");
            // The file to open is a script that creates "opened", so opening it leaves a visible
            // mark on disk.
            File.WriteAllText(script, "#!/bin/sh\ntouch " + Path.Combine(dir, "opened") + "\n");
            // Without the execute bit the script could not be started.
            Process.Start("chmod", "+x " + script).WaitForExit();
            Get<TextBox>("pcapFileTextBox").Text = script;
            // As a right click on the text box does (Mono's member).
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", Any).Invoke(Get<ContextMenuStrip>("pathMenu"), new object[] { Get<TextBox>("pcapFileTextBox") });
            Click("OpenLinkClick");
            // Opening happens outside the test, so the test waits until the marker file appears.
            Pump(() => File.Exists(Path.Combine(dir, "opened")));
        }

        [Fact]
        public void ResolveMacsFillsTheMacBoxesFromTheArpTable()
        {
            // A veth pair gives a local link with a fixed neighbour entry. Deleting one end in
            // finally removes its peer too.
            Ip("link add mjpgm0 type veth peer name mjpgm1");
            try
            {
                Ip("addr add 10.231.8.1/24 dev mjpgm0");
                Ip("link set mjpgm0 up");
                // With nud permanent, the entry cannot expire during the test.
                Ip("neigh add 10.231.8.2 lladdr 02:1a:2b:3c:4d:5e dev mjpgm0 nud permanent");
                Open();
                Get<TextBox>("hostTextBox").Text = "10.231.8.2";
                // The second channel has no IP, so its MAC box, cityBox, is emptied of the stale
                // text.
                Get<TextBox>("dnsTextBox").Text = "";
                Get<TextBox>("cityBox").Text = "stale";
                Click("OnResolveMacClick");
                // The MAC is written with dashes and in lower case.
                Assert.Equal("02-1a-2b-3c-4d-5e", Get<TextBox>("zipBox").Text);
                Assert.Equal("", Get<TextBox>("cityBox").Text);
            }
            finally
            {
                Ip("link del mjpgm0");
            }
        }
    }
}
