/*
 * Drives the program through its form as a user would, one App per test. Each test checks what the
 * window shows and what reaches the simulated sensor or the log files. Results depend on the
 * sensor's clock: pulses start 2.5 s after it starts and repeat every PulsePeriod (6 s by
 * default). That is why tests mostly poll with Until and a timeout long enough to span a pulse.
 * Controls are found by their field names through reflection, so renaming a control breaks the
 * tests that use it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HeliosControlApplication;
using Xunit;

namespace HeliosControlApplication.Tests
{
    /// <summary>One test a job of shared/JOBS.md, driven as a user drives it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Control.Visible is also false when a parent is hidden, so this checks that the control
        /// can really be seen.
        /// </summary>
        static bool Visible(App app, string name) { return app.Get<Control>(name).Visible; }

        [Fact]
        public void Job01_StartFindsTheSensorAndCreatesTheLogs()
        {
            using (var app = new App())
            {
                // SENSOR-1 is the sensor's default Type, and the serial is the random one App
                // chose.
                Assert.EndsWith(", Sensor :SENSOR-1, S/N " + app.Sensor.Opt.Serial + " (" + App.Link + ")", app.Form.Text);
                // Waits for a data line that begins with "0.".
                app.Until(() => app.ReadLog("FullDataLog.csv").Contains("\n0."), 3, "first row");
                // The log starts with the window title, after the byte order mark if one was
                // written.
                Assert.StartsWith(app.Form.Text, app.ReadLog("FullDataLog.csv").TrimStart('\uFEFF'));
                Assert.Contains("Temperature(°C),Instantaneous Power(W),Protocol Status,Pulse Status", app.ReadLog("FullDataLog.csv"));
                Assert.Contains("Power(Pro)(W),Slope(%),Rise Time(s),Temperature(°C)\r\n", app.ReadLog("OutputData.csv"));
                // The serial log is named after the last part of the link path and records each
                // sent frame with its CR shown as [CR].
                Assert.Contains("(TX)$SC[CR]", app.ReadLog("RS232-ttyUSB0.log"));
            }
        }

        [Fact]
        public void Job01_WithoutSensorTheWindowSaysNoDeviceAndConnectSearchesAgain()
        {
            using (var app = new App(sensor: false))
            {
                // The constructor already waited for "No device", so exactly one box was shown;
                // Connect searches again and shows a second one.
                Assert.Equal(new[] { "Cannot find device" }, app.Messages);
                Assert.EndsWith(", No device", app.Form.Text);
                app.Click("ConnectToolStripMenuItem");
                Assert.Equal(new[] { "Cannot find device", "Cannot find device" }, app.Messages);
            }
        }

        [Fact]
        public void Job02_ConnectSetsUpPanelsProModeCoverLogoAndLists()
        {
            // With a limit of 10 s the sensor answers PL with "*2", which the label shows as
            // 10.0s.
            using (var app = new App(o => o.ExposureLimit = 10))
            {
                Assert.True(app.Get<Control>("PulseGroupBox").Enabled);
                Assert.True(Visible(app, "ThresholdGroupBox"));
                // The instantaneous power panel starts hidden; Job10 toggles it.
                Assert.False(Visible(app, "InstantaneousPowerGroupBox"));
                Assert.True(Visible(app, "ProModeGroupBox"));
                Assert.Equal("Maximum Exposure Time 10.0s", app.Text("labelMaxIrradTimeText"));
                Assert.True(Visible(app, "CoverGroupBox"));
                // The default fieldbus class 21 comes back from NN as "*PROTOCOL 21 READY", and
                // the program shows the Profinet logo for it.
                Assert.True(Visible(app, "ProtocolLogo_Profinet"));
                Assert.Equal(new[] { "AUTO", "30W", "3W", "300mW" }, app.Get<ComboBox>("RangeChoiceComboBox").Items.Cast<string>());
                // The sensor starts at range -1, AUTO, whenever AUTO is in its list.
                Assert.Equal("AUTO", app.Text("RangeChoiceComboBox"));
                Assert.Equal(new[] { "1064", "532", "355" }, app.Get<ComboBox>("WavelengthChoiceComboBox").Items.Cast<string>());
                Assert.Equal(new[] { "LOW", "MEDIUM", "HIGH" }, app.Get<ComboBox>("ThresholdChoiceComboBox").Items.Cast<string>());
            }
        }

        [Fact]
        public void Job03_MeasurementShowsPowerPulseResultsTemperatureAndLogs()
        {
            // 3.2 W for 0.5 s gives 3.2 × 0.5 = 1.6 J per pulse.
            using (var app = new App(o => { o.Power = 3.2; o.PulseLength = 0.5; o.Temperature = 41.5; }))
            {
                // SP reports 3.2 W only from 2.5 s to 3.0 s after the sensor started, and again 6
                // s later, so the poll must catch that window.
                app.Until(() => app.Text("InstantaneousPowerValueLabel") == "3.2000W", 5, "power during the pulse");
                // The energy result exists only once the sensor counts the pulse as finished,
                // after its end at 3.0 s.
                app.Until(() => app.Text("EnergyValueLabel") == "1.6000J", 5, "pulse energy");
                Assert.Equal("3.2000W", app.Text("PulsePowerValueLabel"));
                Assert.Equal("500.00ms", app.Text("ExposureTimeValueLabel"));
                // With no slope the flat part averages to the full 3.2 W.
                Assert.Equal("3.2000W", app.Text("PowerProModeLabel"));
                // Samples are 4 s / 8000 = 0.5 ms apart over a 20 ms linear rise. 10 % is first
                // reached at sample 4 (2.25 ms) and 90 % at sample 36 (18.25 ms), so (36 − 4) ×
                // 0.5 ms = 16 ms.
                Assert.Equal("16.000ms", app.Text("RaiseTimeLabel"));
                Assert.Equal("41.5°C", app.Text("TemperatureValueLabel"));
                Assert.True(Visible(app, "ProtocolStatusIndicatorGREEN"));
                // Power, energy, length, pro power, slope 0.000, rise 0.016 s and temperature 41.5
                // of one pulse.
                app.Until(() => app.ReadLog("OutputData.csv").Contains(",3.2000e0,1.6000e0,5.0000e-1,3.2000e0,0.000,0.016,41.5"), 3, "pulse row");
                // ES answers "*INT" during the pulse, which the row shows as INTEGRATION.
                app.Until(() => app.ReadLog("FullDataLog.csv").Contains(",3.2000e0,ON,INTEGRATION"), 3, "tick row in the pulse");
                Assert.Matches(",41\\.5,[-0-9.e]+,ON,", app.ReadLog("FullDataLog.csv"));
            }
        }

        [Fact]
        public void Job04_StopHaltsPollingStartPollsAgainClearResets()
        {
            using (var app = new App(o => o.PulseLength = 0.4))
            {
                // The default 2.5 W for 0.4 s gives 1.0 J.
                app.Until(() => app.Text("EnergyValueLabel") == "1.0000J", 6, "pulse energy");
                app.Click("StopButton");
                int sent = app.Sensor.Received.Count;
                app.Wait(0.5);
                // No new command during 0.5 s shows that polling really stopped.
                Assert.Equal(sent, app.Sensor.Received.Count);
                app.Click("StartButton");
                app.Until(() => app.Sensor.Received.Count > sent + 5, 2, "polling again");
                app.Click("ClearReasltButton");
                // Cleared values use the "0.0 J" form, not the formatted result form.
                Assert.Equal("0.0 J", app.Text("EnergyValueLabel"));
                Assert.Equal("0.0 W", app.Text("PulsePowerValueLabel"));
            }
        }

        [Fact]
        public void Job05_ComboBoxesSetRangeWavelengthAndThreshold()
        {
            using (var app = new App(o => o.PulseLength = 0.4))
            {
                app.Until(() => app.Text("EnergyValueLabel") == "1.0000J", 6, "pulse energy");
                // Index 2 is "3W". The sensor numbers AUTO as -1, so the list indexes 0..3 become
                // ranges -1..2 and index 2 becomes 1; changing range also clears the energy shown.
                app.Get<ComboBox>("RangeChoiceComboBox").SelectedIndex = 2;
                Assert.Equal(1, app.Sensor.Range);
                Assert.Equal("0.0 J", app.Text("EnergyValueLabel"));
                // Wavelengths and thresholds are numbered from 1, so index 1 becomes 2 and index 2
                // becomes 3.
                app.Get<ComboBox>("WavelengthChoiceComboBox").SelectedIndex = 1;
                Assert.Equal(2, app.Sensor.Wavelength);
                app.Get<ComboBox>("ThresholdChoiceComboBox").SelectedIndex = 2;
                Assert.Equal(3, app.Sensor.Threshold);
            }
        }

        [Fact]
        public void Job06_CoverButtonOpensAndClosesTheCover()
        {
            using (var app = new App())
            {
                Assert.Equal("CLOSED", app.Text("CoverStateLabel"));
                // The step value travels as the third word of the cover command ("CC 2 5"); the
                // sensor itself only checks the second.
                app.Get<TextBox>("StepModeTextBox").Text = "5";
                app.Click("CoverControlButton");
                Assert.Contains("CC 2 5", app.Sensor.Received);
                // For the 0.6 s of the move the sensor answers "*3", so the button must come back
                // enabled once it reports 2.
                app.Until(() => app.Text("CoverStateLabel") == "OPEN" && app.Get<Button>("CoverControlButton").Enabled, 4, "open");
                Assert.Equal(2, app.Sensor.CoverPosition);
                Assert.Equal("Close", app.Text("CoverControlButton"));
                app.Click("CoverControlButton");
                app.Until(() => app.Text("CoverStateLabel") == "CLOSED" && app.Get<Button>("CoverControlButton").Enabled, 4, "closed");
                Assert.Equal(1, app.Sensor.CoverPosition);
            }
        }

        [Fact]
        public void Job06_CoverTestCyclesTheCover()
        {
            // A 0.2 s cover move keeps each cycle short.
            using (var app = new App(o => o.CoverTime = 0.2, devMode: true))
            {
                app.Click("CoverTestButton");
                // Commands starting "CC 1 " are closes and "CC 2 " are opens, so two opens and a
                // close mean a full cycle and the start of another.
                app.Until(() => app.Sensor.Received.Count(c => c.StartsWith("CC 1 ")) >= 1 && app.Sensor.Received.Count(c => c.StartsWith("CC 2 ")) >= 2, 8, "two cycles");
                app.Click("CoverTestButton");
            }
        }

        [Fact]
        public void Job07_CapturedPulseIsDownloadedAndShown()
        {
            using (var app = new App(o => { o.Power = 2.0; o.PulseLength = 0.5; o.PulsePeriod = 3; }))
            {
                app.Until(() => app.Text("labelPulseCaptureState") == "Ready", 5, "capture ready");
                app.Click("buttonPulseCapture");
                app.Until(() => app.Text("labelPulseCaptureState") == "Waiting for next pulse", 2, "waiting");
                app.Until(() => app.Get<Button>("buttonPulseGetCurveData").Enabled, 8, "download");
                // The file name carries the pulse's pro power, 2.0000E0 W; Single also requires
                // that exactly one such file exists.
                string csv = Directory.GetFiles(app.LogDir, "Pulse-(2.0000E0W) *.csv").Single();
                string[] rows = File.ReadAllLines(csv);
                Assert.Contains("Power (Pro Mode) (W):,2.0000E0", rows);
                Assert.Equal("Index,Time(s),Power(W)", rows[8]);
                // Data row 500 lies 500 × 0.5 ms = 0.25 s into the pulse, mid-pulse, where power
                // is 2.0 W.
                Assert.Equal(2.0, double.Parse(rows[9 + 500].Split(',')[2]), 3);
                Assert.Equal("0.25000", rows[9 + 500].Split(',')[1]);
                Assert.Equal(1001, rows.Length - 9);
                app.Click("buttonPulseGetCurveData");
                Chart chart = Application.OpenForms.OfType<Chart>().Single();
                Assert.Equal(1001, chart.myGraphControl.GraphPane.CurveList[0].Points.Count);
                Assert.Equal(100, chart.myGraphControl.GraphPane.CurveList[1].Points.Count);
            }
        }

        [Fact]
        public void Job08_LiveChartOpensThenResets()
        {
            using (var app = new App(devMode: true))
            {
                app.Click("buttonOpenChart");
                Chart chart = Application.OpenForms.OfType<Chart>().Single();
                // Opening the chart starts it and turns the button into Reset.
                Assert.True(chart.Running);
                Assert.Equal("Reset", app.Text("buttonOpenChart"));
                app.Until(() => app.Form.LinePowerFromTH.Points.Count > 20, 3, "history");
                app.Click("buttonOpenChart");
                // Reset empties the history to fewer than 5 points.
                Assert.True(app.Form.LinePowerFromTH.Points.Count < 5);
                // After the reset the form's list is the very object the chart draws, so it was
                // cleared in place rather than replaced.
                Assert.Same(app.Form.LinePowerFromTH.Points, chart.myGraphControl.GraphPane.CurveList[0].Points);
            }
        }

        [Fact]
        public void Job09_TerminalSendsOnEnterSendAndDoubleClick()
        {
            using (var app = new App(o => o.Manufacturer = "Maker"))
            {
                app.Click("TerminalToolStripMenuItem");
                Assert.True(Visible(app, "CommandTermGroupBox"));
                TextBox box = app.Get<TextBox>("CommandStringTextBox");
                box.Text = "MC";
                // The handler is private, so it is called directly with a Return key event.
                app.Call("CommandStringTextBox_KeyDown", box, new KeyEventArgs(Keys.Return));
                Assert.Equal("*Maker", app.Text("CommandReply"));
                box.Text = "RT";
                app.Click("SendCommButton");
                // The sensor's default temperature and limit, 35.0 and 60.0.
                Assert.Equal("*35.0 60.0", app.Text("CommandReply"));
                box.Text = "XX";
                // XX is unknown to the sensor, so its "?NOT SUPPORTED" is shown without the CR.
                Harness.Call(box, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal("?NOT SUPPORTED", app.Text("CommandReply"));
            }
        }

        [Fact]
        public void Job10_InstantaneousPowerMenuShowsThePanelAndRefits()
        {
            using (var app = new App())
            {
                // Showing the panel grows the form, and hiding it must restore the exact height.
                int height = app.Form.Height;
                app.Click("InstantaneousPowerStripMenuItem");
                Assert.True(Visible(app, "InstantaneousPowerGroupBox"));
                Assert.True(app.Form.Height > height);
                app.Click("InstantaneousPowerStripMenuItem");
                Assert.False(Visible(app, "InstantaneousPowerGroupBox"));
                Assert.Equal(height, app.Form.Height);
            }
        }

        [Fact]
        public void Job11_DemoShowsSimulatedResultsWithoutSensor()
        {
            using (var app = new App(sensor: false, devMode: true))
            {
                // Without a sensor, Connect searches again and, with the test file present, leaves
                // the Demo item available.
                app.Click("ConnectToolStripMenuItem");
                Assert.True(app.Get<ToolStripMenuItem>("DemoToolStripMenuItem").Available);
                app.Click("DemoToolStripMenuItem");
                // Both "0.0 J" and "0.0J" count as no result yet.
                app.Until(() => app.Text("EnergyValueLabel").EndsWith("J") && app.Text("EnergyValueLabel") != "0.0 J" && app.Text("EnergyValueLabel") != "0.0J", 14, "demo result");
                Assert.EndsWith("°C", app.Text("TemperatureValueLabel"));
            }
        }

        [Fact]
        public void Job13_DisconnectClosesLogsAndPortThenConnectAgain()
        {
            using (var app = new App())
            {
                // The program starts connected, so this first click disconnects.
                app.Click("ConnectToolStripMenuItem");
                Assert.False(LocalDefines.ComPortClass.IsOpen());
                Assert.EndsWith(" , Stop Data log", app.ReadLog("FullDataLog.csv"));
                Assert.EndsWith(" , Stop Data log", app.ReadLog("OutputData.csv"));
                Assert.Equal("Connect", app.Text("ConnectToolStripMenuItem"));
                app.Click("ConnectToolStripMenuItem");
                Assert.True(LocalDefines.ComPortClass.IsOpen());
                Assert.Equal("Disconnect", app.Text("ConnectToolStripMenuItem"));
                // HI is sent once per connection, so two connections give a count of 2.
                Assert.Equal(2, app.Sensor.Received.Count(c => c == "HI"));
            }
        }

        [Fact]
        public void Job14_ManualSaysWhenThereIsNoUserPdf()
        {
            using (var app = new App())
            {
                app.Click("ManualToolStripMenuItem");
                // The fresh working folder holds no *User*.pdf.
                Assert.Equal(new[] { "Help file not found. (*User*.pdf)" }, app.Messages);
            }
        }

        [Fact]
        public void Job15_AboutShowsApplicationDeviceManufacturerAndFirmware()
        {
            using (var app = new App(o => o.Manufacturer = "Maker"))
            {
                app.Click("AboutToolStripMenuItem");
                AboutForm about = Application.OpenForms.OfType<AboutForm>().Single();
                // MAC_addressLabel shows the MC reply, here Maker.
                Assert.Equal("Maker", Harness.Get<Label>(about, "MAC_addressLabel").Text);
                Assert.Equal(app.Form.Text.Substring(app.Form.Text.IndexOf("Sensor :")), Harness.Get<Label>(about, "devNameLabel").Text);
                // The firmware comes from the VE reply "*HL1.60".
                Assert.Equal("1.60", Harness.Get<Label>(about, "FW_ver_Label").Text);
                Assert.Equal("1.08", Harness.Get<Label>(about, "PC_ApplVerLabel").Text);
                Assert.Equal(LocalDefines.CompanyName, Harness.Get<Label>(about, "CompanyNameLabel").Text);
            }
        }

        [Fact]
        public void Job16_FirmwareUpgradeFlashesTheNewestFile()
        {
            using (var app = new App())
            {
                byte[] image = UpgradeTests.Image(1000);
                Directory.CreateDirectory("Firmware");
                File.WriteAllBytes("Firmware/HELA150.bin", new byte[10]);
                // Two candidates: HELA150.bin of 10 bytes and HELA170.bin holding the image; the
                // message must name 1.70.
                File.WriteAllBytes("Firmware/HELA170.bin", image);
                // Yes accepts each prompt of the upgrade.
                app.Answer = DialogResult.Yes;
                app.Click("FirmwareUpgradeToolStripMenuItem");
                app.Until(() => app.Messages.Contains("Upgrade Done!"), 30, "upgrade");
                Assert.StartsWith("Found new firmware version: 1.70", app.Messages[0]);
                // ES empties the sensor's flash and RS copies it to FlashImage, so the image must
                // lead FlashImage.
                Assert.Equal(image, app.Sensor.FlashImage.Take(image.Length));
                // After flashing, the form must come back enabled and in MEASUREMENT state.
                app.Until(() => app.Form.Enabled && app.Form.ApplSt == DeviceControlForm.ApplicationState.MEASUREMENT, 3, "measurement again");
                Assert.Contains(" , End", app.ReadLog("FlashUpgrade.log"));
            }
        }

        [Fact]
        public void Job17_LostLinkShowsConnectionLostAndReconnects()
        {
            using (var app = new App())
            {
                // While Silent is set the sensor drops every frame and never replies.
                app.Sensor.Silent = true;
                app.Until(() => app.Messages.Contains("Connection lost!"), 8, "lost link");
                app.Sensor.Silent = false;
                // HI is counted twice, once for the first connection and once for the reconnect.
                app.Until(() => app.Sensor.Received.Count(c => c == "HI") == 2 && app.Text("ConnectToolStripMenuItem") == "Disconnect", 8, "reconnect");
                Assert.True(LocalDefines.ComPortClass.IsOpen());
            }
        }

        [Fact]
        public void Job18_TestFileShowsTheDevelopmentControls()
        {
            using (var app = new App(devMode: true))
            {
                Assert.True(Visible(app, "DevelopmentToolGroupBox"));
                Assert.True(Visible(app, "buttonOpenChart"));
                Assert.True(app.Get<ToolStripMenuItem>("DemoToolStripMenuItem").Available);
            }
            // A second App in its own folder without test.test hides the development controls
            // again.
            using (var app = new App())
            {
                Assert.False(Visible(app, "DevelopmentToolGroupBox"));
                Assert.False(app.Get<ToolStripMenuItem>("DemoToolStripMenuItem").Available);
            }
        }

        [Fact]
        public void Job19_ClosingTheWindowClosesLogsAndPort()
        {
            using (var app = new App())
            {
                // Closing the form directly, before Dispose, must itself close the port and end
                // both logs.
                app.Form.Close();
                Assert.False(LocalDefines.ComPortClass.IsOpen());
                Assert.EndsWith(" , Stop Data log", app.ReadLog("FullDataLog.csv"));
                Assert.EndsWith(" , Stop Data log", app.ReadLog("OutputData.csv"));
            }
        }
    }
}
