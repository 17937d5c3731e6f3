/*
 * Checks command framing and General's reply parsers against a ScriptedLine. The line answers each
 * sent command with the reply its lambda returns (null means no reply) and records each raw frame
 * written. Commands go out as "$" + command + CR. A reply variable captured by the lambda lets one
 * test change later answers. Version and mode results land in the static LocalDefines.DeviceProp.
 */
using System;
using System.Linq;
using HeliosControlApplication;
using Xunit;

namespace HeliosControlApplication.Tests
{
    /// <summary>Command framing, its error paths and the reply parsers, on a line with fixed replies.</summary>
    public class ProtocolTests
    {
        /// <summary>
        /// SendCommandComPort takes the command by ref, so the helper passes its own copy and
        /// returns only the answer and error.
        /// </summary>
        static string Send(string comm, string expected, out General.CommandError error)
        {
            string ans, log;
            error = LocalDefines.ComPortClass.SendCommandComPort(ref comm, expected, out ans, out log);
            return ans;
        }

        [Fact]
        public void FramingDropsNoiseBeforeTheMarkAndRefusesAQuestionMarkAgainstStar()
        {
            // The HP reply starts with noise before "*", which must be cut off together with the
            // trailing CR, leaving "*HP OK".
            using (var line = new ScriptedLine(c => c == "HP" ? "echo\n*HP OK\r" : c == "XX" ? "?NOT SUPPORTED\r" : null))
            {
                General.CommandError error;
                Assert.Equal("*HP OK", Send("HP", "*", out error));
                Assert.Equal(General.CommandError.AllOk, error);
                Assert.Equal("$HP\r", line.Frames[0]);
                // A reply that starts with "?" when "*" is expected comes back raw, CR included,
                // with the error Reply.
                Assert.Equal("?NOT SUPPORTED\r", Send("XX", "*", out error));
                Assert.Equal(General.CommandError.Reply, error);
                // No reply gives an empty answer and ReceivingTimeout.
                Assert.Equal("", Send("NONE", "*", out error));
                Assert.Equal(General.CommandError.ReceivingTimeout, error);
            }
        }

        [Fact]
        public void LongAnswerIsReadUpToTheEndMark()
        {
            // The long read goes on across inner CR/LF pairs up to the '*' end mark. Only the CR
            // after the mark is dropped.
            using (var line = new ScriptedLine(c => c == "GR 7" ? "start\n12\r\n0\r\n*\r" : null))
            {
                string ans, log;
                Assert.Equal(General.CommandError.AllOk, LocalDefines.ComPortClass.SendCommandLongAnsComPort("GR 7", '*', out ans, out log));
                Assert.Equal("start\n12\r\n0\r\n*", ans);
                // The log shows line ends as [CR]/[LF], with (TX) for the sent line and (RX) for
                // the reply.
                Assert.Contains("(TX)$GR 7[CR]", log);
                Assert.Contains("(RX)start[LF]12[CR][LF]0[CR][LF]*", log);
            }
        }

        [Fact]
        public void RangesAreShiftedByOneOnlyWhenAutoIsListed()
        {
            string reply = "*RANGE 0 AUTO 30W 3W\r";
            // Any command other than AR gets a bare "*", so range writes succeed.
            using (var line = new ScriptedLine(c => c == "AR" ? reply : "*\r"))
            {
                General g = new General(null);
                string[] names;
                int current;
                Assert.True(g.ReadRanges(out names, out current));
                Assert.Equal(new[] { "AUTO", "30W", "3W" }, names);
                // The device's index 0 plus the AUTO entry gives 1, and ChangeRange(2) subtracts
                // it back to WN 1.
                Assert.Equal(1, current);
                Assert.True(g.ChangeRange(2));
                Assert.Equal("$WN 1\r", line.Frames.Last());

                // Doubled spaces must not produce empty names. Without AUTO, index 1 stays 1 and
                // ChangeRange(0) sends WN 0.
                reply = "*RANGE 1  30W  3W\r";
                Assert.True(g.ReadRanges(out names, out current));
                Assert.Equal(new[] { "30W", "3W" }, names);
                Assert.Equal(1, current);
                Assert.True(g.ChangeRange(0));
                Assert.Equal("$WN 0\r", line.Frames.Last());
            }
        }

        [Fact]
        public void WavelengthsWithoutDiscreteAreRefused()
        {
            using (var line = new ScriptedLine(c => "*WAVELENGTH CONTINUOUS 1064\r"))
            {
                string[] names;
                int current;
                // CONTINUOUS in place of DISCRETE is refused, leaving current at 1 and names as
                // one empty entry.
                Assert.False(new General(null).ReadWavelengths(out names, out current));
                Assert.Equal(1, current);
                Assert.Equal(new[] { "" }, names);
            }
        }

        [Fact]
        public void ThresholdNamesFollowTheIndexAndAnIndexBelowOneIsRefused()
        {
            string reply = "*2 1 2 3\r";
            using (var line = new ScriptedLine(c => reply))
            {
                string[] names;
                int current;
                Assert.True(new General(null).ReadThresholds(out names, out current));
                Assert.Equal(2, current);
                Assert.Equal(new[] { "1", "2", "3" }, names);
                reply = "*0 LOW HIGH\r";
                // Index 0 is refused even though the names are still parsed and current still
                // reports 0.
                Assert.False(new General(null).ReadThresholds(out names, out current));
                Assert.Equal(0, current);
                Assert.Equal(new[] { "LOW", "HIGH" }, names);
            }
        }

        [Fact]
        public void ClassCheckReadsModeAndVersionAndRefusesAShortReply()
        {
            string reply = "*HD2.05\r";
            using (var line = new ScriptedLine(c => reply))
            {
                General g = new General(null);
                General.DeviceMode mode;
                // "HD" maps to BOOT mode and the rest, 2.05, is stored as the firmware version.
                Assert.True(g.CheckClassDevice(out mode));
                Assert.Equal(General.DeviceMode.BOOT, mode);
                Assert.Equal(2.05, LocalDefines.DeviceProp.FWver, 6);
                reply = "*H\r";
                // "*H" is too short to hold a device id, so the check fails with UNKNOWN.
                Assert.False(g.CheckClassDevice(out mode));
                Assert.Equal(General.DeviceMode.UNKNOWN, mode);
            }
        }
    }
}
