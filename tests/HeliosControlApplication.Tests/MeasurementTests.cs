/*
 * Drives the device control form against a sensor whose options each test sets through a lambda,
 * then checks which groups are shown, enabled or blanked, which commands the sensor received, and
 * how labels change as polled values move. Each test builds its own App in a using block, so one
 * form and sensor are disposed before the next test starts. Until waits for a condition, with a
 * limit in seconds and a description for its failure. Changing Sensor.Opt while the form runs
 * shows how later polls react. One test sets the form's private lastTime field by reflection
 * before clicking Start.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace HeliosControlApplication.Tests
{
    /// <summary>The branches that set-up, the energy state machine and the slow polls rest on.</summary>
    public class MeasurementTests
    {
        [Fact]
        public void EnergyOnlySensorFallsBackToSeAndBlanksPowerAndTime()
        {
            // Energy is expected as power times pulse length: 2 × 0.5 gives 1.0000J, printed with
            // four decimals.
            using (var app = new App(o => { o.Measures = "energy"; o.Power = 2; o.PulseLength = 0.5; }))
            {
                Assert.False(app.Get<Control>("PulsePowerLabel").Enabled);
                Assert.True(app.Get<Control>("ThresholdGroupBox").Visible);
                app.Until(() => app.Text("EnergyValueLabel") == "1.0000J", 6, "energy from SE");
                // The sensor measures no power, so the power and exposure labels are left as empty
                // text, not zero.
                Assert.Equal("", app.Text("PulsePowerValueLabel"));
                Assert.False(app.Get<Control>("PulsePowerValueLabel").Enabled);
                Assert.Equal("", app.Text("ExposureTimeValueLabel"));
            }
        }

        [Fact]
        public void PowerOnlySensorShowsInstantaneousPowerAndPollsNoEnergy()
        {
            // 1.5 W must show as 1.5000W in the instantaneous power group, which takes the place
            // of the pulse group.
            using (var app = new App(o => { o.Measures = "power"; o.Power = 1.5; o.PulseLength = 1; }))
            {
                Assert.False(app.Get<Control>("PulseGroupBox").Enabled);
                Assert.True(app.Get<Control>("InstantaneousPowerGroupBox").Visible);
                Assert.False(app.Get<Control>("ThresholdGroupBox").Visible);
                app.Until(() => app.Text("InstantaneousPowerValueLabel") == "1.5000W", 5, "power");
                // A power-only sensor must never be asked for energy, so EF must not appear among
                // the received commands.
                Assert.DoesNotContain("EF", app.Sensor.Received);
            }
        }

        [Fact]
        public void FirmwareBelowTheProMinimumHidesProModeWithoutAskingPe()
        {
            // Firmware 1.40 is below the pro-mode minimum, Cover = false hides the cover controls,
            // and fieldbus class 10 picks the EtherNet/IP logo, not the Profinet one.
            using (var app = new App(o => { o.Firmware = 1.40; o.Cover = false; o.FieldbusClass = 10; }))
            {
                Assert.False(app.Get<Control>("ProModeGroupBox").Visible);
                Assert.False(app.Get<Control>("PulseCaptureGroupBox").Visible);
                // The pro-mode query PE is skipped outright, not sent and ignored.
                Assert.DoesNotContain("PE", app.Sensor.Received);
                Assert.False(app.Get<Control>("CoverGroupBox").Visible);
                Assert.True(app.Get<Control>("ProtocolLogo_EthernetIP").Visible);
                Assert.False(app.Get<Control>("ProtocolLogo_Profinet").Visible);
            }
        }

        [Fact]
        public void ExposureAboveTheLimitShowsDashesForProResults()
        {
            // A 4.5 s pulse is past the exposure limit, so the pro-mode results show "---" while
            // the exposure itself still reads 4.5000s.
            using (var app = new App(o => { o.PulseLength = 4.5; o.FirstPulse = 1.5; }))
            {
                app.Until(() => app.Text("ExposureTimeValueLabel") == "4.5000s", 9, "long pulse");
                Assert.Equal("---", app.Text("PowerProModeLabel"));
                Assert.Equal("---", app.Text("SlopeLabel"));
                Assert.Equal("---", app.Text("RaiseTimeLabel"));
            }
        }

        [Fact]
        public void TemperatureTurnsRedAboveTheLimitAndBackOnlyAHysteresisBelow()
        {
            // With a limit of 60 the label turns red above 60 and stays red at 59.5, then returns
            // at 58.9, so it only goes back to normal somewhere between 59.5 and 58.9.
            using (var app = new App(o => o.TemperatureLimit = 60))
            {
                Label label = app.Get<Label>("TemperatureValueLabel");
                // The starting colour is saved so the final check compares against whatever the
                // form uses as normal.
                Color normal = label.ForeColor;
                app.Sensor.Opt.Temperature = 60.5;
                app.Until(() => label.Text == "60.5°C", 3, "60.5");
                Assert.Equal(Color.Red, label.ForeColor);
                app.Sensor.Opt.Temperature = 59.5;
                app.Until(() => label.Text == "59.5°C", 3, "59.5");
                // 59.5 is under the limit but not yet below the hysteresis, so red must persist.
                Assert.Equal(Color.Red, label.ForeColor);
                app.Sensor.Opt.Temperature = 58.9;
                app.Until(() => label.Text == "58.9°C", 3, "58.9");
                Assert.Equal(normal, label.ForeColor);
            }
        }

        [Fact]
        public void FieldbusOffIsRedAndChangedSettingsReloadTheLists()
        {
            // State 0 means the fieldbus is off, and it must light only the red indicator.
            using (var app = new App(o => o.FieldbusState = 0))
            {
                app.Until(() => app.Get<Control>("ProtocolStatusIndicatorRED").Visible, 3, "red");
                Assert.False(app.Get<Control>("ProtocolStatusIndicatorGREEN").Visible);
            }
            using (var app = new App(o => o.FieldbusState = 3))
            {
                app.Until(() => app.Get<Control>("ProtocolStatusIndicatorGREEN").Visible, 3, "green");
                // Once green shows, the range list (AR) has been read exactly twice; the combo
                // changes below must send writes and not only reread.
                Assert.Equal(2, app.Sensor.Received.Count(c => c == "AR"));
                // Index 2 becomes WN 1 because the list starts with AUTO. The wavelength index 1
                // goes out as WI 2 and the threshold index 2 as ET 3, each one higher than its
                // index.
                app.Get<ComboBox>("RangeChoiceComboBox").SelectedIndex = 2;
                app.Get<ComboBox>("WavelengthChoiceComboBox").SelectedIndex = 1;
                app.Get<ComboBox>("ThresholdChoiceComboBox").SelectedIndex = 2;
                // "ET " with its space keeps out any other command that starts with ET, and the
                // order of the three writes must match the order of the selections.
                Assert.Equal(new[] { "WN 1", "WI 2", "ET 3" }, app.Sensor.Received.Where(c => c.StartsWith("WN") || c.StartsWith("WI") || c.StartsWith("ET ")));
            }
        }

        [Fact]
        public void CoverShowsErrorOnlyWhenItDoesNotArriveInTime()
        {
            // 1.25 s arrives on the third 500 ms tick, the last one before the timeout.
            using (var app = new App(o => o.CoverTime = 1.25))
            {
                // The cover move takes 1.25 s, inside the timeout, so it must end OPEN with no
                // error on the way.
                app.Click("CoverControlButton");
                MoveEndsOpenWithoutError(app);
            }
            // A 10 s cover never arrives in time, so ERROR! in red must appear and the button must
            // be enabled again.
            using (var app = new App(o => o.CoverTime = 10))
            {
                app.Click("CoverControlButton");
                app.Until(() => app.Text("CoverStateLabel") == "ERROR!", 5, "timeout");
                Assert.True(app.Get<Button>("CoverControlButton").Enabled);
                Assert.Equal(Color.Red, app.Get<Label>("CoverStateLabel").ForeColor);
            }
        }

        [Fact]
        public void CoverArrivalSeenFirstByTheSecondlyPollEndsTheMoveWithoutError()
        {
            // The cover arrives after 0.1 s, well before the first 500 ms motion tick.
            using (var app = new App(o => o.CoverTime = 0.1))
            {
                app.Click("CoverControlButton");
                // No message loop runs until the once-a-second poll has read the arrived cover, so
                // the motion tick cannot see the arrival first.
                Thread.Sleep(300);
                // Setting lastTime to DateTime.MinValue makes the once-a-second poll due at once,
                // so the Start click reads the arrived cover before the motion tick does.
                typeof(DeviceControlForm).GetField("lastTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app.Form, DateTime.MinValue);
                app.Click("StartButton");
                MoveEndsOpenWithoutError(app);
            }
        }

        /// <summary>Waits for the cover move to end: OPEN in the default colour, with no ERROR! on the way.</summary>
        static void MoveEndsOpenWithoutError(App app)
        {
            Label label = app.Get<Label>("CoverStateLabel");
            bool sawError = false;
            // sawError is set on every check, so an ERROR! that shows only briefly and then turns
            // into OPEN still fails. The move counts as ended when the cover button is enabled
            // again.
            app.Until(() => { sawError |= label.Text == "ERROR!"; return app.Get<Button>("CoverControlButton").Enabled; }, 4, "end of move");
            Assert.False(sawError);
            Assert.Equal("OPEN", label.Text);
            // The default colour proves no red from an error was left on the label.
            Assert.Equal(Control.DefaultForeColor, label.ForeColor);
        }
    }
}
