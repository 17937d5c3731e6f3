/*
 * Upgrades the device firmware from a .bin file in the Firmware folder by running a state machine,
 * one state per tick of a WinForms timer. Each tick stops the timer, runs the current state, and
 * restarts the timer; the state sets the next state and the delay before it. A successful run goes
 * CHECK_IF_NEED_UPGRADE, START, START_BOOT, OPEN_FIRMWARE_FILE, ERASE_FLASH, CHECK_ERASE,
 * WRITE_FLASH, JUMP_TO_APPLICATION, DO_RECONNECT, CHECK_NEW_VERSION; a refusal or failure goes to
 * IDLE instead. OPEN_FIRMWARE_FILE turns the whole file into a list of write commands, and
 * WRITE_FLASH sends them one per tick. IDLE cleans up, re-enables the main form, resumes
 * measurement and does not restart the timer, which ends the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace HeliosControlApplication
{
    /// <summary>
    /// Each instance holds one upgrade's progress in fields that persist across ticks; IDLE resets
    /// them, so StartUpgradSeM can run the same instance again.
    /// </summary>
    class FirmwarUpgradeClass
    {
        /// <summary>
        /// States of FirmwarUpgradeStateMachine, listed after IDLE in the order a successful
        /// upgrade passes through them.
        /// </summary>
        public enum FirmwarUpgradeState
        {
            IDLE = 0,
            CHECK_IF_NEED_UPGRADE,
            START,
            START_BOOT,
            OPEN_FIRMWARE_FILE,
            ERASE_FLASH,
            CHECK_ERASE,
            WRITE_FLASH,
            JUMP_TO_APPLICATION,
            DO_RECONNECT,
            CHECK_NEW_VERSION,
        };

        /// <summary>
        /// Chooses the write command format: Binary128 sends 64 words per WX command as raw bytes,
        /// and the other values send 8 words per WF command as hexadecimal text.
        /// </summary>
        public enum UpgradeMethod
        {
            None,
            Binary128,
            Binary64,
            ASCII,
        };

        private const string mess_caption = "Upgrade Firmware";
        /// <summary>
        /// StartUpgradSeM sets this to CHECK_IF_NEED_UPGRADE before the first tick, so this START
        /// value is never the first state run.
        /// </summary>
        public FirmwarUpgradeState UpgradeState = FirmwarUpgradeState.START;
         UpgradeMethod WantedUpgradeMethod = UpgradeMethod.ASCII;
        // -------------------------
        StreamWriter FirmwareUpgradeLogFile;
        /// <summary>
        /// Main form: gives access to the device link through GlobalF, is disabled during the
        /// upgrade, and is used to place the banner.
        /// </summary>
        DeviceControlForm MainClass;
        /// <summary>
        /// A WinForms timer, so every state runs on the UI thread; each state sets Interval as the
        /// delay before the next state runs.
        /// </summary>
        Timer TimerForFirmwarUpgradeSM = new Timer();
        /// <summary>
        /// Name of the chosen .bin file inside the Firmware folder, set in CHECK_IF_NEED_UPGRADE
        /// and opened in OPEN_FIRMWARE_FILE.
        /// </summary>
        String FileName = "";
        /// <summary>
        /// Flash address of the first write command. START_BOOT replaces it with the device's AA
        /// answer when that parses as hex; otherwise this default stays.
        /// </summary>
        int FlashStartAddress = 0x0A0000;

        /// <summary>
        /// Set by CheckNewFirmwareFile from the VE 1 reply; StartDownloadMode uses it to decide
        /// whether a jump to boot is needed.
        /// </summary>
        General.DeviceMode DevMode = General.DeviceMode.UNKNOWN;

        /// <summary>
        /// One ready-to-send write command per file block, in file order, so a command's list index
        /// gives its flash address. Empty blocks stay in the list with their first two characters
        /// set to '\0' as a skip mark.
        /// </summary>
        List<String> CommandsStringsListForUpgrade = new List<String>();
        /// <summary>
        /// Index of the next command WRITE_FLASH will look at.
        /// </summary>
        int CommandCounter = 0;
        /// <summary>
        /// Counts WRITE_FLASH ticks; used only for the percentage shown.
        /// </summary>
        int CommandCounterForProgressBar = 0;
        /// <summary>
        /// Set when WRITE_FLASH has skipped empty commands, so the next real write must first move
        /// the device to that command's address.
        /// </summary>
        bool NeedMemorySkip = false;
        /// <summary>
        /// Retry counter shared by START_BOOT, DO_RECONNECT and CHECK_NEW_VERSION; the state
        /// leading into each of them resets it to 0.
        /// </summary>
        int counter_tries = 0;
        /// <summary>
        /// Number of all-0xFFFF commands, which are never sent; it is subtracted from the list size
        /// for the progress percentage.
        /// </summary>
        int counter_empty_commands = 0;

        /// <summary>
        /// Modeless banner window created in OPEN_FIRMWARE_FILE and closed in DO_RECONNECT and
        /// IDLE.
        /// </summary>
        Form ProgressBarMy;
        /// <summary>
        /// Banner label; each state rewrites it with the warning text and its current step.
        /// </summary>
        Label OnLneMessages;
       
        //....................................
        public FirmwarUpgradeClass(DeviceControlForm MCLASS, UpgradeMethod UPM)
        {
            MainClass = MCLASS;
            WantedUpgradeMethod = UPM;
            // The upgrade starts as soon as the object is built; the first state runs on the first
            // timer tick, not inside this call.
            StartUpgradSeM();
        }
        //....................................
        public void StartUpgradSeM()
        {
            // The first tick only reads the device version and asks the user, so nothing on the
            // device changes before the user agrees.
            UpgradeState = FirmwarUpgradeState.CHECK_IF_NEED_UPGRADE;
            TimerForFirmwarUpgradeSM.Interval = 1;
            // Removing the handler before adding it keeps exactly one handler, even if this method
            // is called again.
            TimerForFirmwarUpgradeSM.Tick -= TimerForFirmwarUpgradeSMEvent;
            TimerForFirmwarUpgradeSM.Tick += TimerForFirmwarUpgradeSMEvent;
            TimerForFirmwarUpgradeSM.Start();

        }
        //..............................
        private void TimerForFirmwarUpgradeSMEvent(Object sender, EventArgs e)
        {
            FirmwarUpgradeStateMachine();
        }
        //......................................
        void CreateFormForFirmwarUpgradeMessagesBanner()
        {
            ProgressBarMy = new Form();
            ProgressBarMy.StartPosition = FormStartPosition.Manual;
            // Puts the banner's top-left corner a third of the way across and down the main form.
            ProgressBarMy.Location = new Point(MainClass.Location.X + (MainClass.Size.Width / 3), MainClass.Location.Y + (MainClass.Size.Height / 3));
            // Starts at 1x1 and grows through AutoSize to fit the label.
            ProgressBarMy.Size = new Size(1, 1);
            ProgressBarMy.AutoSize = true;
            ProgressBarMy.ControlBox = false;  // To hide the kontrol box
            ProgressBarMy.Show();
            OnLneMessages = new Label();
            OnLneMessages.TextAlign = ContentAlignment.MiddleCenter;
            ProgressBarMy.Controls.Add(OnLneMessages);
            OnLneMessages.Text = "";
            OnLneMessages.Font = new Font("Microsoft Sans Serif", 14);
            OnLneMessages.Location = new Point(1, 1);
            OnLneMessages.AutoSize = true;
            OnLneMessages.Show();
        }
        //......................................
        public static void CheckMaxEnableFirmwareVersionFile(string PatternNameBinFile, out double MaxVer, out string FileName, bool ErrEn)
        {
            MaxVer = 0;
            FileName = "";
            try
            {
                // A relative path, so it is resolved against the process's current directory.
                DirectoryInfo di = new DirectoryInfo("Firmware");
                FileInfo[] fi = di.GetFiles(PatternNameBinFile + "*.bin");
                int versions_count = fi.Length;
                // Kept in the same order as fi, so the index of the highest value also picks the
                // file.
                double[] versions = new double[versions_count];
                //................. Get version list .............
                int i = 0;
                foreach (FileInfo f in fi)
                {
                    int versionStart = PatternNameBinFile.Length;
                    int versionEnd = f.Name.IndexOf('.') + 1;
                    try
                    {
                        versions[i++] = Convert.ToDouble(f.Name.Substring(versionStart, versionEnd - versionStart)) / 100;
                    }
                    catch
                    {
                        // A name that does not parse is skipped. That entry stays 0 and can never
                        // be chosen.
                        continue;
                    }
                }
                //............. Get max version ..................
                int max_index = 0;
                // Only a strictly larger value replaces the current one, so among equal versions
                // the first listed file wins. If nothing is above 0, max_index stays 0.
                for (i = 0; i < versions_count; i++)
                {
                    if (versions[i] > MaxVer) { MaxVer = versions[i]; max_index = i; }
                }
                // With no matching files this indexing throws, and the catch leaves MaxVer 0 and
                // FileName empty.
                FileName = fi[max_index].Name;
            }
            catch
            {
                // ErrEn lets a caller search without showing a message box.
                if (ErrEn)
                {
                    General.WindowMessFomAppl("Problem reading/opening bin file for firmware upgrade.\n Check firmware directory", mess_caption);
                }
            }
        }
        //................................
        public bool CheckNewFirmwareFile(out String file_name)
        {
            double current_ver = 0;
            string ret_str;
            // From the reply, characters 1 and 2 give the device code and everything from index 3
            // on gives the version. If the command or the parsing fails, the version counts as 0,
            // so any file found looks newer.
            if (MainClass.GlobalF.SendCommand("VE 1", "*", out ret_str))
            {

                try
                {
                    DevMode = General.CheckIfSupportDevice(ret_str.Substring(1, 2));
                    current_ver = Convert.ToDouble(ret_str.Substring(3));
                }
                catch
                {
                    current_ver = 0;
                }
            }

            string pattern = LocalDefines.DevicePatternForUpgradeFile;
            double max_ver;

            CheckMaxEnableFirmwareVersionFile(pattern, out max_ver, out file_name, true);
            // No usable file was found: return false without asking, and the state machine goes to
            // IDLE.
            if (max_ver == 0)
            {
                file_name = "";
                return false;
            }

            DialogResult result1;
            // A newer file asks with Yes as default, an equal version asks with No as default, and
            // an older file only shows a notice and returns false.
            if (max_ver > current_ver)
            {
                result1 = MessageBox.Show("Found new firmware version: " + (max_ver).ToString("0.00")
                                                + "\nUpgrade?", "Upgrade device " + MainClass.GlobalF.CheckConnectionName(),
                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question,  MessageBoxDefaultButton.Button1);

                if (result1 == DialogResult.Yes)
                    return true;
            }
            else if (max_ver == current_ver)
            {
                result1 = MessageBox.Show("Current version: " + (current_ver).ToString("0.00") +
                                                "\nFirmware does not need upgrading. \nUpgrade anyway?",
                                                "Upgrade device " + MainClass.GlobalF.CheckConnectionName(),
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result1 == DialogResult.Yes)
                    return true;

            }
            else
            {
                result1 = MessageBox.Show("Current version: " + (current_ver).ToString("0.00") + "\nFirmware does not need upgrading.",
                                                 "Upgrade device " + MainClass.GlobalF.CheckConnectionName(), MessageBoxButtons.OK);
            }

            return false;
        }

        //..................................................................................................................................
        public bool StartDownloadMode()
        {
            try
            {
                if (DevMode == General.DeviceMode.APPLICATION)
                {
                    if (MainClass.GlobalF.SendCommand(LocalDefines.CommandForJumpToBoot, "*"))
                    {
                        MainClass.GlobalF.CloseConnection();
                        return true;
                    }
                    else
                    {
                        General.WindowMessFomAppl("Can't start boot mode", mess_caption);
                        return false;
                    }
                }
                else if (DevMode == General.DeviceMode.BOOT)
                {
                    return true;
                }
                else
                {
                    General.WindowMessFomAppl("Device not known", mess_caption);
                    return false;                   
                }
            }
            catch
            {
                return false;
            }
        }

        public void FirmwarUpgradeStateMachine()
        {
            int commands_num;
            string command_to_send;
            bool upgrade_binary;
            // commands_num is the number of words per write command and command_to_send is its
            // two-letter header.
            switch (WantedUpgradeMethod)
            {
                case UpgradeMethod.ASCII:
                    commands_num = 8;
                    command_to_send = "WF";
                    upgrade_binary = false;
                    break;
                case UpgradeMethod.Binary128:
                    commands_num = 64;
                    command_to_send = "WX";
                    upgrade_binary = true;
                    break;
                // Binary64, None and any other value take the ASCII settings.
                case UpgradeMethod.Binary64:
                default:
                    commands_num = 8;
                    command_to_send = "WF";
                    upgrade_binary = false;
                    break;
            }

            String stop_device_message = "Don't try to close application or turn off device \n until end of firmware upgrade!!!\n ";
            // The timer is stopped and the handler removed while a state runs, so no further tick
            // can run the machine again, for example while a modal message box is open. Both are
            // restored at the end, except after IDLE.
            TimerForFirmwarUpgradeSM.Tick -= TimerForFirmwarUpgradeSMEvent;
            TimerForFirmwarUpgradeSM.Stop();
            string resp;
            General.DeviceProperties new_prop;
            bool connected;
            General.DeviceMode dm;
            bool boot_mode;

            switch (UpgradeState)
            {
                //..................................
                case FirmwarUpgradeState.IDLE:
                    // Leaving the upgrade closes the banner and log, clears the command list and
                    // the counters, re-enables the main form and resumes measurement. The timer is
                    // not restarted.
                    if(ProgressBarMy != null) ProgressBarMy.Close();
                    if (FirmwareUpgradeLogFile != null)
                    {
                        try
                        {
                            FirmwareUpgradeLogFile.Write(General.DateTimeString(true, false, "") + " , End\r\n");
                            FirmwareUpgradeLogFile.Close();                         
                        }
                        catch
                        {
                        }
                    }
                    NeedMemorySkip = false;
                    CommandsStringsListForUpgrade.Clear();
                    CommandCounter = 0;
                    CommandCounterForProgressBar = 0;
                    counter_tries = 0;
                    counter_empty_commands = 0;
                    MainClass.StartMeasurement();
                    MainClass.Enabled = true;
                    return;
                //................................
                case FirmwarUpgradeState.CHECK_IF_NEED_UPGRADE:
                    // Fills FileName for OPEN_FIRMWARE_FILE.
                    if (CheckNewFirmwareFile(out FileName))
                    {
                        TimerForFirmwarUpgradeSM.Interval = 100;
                        UpgradeState = FirmwarUpgradeState.START;
                    }
                    else
                    {
                        UpgradeState = FirmwarUpgradeState.IDLE;
                    }
                    break;
                //................................
                case FirmwarUpgradeState.START:
                    // The main form stays disabled until IDLE re-enables it.
                    MainClass.Enabled = false;
                    if (MainClass.GlobalF.CheckLinkConnectionStatus())
                    {
                        if (StartDownloadMode())
                        {
                            TimerForFirmwarUpgradeSM.Interval = 100;
                            UpgradeState =FirmwarUpgradeState.START_BOOT;
                            counter_tries = 0;
                        }
                        else
                        {
                            UpgradeState = FirmwarUpgradeState.IDLE;
                        }
                    }
                    else
                    {
                        General.WindowMessFomAppl("Connection lost!", mess_caption);
                        UpgradeState = FirmwarUpgradeState.IDLE;
                    }
                    break;
                //................................
                case FirmwarUpgradeState.START_BOOT:
                    // Up to 200 polls at 100 ms apart, about 20 s, for the device to come back in
                    // boot mode.
                    counter_tries++;
                    {
                         String ConnectionName = MainClass.GlobalF.CheckConnectionName();
                         if (counter_tries > 200)
                         {
                             General.WindowMessFomAppl("Boot mode failed", ConnectionName);
                             TimerForFirmwarUpgradeSM.Interval = 1;
                             UpgradeState = FirmwarUpgradeState.IDLE;
                             counter_tries = 0;
                         }
                         else
                         {
                             // Until an interface with this connection name is present again, stay
                             // in this state and keep polling.
                             if (!MainClass.GlobalF.CheckIfInterfacePresent(ConnectionName))
                             {
                                 UpgradeState = FirmwarUpgradeState.START_BOOT;
                             }
                             else
                             {
                                 connected = true;
                                 // If the link is down, a port search tries to reconnect. A failed
                                 // search sets connected to false, so the mode check below fails
                                 // even if the link is up by then.
                                 if (!MainClass.GlobalF.CheckLinkConnectionStatus())
                                 {
                                     if (!LocalDefines.ComPortClass.SearchAndStartConnection(out new_prop))
                                     {
                                         connected = false;
                                     }
                                 }
                                 if (!MainClass.GlobalF.CheckLinkConnectionStatus()) { UpgradeState = FirmwarUpgradeState.START_BOOT; }
                                 else
                                 {
                                     dm = General.DeviceMode.UNKNOWN;
                                     // boot_mode is true only when connected is true, the class
                                     // query succeeds and the device reports BOOT.
                                     boot_mode = connected ? MainClass.GlobalF.CheckClassDevice(out dm) : false;
                                     boot_mode = boot_mode ? dm == General.DeviceMode.BOOT : false;

                                     if (boot_mode)
                                     {
                                         TimerForFirmwarUpgradeSM.Interval = 1;
                                         UpgradeState = FirmwarUpgradeState.OPEN_FIRMWARE_FILE;
                                         try
                                         {
                                             // The AA reply, with spaces removed and its first
                                             // character dropped, is parsed as hex; for example
                                             // "*0A0000" gives 0x0A0000. If anything fails, the
                                             // default address stays.
                                             if (MainClass.GlobalF.SendCommand("AA", "*", out resp))
                                             {
                                                 string s = resp.Replace(" ", "").Substring(1);
                                                    FlashStartAddress = System.Convert.ToInt32(s, 16);
                                                }
                                            }
                                         catch
                                            {
                                            }                                         
                                     }
                                     else
                                     {
                                         General.WindowMessFomAppl("Start Boot Mode failed.\nPlease contact Mivelin", mess_caption);
                                         TimerForFirmwarUpgradeSM.Interval = 1;
                                         UpgradeState = FirmwarUpgradeState.IDLE;
                                     }
                                 }
                             }
                         }
                     }


                    break;
                //........................
                case FirmwarUpgradeState.OPEN_FIRMWARE_FILE:
                    int n;

                    // The banner appears here and stays up until DO_RECONNECT.
                    CreateFormForFirmwarUpgradeMessagesBanner();
                    OnLneMessages.Text = stop_device_message + "\nOpening bin file ...";

                    BinaryReader br;
                    try
                    {
                        br = new BinaryReader(File.Open("Firmware/" + FileName, FileMode.Open, FileAccess.Read));
                    }
                    catch
                    {
                        General.WindowMessFomAppl("Problem reading/opening bin file for firmware upgrade.\n Check firmware directory", mess_caption);
                        UpgradeState = FirmwarUpgradeState.IDLE;
                        // break leaves the switch, so the timer restarts and IDLE runs next.
                        break;
                    }
                    long length = br.BaseStream.Length;
                    // One spare byte of erased flash (0xFF) completes an odd last word.
                    byte[] Data = new byte[length + 1];
                    Data[length] = 0xFF;

                    // Characters per word in a command: 2 raw bytes or 4 hex digits.
                    int one_data = 2;
                    if (upgrade_binary)
                        one_data = 2;
                    else
                        one_data = 4;
                    // Payload characters per command: ASCII 8×4 = 32, Binary128 64×2 = 128.
                    int length_without_header = commands_num * one_data;
                    // Characters of the trailing 16-bit checksum, in the same encoding as a word.
                    int reset_data = 2;
                    if (upgrade_binary)
                        reset_data = 2;
                    else
                        reset_data = 4;
                    // Full command length: ASCII 2+32+4 = 38, Binary128 2+128+2 = 132.
                    int max_len = command_to_send.Length + length_without_header + reset_data;
                    int bin_data_in_a_command;
                    // File bytes per command, two per word: ASCII 32/2 = 16, Binary128 128/1 =
                    // 128.
                    if (upgrade_binary)
                        bin_data_in_a_command = length_without_header / 1;
                    else
                        bin_data_in_a_command = length_without_header / 2;

                    // Read all file to data
                    int zz;
                    zz = 0;
                    // Fills bytes 0 to length-1; the spare last byte keeps its 0xFF.
                    while (zz < length)
                    {
                        Data[zz++] = br.ReadByte();
                    }

                    br.Close();

                    long left = 0;
                    // Full commands, plus one more for any remainder; left is the number of words
                    // of real data in that last command, rounded up. Example in ASCII with a
                    // 37-byte file: 2 full commands, remainder 5, left = 3, so 3 commands in all.
                    // The last one takes bytes 32 to 36 plus the spare 0xFF as its 3 words, and
                    // pads words 3 to 7 with 0xFFFF.
                    long Commd_num_len = length / bin_data_in_a_command;

                    if (length > (Commd_num_len * bin_data_in_a_command))
                    {
                        left = (length - (Commd_num_len * bin_data_in_a_command) + 1) / 2;
                        Commd_num_len++;
                    }

                    int k;
                    //Big loop
                    //..........
                    k = 0;

                    // One buffer is reused for every command. Each pass rewrites all max_len
                    // positions, and new string copies the buffer before the next pass, so a '\0'
                    // mark never carries over.
                    char[] CommandWrite = new char[max_len];
                    long SumOfOne;
                    long SumOfWordForAddCommand;
                    string st;

                    while (k < Commd_num_len)
                    {
                        int d1;
                        // Header
                        zz = 0;
                        SumOfOne = 0;
                        // Offset in Data of this command's first byte.
                        n = k * bin_data_in_a_command;

                        CommandWrite[zz++] = command_to_send[0]; 
                        CommandWrite[zz++] = command_to_send[1];

                        //------- Main data
                        //................. Take Data ...........
                        d1 = 0;
                        while (d1 < commands_num)
                        {
                            //................ Binary ..............

                            int one_word;
                            byte high_byte, low_byte;
                            // Only in a short last command, words from index left on are padded
                            // with 0xFFFF instead of being read.
                            if (k == Commd_num_len - 1 && left != 0 && d1 >= left)
                            {
                                low_byte = 0xFF;
                                high_byte = 0xFF;
                                one_word = (high_byte << 8) + low_byte;
                            }
                            else
                            {
                                // Words are little-endian in the file: bytes 0x34 then 0x12 give
                                // 0x1234.
                                high_byte = Data[n + (2 * d1) + 1];
                                low_byte = Data[n + (2 * d1)];
                                one_word = (high_byte << 8) + low_byte;
                           }


                            if (upgrade_binary)
                            {
                                // Binary sends each word high byte first, one byte per char.
                                CommandWrite[zz++] = (char)high_byte;
                                CommandWrite[zz++] = (char)low_byte;
                            }
                            else //..............ASCII............
                            {
                                // ASCII sends four upper-case hex digits, so 0x1234 becomes
                                // "1234".
                                st = one_word.ToString("X4");
                                CommandWrite[zz++] = st[0];
                                CommandWrite[zz++] = st[1];
                                CommandWrite[zz++] = st[2];
                                CommandWrite[zz++] = st[3];                            
                            }

                            SumOfOne += one_word;                           
                            d1++;
                        }

                        // No word is above 0xFFFF, so this sum is reached only when every word is
                        // 0xFFFF, matching erased flash. Such a block gets a '\0' header so
                        // WRITE_FLASH skips it instead of sending it.
                        if (SumOfOne == 0xFFFF * commands_num)
                        {
                            counter_empty_commands++;
                            CommandWrite[0] = '\0';
                            CommandWrite[1] = '\0';
                        }

                        // The checksum is the low 16 bits of the word sum; for example, eight
                        // words of 0x0001 give 0x0008, sent as "0008" in ASCII.
                        SumOfWordForAddCommand = SumOfOne & 0xffff;

                        if (upgrade_binary)
                        {
                            CommandWrite[zz++] = (char)((SumOfWordForAddCommand >> 8) & 0xff);
                            CommandWrite[zz++] = (char)(SumOfWordForAddCommand & 0xff);
                        }
                        else
                        {
                            st = SumOfWordForAddCommand.ToString("X4");
                            CommandWrite[zz++] = st[0];
                            CommandWrite[zz++] = st[1];
                            CommandWrite[zz++] = st[2];
                            CommandWrite[zz++] = st[3];
                        }

                        k++;
                        // The list index equals k, which is what WRITE_FLASH uses to compute the
                        // address.
                        CommandsStringsListForUpgrade.Add(new string(CommandWrite));
                    }


                    TimerForFirmwarUpgradeSM.Interval = 1;
                    UpgradeState = FirmwarUpgradeState.ERASE_FLASH;
                    break;
                //..............................
                case FirmwarUpgradeState.ERASE_FLASH:
                    Cursor.Current = Cursors.WaitCursor;
                    OnLneMessages.Text = stop_device_message + "\nErasing old application ...";

                    // After ES the next state waits 3 s before checking that flash reads back as
                    // erased.
                    MainClass.GlobalF.SendCommand("ES", "*");
                    TimerForFirmwarUpgradeSM.Interval = 3000;
                    UpgradeState = FirmwarUpgradeState.CHECK_ERASE;
                    break;
                //................................
                case FirmwarUpgradeState.CHECK_ERASE:
                    {
                        string t = FlashStartAddress.ToString("X");
                        
                        // The read-back must contain the expected all-FFFF text; anything else
                        // counts as a failed erase.
                        MainClass.GlobalF.SendCommand(LocalDefines.ReadFlashCommandRequ, "*", out resp);
                        if (!resp.Contains(LocalDefines.ReadFlashCommandResp))
                        {
                            General.WindowMessFomAppl("Failed to erase flash.\nPlease contact Mivelin.", mess_caption);
                            UpgradeState = FirmwarUpgradeState.IDLE;
                        }
                        else
                        {
                            counter_tries = 0;
                            // Sets the programming position to the start address, using the same
                            // FA command that WRITE_FLASH sends after skipping blocks; the reply
                            // must start with "*".
                            MainClass.GlobalF.SendCommand("FA " + t + " " + t, "*", out resp);
                            if (!resp.StartsWith("*"))
                            {
                                General.WindowMessFomAppl("Failed to erase flash.\nPlease contact Mivelin", mess_caption);
                                UpgradeState = FirmwarUpgradeState.IDLE;
                            }
                            else
                            {
                                // The log is created only after a good erase, so it is still null
                                // in IDLE if the upgrade stopped earlier.
                                TimerForFirmwarUpgradeSM.Interval = 100;    // Create new log file 
                                General.CreateFilesAndBackup(
                                    "FlashUpgrade",
                                    LocalDefines.DeviceProp.SerialNumber.ToString(),
                                    "log",
                                    General.FileStoreFolder.Special,
                                    out FirmwareUpgradeLogFile,
                                    10);

                                try
                                {
                                    FirmwareUpgradeLogFile.Write(General.DateTimeString(true,false, "") + " , Start\r\n");
                                }
                                catch
                                {
                                }
                                UpgradeState = FirmwarUpgradeState.WRITE_FLASH;
                            }
                        }
                    }
                    break;
                //..........................
                case FirmwarUpgradeState.WRITE_FLASH:
                    // Progress counts ticks against the commands actually sent: 100 commands with
                    // 20 empty gives 80, so the 40th tick shows 50%.
                    CommandCounterForProgressBar++;
                    int address = FlashStartAddress;
                    double ToDevice = CommandsStringsListForUpgrade.Count - counter_empty_commands;
                    double percents = CommandCounterForProgressBar / ToDevice;
                    OnLneMessages.Text = stop_device_message + "\nProgramming ...\n" + (100 * percents).ToString("0") +"%";

                    // Skips consecutive empty commands; the count check stops at the end of the
                    // list, so an all-empty tail never indexes past it.
                    while ((CommandsStringsListForUpgrade[CommandCounter][0] == 0) && (CommandsStringsListForUpgrade[CommandCounter][1] == 0))
                    {
                        NeedMemorySkip = true;
                        CommandCounter++;
                        if (CommandCounter == CommandsStringsListForUpgrade.Count)
                            break;
                    }
                    if (CommandCounter < CommandsStringsListForUpgrade.Count)
                    {                        
                        // Each command covers commands_num words of 2 bytes. In ASCII with a start
                        // of 0x0A0000, command 5 is at 0x0A0000 + 8×5×2 = 0x0A0050.
                        address = FlashStartAddress + (commands_num * CommandCounter * 2);
                        // After a gap, the device is moved to this block's address before the
                        // write.
                        if (NeedMemorySkip)
                        {
                            NeedMemorySkip = false;
                            string ad = address.ToString("X");
                            MainClass.GlobalF.SendCommand("FA " + ad + " " + ad, "*", out resp);
                            if (!resp.StartsWith("*"))
                            {
                                General.WindowMessFomAppl("Failed jump to programming address", mess_caption);
                                UpgradeState = FirmwarUpgradeState.IDLE;
                                break;
                            }
                            try
                            {
                                FirmwareUpgradeLogFile.WriteLine("Jump to Address : 0x" + address.ToString("X8"));
                            }
                            catch
                            {
                            }                            
                        }
                        // A failed send ends the upgrade, and the reply is shown in the message.
                        if (!MainClass.GlobalF.SendCommand(CommandsStringsListForUpgrade[CommandCounter], "*", out resp))
                        {
                            UpgradeState = FirmwarUpgradeState.IDLE;
                            General.WindowMessFomAppl("Failed flash write -> Adr: 0x" + address.ToString("X") + "(Reply : " + resp, mess_caption);
                            break;
                        }
                        try
                        {
                            FirmwareUpgradeLogFile.WriteLine("Address : 0x" + address.ToString("X8"));
                            String data = "$" + CommandsStringsListForUpgrade[CommandCounter];
                            FirmwareUpgradeLogFile.WriteLine("Data :" + General.CangeBinaryCodesToString(data));
                        }
                        catch
                        {
                        }
                        // Advances only after a successful write, so each tick sends at most one
                        // command.
                        CommandCounter++;
                    }

                    // Writing is finished once the index reaches the end, including when all
                    // remaining commands were empty.
                    UpgradeState = (CommandCounter >= CommandsStringsListForUpgrade.Count) ? FirmwarUpgradeState.JUMP_TO_APPLICATION :
                                                                                              FirmwarUpgradeState.WRITE_FLASH;
                    TimerForFirmwarUpgradeSM.Interval = 1;
                    break;

                //................................

                case FirmwarUpgradeState.JUMP_TO_APPLICATION:
                    {
                        OnLneMessages.Text = stop_device_message + "\nStart application ...";

                        // After the reset command the link is closed and DO_RECONNECT runs 3 s
                        // later.
                        if (!MainClass.GlobalF.SendCommand(LocalDefines.ResetCommandForStartApp, "*"))
                        {
                            UpgradeState = FirmwarUpgradeState.IDLE;
                            General.WindowMessFomAppl("Start application problem", mess_caption);
                        }
                        else
                        {
                            MainClass.GlobalF.CloseConnection();
                            TimerForFirmwarUpgradeSM.Interval = 3000;
                            UpgradeState = FirmwarUpgradeState.DO_RECONNECT;
                            counter_tries = 0;
                        }
                    }
                    break;
                //..................................
                case FirmwarUpgradeState.DO_RECONNECT:
                      // The banner closes here, before the reconnect attempts.
                      ProgressBarMy.Close();
                    connected = LocalDefines.ComPortClass.SearchAndStartConnection(out new_prop);
                    // The first attempt comes after 3 s, then up to 10 more at 500 ms apart; after
                    // that, a failure shows a message and goes to IDLE.
                    if (!connected && (counter_tries < 10))
                    {
                        counter_tries++;
                        TimerForFirmwarUpgradeSM.Interval = 500;
                        UpgradeState = FirmwarUpgradeState.DO_RECONNECT;
                    }
                    else if (!connected)
                    {
                        TimerForFirmwarUpgradeSM.Interval = 1;
                        UpgradeState = FirmwarUpgradeState.IDLE;
                        General.WindowMessFomAppl("Reconnection problem", mess_caption);
                    }
                    else
                    {
                        TimerForFirmwarUpgradeSM.Interval = 100;
                        UpgradeState = FirmwarUpgradeState.CHECK_NEW_VERSION;
                        counter_tries = 0;
                    }
                    break;
                //..................................
                case FirmwarUpgradeState.CHECK_NEW_VERSION:
                    {
                        // Polls the connection up to 10 more times, 1 s apart. On success, or
                        // after the last failure, it falls through to the mode check.
                        if ((!MainClass.GlobalF.CheckConnection_HP()) && (counter_tries < 10))
                        {
                            counter_tries++;
                            TimerForFirmwarUpgradeSM.Interval = 1000;
                            UpgradeState = FirmwarUpgradeState.CHECK_NEW_VERSION;
                        }
                        else
                        {
                            // If it was finished fine device should response with version number.
                            String msg = "Application failed to start! Please power down and restart device.";
                            MessageBoxIcon icon = MessageBoxIcon.Hand;
                            dm = General.DeviceMode.UNKNOWN;
                            // Success is reported only when the class query succeeds and returns
                            // APPLICATION; any other result shows the restart message.
                            if (MainClass.GlobalF.CheckClassDevice(out dm))
                            {
                                if (dm == General.DeviceMode.APPLICATION)
                                {
                                    msg = "Upgrade Done!"; 
                                    icon = MessageBoxIcon.Asterisk;
                                }
                            }
                            General.WindowMessFomAppl(msg, mess_caption, MessageBoxButtons.OK, icon);
                            TimerForFirmwarUpgradeSM.Interval = 1;
                            UpgradeState = FirmwarUpgradeState.IDLE;
                        }
                    } break;
            }


            // Restarts the timer for the next state, using the Interval that state set.
            TimerForFirmwarUpgradeSM.Tick += TimerForFirmwarUpgradeSMEvent;
            TimerForFirmwarUpgradeSM.Start();
        }
    }
}
