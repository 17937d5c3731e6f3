using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Resources;

namespace HeliosControlApplication
{
    public partial class DeviceControlForm : Form
    {
        #region Internal_Types_and_Public_Members
        /// <summary>
        /// RECONECT is set only while the connection is being retried. FIRMWARE_UPGRADE blocks both
        /// the measurement procedure and reconnecting.
        /// </summary>
        public enum ApplicationState
        {
            IDLE,
            MEASUREMENT,
            FIRMWARE_UPGRADE,
            RECONECT
        }
        /// <summary>
        /// Energy reading states. The real device cycles IDLE → READY_FOR_TRIGGER → INTEGRATION →
        /// CHECK_NEW_VALUE_READY → PRINT → IDLE. Demo mode skips CHECK_NEW_VALUE_READY.
        /// FREQUENCY_UPDATE is reached only through the demo's default branch.
        /// </summary>
        public enum EnergyReadState
        {
            IDLE,
            READY_FOR_TRIGGER,
            INTEGRATION,
            CHECK_NEW_VALUE_READY,
            PRINT,
            FREQUENCY_UPDATE
        }
        private enum ProtocolWorkStates
        {
            ON,
            OFF,
            UNKNOWN
        }
        private struct SensorProp
        {
            /// <summary>
            /// The comment's limit is about 2 Hz for energy measurement. Each pulse needs several
            /// ticks of the arm/integrate/read cycle.
            /// </summary>
            public bool EnergyMeasEn; //max 2 Hz
            public bool PDtriggerEn;
            public bool CoverEn;
        }
        // global objects
        public StreamWriter ResultsLogFile = null;
        public StreamWriter PulsesLogFile = null;
        public General GlobalF = null;
        // global variables
        public General.DeviceMode DevMode = General.DeviceMode.UNKNOWN;

        public ApplicationState ApplSt = ApplicationState.IDLE;
        public System.Windows.Forms.Timer TimerGeneral = new System.Windows.Forms.Timer();
        public double DeviceVersion = 0;
        #endregion
        #region Private
        private EnergyReadState EnergySt = EnergyReadState.IDLE;
        private EnergyReadState demoEnergySt = EnergyReadState.IDLE;
        private bool NeedResetGUI_flag = true;

        private CoverFunctions CoverFunc;
        private DateTime StartTime;
        private ProtocolWorkStates ProtocolStat = ProtocolWorkStates.UNKNOWN;
        private string ProtocolStatusText = "";
        private int ProtocolCode = 0xFFFF;
        private SensorProp SP;
        /// <summary>
        /// Width in °C of the band below the maximum threshold in which the temperature colour is
        /// held unchanged.
        /// </summary>
        private const double TemperatureHysteresisFactor = 1.0; // Celsious
        private const UInt32 CheckEnergyPeriod_ms = 1;
        private const UInt32 MeasurmentFrequency = 15;
        private const UInt32 MeasurmentPowerPeriod_ms = 66;
        /// <summary>
        /// CheckEnergyPeriod_ms / MeasurmentPowerPeriod_ms is integer division done before the
        /// cast, so 1 / 66 gives 0 and the rounded result is 0. With a period of 0, the
        /// TimesCounter test in the measurement procedure is always true, and the energy state
        /// machine advances on every timer tick.
        /// </summary>
        private UInt32 EnergyTimesPeriod = (UInt32)Math.Round((double)(CheckEnergyPeriod_ms / MeasurmentPowerPeriod_ms));
        private const UInt32 ReadTemperaturePeriod_ms = 1000;

