using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace HeliosControlApplication
{
    /// <summary>
    /// General holds the text-command protocol to the device and shared helpers. An instance needs
    /// the form so that a receive timeout can start a reconnect.
    /// </summary>
    public class General
    {
        private DeviceControlForm MainClass;
        public enum CommandError :int
        {
            Connect,
            Sending,
            Receiving,
            ReceivingTimeout,
            Reply,
            NoError,
            AllOk,
        }

        public enum ConnectionType :int
        {
            ComPort,
        }

        /// <summary>
        /// Builds a log timestamp that always starts with CR LF, so each log entry begins on a new
        /// line. The full format gives "dd/MM/yy HH:mm:ss", the short one gives only the seconds.
        /// With ms_Enable the separator and a three-digit millisecond field are added, as in
        /// "…:07.042".
        /// </summary>
        public static string  DateTimeString(bool full_format, bool ms_Enable, string mS_Separator)
        {
            string date, hour, min, sec, ms;
            String Mess;
            DateTime dtx;
            dtx = DateTime.Now;
            dtx=dtx.Date;
            date = dtx.ToString("dd/MM/yy");
            hour = DateTime.Now.Hour.ToString("00");
            min = DateTime.Now.Minute.ToString("00");
            sec = DateTime.Now.Second.ToString("00");
            ms = DateTime.Now.Millisecond.ToString("000");
            Mess = "\r\n";
            Mess += full_format ? date + " " + hour + ":" + min + ":" + sec : sec;
            Mess += ms_Enable ? mS_Separator + ms : "";
            return Mess;
        }

        public General(DeviceControlForm MCLASS)
        {
            MainClass = MCLASS;
        }

        /// <summary>
        /// Commands containing "$WX" or "$WJ" carry raw bytes, so the log shows them in hex instead
        /// of as text.
        /// </summary>
        public static bool BinaryCommand(string comm)
        {
            if (comm.Contains("$WX") || comm.Contains("$WJ"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Makes a command readable in the log. Binary commands keep their first three characters
        /// and hex-dump the rest, so "$WXA" becomes "$WX[0x41]". This assumes the '$' prefix is
        /// already present. Other text only has CR and LF shown as [CR] and [LF].
        /// </summary>
        public static string CangeBinaryCodesToString(string st)
        {
            string ans=st;
            if (BinaryCommand(st))
            {
                ans = st.Substring(0, 3);
                byte c;
                string cin = st.Substring(3);
                int i = 0;
                while (i < cin.Length)
                {
                    c = (byte)cin[i];
                    ans += "[0x" + c.ToString("X2") + "]";
                    i += 1;
                }
            }
            else
            {
                ans = ans.Replace("\r", "[CR]");
                ans = ans.Replace("\n", "[LF]");
            }
            return ans;
        }

        public enum DeviceMode
        {
            UNKNOWN,
            BOOT,
            APPLICATION,
        }
        /// <summary>
        /// The two-character id is matched against the application list first, so an id found in
        /// both lists counts as APPLICATION.
        /// </summary>
        public static DeviceMode CheckIfSupportDevice (string st)
        {
            if (LocalDefines.SupportApplicationIndexes.Contains(st))
            {
                return DeviceMode.APPLICATION;
            }
            else if(LocalDefines.SupportBootIndexes.Contains(st))
            {
                return DeviceMode.BOOT;
            }
            else
            {
                return DeviceMode.UNKNOWN;
            }
        }

        public static int ReplayMaxLength = 200;
        public bool SendCommand(string comm, string ReplyExpected, bool ReconectEnable)
        {
            string x;
            int t;
            return SendCommand(comm, ReplyExpected, out x, out t, false, ReconectEnable);
        }

        public bool SendCommand(string comm, string ReplyExpected)
        {
            string x;
            int t;
            return SendCommand(comm, ReplyExpected, out x, out t,false);
        }

        public bool SendCommand (string comm, string ReplyExpected,out string ANS)
        {
            int t;
            return SendCommand(comm, ReplyExpected,out ANS, out t, false);
        }

        public bool SendCommand (string comm, string ReplyExpected, out string ANS, bool MessageEn)
        {
            int t;
            return SendCommand(comm, ReplyExpected, out ANS, out t, MessageEn);
        }

        public bool SendCommand(string comm, string ReplyExpected, out string ANS, out int TimeOutUs, bool MessageEn)
        {
            return SendCommand(comm, ReplyExpected, out ANS, out TimeOutUs, MessageEn, true);
        }

        /// <summary>
        /// Only the COM port connection is handled. Failures while writing to the log are swallowed
        /// so that logging can never fail a command. Only a receive timeout starts a reconnect;
        /// every other error just returns false.
        /// </summary>
        private bool SendCommand(string comm,  string ReplyExpected, out string ANS, out int TimeOutUs, bool MessageEn, bool ReconectEnable)
        {
            string pp;
            pp = "ERROR";
            ANS = "";
            TimeOutUs = 0;
            string tx;
            tx = "$" + comm;
            // Send command 
            bool Answer=true;
            CommandError Error;
            Error = CommandError.AllOk;
            if (LocalDefines.TypeOfConnections == ConnectionType.ComPort)
            {
                TimeOutUs = 60000;
                string MessageOut2;
                DateTime t1;

                t1 = DateTime.Now;
                Error = LocalDefines.ComPortClass.SendCommandComPort(ref comm, ReplyExpected, out ANS, out MessageOut2);
                if (LocalDefines.ComPortClass.ComunicationLogFile!=null)
                {
                    try
                    {
                        LocalDefines.ComPortClass.ComunicationLogFile.Write(MessageOut2);
                    }
                    catch
                    {

                    }
                }
                pp = ANS;
                
                // TimeOutUs ends up as the measured round trip in microseconds and replaces the
                // 60000 set above. For example, 12.5 ms becomes 12500.
                TimeOutUs = Convert.ToInt32(1000 * DateTime.Now.Subtract(t1).TotalMilliseconds);
            }
            if (Error != CommandError.AllOk)
            {
                if (Error == CommandError.ReceivingTimeout)
                {
                    MainClass.StartReconect();
                }
                Answer = false;
            }
            return Answer;
        }
        
        
        public bool CheckLinkConnectionStatus()
        {
            if (LocalDefines.TypeOfConnections == ConnectionType.ComPort)
            {
                return LocalDefines.ComPortClass.IsOpen();
            }
            return false;
        }

        public string CheckConnectionName()
        {
            return LocalDefines.ComPortClass.CurrentComPort.PortName;
        }

        public bool CheckIfInterfacePresent(string name)
        {
            string[] names = ComPortClassFunctions.PresentComPortNames();
            return names.Contains(name);
        }

        /// <summary>
        /// The "VE 1" reply looks like "*" followed by a two-character device id and then the
        /// firmware version. Characters 1–2 pick the mode and the rest is parsed as a double in the
        /// current culture. An unparsable version is stored as 0 but still counts as success. A
        /// reply shorter than three characters returns false.
        /// </summary>
        public bool CheckClassDevice(out DeviceMode DM)
        {
            DM = DeviceMode.UNKNOWN;
            string MessageIN;
            if (SendCommand("VE 1", "*", out MessageIN))
            {
                try
                {
                    DM = CheckIfSupportDevice(MessageIN.Substring(1, 2));
                    try
                    {
                        LocalDefines.DeviceProp.FWver = Convert.ToDouble(MessageIN.Substring(3));
                    }
                    catch
                    {
                        LocalDefines.DeviceProp.FWver = 0;
                    }
                    return true;
                }
                catch
                {

                }
            }
            return false;
        }

        public bool CheckConnection_HP()
        {
            if (CheckLinkConnectionStatus())
            {
                return SendCommand("HP", "*");
            }
            return false;
        }

        public void CloseConnection()
        {
            LocalDefines.ComPortClass.CloseCurrentComPort();
        }

        public struct DeviceProperties
        {
            public UInt32 SerialNumber;
            public string Name;
            public double FWver;
            public int FirstRangeIndex;
        }

        /// <summary>
        /// Formats a value with an SI-style suffix while keeping its sign. With ExponetFactor 0,
        /// the prefix follows the value itself, and values above 999999999 are printed unscaled.
        /// With a nonzero factor, the prefix follows the factor, so a whole column shares one unit.
        /// Example (factor 0, max 3): 0.0047 scales to 4.7 with "m", which gives 3 decimals and
        /// prints "4.700m". Example (factor 1e-3, max 3): 0.0123 prints "12.300m". Values below
        /// 1e-18 are printed unscaled.
        /// </summary>
        public static string EngineeringFormat(double val, double ExponetFactor, int MaxNumbersSymbolsAfterDot)
        {
            string ans = "";
            double scale = 1;
            string outputstring;
            double valuesave = val;
            val = (val >= 0) ? val : -val;
            if (ExponetFactor == 0)
            {
                if (val > 999999999.0000  ) { ans = ""; scale = 1; }
                else if (val >= 1.0E15) { ans = "B"; scale = 1.0E15; }
                else if (val >= 1.0E12) { ans = "T"; scale = 1.0E12; }
                else if (val >= 1.0E9) { ans = "G"; scale = 1.0E9; }
                else if (val >= 1.0E6) { ans = "M"; scale = 1.0E6; }
                else if (val >= 1.0E3) { ans = "k"; scale = 1.0E3; }
                else if (val >= 1) { ans = ""; scale = 1; }
                else if (val >= 1.0E-3) { ans = "m"; scale = 1.0E-3; }
                else if (val >= 1.0E-6) { ans = "u"; scale = 1.0E-6; }
                else if (val >= 1.0E-9) { ans = "n"; scale = 1.0E-9; }
                else if (val >= 1.0E-12) { ans = "p"; scale = 1.0E-12; }
                else if (val >= 1.0E-15) { ans = "f"; scale = 1.0E-15; }
                else if (val >= 1.0E-18) { ans = "a"; scale = 1.0E-18; }
            }
            else
            {
                if (ExponetFactor >= 1.0E15) { ans = "B"; scale = 1.0E15; }
                else if ((ExponetFactor >= 1.0E12)&&(ExponetFactor < 1.0E15)) { ans = "T"; scale = 1.0E12; }
                else if ((ExponetFactor >= 1.0E9)&&(ExponetFactor < 1.0E12)) { ans = "G"; scale = 1.0E9; }
                else if ((ExponetFactor >= 1.0E6)&&(ExponetFactor < 1.0E9)) { ans = "M"; scale = 1.0E6; }
                else if ((ExponetFactor >= 1.0E3)&&(ExponetFactor < 1.0E6)) { ans = "k"; scale = 1.0E3; }
                else if ((ExponetFactor >= 1.0)&&(ExponetFactor < 1.0E3)) { ans = ""; scale = 1; }
                else if ((ExponetFactor >= 1.0E-3)&&(ExponetFactor < 1.0)) { ans = "m"; scale = 1.0E-3; }
                else if ((ExponetFactor >= 1.0E-6)&&(ExponetFactor < 1.0E-3)) { ans = "u"; scale = 1.0E-6; }
                else if ((ExponetFactor >= 1.0E-9)&&(ExponetFactor < 1.0E-6)) { ans = "n"; scale = 1.0E-9; }
                else if ((ExponetFactor >= 1.0E-12)&&(ExponetFactor < 1.0E-9)) { ans = "p"; scale = 1.0E-12; }
                else if ((ExponetFactor >= 1.0E-15)&&(ExponetFactor < 1.0E-12)) { ans = "f"; scale = 1.0E-15; }
                else if ((ExponetFactor >= 1.0E-18)&&(ExponetFactor < 1.0E-15)) { ans = "a"; scale = 1.0E-18; }
                else { ans = ""; scale = 1; }
            }
            val = val / scale;
            valuesave = valuesave / scale;
            int numdigits = 0;
            if (ExponetFactor == 0)
            {
                // The int cast truncates toward zero, so any value below 10 counts as having 0
                // digits before the dot.
                int numofdigitsbeforedot = (int)Math.Log10(val);
                numdigits = MaxNumbersSymbolsAfterDot - numofdigitsbeforedot;
            }
            else
            {
                int maxdig = (int)Math.Log10(ExponetFactor);
                int details = (int)Math.Log10(scale);
                numdigits = MaxNumbersSymbolsAfterDot-(maxdig - details);
            }
            // A digit count outside 0..4 falls back to one decimal place.
            string format="0";
            switch (numdigits)
            {
                case 0 : format = "0"; break;
                case 1 : format = "0.0"; break;
                case 2: format = "0.00"; break;
                case 3: format = "0.000"; break;
                case 4: format = "0.0000"; break;
                default: format = "0.0"; break;
            }
            outputstring = valuesave.ToString(format);
            outputstring = outputstring + ans;
            return outputstring;
        }

        public enum FileStoreFolder:int
        {
            Local, Special
        }

        /// <summary>
        /// Rotates old copies before creating a new file. name.ext becomes name_1.ext, name_1
        /// becomes name_2, and so on up to BackupDeep; the deepest copy is overwritten. The loop
        /// runs from the deepest slot down so that each move goes into a slot just freed. With
        /// BackupDeep 3 the moves are _2→_3, _1→_2, then base→_1. A failed backup is reported but
        /// does not stop file creation. The new file is overwritten, not appended, and uses
        /// Encoding.Default. In Local mode the paths are relative to the current directory.
        /// </summary>
        public static bool CreateFilesAndBackup(string FileName, string FilePath, string FileExtn, FileStoreFolder fsf,out StreamWriter FilePtr, short BackupDeep)
        {
            FilePtr = null;
            string workingfolder;
            // определяем папку, где находятся файлы
            if (fsf==FileStoreFolder.Special)
            {
                workingfolder = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), LocalDefines.ApplicationNameShort);
            }
            else
            {
                workingfolder = "";
            }
            // определяем каталог для хранения лог файлов
            FilePath = System.IO.Path.Combine(workingfolder, FilePath);
            // создаем папку для лог файла, если её нет
            if (FilePath != "")
            {
                if (!System.IO.Directory.Exists(FilePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(FilePath);
                    }
                    catch (Exception ex)
                    {
                        General.WindowMessFomAppl("Can't create new folder for log file : " + ex.Message, "");
                        return false;
                    }
                }
            }
            FileName = System.IO.Path.Combine(FilePath, FileName);

            // делаем бекапы предыдущих файлов
            for(;BackupDeep>0;BackupDeep-- )
            {
                string s1,s2,s3;
                s1 = (BackupDeep > 1) ? "_" + (BackupDeep - 1).ToString() + "." : ".";
                s2 = FileName + s1 + FileExtn;
                s3 = "_" + BackupDeep.ToString() + ".";
                string backupfilename = FileName + s3 + FileExtn;
                try
                {
                    if (File.Exists(s2))
                    {
                        if (File.Exists(backupfilename))
                        {
                            File.Delete(backupfilename);
                        }
                        File.Move(s2, backupfilename);
                    }
                }
                catch (Exception ex)
                {
                    General.WindowMessFomAppl("Cannot backup old file : " + ex.Message, "");
                }
            }
            // создаем файл
            try
            {
                // FileName already includes the folder here, so the final name is folder\name.ext.
                FilePtr = new StreamWriter(FileName + "." + FileExtn, false, System.Text.Encoding.Default);
            }
            catch (Exception ex)
            {
                General.WindowMessFomAppl("Cannot create log file:" + ex.Message, "");
                return false;
            }
            return true;
        }

        public static void WindowMessFomAppl(string text, string caption)
        {
            WindowMessFomAppl(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The message box is shown first, so the log entry is written only after the user closes
        /// it. Log errors are ignored.
        /// </summary>
        public static void WindowMessFomAppl(string text, string caption, MessageBoxButtons button, MessageBoxIcon icon)
        {
            MessageBox.Show(text, caption, button, icon);
            try
            {
                if (LocalDefines.ComPortClass.ComunicationLogFile != null)
                {
                    LocalDefines.ComPortClass.ComunicationLogFile.Write(DateTimeString(true, true, ".") + text);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Trims the ends, then repeats the replace until the length stops changing. A single pass
        /// would turn four spaces into two, so "a    b" needs two passes to become "a b".
        /// </summary>
        public static string RemoveDoubleSpaces(string st)
        {
            st = st.Trim();
            int len1 = 1, len2=0;
            do
            {
                len1 = st.Length;
                st = st.Replace("  ", " ");
                len2 = st.Length;
            } while (len2 != len1);
            return st;
        }

        /// <summary>
        /// newIndex is a list position, and FirstRangeIndex shifts it to the device's numbering.
        /// When auto ranging is allowed the offset is -1, so position 0 sends "WN -1". ReadRanges
        /// must run first so that the offset is set.
        /// </summary>
        public bool ChangeRange(int newIndex)
        {
            newIndex += LocalDefines.DeviceProp.FirstRangeIndex;
            if (!SendCommand("WN "+newIndex.ToString(), "*"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The "AR" reply is read as a first token, then the current range, then the range names.
        /// If "AUTO" appears anywhere, FirstRangeIndex becomes -1 and the current range is shifted
        /// up by one, so the auto entry sits at list position 0. For example, device range 2
        /// becomes position 3. Any parse failure returns false with currentRange left at -2.
        /// </summary>
        public bool ReadRanges(out string[] RangeNames, out int currentRange)
        {
            string ans="";
            bool AutoRangeAllowded;
            string[] Temp = new string[10];
            RangeNames = null;
            AutoRangeAllowded = false;
            currentRange = -2;
            if (!SendCommand("AR", "*", out ans))
            {
                return false;
            }
            try
            {
                AutoRangeAllowded = ans.Contains("AUTO") ? true : false;
                int IndOfFirstSpace = ans.IndexOf(' ');
                ans = ans.Substring(IndOfFirstSpace + 1);
                int IndOfSecondSpace = ans.IndexOf(' ');
                LocalDefines.DeviceProp.FirstRangeIndex = AutoRangeAllowded ? -1 : 0;
                currentRange = -LocalDefines.DeviceProp.FirstRangeIndex + Convert.ToInt32(ans.Substring(0, IndOfSecondSpace));
                ans = ans.Substring(IndOfSecondSpace + 1);
                ans = RemoveDoubleSpaces(ans);
                Temp = ans.Split(' ');
                RangeNames = Temp;
            }
            catch
            {
               return false;
            }
            return true;
        }

        /// <summary>
        /// The "AW" reply must contain "DISCRETE". The token after the first word is skipped, then
        /// the current index and the names follow. A reply without "DISCRETE" returns false.
        /// </summary>
        public bool ReadWavelengths(out string[] WavelengthNames, out int currentWavelength)
        {
            string ans = "";
            string[] Temp = new string[10];
            WavelengthNames = null;
            currentWavelength = 0;
            if (!SendCommand("AW", "*", out ans))
            {
                return false;
            }
            try
            {
                int IndOfFirstSpace = ans.IndexOf(' ');
                ans = ans.Substring(IndOfFirstSpace + 1);
                int IndOfSecondSpace = ans.IndexOf(' ');
                if (!ans.Contains("DISCRETE"))
                {
                    currentWavelength = 1;
                    WavelengthNames[0] = "";
                    return false;
                }
                IndOfFirstSpace = IndOfSecondSpace;
                ans = ans.Substring(IndOfFirstSpace+1);
                IndOfSecondSpace = ans.IndexOf(' ');
                currentWavelength = Convert.ToInt32(ans.Substring(0, IndOfSecondSpace));
                ans = ans.Substring(IndOfSecondSpace + 1);
                ans = RemoveDoubleSpaces(ans);
                Temp = ans.Split(' ');
                WavelengthNames = Temp;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool ChangeWavelength(int newIndex)
        {
            if (!SendCommand("WI " + newIndex.ToString(), "*"))
            {
                return false;
            }
            return true;
        }

        public bool ChangeThreshold(int newIndex)
        {
            if (!SendCommand("ET " + newIndex.ToString(), "*"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The "ET" reply is read after '*' as the current index followed by the threshold names.
        /// An index below 1 returns false, but the names are still returned.
        /// </summary>
        public bool ReadThresholds(out string[] ThresholdsNames, out int currentThresholdIndex)
        {
            string ans = "";
            string[] Temp = new string[10];
            string[] command_arguments = new string[10];
            ThresholdsNames = null;
            currentThresholdIndex = 0;
            if (!SendCommand("ET", "*", out ans))
            {
                return false;
            }
            try
            {
                int answer_start = ans.IndexOf('*');
                ans = ans.Substring(answer_start + 1);
                ans = RemoveDoubleSpaces(ans);
                command_arguments = ans.Split(' ');
                currentThresholdIndex = Convert.ToInt32(command_arguments[0]);
                // This drops every entry equal to the first token, not only the first one. A name
                // that matches the index text is removed too.
                command_arguments = command_arguments.Where(w => w != command_arguments[0]).ToArray();
                ThresholdsNames = command_arguments;
                if (currentThresholdIndex < 1)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

    }
}
