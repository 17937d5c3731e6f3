/*
 * Gives the tests a running program to drive. App makes a fresh working folder, starts the
 * simulated sensor on a fixed link and shows the main form. It pumps the message loop until the
 * title names a sensor or no device, and Dispose closes the forms, stops the sensor and deletes
 * the folders. Harness reaches private fields, properties and methods by reflection, and
 * ScriptedLine puts its own pseudo-terminal on the same link and opens the program's port on it.
 * Parallel runs are turned off because every test changes the process-wide current directory and
 * uses the same link path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HeliosControlApplication;
using SensorStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HeliosControlApplication.Tests
{
    /// <summary>
    /// The program as Main starts it (a DeviceControlForm shown and loaded), in a working folder of
    /// its own, against the sensor stand-in started with the options a test gives. Message boxes
    /// are modal under Mono: a timer that also ticks inside their loop records and closes them.
    /// </summary>
    sealed class App : IDisposable
    {
        /// <summary>
        /// The simulated sensor and ScriptedLine both link their pseudo-terminal at this path, so
        /// only one of them can hold it at a time; Job01 checks that the window title ends with it.
        /// </summary>
        public const string Link = "/dev/ttyUSB0";
        public readonly Sensor Sensor;
        public readonly DeviceControlForm Form;
        /// <summary>
        /// A new GUID per App keeps each test's working folder apart, so files such as test.test or
        /// Firmware never leak between tests.
        /// </summary>
        public readonly string Work = Path.Combine(Path.GetTempPath(), "helios-test-" + Guid.NewGuid().ToString("N"));
        public readonly string LogDir;
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Every message box the timer closes returns this result; a test sets Yes before an action
        /// whose prompts must be accepted.
        /// </summary>
        public DialogResult Answer = DialogResult.OK;
        readonly string oldDir = Directory.GetCurrentDirectory();
        /// <summary>
        /// A Windows Forms timer, so its 20 ms ticks run on the UI thread, including inside the
        /// modal loop of a message box.
        /// </summary>
        readonly System.Windows.Forms.Timer boxCloser = new System.Windows.Forms.Timer { Interval = 20 };
        static readonly Random rnd = new Random();

        public App(Action<SensorOptions> configure = null, bool sensor = true, bool devMode = false)
        {
            Directory.CreateDirectory(Work);
            Directory.SetCurrentDirectory(Work);
            // An empty test.test in the working folder is what the devMode tests rely on to show
            // the development controls (Job18).
            if (devMode) File.WriteAllText("test.test", "");
            // A random serial gives each App its own log folder. FirstPulse is 2.5 s after the
            // sensor starts, and configure runs after these values so a test can override them.
            SensorOptions opt = new SensorOptions { Link = Link, Serial = (uint)rnd.Next(100000, 999999), FirstPulse = 2.5 };
            configure?.Invoke(opt);
            // Computed after configure, so a test that sets Serial still reads the matching log
            // folder.
            LogDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "HELIOS", opt.Serial.ToString());
            // Without a sensor nothing is linked at Link, which is the case in which Job01 expects
            // "Cannot find device".
            if (sensor)
            {
                Sensor = new Sensor(opt);
                Sensor.Start();
            }
            // Started before the form is created, so a message box raised while the form loads is
            // recorded and closed too.
            boxCloser.Tick += CloseBoxes;
            boxCloser.Start();
            Form = new DeviceControlForm();
            Form.Show();
            // Returns only once the form's load has got as far as naming a device or saying there
            // is none, failing after 20 s.
            Until(() => Form.Text.Contains("S/N") || Form.Text.Contains("No device"), 20);
        }

        void CloseBoxes(object sender, EventArgs e)
        {
            // ToArray takes a snapshot because closing a box can change Application.OpenForms
            // while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                {
                    // Mono's message box form keeps its text in the private field msgbox_text.
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    // Setting DialogResult on the modal box ends its loop, so the program's
                    // MessageBox.Show call returns Answer.
                    f.DialogResult = Answer;
                }
        }

        /// <summary>
        /// Checks the condition before each pump, so a condition that is already true returns at
        /// once. Otherwise it pumps events every 5 ms and fails the test through Assert once the
        /// deadline passes.
        /// </summary>
        public void Until(Func<bool> done, double seconds, string what = "condition")
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The limit is one second longer than the wait, so the wait itself never times out.
        /// </summary>
        public void Wait(double seconds) { DateTime end = DateTime.Now.AddSeconds(seconds); Until(() => DateTime.Now >= end, seconds + 1); }

        public T Get<T>(string name) { return Harness.Get<T>(Form, name); }
        public object Call(string name, params object[] args) { return Harness.Call(Form, name, args); }
        /// <summary>
        /// A ToolStripItem is not a Control, hence the two branches; any other object throws on the
        /// cast.
        /// </summary>
        public string Text(string name) { object o = Get<object>(name); return o is ToolStripItem ? ((ToolStripItem)o).Text : ((Control)o).Text; }
        public void Click(string item) { Harness.Click(Get<object>(item)); }
        /// <summary>
        /// The program keeps its logs open for writing, so they are read through ReadShared.
        /// </summary>
        public string ReadLog(string name) { return Harness.ReadShared(Path.Combine(LogDir, name)); }

        public void Dispose()
        {
            // Extra windows such as Chart or AboutForm are closed before the main form.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToArray()) f.Close();
            Form.Close();
            Form.Dispose();
            // Lets the close and dispose messages run while the box closer is still active, in
            // case closing raises a message box.
            Application.DoEvents();
            boxCloser.Stop();
            boxCloser.Dispose();
            // Stopping the sensor also removes the link, which frees Link for the next test.
            if (Sensor != null) Sensor.Stop();
            Directory.SetCurrentDirectory(oldDir);
            try { Directory.Delete(Work, true); Directory.Delete(LogDir, true); } catch { }
        }
    }

    static class Harness
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object o, string name)
        {
            // A Type stands for static members, read with a null target.
            Type t = o as Type ?? o.GetType();
            FieldInfo f = t.GetField(name, Any);
            // Fields are tried first, then properties; a name that is neither makes GetProperty
            // return null and the call throw.
            return (T)(f != null ? f.GetValue(o is Type ? null : o) : t.GetProperty(name, Any).GetValue(o is Type ? null : o));
        }

        public static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            // GetMethod looks up by name only, so an overloaded name throws
            // AmbiguousMatchException. Unwrapping the TargetInvocationException lets a test see
            // the program's own exception.
            try { return t.GetMethod(name, Any).Invoke(o is Type ? null : o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static void Click(object item)
        {
            // Controls have no public click method, so the protected OnClick is invoked to raise
            // Click.
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else Call(item, "OnClick", EventArgs.Empty);
        }

        public static string ReadShared(string path)
        {
            // FileShare.ReadWrite lets the open succeed while the program's writer still holds the
            // file.
            using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s, Encoding.Default)) return r.ReadToEnd();
        }

        /// <summary>
        /// Returns null when the program has no type of that name.
        /// </summary>
        public static Type ProgramType(string name) { return typeof(General).Assembly.GetType("HeliosControlApplication." + name); }

    }

    /// <summary>
    /// A serial line with fixed replies, for the reply parsers' odd cases that the stand-in never
    /// sends: it records each frame the program sends and answers from the table.
    /// </summary>
    sealed class ScriptedLine : IDisposable
    {
        /// <summary>
        /// A field initializer, so the link at App.Link is replaced before the constructor's thread
        /// starts.
        /// </summary>
        readonly Pty pty = new Pty(App.Link);
        readonly Thread thread;
        volatile bool running = true;
        public readonly List<string> Frames = new List<string>();

        public ScriptedLine(Func<string, string> reply)
        {
            thread = new Thread(() =>
            {
                byte[] buf = new byte[256];
                // Characters gather until a CR; anything before the '$' stays in the frame as
                // well.
                string frame = "";
                while (running)
                {
                    int n = pty.Read(buf, 20);
                    // Code page 28591 maps each byte to one char, so any byte value survives; a
                    // read of 0 bytes gives an empty string.
                    foreach (char c in Encoding.GetEncoding(28591).GetString(buf, 0, n))
                    {
                        frame += c;
                        if (c != '\r') continue;
                        lock (Frames) Frames.Add(frame);
                        // Trim strips all leading and trailing '$' and CR characters. A null reply
                        // sends nothing, and a reply is written as given, so the table must add
                        // its own CR.
                        string r = reply(frame.Trim('$', '\r'));
                        if (r != null) pty.Write(Encoding.GetEncoding(28591).GetBytes(r));
                        frame = "";
                    }
                }
            }) { IsBackground = true };
            thread.Start();
            // The port is opened only after the thread is polling, and the constructor fails the
            // test if the program cannot open it at 115200 baud.
            Assert.True(LocalDefines.ComPortClass.ComPortEnable(App.Link, 115200, true, false));
        }

        public void Dispose()
        {
            // The program's port is closed first, while the pseudo-terminal is still there.
            LocalDefines.ComPortClass.CloseCurrentComPort();
            running = false;
            // The thread notices running within one 20 ms poll and then ends.
            thread.Join();
            pty.Dispose();
        }
    }
}
