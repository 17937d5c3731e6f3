/*
 * Wraps the device link for the rest of the program. Every command goes through SendCommand, which
 * sends text over the COM port object held in LocalDefines, appends the exchange to the
 * communication log and asks the owning form to reconnect after a receive timeout. Higher-level
 * helpers build commands on top of it and parse the replies into device mode, firmware version,
 * range, wavelength and threshold lists. ReadRanges stores the range offset in
 * LocalDefines.DeviceProp and ChangeRange later adds it, so ranges must be read before they are
 * changed. Static helpers format timestamps, engineering-prefixed numbers and printable command
 * traces, rotate log files and show messages that are also logged.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using HeliosControlApplication;
using System.Text;

namespace HeliosControlApplication
{
    /// \brief class for different applying functions, some of them are used over project
    public class General
    {
        /// \brief device modes
        public enum DeviceMode { UNKNOWN, BOOT, APPLICATION};

        /// \brief different possible command transmission errors
        public enum CommandError : int { Connect, Sending, Receiving, ReceivingTimeout, Reply, NoError, AllOk};

        /// \brief different connection types over which specific devices can be connected
        public enum ConnectionType : int { ComPort};

        /// \brief folders where files can be stored
        public enum FileStoreFolder : int { Local, Special};

        //---------- structures -----------------

        /// \brief structure with basic device properties
        public struct DeviceProperties
        {
            public uint SerialNumber;                     ///< Serial number of the device
            public string Name ;                          ///< Name of the devie
            /// <summary>
            /// Filled by CheckClassDevice from the version reply, or set to 0.0 when that text does
            /// not parse as a number.
            /// </summary>
            public double FWver;                          ///< software version of the device
            /// <summary>
            /// Set by ReadRanges to -1 when the range reply contains AUTO and to 0 otherwise;
            /// ReadRanges subtracts it from the device's range number and ChangeRange adds it back,
            /// so list indexes and device numbers differ by one when AUTO is present.
            /// </summary>
            public int FirstRangeIndex;                   ///< type of radio intensity ranges (AUTO or not auto)
            public bool SupporProMode;                    ///< device supports professional mode?
        }

        //------------- variables ----------------   
        /// \brief maximal length of reply
        public static int ReplayMaxLength = 200;

        /// <summary>
        /// Owning form, used here only to start reconnection when a command times out.
        /// </summary>
        private DeviceControlForm MainClass;

        //----------- functions -------------------

        /// \brief function returns current date and time as string
        /// \return date and time string starting with new line
        /// \param full_format - if true date and full time are written, otherwise only seconds
        /// \param ms_Enable - are milliseconds written
        /// \param mS_Separator - separator placed before milliseconds
        public static string DateTimeString(bool full_format, bool ms_Enable, string mS_Separator)
        {
            // The '/' in this custom pattern is replaced by the current culture's date separator.
            string date = DateTime.Now.Date.ToString("dd/MM/yy");
            string hours = DateTime.Now.Hour.ToString("00");
            string minutes = DateTime.Now.Minute.ToString("00");
            string seconds = DateTime.Now.Second.ToString("00");
            string milliseconds = DateTime.Now.Millisecond.ToString("000");

            // The result always starts with CR LF, so each log entry begins on a new line; with
            // full_format false only the two-digit seconds follow, e.g. seconds 7 and milliseconds
            // 42 with separator "." give CR LF followed by 07.042.
            string result = "\r\n";
            result += full_format ? (date + " " + hours + ":" + minutes + ":" + seconds) : seconds;
            result += ms_Enable ? (mS_Separator + milliseconds) : "";

            return result;
        }

        /// \brief class constructor (must reference main class)
        /// \param MCLASS - refference on main class
        public General(DeviceControlForm MCLASS)
        {
            // Keeps the form reference so the instance SendCommand can call StartReconect on it.
            MainClass = MCLASS;
        }

        /// \brief function recognize is the command is binary
        /// \return true, if the command is binary
        /// \param comm - command 
        public static bool BinaryCommand(string comm)
        {
           // Commands containing $WX or $WJ anywhere in the text are treated as binary; everything
           // else counts as text.
           if (comm.Contains("$WX") || comm.Contains("$WJ")) return true;
           else return false;
        }

        /// \brief function change all non-human readable symbols to human readable format
        /// \return human readable string 
        /// \param comm - command 
        public static string CangeBinaryCodesToString(string st)
        {
           string res = st;
           byte dat;

           // Binary commands keep their first three characters and show every later character as a
           // two-digit hex code in brackets, so a character with code 10 becomes [0x0A]; the cast
           // to byte keeps only the low 8 bits of each character.
           if (BinaryCommand(st))
              {
              res = st.Substring(0, 3); 
              string comm = st.Substring(3);

              for (int k = 0; k < comm.Length; k++)
                 {
                 dat = (byte)comm[k];
                 res += "[0x" + dat.ToString("X2") + "]";
                 }
              }
           else
              {
              // Text commands only have CR and LF made visible; other control characters pass
              // through unchanged.
              res = res.Replace("\r", "[CR]");
              res = res.Replace("\n", "[LF]");        
              }

           return res;
        }

        /// \brief functin check the bootloader version and return proper device mode
        /// \return device mode
        /// \param version string
        public static DeviceMode CheckIfSupportDevice(string st)
        {
           // The code is looked up in the application list first, so a code present in both lists
           // yields APPLICATION; a code in neither list yields UNKNOWN.
           if(LocalDefines.SupportApplicationIndexes.Contains(st)) 
              {
              return DeviceMode.APPLICATION;
              }
           else if(LocalDefines.SupportBootIndexes.Contains(st))
              {
              return DeviceMode.BOOT;
              }
           return DeviceMode.UNKNOWN;
        }

        /// \brief function send command and wait for answer
        /// \return was there error or not
        /// \param comm - command that will be sent 
        /// \param ReplyExpected - expected answer startring string
        /// \param reconect is there will be to had reconnectin option
        public bool SendCommand(string comm, string ReplyExpected, bool ReconectEnable)
        {
            string reply = "";
            int Elapsed;
            // Discards the reply and the elapsed time and passes no message request.
            return SendCommand(comm, ReplyExpected, out reply, out Elapsed, false, ReconectEnable);
        }

        /// \brief function send command and wait for answer
        /// \return was there error or not
        /// \param comm - command that will be sent 
        /// \param ReplyExpected - expected answer startring string
        public bool SendCommand(string comm, string ReplyExpected)
        {
            string reply = "";
            int Elapsed;
            // Like the overload above, but always with reconnection enabled through the
            // five-argument overload.
            return SendCommand(comm, ReplyExpected, out reply, out Elapsed, false);
        }

        /// \brief function send command and wait for answer
        /// \return was there error or not
        /// \param comm - command that will be sent 
        /// \param ReplyExpected - expected answer startring string
        /// \param ANS- answer
        public bool SendCommand(string comm, string ReplyExpected, out string ANS)
        {
            int Elapsed;
            // Returns the reply text to the caller and drops the elapsed time.
            return SendCommand(comm, ReplyExpected, out ANS, out Elapsed, false);
        }

        /// \brief function send command and wait for answer
        /// \return was there error or not
        /// \param comm - command that will be sent 
        /// \param ReplyExpected - expected answer startring string
        /// \param ANS- answer
        /// \param MessageEn- is there will be messager requesting periperia reset if no comms
        public bool SendCommand(string comm, string ReplyExpected, out string ANS, bool MessageEn)
        {
            int Elapsed;
            // Passes the message flag on; the elapsed time is dropped.
            return SendCommand(comm, ReplyExpected, out ANS, out Elapsed, MessageEn);
        }

        /// \brief function send command and wait for answer
        /// \return was there error or not
        /// \param comm - command that will be sent 
        /// \param ReplyExpected - expected answer startring string
        /// \param ANS- answer
        /// \param MessageEn- is there will be messager requesting periperia reset if no comms
        public bool SendCommand(string comm, string ReplyExpected, out string ANS, out int ElapsedUs, bool MessageEn)
        {
           // All public overloads end up in the private SendCommand below.
           return SendCommand(comm, ReplyExpected, out ANS, out ElapsedUs, MessageEn, true);
        }

        /// \brief function send command and wait for answer
        /// \return was there error or not
        /// \param comm - command that will be sent 
        /// \param ReplyExpected - expected answer startring string
        /// \param ANS- answer
        /// \param MessageEn- is there will be messager requesting periperia reset if no comms
        private bool SendCommand(string comm, string ReplyExpected, out string ANS, out int ElapsedUs, bool MessageEn, bool ReconectEnable)
        {
            
            // Outputs are cleared first so callers always receive defined values, even when the
            // exchange fails.
            ANS = "";
            ElapsedUs = 0;
            bool result = true;
            

            CommandError res = CommandError.AllOk;


            if (LocalDefines.TypeOfConnections == ConnectionType.ComPort)
               {
                  // This initial value is always overwritten below by the measured duration.
                  ElapsedUs = 60000;

                  string LogFileString = "";
                  DateTime startTime;

                  startTime = System.DateTime.Now;
                  // The port class returns both the reply and a ready-made log text for this
                  // exchange.
                  res = LocalDefines.ComPortClass.SendCommandComPort(ref comm, ReplyExpected, out ANS, out LogFileString);

                  // The log write is attempted only when a log file is open and any failure is
                  // swallowed, so a logging problem never turns a successful exchange into an
                  // error.
                  if (LocalDefines.ComPortClass.ComunicationLogFile != null)
                     {
                     try
                        {
                        LocalDefines.ComPortClass.ComunicationLogFile.Write(LogFileString);
                        }
                     catch { }
                     }

                  // Elapsed milliseconds times 1000 gives microseconds; a 12.5 ms exchange reports
                  // 12500.
                  ElapsedUs = Convert.ToInt32(1000.0*(System.DateTime.Now.Subtract(startTime)).TotalMilliseconds);
                  
               }

          // Any error code other than AllOk makes the call fail; only ReceivingTimeout, when
          // ReconectEnable is set, also asks the owning form to start reconnecting, and other
          // errors just return false.
          if (res != CommandError.AllOk)
            {
                  if (res == CommandError.ReceivingTimeout && ReconectEnable)
                  { 
                    MainClass.StartReconect();
                  }
                  result = false;
            }

            return result;
        }

        /// \brief function implements communication link connection availability check
        /// \return link connection status
        public bool CheckLinkConnectionStatus()
        {
           // Only the COM port connection type is checked; any other type reports the link as
           // closed.
           if (LocalDefines.TypeOfConnections == ConnectionType.ComPort)
              {
              return LocalDefines.ComPortClass.IsOpen();
              }
            return false;
        }

         /// \brief function returns active communication link name
        /// \return name of active port
        public string CheckConnectionName()
        {
            // Reads the name straight from the current port object, whether or not that port is
            // open.
            return LocalDefines.ComPortClass.CurrentComPort.PortName;
        }

        /// \brief function return is the interface is present or not
        /// \return is the local interface preset or not
        /// \param name - name of interface to check
        public bool CheckIfInterfacePresent(string name)
        {
           // Compares against the port names present at this moment; the match is exact and
           // case-sensitive.
           string[] name_arr = ComPortClassFunctions.PresentComPortNames();
          
           return name_arr.Contains(name);
        }

        
        /// \brief function get version of device. Based on that classify what class of device (MODE register)
        /// is connected
        /// \return status of DeviceClass
        /// \param DM - found device mode
        public bool CheckClassDevice(out DeviceMode DM)
        {
           string ANS;
           DM = DeviceMode.UNKNOWN;

           // The reply is split by position: characters 1 and 2 select the device mode, and
           // everything from character 3 on is parsed as the firmware version.
           if (SendCommand("VE 1", "*", out ANS)) 
            {
              try
              {
                // A reply shorter than three characters throws here and ends in the outer catch,
                // so the method returns false with DM still UNKNOWN.
                DM = CheckIfSupportDevice(ANS.Substring(1,2));
                try
                  {
                  LocalDefines.DeviceProp.FWver = Convert.ToDouble(ANS.Substring(3));
                  }
                catch 
                  {
                  LocalDefines.DeviceProp.FWver = 0.0;
                  }
                return true;
              }
              catch {}
            }
            return false;
        }

        /// \brief function check is port active (conection with device is active). So the comand HP is sent and answer[0]=I
        /// \return status of connection
        public bool CheckConnection_HP()
        {
           // The command is sent only over an open link, so a closed port reports false without
           // any attempt to transmit.
           if (this.CheckLinkConnectionStatus())
           {
               return SendCommand("HP", "*");
           }
           else
           {
               return false;
           }

        }

         /// \brief function close communicaton link with the device
        public void CloseConnection()
        {
            LocalDefines.ComPortClass.CloseCurrentComPort();     
        }

        /// \brief function format result to engineering format
        /// \return - string that present formatted result
        /// \param val - dimension less value
        /// \param ExponetFactor - is exponents factor wanted?

        public static string EngineeringFormat(double val, double ExponetFactor, int MaxNumbersSymbolsAfterDot)
        {           
            string postfix = "";
            double mult_factor = 1.0;
            string result;

            double val_orig = val;

            // The prefix is chosen from the magnitude; the sign is kept in val_orig and reappears
            // in the printed text.
            val = (val >= 0) ? val : -val;

            // With no factor given, the prefix follows the value itself; magnitudes above
            // 999999999 get no prefix and no scaling, and magnitudes below 1e-18, including 0,
            // also fall through with no prefix.
            if (ExponetFactor == 0.0)
                {
                if (val > 999999999.0)
                    {
                    postfix = ""; mult_factor = 1;
                    }
                else
                    {
                    if (val >= 1e+15) { postfix = "B"; mult_factor = 1e+15; }
                    else if (val >= 1e+12) { postfix = "T"; mult_factor = 1e+12; }
                    else if (val >= 1e+09) { postfix = "G"; mult_factor = 1e+09; }
                    else if (val >= 1e+06) { postfix = "M"; mult_factor = 1e+06; }
                    else if (val >= 1e+03) { postfix = "k"; mult_factor = 1e+03; }
                    else if (val >= 1) { postfix = ""; mult_factor = 1; }
                    else if (val >= 1e-03) { postfix = "m"; mult_factor = 1e-03; }
                    else if (val >= 1e-06) { postfix = "u"; mult_factor = 1e-06; }
                    else if (val >= 1e-09) { postfix = "n"; mult_factor = 1e-09; }
                    else if (val >= 1e-12) { postfix = "p"; mult_factor = 1e-12; }
                    else if (val >= 1e-15) { postfix = "f"; mult_factor = 1e-15; }
                    else if (val >= 1e-18) { postfix = "a"; mult_factor = 1e-18; }
                    }
                }
            else
                {
                // With a factor given, the prefix follows the factor's decade instead of the
                // value, so all values formatted with one factor share the same prefix; factors
                // below 1e-18 get no prefix.
                if (ExponetFactor >= 1e+15) { postfix = "B"; mult_factor = 1e+15; }
                else if ((ExponetFactor >= 1e+12) && (ExponetFactor < 1e+15)) { postfix = "T"; mult_factor = 1e+12; }
                else if ((ExponetFactor >= 1e+09) && (ExponetFactor < 1e+12)) { postfix = "G"; mult_factor = 1e+09; }
                else if ((ExponetFactor >= 1e+06) && (ExponetFactor < 1e+09)) { postfix = "M"; mult_factor = 1e+06; }
                else if ((ExponetFactor >= 1e+03) && (ExponetFactor < 1e+06)) { postfix = "k"; mult_factor = 1e+03; }
                else if ((ExponetFactor >= 1) && (ExponetFactor < 1e+03)) { postfix = ""; mult_factor = 1; }
                else if ((ExponetFactor >= 1e-03) && (ExponetFactor < 1)) { postfix = "m"; mult_factor = 1e-03; }
                else if ((ExponetFactor >= 1e-06) && (ExponetFactor < 1e-03)) { postfix = "u"; mult_factor = 1e-06; }
                else if ((ExponetFactor >= 1e-09) && (ExponetFactor < 1e-06)) { postfix = "n"; mult_factor = 1e-09; }
                else if ((ExponetFactor >= 1e-12) && (ExponetFactor < 1e-09)) { postfix = "p"; mult_factor = 1e-12; }
                else if ((ExponetFactor >= 1e-15) && (ExponetFactor < 1e-12)) { postfix = "f"; mult_factor = 1e-15; }
                else if ((ExponetFactor >= 1e-18) && (ExponetFactor < 1e-15)) { postfix = "a"; mult_factor = 1e-18; }
                else { postfix = ""; mult_factor = 1; }
                }

            // Both copies are scaled: val drives the decimal count and val_orig is what gets
            // printed.
            val_orig = val_orig / mult_factor;
            val = val / mult_factor;

            
            int user_Decimals = 0;
            if (ExponetFactor == 0.0)
               {
               // Decimals equal MaxNumbersSymbolsAfterDot minus the truncated Log10 of the scaled
               // value: 0.0123 with a maximum of 3 picks m, scales to 12.3, Log10 gives 1, so 2
               // decimals and the text 12.30m.
               int origDecimalCount = (int)(Math.Log10(val));
               user_Decimals = MaxNumbersSymbolsAfterDot - origDecimalCount;
               }
            else
               {
               // Here the decimal count comes from how far the factor sits above its prefix
               // decade: factor 1000 with a maximum of 3 gives 3-(3-3)=3 decimals, so 2500 prints
               // as 2.500k; factor 10000 gives 3-(4-3)=2, so 2500 prints as 2.50k.
               int factorDecade = (int)(Math.Log10(ExponetFactor));
               int prefixDecade = (int)(Math.Log10(mult_factor));
               
               user_Decimals = MaxNumbersSymbolsAfterDot - (factorDecade - prefixDecade);
               }

            
            string formatPattern = "0";
            // Only 0 to 4 decimals have their own pattern; any other count, including negative
            // ones, falls back to one decimal.
            switch (user_Decimals)
            {
                case 0: { formatPattern = "0"; break; }
                case 1: { formatPattern = "0.0"; break; }
                case 2: { formatPattern = "0.00"; break; }
                case 3: { formatPattern = "0.000"; break; }
                case 4: { formatPattern = "0.0000"; break; }
                default: { formatPattern = "0.0"; break; }
            }

            // ToString uses the current culture, so the decimal separator follows the system
            // settings.
            result = val_orig.ToString(formatPattern);

            return result + postfix;
        }

        /// \brief funcion create local or general directory if it's needed, create backup files
        /// \return successfullness of an operation
        /// \param FileName - name of file do create
        /// \param FilePath - file directory to create
        /// \param FileExtn - file extn
        /// \param fsf - where to create log file
        /// \param FilePtr - pointer to file
        /// \param BackupDepth - how deep will be backup files created
        public static bool CreateFilesAndBackup(string FileName, string FilePath, string FileExtn, FileStoreFolder fsf, out StreamWriter FilePtr, short BackupDeep)
        {
            FilePtr = null;

            string LocalOrAppDataPath;

            // Special places the files in a subfolder named after the application under the user's
            // Personal folder; Local leaves the path relative to the working directory, because
            // Path.Combine with an empty first part returns the second part.
            if(fsf == FileStoreFolder.Special)
            {
               LocalOrAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), LocalDefines.ApplicationNameShort);
            }
            else
            {
               LocalOrAppDataPath = "";
            }

            FilePath = Path.Combine(LocalOrAppDataPath, FilePath);

            // A missing folder is created; if that fails, the user is told and the method stops
            // before any file is touched.
            if (FilePath != "")
            {
                if (!Directory.Exists(FilePath)) 
                { 
                    try 
                    { 
                        Directory.CreateDirectory(FilePath); 
                    } 
                    catch (Exception e) 
                    { 
                        WindowMessFomAppl("Can't create new folder for log file : " + e.Message, "");
                        return false;
                    } 
                }
            }

            FileName = Path.Combine(FilePath, FileName);

            // Rotation runs from the deepest slot down so each move goes into a slot that was just
            // emptied: with BackupDeep 3 it moves name_2 to name_3, then name_1 to name_2, then
            // the unnumbered file to name_1, and the copy that was in the deepest slot is deleted.
            for (; BackupDeep > 0; BackupDeep--)
            { 
                string fileNameIndexStr, fileNameFrom, fileNameTo;                     

                fileNameIndexStr = (BackupDeep > 1) ? ("_" + (BackupDeep - 1).ToString() + ".") : ".";
                fileNameFrom = FileName + fileNameIndexStr + FileExtn;

                fileNameIndexStr = "_" + (BackupDeep).ToString() + ".";
                fileNameTo = FileName + fileNameIndexStr + FileExtn;

                try
                {
                    if (File.Exists(fileNameFrom))
                    {
                        // File.Move throws when the target already exists, so the target is
                        // deleted first.
                        if (File.Exists(fileNameTo))
                        {
                            File.Delete(fileNameTo);
                        }
                        File.Move(fileNameFrom, fileNameTo);
                    }
                }
                catch (Exception e)
                {
                    // A failed backup step is reported but does not stop the rotation or the
                    // creation of the new file.
                    WindowMessFomAppl("Cannot backup old file : " + e.Message, "");
                }
            }

            try
            {
                // The new file always replaces any remaining file of that name, because append is
                // false, and it is written in the system's default ANSI encoding; the caller owns
                // the returned writer and must close it.
                FilePtr = new StreamWriter(FileName + "." + FileExtn, false, Encoding.Default);
            }
            catch (Exception e)
            {
                WindowMessFomAppl("Cannot create log file:" + e.Message, "");
                return false;
            }   

            return true;
        }

        /// \brief function that must be used instead of Messagebox. If actif ports is present also write to file
        /// \param string with text to show in message window
        public static void WindowMessFomAppl(string text, string caption)
        {
           // Default overload with an OK button and the Hand icon.
           WindowMessFomAppl(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// \brief function that must be used instead of Messagebox. If actif ports is present also write to file
        /// \param string with text to show in message window
        public static void WindowMessFomAppl(string text, string caption, MessageBoxButtons button, MessageBoxIcon icon)
        {
          // MessageBox.Show blocks until the user closes the box, so the log entry is written only
          // after that.
          MessageBox.Show(text, caption, button, icon);

            try
            {
                // When the communication log is open, the text is appended with a full timestamp
                // including milliseconds; any error while logging is ignored.
                if (LocalDefines.ComPortClass.ComunicationLogFile != null)
                {
                    LocalDefines.ComPortClass.ComunicationLogFile.Write(General.DateTimeString(true, true, ".") + text);
                }
            }
            catch
            {
            }
        }

        /// \brief fucntion in marked string replace every all duble spaces with single space
        /// \return resulting string
        /// \param original string
         public static string RemoveDoubleSpaces(string st)
        {

            // Trimming first means the result never starts or ends with whitespace.
            st = st.Trim();

            int len_old = 1;
            int len_new = 0;

            // Each Replace pass only halves runs of spaces, so the loop repeats until the length
            // stops changing: five spaces become three, then two, then one. Only the space
            // character is merged, not tabs.
            do
            {
               len_old = st.Length;
               st = st.Replace("  ", " ");
               len_new = st.Length;
            } while (len_new != len_old);

            return st;
        }

        /// \return changes range of device
        /// \param Index of range
         public bool ChangeRange(int newIndex)
         {
             // Converts the list index back to the device's range number with the offset set by
             // ReadRanges: with AUTO present the offset is -1, so list index 1 sends WN 0.
             newIndex += LocalDefines.DeviceProp.FirstRangeIndex;

              // Success depends only on SendCommand; the reply text is not checked any further.
              if (!SendCommand("WN " + newIndex.ToString(), "*"))
              {
                  return false;
              }
            
            return true;
         }

        /// \return reads all device range names
        /// \param RangeNames - array of range names
        /// \param currentRange - index of current range
         public bool ReadRanges(out string[] RangeNames, out int currentRange)
         {
             string ANS = "";
             bool isThereAutoScale = false;
             string[] divided;

             RangeNames = null;
             isThereAutoScale = false;
             // -2 is what the caller gets when the command or the parse fails before the current
             // index is read.
             currentRange = -2;

             if (!SendCommand("AR", "*", out ANS))
             {
                 return false;
             }
             else
             {
                 try
                 {
                     // AUTO anywhere in the reply switches the offset to -1.
                     isThereAutoScale = ANS.Contains("AUTO");

                     // The reply is read as space-separated fields: the first is skipped, the
                     // second is the current range number and the rest are range names.
                     int index = ANS.IndexOf(' ');
                     ANS = ANS.Substring(index + 1);

                     // If a space is missing, Substring gets a negative length and throws, which
                     // ends in the catch and returns false.
                     index = ANS.IndexOf(' ');
                     LocalDefines.DeviceProp.FirstRangeIndex = isThereAutoScale ? -1 : 0;

                     // The device number is shifted by the offset: with AUTO, device number 0
                     // becomes list index 1; without AUTO, the number is kept as it is.
                     currentRange = -LocalDefines.DeviceProp.FirstRangeIndex + Convert.ToInt32(ANS.Substring(0, index));
                     
                     ANS = ANS.Substring(index + 1);
                     // Double spaces are merged before the split, so consecutive spaces produce no
                     // empty names.
                     ANS = RemoveDoubleSpaces(ANS);

                     divided = ANS.Split(' ');

                     RangeNames = divided;

                 }
                 catch
                 {
                     return false;
                 }

                 return true;
             }
         }

         /// \return reads all device wavelengths
        /// \param WavelengthNames - array of ranges names
        /// \param currentWavelength - index of current wavelength
         public bool ReadWavelengths(out string[] WavelengthNames, out int currentWavelength)
         {
             string ANS = "";
             string[] divided;

             WavelengthNames = null;
             currentWavelength = 0;

             if (!SendCommand("AW", "*", out ANS))
             {
                 return false;
             }
             else
             {
                 try
                 {
                     // The field layout is the same as in ReadRanges, but the reply must contain
                     // DISCRETE; the field after the first is then skipped, the next one is the
                     // current wavelength and the rest are names.
                     int index = ANS.IndexOf(' ');
                     ANS = ANS.Substring(index + 1);

                     index = ANS.IndexOf(' ');

                     // Without DISCRETE the method returns false, yet the caller still receives
                     // current index 1 and a single empty name through the out parameters.
                     if (!ANS.Contains("DISCRETE"))
                     {
                         currentWavelength = 1;
                         WavelengthNames = new string[] { "" };
                         return false;
                     }

                     ANS = ANS.Substring(index + 1);

                     index = ANS.IndexOf(' ');

                     // The wavelength number is returned as the device sent it, with no offset,
                     // and ChangeWavelength sends its index unchanged.
                     currentWavelength = Convert.ToInt32(ANS.Substring(0, index));
                     
                     ANS = ANS.Substring(index + 1);
                     ANS = RemoveDoubleSpaces(ANS);

                     divided = ANS.Split(' ');

                     WavelengthNames = divided;

                 }
                 catch
                 {
                     return false;
                 }

                 return true;
             }
         }

        /// \return changes wavelength of device
        /// \param Index of wavelength
         public bool ChangeWavelength(int newIndex)
         {
              if (!SendCommand("WI " + newIndex.ToString(), "*"))
              {
                  return false;
              }

            return true;
         }

         /// \return changes threshold of device

        /// \param Index of wavelength
         public bool ChangeThreshold(int newIndex)
         {
              // Sends ET with an argument to set the threshold; ReadThresholds sends ET on its own
              // to query it.
              if (!SendCommand("ET " + newIndex.ToString(), "*"))
              {
                  return false;
              }

             return true;
         }

         /// \return reads all device threshold names
        /// \param tresholdNames - array of threshold names
        /// \param currentThreshold - index of current threshold
         public bool ReadThresholds(out string[] ThresholdsNames, out int currentThresholdIndex)
         {
             string command_response;
             int index;
             string[] command_arguments;

             command_response = "";
             ThresholdsNames = null;
             currentThresholdIndex = 0;

             if (!SendCommand("ET", "*", out command_response))
             {
                 return false;
             }
             else
             {
                 try
                 {
                     //cut all up to *
                     index = command_response.IndexOf('*');
                     // Everything up to and including the first * is dropped; if there is no *,
                     // IndexOf gives -1 and the whole reply is kept.
                     command_response = command_response.Substring(index + 1);

                     command_response = RemoveDoubleSpaces(command_response);

                     command_arguments = command_response.Split(' ');

                     // The first field is the current threshold index; a field that is not a
                     // number throws and returns false.
                     currentThresholdIndex = Convert.ToInt32(command_arguments[0]);
                     // The first field is dropped, and the remaining fields are taken as the
                     // threshold names.
                     command_arguments = command_arguments.Skip(1).ToArray();

                     ThresholdsNames = command_arguments;

                     // An index below 1 returns false, but the names and the index have already
                     // been set in the out parameters.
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
}