        private UInt32 TimesCounter = 0;
        private DateTime lastTime;
        #endregion
        #region Other_Methods
        public DeviceControlForm()
        {
            InitializeComponent();
        }
        private void DeviceControlForm_Load(object sender, EventArgs e)
        {
            GlobalF = new General(this);
            CoverFunc = new CoverFunctions(this);
            

            // set application name with version
            this.Text = LocalDefines.ApplicationName + " ver." + LocalDefines.ApplicationVer.ToString();

            // set . like decimal format in the application
            System.Globalization.CultureInfo customCulture;
            try
            {
                customCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                customCulture.NumberFormat.NumberDecimalSeparator = ".";
            }
            catch
            {
                customCulture = new System.Globalization.CultureInfo("en-US");
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;

            // Connection is attempted from a 1 s timer tick instead of directly. Loading the form
            // therefore finishes and shows the window before the port search blocks.
            StartTryConnectEvent(); // for immediately work

            TerminalView();

            this.Activated += new EventHandler(ActivatedFromMinMax);
        }
        private void ActivatedFromMinMax(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
        }
        public void StartReconect()
        {
            // Losing the link during a firmware upgrade is expected while the device restarts, so
            // no reconnect is started in that state.
            if (this.ApplSt != ApplicationState.FIRMWARE_UPGRADE)
            {               
                this.ApplSt = ApplicationState.RECONECT;
                General.WindowMessFomAppl("Connection lost!", this.Text); 
                CloseAllFunctions();
                StartTryConnectEvent();
            }
        }
        public void CloseAllFunctions()
        {
            // Both state machines return to IDLE, so the next connection starts with a fresh
            // arming cycle.
            this.EnergySt = EnergyReadState.IDLE;
            this.demoEnergySt = EnergyReadState.IDLE;
            this.SP.EnergyMeasEn = false;
            this.SP.PDtriggerEn = false;
            this.SP.CoverEn = false;
            StopMeasurement();
            this.ApplSt = ApplicationState.IDLE;
            this.CoverFunc.StopMotionEvent();

            // The connect handler is detached so a pending attempt cannot fire after shutdown.
            // Both logs get a closing marker before Close, and write errors are ignored so that
            // closing always reaches CloseConnection.
            TimerGeneral.Tick -= TimerApplicationLoad;
            if (this.ResultsLogFile != null)
            {
                try
                {
                    this.ResultsLogFile.Write(General.DateTimeString(true, false) + " , Stop Data log");
                    this.ResultsLogFile.Close();
                }
                catch
                {
                }
            }
            if (this.PulsesLogFile != null)
            {
                try
                {
                    this.PulsesLogFile.Write(General.DateTimeString(true, false) + " , Stop Data log");
                    this.PulsesLogFile.Close();
                }
                catch
                {
                }
            }

            this.GlobalF.CloseConnection();
            this.ProtocolStatusIndicatorRED.Visible = false;
            this.ProtocolStatusIndicatorGREEN.Visible = false;
            this.ProtocolStatusIndicatorTrans.Visible = true;
            this.ProtocolStat = ProtocolWorkStates.UNKNOWN;
        }
        public void StartTryConnectEvent()
        {
            // Removing the handler before adding it keeps a single subscription when this is
            // called repeatedly, for example on each reconnect.
            TimerGeneral.Tick -= TimerApplicationLoad;
            TimerGeneral.Interval = 1000;
            TimerGeneral.Enabled = true;
            TimerGeneral.Tick += TimerApplicationLoad;
        }
        private void StartApplication()
        {
            this.ConnectToolStripMenuItem.Enabled = false;
            this.OptionsToolStripMenuItem.Enabled = false;
            this.FirmwareUpgradeToolStripMenuItem.Enabled = false;
            this.HelpToolStripMenuItem.Enabled = false;

            this.PulseGroupBox.Enabled = false;
            this.PowerGroupBox.Visible = false;
            this.CoverGroupBox.Enabled = false;           
            this.ThresholdGroupBox.Visible = false;
            this.HousingTemperatureGroupBox.Visible = false;

            if ( LocalDefines.ComPortClass.SearchAndStartConnection(out LocalDefines.DeviceProp))
            {
                this.OptionsToolStripMenuItem.Enabled = true;
                this.FirmwareUpgradeToolStripMenuItem.Enabled = true;
                this.HelpToolStripMenuItem.Enabled = true;
                this.Text = LocalDefines.ApplicationName + " ver." + LocalDefines.ApplicationVer.ToString() + " , " + LocalDefines.DeviceProp.Name;
                this.ReadDeviceProperties();
                this.StartTime = DateTime.Now;     
                // create CVS log file
                string ResultsLogFileName = "FullDataLog";
                string PulsesLogFileName = "OutputData";
                // The header starts with the window title, which at this point includes the device
                // name.
                string tempSTR = this.Text + General.DateTimeString(true, false) + " , Start Data log \n\r";
                bool OperatedOk = true;

                tempSTR = tempSTR + "Time(s),Pulse Power(W),Pulse Energy(J) ,Exposure Time,Temperature(°C)";
                try
                {
                    OperatedOk = General.CreateFilesAndBackup(PulsesLogFileName, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out this.PulsesLogFile);
                }
                catch
                {
                    OperatedOk = false;
                }

                // If the dated log cannot be created, a second file with a "_" prefix is tried. If
                // that also throws, logging is switched off (a null writer) and every later write
                // is skipped.
                if (!OperatedOk)
                {
                    if (this.PulsesLogFile != null)
                        this.PulsesLogFile.Close();
                    try
                    {
                        General.CreateFilesAndBackup("_" + PulsesLogFileName, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out this.PulsesLogFile);
                    }
                    catch
                    {
                        General.WindowMessFomAppl("Cannot create log file!", this.Text);
                        this.PulsesLogFile = null;
                    }
                }
                if (this.PulsesLogFile != null)
                {
                    try
                    {
                        this.PulsesLogFile.Write(tempSTR + "\r\n");
                    }
                    catch
                    {
                    }
                }

                // The full log header extends the pulse log header, so the first five columns line
                // up in both files.
                tempSTR = tempSTR + ",Instantaneous Power(W),Protocol Status,Pulse Status";
                OperatedOk = true;
                try
                {
                    OperatedOk = General.CreateFilesAndBackup(ResultsLogFileName, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out this.ResultsLogFile);
                }
                catch
                {
                    OperatedOk = false;
                }

                if (!OperatedOk)
                {
                    if (this.ResultsLogFile != null)
                        this.ResultsLogFile.Close();
                    try
                    {
                        General.CreateFilesAndBackup("_" + ResultsLogFileName, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out this.ResultsLogFile);
                    }
                    catch
                    {
                        General.WindowMessFomAppl("Cannot create log file!", this.Text);
                        this.ResultsLogFile = null;
                    }
                }
                if (this.ResultsLogFile != null)
                {
                    try
                    {
                        this.ResultsLogFile.Write(tempSTR + "\r\n");
                    }
                    catch
                    {
                    }
                }
                
                // The cover state is read before the ranges and wavelength are filled and before
                // measurement starts, so the first tick already sees the current cover.
                this.CoverFunc.currentCoverState = this.CoverFunc.CheckCoverState();
                this.CoverFunc.UpdateNextCoverStateAndTexts(true);
                this.HousingTemperatureGroupBox.Visible= true;
                this.PowerGroupBox.Visible = InstantaneousPowerStripMenuItem.Checked;
                this.UpdateRanges();
                this.UpdateWavelength();
                // ReadDeviceProperties makes the threshold box visible only for sensors that
                // measure energy. Thresholds are read only in that case.
                if(this.ThresholdGroupBox.Visible)
                    this.UpdateThresholds();
                
                this.StartMeasurement();
                this.ApplSt = ApplicationState.MEASUREMENT;

                // Check upgrade firmvare version
                double highFilever = 0;
                string SelHighFilever;
                FirmwarUpgradeClass.CheckMaxEnableFirmwareVersionFile(LocalDefines.DevicePatternForUpgradeFile, out highFilever, out SelHighFilever, false);
                // A firmware file newer than the connected device's version offers an upgrade.
                // Accepting it stops the measurement that was just started.
                if (highFilever > LocalDefines.DeviceProp.FWver)
                {
                    DialogResult dr = MessageBox.Show("Found new firmware version!\n Start Upgrade?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.Yes)
                    {
                        this.StartUpgrade();
                    }
                }
            }
            else
            {
                this.Text = LocalDefines.ApplicationName + " ver." + LocalDefines.ApplicationVer.ToString() + " , No device";
                this.ConnectToolStripMenuItem.Enabled = true;
                this.ManualToolStripMenuItem.Enabled = true;
                this.HelpToolStripMenuItem.Enabled = true;
                this.AboutToolStripMenuItem.Enabled = true;
                this.FirmwareUpgradeToolStripMenuItem.Enabled = false;
            }

            // Check protocol
            string protocolName;
            // The protocol is queried even when no device was found. The protocol line is appended
            // to whichever log files are open.
            if (this.CheckProtocolClass(out protocolName, out this.ProtocolCode))
            {
                string LogPreStr = ",,,,,,Protocol:" + protocolName + "\r\n";
                if (this.ResultsLogFile != null)
                {
                    try
                    {
                        this.ResultsLogFile.Write(LogPreStr);
                    }
                    catch
                    {
                    }
                }
                if (this.PulsesLogFile != null)
                {
                    try
                    {
                        this.PulsesLogFile.Write(LogPreStr);
                    }
                    catch
                    {
                    }
                }
            }

            // The presence of a file named test.test in the working directory unlocks the
            // development tools and demo item. It also enables the menus and groups whether or not
            // a device was connected.
            if (File.Exists("test.test"))
            {
                this.DevelopmentToolGroupBox.Visible = true;
                this.DemoToolStripMenuItem.Visible = true;
                this.OptionsToolStripMenuItem.Enabled = true;
                this.ConnectToolStripMenuItem.Enabled = true;
                this.OptionsToolStripMenuItem.Enabled = true;
                this.FirmwareUpgradeToolStripMenuItem.Enabled = true;
                this.HelpToolStripMenuItem.Enabled = true;
                this.PulseGroupBox.Enabled = true;
                this.CoverGroupBox.Enabled = true;
                this.HousingTemperatureGroupBox.Visible = true;
            }
        }
        private void UpdateLogFiles()
        {
            if (this.ResultsLogFile != null)
            {
                try
                {
                    this.ResultsLogFile.Flush();
                }
                catch
                {
                }
            }
            if (this.PulsesLogFile != null)
            {
                try
                {
                    this.PulsesLogFile.Flush();
                }
                catch
                {
                }
            }
            if (LocalDefines.ComPortClass.ComunicationLogFile != null)
            {
                try
                {
                    LocalDefines.ComPortClass.ComunicationLogFile.Flush();
                }
                catch
                {
                }
            }
        }
        private void TimerApplicationLoad(object sender, EventArgs e)
        {
            // The tick handler removes itself and stops the timer first, so one
            // StartTryConnectEvent leads to exactly one connection attempt. The same timer is then
            // reused for measurement.
            this.TimerGeneral.Tick -= TimerApplicationLoad;
            this.TimerGeneral.Enabled = false;
            this.StartApplication();
        }
        private void SendCommButton_Click(object sender, EventArgs e)
        {
            if (this.GlobalF.CheckLinkConnectionStatus())
            {
                string replyStr;
                int numOfReplies;
                this.GlobalF.SendCommand(CommandStringTextBox.Text, "", out replyStr, out numOfReplies);
                this.CommandReply.Text = replyStr;
            }
        }
        private void CommandStringTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.SendCommButton_Click(this, new EventArgs());
        }

        private void CheckProtocolStatus()
        {
            string AllReplyStr;
            ProtocolWorkStates tempProtSt = ProtocolWorkStates.UNKNOWN;
            if (this.GlobalF.SendCommand("NA", "*", out AllReplyStr))
            {
                /* Protocol modes and statuses
                 *  1 - error
                    2 - idle
                    3 - operating
                */
                if ( AllReplyStr.Contains("*2"))
                {
                    tempProtSt = ProtocolWorkStates.ON;
                }
                else if(AllReplyStr.Contains("*3"))
                {
                    tempProtSt = ProtocolWorkStates.ON;
                    // When the fieldbus is operating, the PLC may have changed range, wavelength,
                    // threshold or cover. The GUI is re-read every second, and NeedResetGUI_flag
                    // keeps the displayed pulse values from being cleared by that refresh.
                    this.NeedResetGUI_flag = false;
                    this.UpdateRanges();
                    this.UpdateWavelength();
                    this.UpdateThresholds();
                    this.NeedResetGUI_flag = true;
                    this.CoverFunc.currentCoverState = this.CoverFunc.CheckCoverState();
                    this.CoverFunc.UpdateNextCoverStateAndTexts(false);
                }
                else
                {
                    tempProtSt = ProtocolWorkStates.OFF;
                }
                ChangeProtocolStatusIndicator(tempProtSt);
                this.ProtocolStatusText = tempProtSt.ToString();
            }
        }
        private void ChangeProtocolStatusIndicator(ProtocolWorkStates tmpSt)
        {
            // The indicator images are redrawn only on a change of state, so the once-per-second
            // poll does not toggle visibility needlessly.
            if (tmpSt != this.ProtocolStat)
            {
                this.ProtocolStat = tmpSt;
                ProtocolStatusIndicatorRED.Visible = false;
                ProtocolStatusIndicatorGREEN.Visible = false;
                ProtocolStatusIndicatorTrans.Visible = false;
                switch (this.ProtocolStat)
                {
                    case ProtocolWorkStates.ON:
                        ProtocolStatusIndicatorGREEN.Visible = true;
                        break;
                    case ProtocolWorkStates.OFF:
                        ProtocolStatusIndicatorRED.Visible = true;
                        break;
                    case ProtocolWorkStates.UNKNOWN:
                        ProtocolStatusIndicatorTrans.Visible = true;
                        break;
                }
            }
        }
        private bool CheckProtocolClass(out string className, out int classCode)
        {
            classCode = 0;
            className = "UNKNOWN";
            
            bool IsValidReply = false;
            string retstr;
            if (this.GlobalF.SendCommand("NN", "*",out retstr))
            {
                string[] CutStrings = retstr.Split(' ');
                int tmClassCode=0;
                // A valid NN reply has exactly three space-separated fields, and the second is the
                // numeric protocol code. A code outside 10, 21, 9 and 0 is still reported as
                // valid, with the name left at "UNKNOWN" and every logo hidden.
                if (CutStrings.Length == 3 && int.TryParse(CutStrings[1], out tmClassCode))
                {
                    IsValidReply = true;
                    classCode = tmClassCode;
                    ProtocolLogo_EthernetIP.Visible = false;
                    ProtocolLogo_Profinet.Visible = false;
                    ProtocolLogo_EtherCAT.Visible = false;

                    switch(tmClassCode)
                    {
                        case  10:
                            className= "EtherNet/IP";
                            ProtocolLogo_EthernetIP.Visible = true;
                            break;
                       case 21:
                            className= "PROFINET IO";
                            ProtocolLogo_Profinet.Visible = true;
                            break;
                       case 9:
                            className= "EtherCAT";
                            ProtocolLogo_EtherCAT.Visible = true;
                            break;
                       case 0:
                            className= "UNDEFINED";
                            break;
                    }
 
                }
            }
            

            return IsValidReply;
        }
        private bool ReadTemperature()
        {
            string RetStr;
            double tempC = 0;
            double tempCmaxThres = 0;
            double tempCminGateL = 0;

            try
            {
                this.GlobalF.SendCommand("RT", "*", out RetStr);
                // The RT reply is "*", the current temperature and the maximum threshold,
                // separated by spaces. Any missing or unparsable field lands in the catch and
                // reports an invalid reading.
                RetStr = RetStr.Substring(1).Trim(' ');
                string[] SplitStr = RetStr.Split(' ');
                tempC = Convert.ToDouble(SplitStr[0]);
                tempCmaxThres = Convert.ToDouble(SplitStr[1]);
                // Hysteresis: the label turns red above the threshold and returns to normal colour
                // only once the temperature falls 1 °C below it. Example: with a threshold of 60,
                // the label is red above 60.0 and returns to normal below 59.0; between these the
                // colour is unchanged.
                tempCminGateL = tempCmaxThres - TemperatureHysteresisFactor;
                this.TemperatureValueLabel.Text = tempC.ToString("00.0°C");
                Color newChangeColor = TemperatureValueLabel.ForeColor;
                if (tempC > tempCmaxThres)
                {
                    newChangeColor = Color.Red;
                }
                else if (tempC < tempCminGateL)
                {
                    newChangeColor = SystemColors.ControlText;
                }


                if (TemperatureValueLabel.ForeColor != newChangeColor)
                {
                    TemperatureValueLabel.ForeColor = newChangeColor;
                }
                

                
            }
            catch
            {
                return false;
            }
            return true;
        }
        private void ReadMeasurementEnergyThermoProcedure()
        {
            string rcvStr = "";
            string retStr="";
            // During an upgrade the procedure returns without re-arming the timer. While the form
            // is disabled, both state machines are reset and the timer is likewise left stopped.
            if (this.ApplSt == ApplicationState.FIRMWARE_UPGRADE)
            {
                return;
            }
            else if (!this.Enabled)
            {
                this.EnergySt = EnergyReadState.IDLE;
                this.demoEnergySt = EnergyReadState.IDLE;
                return;
            }
            
            // The measurement timer is stopped for the whole procedure and re-armed only at the
            // end. A tick cannot re-enter while serial commands are still being exchanged. If the
            // link is down at the end, the timer stays stopped.
            this.StopMeasurement();
            // Real measurement always re-arms at 1 ms, so the device command round-trips set the
            // actual pace. Demo mode replaces this with the period returned by demoMeasurement.
            Int32 NextTimerPeriod = 1;
            if (!this.DemoToolStripMenuItem.Checked)
            {
                /* Energy measurement and PD registration process*/
                bool measurmentEnergyIsValid = false;
                bool needPrintData = false;
                double E_energy = 0;
                double ExpTime = 0;
                double P_Pulse = 0;
                double P_power = 0;

                // Check Power
                this.TimesCounter++;
                // Instantaneous power is read on every tick, even when its group box is hidden,
                // because the full log records it on every row.
                this.InstantaneousPowerValueLabel.Text = PrepareDataFromCommandToDisplay("SP 1", out P_power, "W");
 
                // Check Energy
                string EnergyStatus="READY";
                // EnergyTimesPeriod is 0 with the shown constants, so this branch runs on every
                // tick and TimesCounter is reset to 0 each time.
                if (this.TimesCounter >= EnergyTimesPeriod)
                {
                    this.TimesCounter = 0;
                    string EnergyStatStr = "STATUS: ";
                    switch (this.EnergySt)
                    {
                        case EnergyReadState.IDLE:
                            {
                                if (this.SP.EnergyMeasEn)
                                {
                                    EnergyStatus = "WAIT";
                                    this.EnergyStatusLabel.Text = EnergyStatStr + EnergyStatus;
                                    // An EF reply containing "*1" means a previous result is still
                                    // pending. It is collected with SE and discarded, the state
                                    // stays IDLE, and the next tick starts a fresh measurement.
                                    rcvStr = "EF"; // stop prev measurment
                                    this.GlobalF.SendCommand(rcvStr, "*", out retStr);
                                    if (((string)retStr).Contains("*1"))
                                    {
                                        this.GlobalF.SendCommand("SE", "");
                                        this.EnergySt = EnergyReadState.IDLE;
                                        break;
                                    }
                                    rcvStr = "ER"; // start new measurment

                                    this.GlobalF.SendCommand(rcvStr, "*", out retStr);
                                    // Only a "*1" reply to ER arms the trigger. Any other reply
                                    // falls back to IDLE, so the next tick retries from the start.
                                    this.EnergySt = ((string)retStr).Contains("*1") ? EnergyReadState.READY_FOR_TRIGGER : EnergyReadState.IDLE;
                                }
                            }
                            break;
                        case EnergyReadState.READY_FOR_TRIGGER:
                            {
                                EnergyStatus = "READY";
                                this.EnergyStatusLabel.Text = EnergyStatStr + EnergyStatus;
                                rcvStr = "ER"; // set H
                                this.GlobalF.SendCommand(rcvStr, "*", out retStr);
                                // "*1" means the input is still high and the state stays
                                // READY_FOR_TRIGGER. Otherwise ES is asked whether integration has
                                // begun.
                                if (((string)retStr).Contains("*1"))
                                {
                                    this.EnergySt = EnergyReadState.READY_FOR_TRIGGER;
                                }
                                else
                                {
                                    rcvStr = "ES"; // set L
                                    this.GlobalF.SendCommand(rcvStr, "*", out retStr);
                                    // The match is on the prefix "*INT", so a reply that is cut
                                    // short still counts as integration. Any other reply restarts
                                    // from IDLE.
                                    if (((string)retStr).Contains("*INT")) // instead of *INTEG
                                    {
                                        this.EnergySt = EnergyReadState.INTEGRATION;
                                    }
                                    else
                                    {
                                        this.EnergySt = EnergyReadState.IDLE;
                                    }
                                }
                            }
                            break;
                        case EnergyReadState.INTEGRATION:
                            {
                                EnergyStatus = "INTEGRATION";
                                this.EnergyStatusLabel.Text = EnergyStatStr + EnergyStatus;
                                this.ResetGUI_Values();
                                rcvStr = "EF"; // set L (end of measurment)
                                this.GlobalF.SendCommand(rcvStr, "*", out retStr);
                                // "*0" means integration is still running and the state is kept.
                                // Every other reply, including an empty one, moves on to checking
                                // for a ready value.
                                this.EnergySt = ((string)retStr).Contains("*0") ? EnergyReadState.INTEGRATION : EnergyReadState.CHECK_NEW_VALUE_READY;
                            }
                            break;
                        case EnergyReadState.CHECK_NEW_VALUE_READY:
                            {
                                EnergyStatus = "WAIT";
                                this.EnergyStatusLabel.Text = EnergyStatStr + EnergyStatus;
                                rcvStr = "EF"; // get status register (check data)
                                this.GlobalF.SendCommand(rcvStr, "*", out retStr);
                                this.EnergySt = ((string)retStr).Contains("*1") ? EnergyReadState.PRINT : EnergyReadState.IDLE;
                            }
                            break;
                        case EnergyReadState.PRINT:
                            {
                                EnergyStatus = "WAIT";
                                this.EnergyStatusLabel.Text = EnergyStatStr + EnergyStatus;
 
                                int numOfReplies;
                                // SC returns "*" followed by pulse power, energy and exposure time
                                // separated by spaces. Substring(1) drops the "*" before the
                                // split. Fewer than three fields would throw on the indexing.
                                if (this.GlobalF.SendCommand("SC", "*", out retStr, out numOfReplies, false))
                                {
                                    this.PulsePowerValueLabel.Enabled = true;
                                    this.ExposureTimeValueLabel.Enabled = true;
                                    this.PulsePowerLabel.Enabled = true;
                                    this.ExposureTimeLabel.Enabled = true;
                                    string[] DataRet = new string[3];
                                    DataRet = ((string)retStr).Substring(1).Split(' ');
                                    this.PulsePowerValueLabel.Text = PrepareDataFromStringToDisplay(DataRet[0], out P_Pulse, "W");
                                    this.EnergyValueLabel.Text = PrepareDataFromStringToDisplay(DataRet[1], out E_energy, "J");
                                    this.ExposureTimeValueLabel.Text = PrepareDataFromStringToDisplay(DataRet[2], out ExpTime, "s");
                                    measurmentEnergyIsValid = true;
                                }

                                // Sensors without pulse power and exposure time answer SC with
                                // "?NOT SUPPORTED". For them only the energy is read, via SE, and
                                // the other two readouts are blanked and disabled.
                                if (retStr.Contains("?NOT SUPPORTED"))
                                {
                                    this.PulsePowerValueLabel.Enabled = false;
                                    this.ExposureTimeValueLabel.Enabled = false;
                                    this.PulsePowerValueLabel.Text = "";
                                    this.ExposureTimeValueLabel.Text = "";
                                    this.PulsePowerLabel.Enabled = false;
                                    this.ExposureTimeLabel.Enabled = false;
                                    this.EnergyValueLabel.Text = PrepareDataFromCommandToDisplay("SE", out E_energy, "J");
                                    measurmentEnergyIsValid = true;
                                }

                                // After PRINT the machine always returns to IDLE, whether or not a
                                // value was read. Each pulse needs a new EF/ER arming cycle.
                                this.EnergySt = EnergyReadState.IDLE;
                            }
                            break;
                    }
                }

                // Check system temperature
                bool housingTempIsValid = false;
                // Protocol status and housing temperature are polled at most once per second,
                // independent of the tick rate. lastTime starts at DateTime.MinValue, so the first
                // tick always polls.
                if (DateTime.Now.Subtract(this.lastTime).TotalMilliseconds >= 1000)
                {
                    this.CheckProtocolStatus();
                    housingTempIsValid = this.ReadTemperature();
                    this.lastTime = DateTime.Now;
                }
                // The temperature column reuses the label text without its unit. Between polls
                // this holds the last reading, but the full log writes it only on ticks where the
                // read succeeded.
                string Temperature = this.TemperatureValueLabel.Text.Replace("°C", "");

                // Write CVS file
                string preResStr;
                string AssumeResStr;
                string timeSTR = DateTime.Now.Subtract(this.StartTime).TotalSeconds.ToString("0.000");
            
                
                AssumeResStr = timeSTR + ",";
                // Columns follow the header written in StartApplication: time, pulse power,
                // energy, exposure time, then temperature. The full log adds instantaneous power,
                // protocol status and pulse status. Example: a time of 1.5 s and an energy of
                // 0.012 J give "1.500,1.2000e-2,...".
                preResStr = AssumeResStr + P_Pulse.ToString("0.0000e0") + ",";
                preResStr = preResStr + E_energy.ToString("0.0000e0") + ",";
                preResStr = preResStr + ExpTime.ToString("0.0000e0") + ",";

                // Write to log file                
                if (this.ApplSt == ApplicationState.MEASUREMENT)
                {
                    
                    string toResStr = preResStr;
                    toResStr = toResStr + (housingTempIsValid ? Temperature : "");                   
                    toResStr = toResStr + ",";
                    toResStr = toResStr + P_power.ToString("0.0000e0");
                    // Protocol status
                    toResStr = toResStr + "," + this.ProtocolStatusText;
                    // Pulse status
                    toResStr = toResStr + "," + EnergyStatus;
                    
                    if (this.ResultsLogFile != null)
                    {
                        try
                        {
                            this.ResultsLogFile.WriteLine(toResStr);
                        }
                        catch
                        {
                        }
                    }

                    // Flushing follows the once-per-second temperature poll rather than every row,
                    // so an abrupt exit can lose up to about a second of rows.
                    if (housingTempIsValid)
                    {
                        this.UpdateLogFiles();
                    }
                    // Pulses log
                    if (measurmentEnergyIsValid)
                    {
                        measurmentEnergyIsValid = false;
                        rcvStr = preResStr + Temperature;
                        if (this.PulsesLogFile != null)
                        {
                            try
                            {
                                this.PulsesLogFile.WriteLine(rcvStr);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                NextTimerPeriod = this.demoMeasurement();
            }

            // The non-short-circuit | evaluates CheckLinkConnectionStatus even in demo mode. The
            // timer is re-armed while the link is up or demo is checked; otherwise measurement
            // stays stopped until something restarts it.
            if (this.GlobalF.CheckLinkConnectionStatus() | this.DemoToolStripMenuItem.Checked)
                MeasurementTimerAct(true, (Int32)NextTimerPeriod);

        }
        private string PrepareDataFromStringToDisplay(string ST, out double fDATA, string Unit)
        {
            string FullRetStr = "";
            fDATA = 0;
            try
            {
                fDATA = Convert.ToDouble(ST);
                // The display scale comes from the exponent part of the device string. For
                // example, "1.234E-03" gives "1E-03", i.e. 0.001, which is passed to
                // EngineeringFormat. A string with no 'E' throws inside the try, and the raw text
                // is shown padded with spaces.
                string divProdstr = "1" + ST.Substring(ST.IndexOf('E'));
                double divProd = Convert.ToDouble(divProdstr);
                FullRetStr = General.EngineeringFormat(fDATA, divProd, 4) + Unit;
            }
            catch
            {
                FullRetStr = " " + ST + " ";
            }
            return FullRetStr;
        }
        private string PrepareDataFromCommandToDisplay(string comm, out double fDATA, string Unit)
        {
            fDATA = 0;
            string retStr = "";
            string rcvStr="";
            int retVal;
            if (this.GlobalF.SendCommand(comm, "*", out rcvStr, out retVal, false))
            {
                // Substring(1) strips the leading "*" of the reply. On a failed command an empty
                // string is returned and fDATA stays 0.
                retStr = PrepareDataFromStringToDisplay(rcvStr.Substring(1), out fDATA, Unit);
            }
            return retStr;
        }
        private void MeasurementTimerAct(bool ENABLE, Int32 Interval)
        {
            TimerGeneral.Tick -= StartMeasurement_Event;
            TimerGeneral.Enabled = ENABLE;
            if (TimerGeneral.Enabled)
            {
                TimerGeneral.Interval = Interval;
                TimerGeneral.Tick += StartMeasurement_Event;
            }
        }
        private void StartMeasurement_Event(object sender, EventArgs e)
        {
            this.ReadMeasurementEnergyThermoProcedure();
        }
        private void StartButton_Click(object sender, EventArgs e)
        {
            this.ReadMeasurementEnergyThermoProcedure();
        }
        public void StopMeasurement()
        {
            MeasurementTimerAct(false, 0);
        }
        public void StartMeasurement()
        {
            // The first tick comes after 100 ms. Each later period is chosen by the procedure
            // itself.
            MeasurementTimerAct(true, 100);
            this.ApplSt = ApplicationState.MEASUREMENT;
        }
        private void StopButton_Click(object sender, EventArgs e)
        {
            this.StopMeasurement();
            this.ApplSt = ApplicationState.IDLE;
        }        
        private void demoToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (DemoToolStripMenuItem.Checked)
            {
                this.StartMeasurement();
                DevelopmentToolGroupBox.Visible = false;
            }
        }
        private void terminalToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            this.TerminalView();
        }
        private void TerminalView()
        {
            int new_H = this.CommandTermGroupBox.Location.Y;
            // The terminal is shown only when the form height equals the terminal box's top edge,
            // i.e. while collapsed. The extra 50 px leaves room for the title bar and border. In
            // every other case the form collapses to that edge.
            if (this.Size.Height == new_H && TerminalToolStripMenuItem.Checked)
            {
                new_H = new_H + this.CommandTermGroupBox.Size.Height + 50;
                this.CommandTermGroupBox.Visible = true;
            }
            else
            {
                this.CommandTermGroupBox.Visible = false;
            }
            Size new_Size = new Size(Size.Width, new_H);
            Size = new_Size;

        }
        private void firmwareUpgradeToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            StartUpgrade();
        }
        /// <summary>
        /// Measurement is stopped and the state set before the upgrade object is created. The
        /// procedure and reconnect both check FIRMWARE_UPGRADE.
        /// </summary>
        public void StartUpgrade()
        {
            StopMeasurement();
            this.ApplSt = ApplicationState.FIRMWARE_UPGRADE;
            FirmwarUpgradeClass newUpg;
            FirmwarUpgradeClass.UpgradeMethod FirmwarUpgradeMeth = FirmwarUpgradeClass.UpgradeMethod.Binary128;            

            newUpg = new FirmwarUpgradeClass(this, FirmwarUpgradeMeth);

        }
        private void ReadDeviceProperties()
        {
            // The SC reply decides the sensor type. "?NOT SUPPORTED" means energy only, with
            // thresholds. "?NOT MEASURING ENERGY" means power only: the pulse group is disabled
            // and instantaneous power is forced on. Any other reply means full pulse support. A
            // failed command leaves the earlier flags unchanged.
            this.PowerGroupBox.Visible = false;

            this.SP.CoverEn = this.CoverFunc.CheckCoverSupport();

            string retStr;
            if (this.GlobalF.SendCommand("SC", "", out retStr))
            {
                if (retStr.Contains("?NOT SUPPORTED"))
                {
                    this.PulsePowerValueLabel.Enabled = false;
                    this.PulsePowerLabel.Enabled = false;
                    this.ExposureTimeLabel.Enabled = false;
                    this.ExposureTimeValueLabel.Enabled = false;
                    this.PulseGroupBox.Enabled = true;
                    this.PowerGroupBox.Visible = false;
                    this.ThresholdGroupBox.Visible = true;
                    this.SP.PDtriggerEn = false;
                    this.SP.EnergyMeasEn = true;
                }
                else if (retStr.Contains("?NOT MEASURING ENERGY"))
                {
                    this.PulseGroupBox.Enabled = false;
                    this.PowerGroupBox.Visible = true;
                    this.ThresholdGroupBox.Visible = false;
                    this.InstantaneousPowerStripMenuItem.Checked = true;
                    this.SP.PDtriggerEn = false;
                    this.SP.EnergyMeasEn = false;
                }
                else
                {
                    this.PulseGroupBox.Enabled = true;
                    this.PowerGroupBox.Visible = false;
                    this.ThresholdGroupBox.Visible = true;
                    this.SP.PDtriggerEn = true;
                    this.SP.EnergyMeasEn = true;
                }
            }
        }
        private void InstantaneousPowerStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PowerGroupBox.Visible = this.InstantaneousPowerStripMenuItem.Checked; 
        }
        private void ConnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.StartApplication();
        }
        public static void OpenHelpFile()
        {
            string fileMask = LocalDefines.HelpFileNamePattern;
            string curDir = Directory.GetCurrentDirectory();
            try
            {
                string[] files = Directory.GetFiles(curDir, fileMask);
                if (files.Length > 0)
                {
                    Process NewFileOpen = new Process();
                    NewFileOpen.EnableRaisingEvents = false;
                    // Directory.GetFiles gives no guaranteed order, so "last file" is whichever
                    // match the file system lists last.
                    NewFileOpen.StartInfo.FileName = files[files.Length - 1]; // get last file
                    NewFileOpen.Start();
                }
                else
                {
                    General.WindowMessFomAppl("Help file not found. (" + fileMask + ")", "Help");
                }
            }
            catch
            {
                General.WindowMessFomAppl("Help file not found. (" + fileMask + ")", "Help");
            }
        }
        public static void OpenLogFolder()
        {
            string folderPath;
            
            
            try
            {
                folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string folderPath1 = Path.Combine(folderPath, LocalDefines.ApplicationNameShort);
                string folderPath2 = Path.Combine(folderPath1, LocalDefines.DeviceProp.SerialNumber.ToString());
                Process NewFileOpen = Process.Start(folderPath2);
            }
            catch
            {
                try
                {
                    // If the documents-folder path fails, the serial-number folder is opened
                    // relative to the working directory instead.
                    string folderPath2 = Path.Combine("", LocalDefines.DeviceProp.SerialNumber.ToString());
                    Process NewFileOpen = Process.Start(folderPath2);
                }
                catch
                {
                    General.WindowMessFomAppl("Cannot open folder", "Folder");
                }
                
            }
            
            
        }
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenHelpFile();
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string rcvStr = "";
            string firmwVer = "";
            if (this.GlobalF.SendCommand("MC", "*", out rcvStr))
            {
                firmwVer = rcvStr.Substring(1);
            }
            AboutForm frm = new AboutForm(LocalDefines.DeviceProp.Name, firmwVer);
            frm.Show();
        }
        private void openLogFileFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLogFolder();
        }
        /// <summary>
        /// Demo mode cycles IDLE, READY, INTEGRATION and PRINT without a device. Each step returns
        /// its own timer period in ms, for example 3000 ms, then a random 1000–4999 ms, then 2000
        /// ms.
        /// </summary>
        private int demoMeasurement()
        {
            int nextTimerPeriod = 20;
            // A new Random is created per call, and it is seeded from the clock.
            Random rnd = new Random();
            switch (this.demoEnergySt)
            {                    
                case EnergyReadState.IDLE:
                    this.EnergyStatusLabel.Text = "STATUS: WAIT";
                    this.demoEnergySt = EnergyReadState.READY_FOR_TRIGGER; nextTimerPeriod = 3000;
                    break;
                case EnergyReadState.READY_FOR_TRIGGER:
                    this.CoverStateLabel.Text = "OPEN";
                    this.CoverControlButton.Text = "Close";
                    this.EnergyStatusLabel.Text = "STATUS: READY";
                    this.demoEnergySt = EnergyReadState.INTEGRATION; nextTimerPeriod = 3000;
                    break;
                case EnergyReadState.INTEGRATION:
                    this.EnergyStatusLabel.Text = "STATUS: INTEGRATION";
                    this.ResetGUI_Values();
                    this.demoEnergySt = EnergyReadState.PRINT; nextTimerPeriod = rnd.Next(1000, 5000);
                    break;
                case EnergyReadState.PRINT:
                    this.PulsePowerValueLabel.Enabled = true; this.ExposureTimeValueLabel.Enabled = true;
                    this.PulsePowerLabel.Enabled = true; this.ExposureTimeLabel.Enabled = true;
                    this.EnergyStatusLabel.Text = "STATUS: READY";

                    // rnd.Next(10000, 100000) / 10.0 gives 1000.0 to 9999.9.
                    double EnVal = rnd.Next(10000, 100000) / 10.0; // Max 10000 J
                    this.EnergyValueLabel.Text = General.EngineeringFormat(EnVal, 0, 4)+"J";

                    // The exposure time shown is the current timer interval, i.e. the random
                    // integration delay just used. For example, 2500 ms is shown as 2.5 s.
                    double ExpTime = this.TimerGeneral.Interval;
                    this.ExposureTimeValueLabel.Text = General.EngineeringFormat(ExpTime / 1000, 1, 3) + "s";

                    double PulsePowerVal = EnVal * ExpTime / 1000;
                    this.PulsePowerValueLabel.Text = General.EngineeringFormat(PulsePowerVal, 0, 4) + "W";

                    // The demo temperature grows linearly with energy. For example, 5000 J gives
                    // 25 + 0.5 × 4.6 = 27.3 °C.
                    double tempVal = 25 + (EnVal / 10000) * 4.6;
                    this.TemperatureValueLabel.Text = tempVal.ToString("00.0") + "°C";
                    this.EnergySt = EnergyReadState.IDLE;
                    this.demoEnergySt = EnergyReadState.IDLE; nextTimerPeriod = 2000;
                    break;
                default:
                    this.EnergyStatusLabel.Text = "STATUS: READY";
                    this.demoEnergySt = EnergyReadState.IDLE; nextTimerPeriod = 3000;
                    break;
            }
            return nextTimerPeriod;        
        }

        private void DeviceControlForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form shuts down the timer, the logs and the connection.
            this.CloseAllFunctions();
        }
        private void CoverTestButton_Click(object sender, EventArgs e)
        {
            this.CoverFunc.CoverTest();
        }
        #region Range_functions
        private void RangeChoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A successful range change clears the readouts and restarts the energy state machine,
            // so a value measured under the old setting is not printed.
            if (this.GlobalF.ChangeRange(RangeChoiceComboBox.SelectedIndex))
            {
                this.ResetGUI_Values();
                this.EnergySt = EnergyReadState.IDLE;
                this.demoEnergySt = EnergyReadState.IDLE; 
            }
        }
        public void ResetGUI_Values()
        {
            // The flag is false only during the fieldbus-driven refresh in CheckProtocolStatus.
            // User changes and integration start always clear the values.
            if (this.NeedResetGUI_flag) {
                this.PulsePowerValueLabel.Text = "0.0 W";
                this.EnergyValueLabel.Text = "0.0 J";
                this.ExposureTimeValueLabel.Text = "0.0 s";
            }
        }
        public void UpdateRanges()
        {
            string[] Ranges = new string[10];
            Int32 curRange;
            if (this.GlobalF.ReadRanges(out Ranges, out curRange))
            {
                this.RangeGroupBox.Visible = true;
                RangeChoiceComboBox.Items.Clear();
                RangeChoiceComboBox.Items.AddRange(Ranges);
                // SelectedIndex is set before the handler is attached, so filling the list does
                // not send a range change back to the device. The remove-then-add keeps one
                // subscription across repeated refreshes.
                RangeChoiceComboBox.SelectedIndex = curRange;
                RangeChoiceComboBox.SelectedIndexChanged -= new EventHandler(RangeChoiceComboBox_SelectedIndexChanged);
                RangeChoiceComboBox.SelectedIndexChanged += new EventHandler(RangeChoiceComboBox_SelectedIndexChanged);
            }
        }
        public void UpdateThresholds()
        {
            string[] Thresholds = new string[10];
            Int32 curThreshold;
            if (this.GlobalF.ReadThresholds(out Thresholds, out curThreshold))
            {
                this.ThresholdGroupBox.Visible = true;
                ThresholdChoiceComboBox.Items.Clear();
                ThresholdChoiceComboBox.Items.AddRange(Thresholds);
                // Thresholds and wavelengths from the device are 1-based while combo indices are
                // 0-based, hence the −1 here and the +1 when sending. Ranges are used 0-based on
                // both sides.
                ThresholdChoiceComboBox.SelectedIndex = curThreshold - 1;
                ThresholdChoiceComboBox.SelectedIndexChanged -= new EventHandler(ThresholdChoiceComboBox_SelectedIndexChanged);
                ThresholdChoiceComboBox.SelectedIndexChanged += new EventHandler(ThresholdChoiceComboBox_SelectedIndexChanged);
            }
        }
        #endregion
        #region Wavelength_functions
        public void UpdateWavelength()
        {
            string[] Waavelengths = new string[10];
            Int32 curWaav;
            if (this.GlobalF.ReadWavelengths(out Waavelengths, out curWaav))
            {
                this.WavelengthGroupBox.Visible = true;
                WavelengthChoiceComboBox.Items.Clear();
                WavelengthChoiceComboBox.Items.AddRange(Waavelengths);
                WavelengthChoiceComboBox.SelectedIndex = curWaav - 1;
                WavelengthChoiceComboBox.SelectedIndexChanged -= new EventHandler(WavelengthChoiceComboBox_SelectedIndexChanged);
                WavelengthChoiceComboBox.SelectedIndexChanged += new EventHandler(WavelengthChoiceComboBox_SelectedIndexChanged); 
            }
            else
            {
                this.WavelengthGroupBox.Visible = false;
            }
        }
        private void WavelengthChoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.GlobalF.ChangeWavelength(WavelengthChoiceComboBox.SelectedIndex + 1))
            {
                this.ResetGUI_Values();
                this.EnergySt = EnergyReadState.IDLE;
                this.demoEnergySt = EnergyReadState.IDLE; 
            }
        }
        #endregion
        #region Threshold_functions
        private void ThresholdChoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.GlobalF.ChangeThreshold(ThresholdChoiceComboBox.SelectedIndex + 1))
            {
                this.ResetGUI_Values();
                this.EnergySt = EnergyReadState.IDLE;
                this.demoEnergySt = EnergyReadState.IDLE; 
            }
        }
        #endregion
        private void ClearReasltButton_Click(object sender, EventArgs e)
        {
            this.ResetGUI_Values();
        }
        #endregion
    }
}
