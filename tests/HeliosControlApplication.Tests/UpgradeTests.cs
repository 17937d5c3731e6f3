/*
 * Starts the firmware upgrade from the menu with a bin file written to the relative Firmware
 * folder and the confirmation answered Yes. It then checks the erase and write commands the sensor
 * received, the flash image it ended with, and the paths that refuse before or during the erase.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HeliosControlApplication.Tests
{
    /// <summary>The firmware upgrade's block building and its refusal paths.</summary>
    public class UpgradeTests
    {
        /// <summary>An image whose third 128-byte block is erased flash (all FF).</summary>
        public static byte[] Image(int length)
        {
            // The fixed seed makes the image the same on every run. Next(0, 255) never yields 255,
            // so the forced block is the only all-FF one.
            Random r = new Random(7);
            byte[] image = Enumerable.Range(0, length).Select(i => (byte)r.Next(0, 255)).ToArray();
            // Bytes 256 to 383 form the third 128-byte block.
            for (int i = 256; i < 384; i++) image[i] = 0xFF;
            return image;
        }

        static App Upgrade(byte[] file, Action<SensorStandIn.SensorOptions> configure = null)
        {
            App app = new App(configure);
            if (file != null)
            {
                Directory.CreateDirectory("Firmware");
                File.WriteAllBytes("Firmware/HELA170.bin", file);
            }
            // The answer is set before the click so the confirmation is accepted at once.
            app.Answer = DialogResult.Yes;
            app.Click("FirmwareUpgradeToolStripMenuItem");
            return app;
        }

        [Fact]
        public void EmptyBlocksAreSkippedWithFaAndTheLastBlockIsPaddedWithFfff()
        {
            byte[] image = Image(1000);
            using (App app = Upgrade(image))
            {
                app.Until(() => app.Messages.Contains("Upgrade Done!"), 30, "upgrade");
                // 1000 bytes fill eight 128-byte blocks. The erased third block is skipped, so the
                // second erase range starts at 0x180, byte 384.
                Assert.Equal(new[] { "FA A0000 A0000", "FA A0180 A0180" }, app.Sensor.Received.Where(c => c.StartsWith("FA")));
                // Eight blocks minus the skipped one give seven WX writes.
                Assert.Equal(7, app.Sensor.Received.Count(c => c == "WX"));
                Assert.Equal(1024, app.Sensor.FlashImage.Length);
                Assert.Equal(image, app.Sensor.FlashImage.Take(1000));
                // The last block's 24 spare bytes, 1000 to 1023, must be padded with FF.
                Assert.All(app.Sensor.FlashImage.Skip(1000), b => Assert.Equal(0xFF, b));
            }
        }

        [Fact]
        public void AnEraseThatDoesNotReadBackErasedStopsTheUpgrade()
        {
            // With the flash locked, the erase does not read back as erased, so no WX may follow.
            // The form must also be enabled again afterwards.
            using (App app = Upgrade(Image(1000), o => o.FlashLocked = true))
            {
                app.Until(() => app.Messages.Contains("Failed to erase flash.\nPlease contact Mivelin."), 15, "refusal");
                Assert.DoesNotContain("WX", app.Sensor.Received);
                app.Until(() => app.Form.Enabled, 5, "form enabled again");
            }
        }

        [Fact]
        public void NoBinInFirmwareEndsTheUpgradeBeforeTheDeviceIsTouched()
        {
            using (App app = Upgrade(null))
            {
                app.Until(() => app.Messages.Count > 0, 5, "message");
                Assert.Equal("Problem reading/opening bin file for firmware upgrade.\n Check firmware directory", app.Messages[0]);
                // The short wait gives any late command time to arrive before DL 777 is checked as
                // absent and the state as still MEASUREMENT.
                app.Wait(0.3);
                Assert.DoesNotContain("DL 777", app.Sensor.Received);
                Assert.Equal(DeviceControlForm.ApplicationState.MEASUREMENT, app.Form.ApplSt);
            }
        }
    }
}
