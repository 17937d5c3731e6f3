/*
 * Checks General's static helpers and the firmware file choice, none of which need a sensor. The
 * file tests work in fresh folders named with a GUID and delete them in finally, so a failure
 * leaves nothing behind for the next run. The firmware choice is reached by reflection through
 * Harness, with out values read back from the argument array.
 */
using System;
using System.IO;
using System.Linq;
using HeliosControlApplication;
using Xunit;

namespace HeliosControlApplication.Tests
{
    /// <summary>The helpers the jobs rest on that need no sensor.</summary>
    public class RulesTests
    {
        [Fact]
        public void EngineeringFormatPicksThePrefixFromTheValueOrTheFactor()
        {
            // With factor 0 the prefix comes from the value: 0.0123 gives 12.30m. A factor of 1000
            // gives 2.500k, 10000 gives one fewer decimal, 2.50k, and 1234567890 gets no prefix
            // and one decimal.
            Assert.Equal("12.30m", General.EngineeringFormat(0.0123, 0.0, 3));
            Assert.Equal("-4.700m", General.EngineeringFormat(-0.0047, 0.0, 3));
            Assert.Equal("2.500k", General.EngineeringFormat(2500, 1000, 3));
            Assert.Equal("2.50k", General.EngineeringFormat(2500, 10000, 3));
            Assert.Equal("1234567890.0", General.EngineeringFormat(1234567890, 0.0, 3));
        }

        [Fact]
        public void RemoveDoubleSpacesMergesEveryRunAndTrims()
        {
            Assert.Equal("a b c", General.RemoveDoubleSpaces("  a     b  c "));
        }

        [Fact]
        public void BinaryCommandsAreDumpedInHexAndTextShowsLineEnds()
        {
            // Everything after "$WX" is dumped as hex codes, even the printable "A". A text
            // command only has its CR and LF shown as tags.
            Assert.Equal("$WX[0x41][0x0D][0xFF]", General.CangeBinaryCodesToString("$WXA\r\u00FF"));
            Assert.Equal("$HP[CR][LF]", General.CangeBinaryCodesToString("$HP\r\n"));
        }

        [Fact]
        public void DeviceIdsMapToApplicationBootOrUnknown()
        {
            Assert.Equal(General.DeviceMode.APPLICATION, General.CheckIfSupportDevice("HL"));
            Assert.Equal(General.DeviceMode.BOOT, General.CheckIfSupportDevice("HD"));
            Assert.Equal(General.DeviceMode.UNKNOWN, General.CheckIfSupportDevice("XX"));
        }

        [Fact]
        public void CreateFilesAndBackupRotatesUpToTheDepthAndDropsTheOldest()
        {
            string folder = "rotation-" + Guid.NewGuid().ToString("N");
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "HELIOS", folder);
            try
            {
                // With depth 2, each call moves Log.csv to Log_1 and Log_1 to Log_2. After four
                // runs, run 1 has been pushed out and only runs 4, 3 and 2 remain.
                for (int i = 1; i <= 4; i++)
                {
                    StreamWriter w;
                    Assert.True(General.CreateFilesAndBackup("Log", folder, "csv", General.FileStoreFolder.Special, out w, 2));
                    w.Write("run " + i);
                    w.Close();
                }
                // The sort makes the comparison independent of the order the file system lists
                // files in.
                Assert.Equal(new[] { "Log.csv", "Log_1.csv", "Log_2.csv" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal("run 4", File.ReadAllText(Path.Combine(dir, "Log.csv")));
                Assert.Equal("run 3", File.ReadAllText(Path.Combine(dir, "Log_1.csv")));
                Assert.Equal("run 2", File.ReadAllText(Path.Combine(dir, "Log_2.csv")));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void TheHighestFirmwareFileIsChosenAndAMissingFolderGivesNone()
        {
            // The lookup uses the relative Firmware folder, so the working directory is moved to a
            // temp folder and put back in finally.
            string old = Directory.GetCurrentDirectory();
            string work = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "Firmware"));
            Directory.SetCurrentDirectory(work);
            try
            {
                // The digits after the prefix are read as a version: 125, 210 and 160 give 1.25,
                // 2.10 and 1.60, so 2.10 wins. OTHER999.bin is ignored because its prefix does not
                // match.
                foreach (string n in new[] { "HELA125.bin", "HELA210.bin", "HELA160.bin", "OTHER999.bin" })
                    File.WriteAllText(Path.Combine("Firmware", n), "");
                // Harness.Call writes the method's out/ref values back into this array: args[1]
                // gets the version and args[2] the file name.
                object[] args = { "HELA", 0.0, "", false };
                Harness.Call(Harness.ProgramType("FirmwarUpgradeClass"), "CheckMaxEnableFirmwareVersionFile", args);
                Assert.Equal(2.10, (double)args[1], 6);
                Assert.Equal("HELA210.bin", args[2]);

                // Without the folder the search must give version 0.0 and an empty name instead of
                // throwing.
                Directory.Delete("Firmware", true);
                args = new object[] { "HELA", 0.0, "", false };
                Harness.Call(Harness.ProgramType("FirmwarUpgradeClass"), "CheckMaxEnableFirmwareVersionFile", args);
                Assert.Equal(0.0, (double)args[1]);
                Assert.Equal("", args[2]);
            }
            finally { Directory.SetCurrentDirectory(old); Directory.Delete(work, true); }
        }
    }
}
