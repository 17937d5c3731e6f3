/*
 * Holds application-wide settings as static fields of LocalDefines, filled once by its static
 * constructor, and starts the program by running DeviceControlForm. The upgrade code reads its
 * file prefix and device commands from here.
 */
using System;
using System.Windows.Forms;

namespace HeliosControlApplication
{
    public class LocalDefines
    {
        public static double ApplicationVer;
        public static string ApplicationNameShort;
        public static string ApplicationName;
        public static string CompanyName;
        public static string DevicePatternForUpgradeFile;
        public static string ResetCommandForStartApp;
        public static string ReadFlashCommandRequ;
        public static string ReadFlashCommandResp;
        public static string CommandForJumpToBoot;
        public static string[] SupportApplicationIndexes;
        public static string[] SupportBootIndexes;
        public static string HelpFileNamePattern;
        public static double PowerProModeSupportFWverMin;
        public static ComPortClassFunctions ComPortClass;

        public static General.ConnectionType TypeOfConnections;
        public static General.DeviceProperties DeviceProp;
        
        /// <summary>
        /// The static constructor runs before any member is first used, so these values are set
        /// before FirmwarUpgradeClass reads them.
        /// </summary>
        static LocalDefines()
        {
            ApplicationVer = 1.08;
            ApplicationNameShort = "HELIOS";
            ApplicationName = "HELIOS Control Application";
            CompanyName = "Mivelin Optronics Solutions Ltd.";

            // The upgrade searches the Firmware folder for files matching this prefix followed by
            // *.bin.
            DevicePatternForUpgradeFile = "HELA";

            // Sent in JUMP_TO_APPLICATION once all blocks are written.
            ResetCommandForStartApp = "RS 8";
            ReadFlashCommandRequ = "RF 5000";
            // CHECK_ERASE requires the flash read-back to contain this text.
            ReadFlashCommandResp = "FFFF FFFF FFFF FFFF FFFF FFFF FFFF FFFF";
            // Sent by StartDownloadMode only when the device is in application mode.
            CommandForJumpToBoot = "DL 777";

            SupportApplicationIndexes = new string[1] { "HL" };
            SupportBootIndexes = new string[1] { "HD" };
            
            HelpFileNamePattern = "*User*.pdf";
            // Firmware from this version on may answer PE for the pro-mode measurement.
            PowerProModeSupportFWverMin = 1.50;

            // Shared port object whose SearchAndStartConnection the upgrade calls to reconnect.
            ComPortClass = new ComPortClassFunctions();
            TypeOfConnections = General.ConnectionType.ComPort;
        }
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]    
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the main form closes.
            Application.Run(new DeviceControlForm());
        }
    }


}
