/*
 * Runs the sensor's main window. It finds the device and connects, then drives a self-rearming
 * timer loop that reads instantaneous power and advances an energy-reading state machine by one
 * step per tick. Once per second the loop also polls fieldbus status, housing temperature and
 * cover state, and it writes CSV rows to two log files. A second one-shot timer repaints the
 * pulse-capture controls; the energy loop and the capture button change the capture state, and the
 * download step reads the held pulse buffer into a chart and its own CSV file. Both loops share
 * this form's fields, so teardown must stop the timers and reset both state machines before the
 * logs and the connection close. Demo mode swaps device polling for simulated values on the same
 * timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Collections.Generic;
using ZedGraph;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace HeliosControlApplication
{
    public partial class DeviceControlForm : Form
    {
        /// <summary>
        /// Number of samples in one captured pulse buffer. PulseReadLastResult divides the
        /// exposure-time limit by it to get the sample spacing, e.g. 4.0 s / 8000 = 0.5 ms per
        /// sample.
        /// </summary>
        private const int ProModeBufferSize = 8000;
        /// <summary>
        /// The two exposure-time limits for pro-mode results, in seconds.
        /// ProModeMaximumExposureTimeSetup picks one from the device reply, and the demo also
        /// divides by the second one.
        /// </summary>
        private const double ProModeMaxExposureTimeOpt1 = 4.0;
        private const double ProModeMaxExposureTimeOpt2 = 10.0;
        /// <summary>
        /// Current limit, starting at the 4 s option. PRINT shows pro-mode results only when the
        /// measured exposure time is at or below it, and the pulse download uses it to scale the
        /// time axis.
        /// </summary>
        private double ProModeMaxExposureTime = ProModeMaxExposureTimeOpt1;
        /// <summary>
        /// The full per-tick log and the pulse-only log. They are opened in StartApplication and
        /// closed in CloseAllFunctions. Either can stay null if file creation fails, so every use
        /// checks for null and ignores write errors.
        /// </summary>
        public StreamWriter ResultsLogFile;
        public StreamWriter PulsesLogFile;

        /// <summary>
        /// Live power chart window. It stays null until the chart button is pressed, which is why
        /// the refresh in the polling loop sits inside try/catch.
        /// </summary>
        public Chart GraphsInstantaneousPower; //graph instance
        public Chart GraphsPulsePower; //graph instance

        /// <summary>
        /// Command channel to the device used by every SendCommand call here. It is created in the
        /// Load handler, so no polling or teardown may run before that handler.
        /// </summary>
        public General GlobalF;
        public General.DeviceMode DevMode;
        /// <summary>
        /// States of the energy-reading loop. ReadMeasurementEnergyThermoProcedure advances them
        /// one step per tick, and demo mode walks the same values in its own field.
        /// </summary>
        public enum EnergyReadState { IDLE, READY_FOR_TRIGGER, INTEGRATION, CHECK_NEW_VALUE_READY, PRINT , FREQUENCY_UPDATE };
        /// <summary>
        /// Top-level mode. FIRMWARE_UPGRADE makes the polling loop and StartReconect return at
        /// once, and only MEASUREMENT writes rows to the logs.
        /// </summary>
        public enum ApplicationState { IDLE, MEASUREMENT, FIRMWARE_UPGRADE , RECONECT};
        EnergyReadState EnergySt = EnergyReadState.IDLE;
        EnergyReadState demoEnergySt = EnergyReadState.IDLE;
        public ApplicationState ApplSt = ApplicationState.IDLE;
        /// <summary>
        /// When true, the next polled point records StartGraph and becomes time zero on the power
        /// chart.
        /// </summary>
        public bool FirstPointChartFlag = true;
        /// <summary>
        /// Collects every polled instantaneous-power point even while no chart window is open, so a
        /// chart opened later shows the whole history since the last reset.
        /// </summary>
        public LineItem LinePowerFromTH = new LineItem("Power TH (W)");
        DateTime StartGraph = new DateTime();
        /// <summary>
        /// Stamped when a pulse enters INTEGRATION. The captured curve's title and CSV file name
        /// use it.
        /// </summary>
        DateTime LastPulseStartDataTime = new DateTime();

        CoverFunctions CoverFunc;
        private DateTime StartTime;
        /// <summary>
        /// Shared by the one-shot connect attempt and the measurement loop. TimerApplicationLoad
        /// detaches itself before connecting, and CloseAllFunctions stops measurement before a new
        /// connect attempt is armed, so only one handler drives the timer at a time.
        /// </summary>
        public System.Windows.Forms.Timer TimerGeneral = new System.Windows.Forms.Timer();

        /// <summary>
        /// Device capabilities set in ReadDeviceProperties and cleared on teardown. EnergyMeasEn
        /// gates the IDLE step of the energy state machine.
        /// </summary>
        private struct SensorProp
        {
            public bool EnergyMeasEn;
            public bool PDtriggerEn;
            public bool CoverEn;
        }
        SensorProp SP;

        private const UInt32 CheckEnergyPeriod_ms = 1;
        private const UInt32 MeasurmentFrequency = 15;
        private const UInt32 MeasurmentPowerPeriod_ms = 66; 
        /// <summary>
        /// Interval in milliseconds between protocol-status, temperature and cover polls inside the
        /// measurement loop.
        /// </summary>
        private const UInt32 ReadTemperaturePeriod_ms = 1000;

        /// <summary>
        /// Pulse-capture states. Each change is followed by PulseCuptureSM_StartTimer, so
        /// PulseCuptureSM repaints the controls on a later timer tick rather than inside the
        /// caller.
        /// </summary>
        enum PulseCaptureState {IDLE, WAIT_NEXT_PULSE, PULSE_MEASURMENT, PULSE_DOWNLOAD , DISABLE_PULSE_CUPTURE };
        System.Windows.Forms.Timer PulseCuptureTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// 1 / 66 is integer division and gives 0, so this is Round(0 * 1.0) = 0. The TimesCounter
        /// &gt;= EnergyTimesPeriod test therefore passes on every tick, and the energy state
        /// machine advances once per measurement tick.
        /// </summary>
        private UInt32 EnergyTimesPeriod = (UInt32)Math.Round(CheckEnergyPeriod_ms / MeasurmentPowerPeriod_ms * 1.0);
        private UInt32 TimesCounter = 0;

        /// <summary>
        /// When false, ResetGUI_Values leaves the shown results alone. CheckProtocolStatus clears
        /// it while it reloads the setting lists.
        /// </summary>
        private bool NeedResetGUI_flag = true;

        /// <summary>
        /// Last downloaded pulse curve and its marked window. They are kept after download so Show
        /// Graph can redraw them. new_curve_ready is true only after a download finished writing
        /// its file.
        /// </summary>
        private PointPairList chart_points = new PointPairList();
        private PointPairList chart_ROIpoints = new PointPairList();
        private String chart_title = "";
        private String chart_info = "";
        private int buffer_size = 0;
        private bool new_curve_ready = false;

        public DeviceControlForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false only when SC 1 succeeds and the reply carries three zero fields. A failed
        /// send counts as ready.
        /// </summary>
        private bool PulseCalculationReady()
        {
            String stringAnswer;
            bool isReady_PulseCalculation = true;
            if (GlobalF.SendCommand("SC 1", "*", out stringAnswer))
                if (stringAnswer.Contains("*0.0000E0 0.0000E0 0.0000E0"))
                    isReady_PulseCalculation = false;
            return isReady_PulseCalculation;
        }

        /// <summary>
        /// Returns true only when GR 6 20 succeeds and the reply lists twenty zero words. A failed
        /// send counts as not empty, so PulseReadLastResult goes on to read.
        /// </summary>
        private bool PulseBufferEmptyFlag()
        {
            string stringAnswer;
            bool isEmpty_PulseBuffer = false;
            if (GlobalF.SendCommand("GR 6 20", "*", out stringAnswer))
                if (stringAnswer.Contains("*20:0000,0000,0000,0000,0000,0000,0000,0000,0000,0000"))
                    isEmpty_PulseBuffer = true;
            return isEmpty_PulseBuffer;
        }

        enum ProtocolWorkStates { ON, OFF, UNKNOWN };
        /// <summary>
        /// Last painted protocol state. Starting at UNKNOWN makes the first ON or OFF result
        /// repaint the indicator.
        /// </summary>
        ProtocolWorkStates ProtocolStat = ProtocolWorkStates.UNKNOWN;
        /// <summary>
        /// Protocol class code read at connect. It starts at ushort.MaxValue until
        /// CheckProtocolClass overwrites it, which sets 0 when the reply cannot be parsed.
        /// </summary>
        int ProtocolCode = ushort.MaxValue;
        /// <summary>
        /// True when a file named test.test exists in the working directory at connect time. It
        /// shows the development controls and adds raw columns to pulse CSV files.
        /// </summary>
        public bool testDebugMode = false;
        /// <summary>
        /// Text written to each row's protocol column. It is null before the first successful NA
        /// reply, and string concatenation writes that as empty.
        /// </summary>
        String ProtocolStatusText;

        /// <summary>
        /// Creates the two helpers before anything sends commands, forces the number format, and
        /// schedules the first connection attempt one second later. It then shrinks the window to
        /// end 50 pixels below the top of the pro-mode box.
        /// </summary>
        private void DeviceControlForm_Load(object sender, EventArgs e)
        {
            GlobalF = new General(this);
            CoverFunc = new CoverFunctions(this);

            this.Text = LocalDefines.ApplicationName + " ver." + LocalDefines.ApplicationVer.ToString();
            System.Globalization.CultureInfo Culture;
            try
            {
                Culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                Culture.NumberFormat.NumberDecimalSeparator = ".";
            }
            catch
            {
                Culture = new CultureInfo("en-US");
            }
            Thread.CurrentThread.CurrentCulture = Culture;


            // The connection runs from a timer tick, so the window is shown before the port search
            // blocks.
            StartTryConnectEvent();
            this.Size = new Size(this.Size.Width, ProModeGroupBox.Location.Y + 50);
            this.Activated += new EventHandler(ActivatedFromMinMax);

        }
        /// <summary>
        /// Restores the window whenever it is activated while minimized.
        /// </summary>
        private void ActivatedFromMinMax(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Called when the link is lost. During a firmware upgrade it does nothing. Otherwise it
        /// warns the user, tears everything down and arms a new one-second connect attempt.
        /// </summary>
        public void StartReconect()
        {
            if (ApplSt == ApplicationState.FIRMWARE_UPGRADE)
                return;
            ApplSt = ApplicationState.RECONECT;
            General.WindowMessFomAppl("Connection lost!", this.Text);
            CloseAllFunctions();
            StartTryConnectEvent();
        }

        /// <summary>
        /// Order matters: both state machines and the measurement timer stop before the logs and
        /// the port close, so no tick sends a command mid-teardown. Each log gets a closing line,
        /// and write or close errors are ignored so CloseConnection is always reached. The
        /// indicator returns to the neutral image, and the menu returns to Connect.
        /// </summary>
        public void CloseAllFunctions()
        {
            EnergySt = EnergyReadState.IDLE;
            demoEnergySt = EnergyReadState.IDLE;
            SP.EnergyMeasEn = false;
            SP.PDtriggerEn = false;
            SP.CoverEn = false;
            StopMeasurement();
            ApplSt = ApplicationState.IDLE;
            CoverFunc.StopMotionEvent();
            // Also drops a pending connect attempt so it cannot fire after teardown.
            TimerGeneral.Tick -= new System.EventHandler(TimerApplicationLoad); //unsubscribe
            if (ResultsLogFile != null)
            {
                try
                {
                    ResultsLogFile.Write(General.DateTimeString(true, false, "") + " , Stop Data log");
                    ResultsLogFile.Close();
                }
                catch { }
            }
            if (PulsesLogFile != null)
            {
                try
                {
                    PulsesLogFile.Write(General.DateTimeString(true, false, "") + " , Stop Data log");
                    PulsesLogFile.Close();
                }
                catch { }
            }
            GlobalF.CloseConnection();
            ProtocolStatusIndicatorRED.Visible = false;
            ProtocolStatusIndicatorGREEN.Visible = false;
            ProtocolStatusIndicatorTrans.Visible = true;
            ProtocolStat = ProtocolWorkStates.UNKNOWN;
            ConnectToolStripMenuItem.Text = "Connect";
            ConnectToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// One-shot: the handler detaches itself on its first tick. Detaching first here keeps
        /// repeated calls from stacking handlers.
        /// </summary>
        public void StartTryConnectEvent()
        {
            TimerGeneral.Tick -= new System.EventHandler(TimerApplicationLoad); //unsubscribe
            TimerGeneral.Interval = 1000;
            TimerGeneral.Enabled = true; //Timer Enable
            TimerGeneral.Tick += new System.EventHandler(TimerApplicationLoad); //subscribe
        }

        /// <summary>
        /// Function for start application , try connection to device and read device property. Start Device measurement operation.
        /// </summary>
        private void StartApplication()
        {
            // Menus are locked and panels hidden while the port search runs. Each branch below
            // re-enables what applies to the outcome.
            ConnectToolStripMenuItem.Enabled = false;
            OptionsToolStripMenuItem.Enabled = false;
            FirmwareUpgradeToolStripMenuItem.Enabled = false;
            HelpToolStripMenuItem.Enabled = false;
            CaptureAutoModeCheckBox.Enabled = false;
            CaptureAutoModeCheckBox.Visible = false;
            PulseGroupBox.Enabled = false;
            InstantaneousPowerGroupBox.Visible = false;
            CoverGroupBox.Enabled = false;
            ThresholdGroupBox.Visible = false;
            HousingTemperatureGroupBox.Visible = false;

            // Fills LocalDefines.DeviceProp, which ReadDeviceProperties, the window title and the
            // log file names all depend on.
            if (LocalDefines.ComPortClass.SearchAndStartConnection(out LocalDefines.DeviceProp))
            {

#region                 try connect to device

                OptionsToolStripMenuItem.Enabled = true;
                FirmwareUpgradeToolStripMenuItem.Enabled = true;
                HelpToolStripMenuItem.Enabled = true;
                this.Text = LocalDefines.ApplicationName + " ver." + LocalDefines.ApplicationVer.ToString() + " , " + LocalDefines.DeviceProp.Name;
                // Must run before the log headers are built, because it sets SupporProMode, which
                // adds the pro-mode columns and enables pulse capture.
                ReadDeviceProperties();
                StartTime = DateTime.Now;


                #region Create logging files
                String ProtocolStr;
                String ProtocolLogString = "Device Protocol:-----\r\n";
                // ProtocolCode keeps the class code. The header names the class, or shows dashes
                // when the reply cannot be parsed.
                if (CheckProtocolClass(out ProtocolStr, out ProtocolCode))
                {
                    ProtocolLogString = "Device Protocol:" + ProtocolStr + "\r\n";
                }
                String measurmentFileTitleConst = "FullDataLog";
                String pulsesFileTitleConst = "OutputData";
                String logHeaderString = this.Text + General.DateTimeString(true, false, "") + " , Start Data log \r\n" + ProtocolLogString;
                bool fileTitleYesNo = true;
                logHeaderString += "Time(s),Average Power(W),Pulse Energy(J) ,Exposure Time(s),";
                //Pulse mode------------------------------------>
                if (LocalDefines.DeviceProp.SupporProMode)
                {
                    // A pro-mode device starts with capture disabled. The energy loop enables
                    // capture once the sensor reaches READY_FOR_TRIGGER.
                    PulseCaptureSt = PulseCaptureState.DISABLE_PULSE_CUPTURE;
                    PulseCuptureSM_StartTimer(10);
                    logHeaderString += "Power(Pro)(W),Slope(%),Rise Time(s),";
                }
                //<------------------------------------
                logHeaderString += "Temperature(°C)";
#region pulses log file creator
                // If creation throws or returns false, a second attempt uses the same name
                // prefixed with '_'. If that throws too, the user is told and the log stays null.
                // The full log below follows the same pattern.
                try
                {
                    fileTitleYesNo = General.CreateFilesAndBackup(pulsesFileTitleConst, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out PulsesLogFile, 10);
                }
                catch
                {
                    fileTitleYesNo = false;
                }
                if (!fileTitleYesNo)
                {
                    if (PulsesLogFile != null)
                        PulsesLogFile.Close();
                    try
                    {
                        General.CreateFilesAndBackup('_' + pulsesFileTitleConst, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out PulsesLogFile, 10);
                    }
                    catch
                    {
                        General.WindowMessFomAppl("Cannot create log file!", this.Text);
                        PulsesLogFile = null;
                    }
                }
                if (PulsesLogFile != null)
                {
                    try
                    {
                        PulsesLogFile.Write(logHeaderString + "\r\n");
                    }
                    catch { }
                }

#endregion

                // Only the full log gets these three extra columns, so the pulse log header ends
                // at Temperature.
                logHeaderString += ",Instantaneous Power(W),Protocol Status,Pulse Status";
#region    measurements logfile creator
                fileTitleYesNo = true;
                try
                {
                    fileTitleYesNo = General.CreateFilesAndBackup(measurmentFileTitleConst, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out ResultsLogFile, 10);
                }
                catch
                {
                    fileTitleYesNo = false;
                }
                if (!fileTitleYesNo)
                {
                    if (ResultsLogFile != null)
                        ResultsLogFile.Close();
                    try
                    {
                        General.CreateFilesAndBackup('_' + measurmentFileTitleConst, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out ResultsLogFile, 10);
                    }
                    catch
                    {
                        General.WindowMessFomAppl("Cannot create log file!", this.Text);
                        ResultsLogFile = null;
                    }
                }
                if (ResultsLogFile != null)
                {
                    try
                    {
                        ResultsLogFile.Write(logHeaderString + "\r\n");
                    }
                    catch { }
                }
#endregion            
                #endregion
               
                // Reads the cover state once before the first tick, so the cover panel starts with
                // the right text.
                CoverFunc.currentCoverState = CoverFunc.CheckCoverState();
                CoverFunc.UpdateNextCoverStateAndTexts(true);
                HousingTemperatureGroupBox.Visible = true;
                InstantaneousPowerGroupBox.Visible = InstantaneousPowerStripMenuItem.Checked;

                // Loads the device's setting lists. The threshold list loads only when
                // ReadDeviceProperties made its box visible.
                UpdateRanges();
                UpdateWavelength();
                if (ThresholdGroupBox.Visible) UpdateThresholds();

                // The first tick comes 100 ms later. Later ticks use the interval chosen at the
                // end of each tick.
                StartMeasurement();
                ApplSt = ApplicationState.MEASUREMENT;

                ConnectToolStripMenuItem.Text = "Disconnect";
                ConnectToolStripMenuItem.Enabled = true;
                MainWindChangeSize();
#endregion
            }
            else
            {
                // No device found: only Connect and the Help entries stay usable, so the user can
                // retry.
                this.Text = LocalDefines.ApplicationName + " ver." + LocalDefines.ApplicationVer.ToString() + " , No device";
                DisableEnableWindElements(false);
                ConnectToolStripMenuItem.Enabled = true;
                ManualToolStripMenuItem.Enabled = true;
                HelpToolStripMenuItem.Enabled = true;
                AboutToolStripMenuItem.Enabled = true;
                FirmwareUpgradeToolStripMenuItem.Enabled = false;
               
            }
            // The test file is checked after every connect attempt, whether or not a device was
            // found.
            testDebugMode = File.Exists("test.test");
            StartDebugTesterMode(testDebugMode);
        }

        /// <summary>
        /// Tester mode turns on every diagnostic control in one chained assignment. Off hides only
        /// the development items and leaves the rest as they were. Both paths end by recomputing
        /// the window height for the panels now visible.
        /// </summary>
        public void StartDebugTesterMode(bool EnableAction)
        {
            if (EnableAction)
            {//Testing
                DevelopmentToolGroupBox.Visible =
                    DemoToolStripMenuItem.Visible =
                    OptionsToolStripMenuItem.Enabled =
                    buttonOpenChart.Visible =
                    FirmwareUpgradeToolStripMenuItem.Enabled =
                    HelpToolStripMenuItem.Enabled =
                    PulseGroupBox.Enabled =
                    CoverGroupBox.Enabled =
                    HousingTemperatureGroupBox.Enabled =
                    CommandTermGroupBox.Visible =
                    TerminalToolStripMenuItem.Checked =
                    InstantaneousPowerGroupBox.Visible =
                    InstantaneousPowerStripMenuItem.Checked = true;
            }
            else
            {//NoTesting
                DevelopmentToolGroupBox.Visible = false;
                DemoToolStripMenuItem.Visible = false;
                buttonOpenChart.Visible = false;
            }
            MainWindChangeSize();
        }

        /// <summary>
        /// Pushes buffered rows to disk. It runs only when a temperature read succeeded, so rows
        /// reach disk about once per temperature period instead of on every tick.
        /// </summary>
        private void UpdateLogFiles()
        {
            if (ResultsLogFile != null)
            {
                try {ResultsLogFile.Flush();}catch { }
            }
            if (PulsesLogFile != null)
            {
                try { PulsesLogFile.Flush(); }
                catch { }
            }
            if(LocalDefines.ComPortClass.ComunicationLogFile!=null)
            {
                try { LocalDefines.ComPortClass.ComunicationLogFile.Flush(); }
                catch { }
            }
        }

        /// <summary>
        /// Timer event. Call StartApplication procedure.
        /// </summary>
        private void TimerApplicationLoad(object sender, System.EventArgs e)
        {
            // Detaches and stops the timer before connecting, because StartApplication may reuse
            // the same timer for the measurement loop.
            TimerGeneral.Tick -= new System.EventHandler(TimerApplicationLoad); //unsubscribe
            TimerGeneral.Enabled = false; //Timer Disable
            StartApplication();
        }
        /// <summary>
        /// Send user command from terminal window.
        /// </summary>
        private void SendCommButton_Click(object sender, EventArgs e)
        {
            // Sends the typed text only while the link is up, with no reply prefix filter.
            // Whatever reply comes back replaces the reply label.
            if (GlobalF.CheckLinkConnectionStatus())
            {
                String AnsString;
                GlobalF.SendCommand(CommandStringTextBox.Text, "", out AnsString, true);
                CommandReply.Text = AnsString;
            }
        }

        /// <summary>
        /// Terminal window. KeyPressHandler
        /// </summary>
        private void CommandStringTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter sends the command, the same as the Send button.
            if (e.KeyCode == Keys.Return)
            {
                SendCommButton_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// read device protocol status
        /// </summary>
        private void CheckProtocolStatus()
        {
            // An NA reply containing *2 means ON. *3 also means ON, but the range, wavelength and
            // threshold lists are first reloaded with NeedResetGUI_flag cleared. Any other reply
            // is OFF.
            // A failed send changes neither the indicator nor the logged text.
            String AnswerOfCommand;
            ProtocolWorkStates tmpProtocolSt = ProtocolWorkStates.UNKNOWN;
            if (GlobalF.SendCommand("NA", "*", out AnswerOfCommand))
            {
                if (AnswerOfCommand.Contains("*2"))
                    tmpProtocolSt = ProtocolWorkStates.ON;
                else if (AnswerOfCommand.Contains("*3"))
                {
                    tmpProtocolSt = ProtocolWorkStates.ON;
                    NeedResetGUI_flag = false;
                    UpdateRanges();
                    UpdateWavelength();
                    UpdateThresholds();
                    NeedResetGUI_flag = true;
                }
                else
                    tmpProtocolSt = ProtocolWorkStates.OFF;

                //Paint protocol socket indicator
                ChangeProtocolStatusIndicator(tmpProtocolSt);

                //Prepare text to log file
                ProtocolStatusText = tmpProtocolSt.ToString();
            }
        }
        /// <summary>
        /// update protocol status indicator on main window
        /// </summary>
        /// <param name="tmpSt"></param>
        private void ChangeProtocolStatusIndicator(ProtocolWorkStates tmpSt)
        {
            // Repaints only when the state changes. After a repaint, exactly one of the three
            // indicator images is visible.
            if (tmpSt != ProtocolStat)
            {
                ProtocolStat = tmpSt;
                ProtocolStatusIndicatorRED.Visible = false;
                ProtocolStatusIndicatorGREEN.Visible = false;
                ProtocolStatusIndicatorTrans.Visible = false;
                //Paint protocol socket indicator
                switch (ProtocolStat)
                {
                    case ProtocolWorkStates.ON: ProtocolStatusIndicatorGREEN.Visible = true; break;
                    case ProtocolWorkStates.OFF: ProtocolStatusIndicatorRED.Visible = true; break;
                    case ProtocolWorkStates.UNKNOWN: ProtocolStatusIndicatorTrans.Visible = true; break;
                }
            }
        }
        /// <summary>
        /// read device protocol connection information
        /// </summary>
        /// <param name="className">server name of protocol class</param>
        /// <param name="classCode">code of protocol class. ex.: EtherNet/IP = 10, PROFINET = 21, EtherCAT = 9</param>
        /// <returns></returns>
        private bool CheckProtocolClass(out String className, out int classCode)
        {
            // The defaults report UNKNOWN with code 0 when the send fails or the reply is not
            // exactly three space-separated fields with an integer in the middle. A parsed code
            // hides all three logos and then shows at most one. Codes other than 10, 21, 9 and 0
            // still return true but keep the name UNKNOWN and show no logo.
            classCode = 0;
            className = "UNKNOWN";
            String AnswerOfCommand;
            bool OK_flag = false;

            if (GlobalF.SendCommand("NN", "*", out AnswerOfCommand))
            {
                String[] fields = AnswerOfCommand.Split(' ');
                int code;
                if (fields.Length == 3)
                    if (int.TryParse(fields[1], out code))
                    {
                        OK_flag = true;
                        classCode = code;
                        ProtocolLogo_EthernetIP.Visible = false;
                        ProtocolLogo_Profinet.Visible = false;
                        ProtocolLogo_EtherCAT.Visible = false;
                        switch (code)
                        {
                            case 10: className = "EtherNet/IP";
                                {
                                    ProtocolLogo_EthernetIP.Visible = true;
                                
                                }break;
                            case 21: className = "PROFINET IO";
                                {
                                    ProtocolLogo_Profinet.Visible = true;
                                }
                                break;
                            case 9: className = "EtherCAT";
                                {
                                    ProtocolLogo_EtherCAT.Visible = true;
                                 
                                }break;
                            case 0: className = "UNDEFINED"; break;
                        }
                    }
            }
            return OK_flag;
        }

        /// <summary>
        /// Read device HOUSING temperature
        /// </summary>
        private bool ReadTemperature()
        {
            // The reply, after its first character, holds the temperature and then the upper
            // limit, separated by a space. Any send or parse failure returns false, so that tick's
            // full-log row gets an empty temperature column. The colour uses hysteresis: above the
            // limit it turns red, below the limit minus 1 it returns to normal, and in between it
            // keeps its current colour. With a limit of 60: 60.5 turns red, 59.5 stays red, 58.9
            // returns to normal.
            String AnswerStr;
            double Temp = 0.0;
            double highestOperTemperature = 0.0;
            double normalOperTemperature = 0.0;
            try
            {
                GlobalF.SendCommand("RT", "*", out AnswerStr);
                String[] fields = AnswerStr.Substring(1).Trim(' ').Split(' ');
                Temp = Convert.ToDouble(fields[0]);
                highestOperTemperature = Convert.ToDouble(fields[1]);
                normalOperTemperature = highestOperTemperature - TemperatureHysteresisFactor;
                TemperatureValueLabel.Text = Temp.ToString("00.0°C");
                System.Drawing.Color currentTextColor = TemperatureValueLabel.ForeColor;
                if (Temp > highestOperTemperature)
                    currentTextColor = Color.Red;
                else if (Temp < normalOperTemperature)
                    currentTextColor = SystemColors.ControlText;
                if (TemperatureValueLabel.ForeColor != currentTextColor)
                    TemperatureValueLabel.ForeColor = currentTextColor;
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Width of the band below the limit in which the temperature colour keeps its current
        /// state.
        /// </summary>
        private const double TemperatureHysteresisFactor = 1.0;
        /// <summary>
        /// Time of the last temperature, protocol and cover poll. It starts at DateTime's default
        /// value, so the first tick always polls.
        /// </summary>
        private DateTime lastTime;

        /// <summary>
        /// function collecting measurement data
        /// </summary>
        private void ReadMeasurementEnergyThermoProcedure()
        {
            // One tick of the measurement loop. The timer stops on entry and is rearmed at the
            // end, so ticks never overlap. The tick reads SP 1 power and charts it, advances the
            // energy state machine by one step, polls the slow values once per period, and in
            // MEASUREMENT writes a full-log row plus a pulse-log row when PRINT produced a result.
            String answerStatus = "";
            String AnswerOfCommand = "";
            if (ApplSt == ApplicationState.FIRMWARE_UPGRADE)
                return;
            // These returns come before StopMeasurement, so the timer keeps firing at its last
            // interval. A disabled form therefore just keeps both state machines in IDLE until it
            // is enabled again.
            if (!Enabled)
            {
                EnergySt = EnergyReadState.IDLE;
                demoEnergySt = EnergyReadState.IDLE;
                return;
            }
            this.StopMeasurement();
            // The default 1 ms interval makes the loop run about as fast as the device commands
            // return. Demo mode replaces it with its own delays.
            int interval = 1;
            if (!DemoToolStripMenuItem.Checked)
            {
                bool PrintRequestFlag1_PulsesLog = false;
                bool PrintRequestFlag2 = false;
                double PulsePower = 0;
                double ExposureTime = 0;
                double InstPower = 0;
                double PulseEnergy = 0;
                double ProModePower = 0;
                double RiseTime = 0;
                double Slope = 0;

                ++TimesCounter;
                // A failed SP 1 send returns an empty label and leaves InstPower at 0, and that 0
                // is still charted and logged.
                InstantaneousPowerValueLabel.Text = PrepareDataFromCommandToDisplay("SP 1", out InstPower, "W");

                //chart data pipe--------->
                if (FirstPointChartFlag)
                {
                    StartGraph = DateTime.Now;
                    FirstPointChartFlag = false;
                }
                DateTime iterTime = DateTime.Now;
                // Seconds since the chart's time zero, which the Reset button can move.
                double currentTimeFromStart = (iterTime - StartGraph).TotalSeconds;
                LinePowerFromTH.AddPoint(currentTimeFromStart, InstPower);
                try
                {
                    // Redraws only while the chart window is open and running. Any exception, such
                    // as the window being gone, is ignored.
                    if (GraphsInstantaneousPower.Running)
                    {
                        GraphsInstantaneousPower.myGraphControl.GraphPane.AxisChange();
                        GraphsInstantaneousPower.Refresh();
                    }
                }
                catch
                {

                }
                //<---------

                string StatusString = "READY";
                if(TimesCounter>=EnergyTimesPeriod)
                {
#region Energy reading desicion loop
                    TimesCounter = 0;
                    // Prefix for the status label. StatusString starts as READY, so a tick that
                    // takes no energy step logs READY.
                    answerStatus = @"STATUS: ";
                    switch (EnergySt)
                    {
                        // Runs only when the device measures energy. If EF answers *1, SE is sent
                        // without reading a reply and the state stays IDLE. Otherwise an ER reply
                        // of *1 arms READY_FOR_TRIGGER, and on pro-mode devices a capture sitting
                        // in IDLE is moved to disabled until that arm is seen.
                        case EnergyReadState.IDLE:
                            {
                                if (SP.EnergyMeasEn)
                                {
                                    StatusString = "WAIT";
                                    EnergyStatusLabel.Text = answerStatus + StatusString;
                                    GlobalF.SendCommand("EF", "*", out AnswerOfCommand);
                                    PrintRequestFlag2 = AnswerOfCommand.Contains("*1");
                                    if (PrintRequestFlag2)
                                    {
                                        GlobalF.SendCommand("SE", "");
                                        EnergySt = EnergyReadState.IDLE;
                                    }
                                    else
                                    {
                                        GlobalF.SendCommand("ER", "*", out AnswerOfCommand);
                                        EnergySt = AnswerOfCommand.Contains("*1") ? EnergyReadState.READY_FOR_TRIGGER : EnergyReadState.IDLE;
                                        //Pulse mode------------------------------------>
                                        if (LocalDefines.DeviceProp.SupporProMode)
                                            if (PulseCaptureSt == PulseCaptureState.IDLE)
                                            {
                                                PulseCaptureSt = PulseCaptureState.DISABLE_PULSE_CUPTURE;
                                                PulseCuptureSM_StartTimer(1);
                                                
                                            }
                                        //<------------------------------------
                                    }
                                }
                            }
                            break;
                        // Pulse capture is re-enabled first if it was disabled; with Auto Mode
                        // ticked it goes straight to waiting for the next pulse. An ER reply of *1
                        // keeps waiting. Otherwise an ES reply containing *INT starts INTEGRATION
                        // and stamps the pulse start time, and any other reply returns to IDLE.
                        case EnergyReadState.READY_FOR_TRIGGER:
                            {
                                //Pulse mode------------------------------------> 
                                if (LocalDefines.DeviceProp.SupporProMode)
                                    if (PulseCaptureSt == PulseCaptureState.DISABLE_PULSE_CUPTURE)
                                    {
                                        PulseCaptureSt = CaptureAutoModeCheckBox.Checked? PulseCaptureState.WAIT_NEXT_PULSE : PulseCaptureState.IDLE;
                                        PulseCuptureSM_StartTimer(1);
                                        
                                    }
                                //<------------------------------------  
                                StatusString = "READY";
                                EnergyStatusLabel.Text = answerStatus + StatusString;
                                GlobalF.SendCommand("ER", "*", out AnswerOfCommand);
                                if (AnswerOfCommand.Contains("*1"))
                                    EnergySt = EnergyReadState.READY_FOR_TRIGGER;
                                else
                                {
                                    GlobalF.SendCommand("ES", "*", out AnswerOfCommand);
                                    if (AnswerOfCommand.Contains("*INT"))
                                    {
                                        EnergySt = EnergyReadState.INTEGRATION;
                                        LastPulseStartDataTime = iterTime;
                                    }
                                    else
                                        EnergySt = EnergyReadState.IDLE;
                                }

                            }
                            break;
                        // Shown results are cleared, then the state holds while EF answers *0. On
                        // pro-mode devices, a capture waiting for a pulse moves to measuring it,
                        // and an idle capture is disabled so its button is greyed out for the rest
                        // of the pulse.
                        case EnergyReadState.INTEGRATION:
                            {
                                StatusString = "INTEGRATION";
                                EnergyStatusLabel.Text = answerStatus + StatusString;
                                ResetGUI_Values();
                                GlobalF.SendCommand("EF", "*", out AnswerOfCommand);
                                EnergySt = AnswerOfCommand.Contains("*0") ? EnergyReadState.INTEGRATION : EnergyReadState.CHECK_NEW_VALUE_READY;
                                //Pulse mode------------------------------------>
                                if (LocalDefines.DeviceProp.SupporProMode)
                                    switch (PulseCaptureSt)
                                    {
                                        case PulseCaptureState.WAIT_NEXT_PULSE:
                                            {
                                                PulseCaptureSt = PulseCaptureState.PULSE_MEASURMENT;
                                                PulseCuptureSM_StartTimer(10);
                                            }
                                            break;
                                        case PulseCaptureState.IDLE:
                                            {
                                                PulseCaptureSt = PulseCaptureState.DISABLE_PULSE_CUPTURE;
                                                PulseCuptureSM_StartTimer(1);
                                            }
                                            break;

                                    }
                                //<------------------------------------
                            }
                            break;
                        // An EF reply of *1 goes on to PRINT. Anything else drops back to IDLE
                        // without showing a result.
                        case EnergyReadState.CHECK_NEW_VALUE_READY:
                            {
                                StatusString = "WAIT";
                                EnergyStatusLabel.Text = answerStatus + StatusString;
                                GlobalF.SendCommand("EF", "*", out AnswerOfCommand);
                                EnergySt = AnswerOfCommand.Contains("*1") ? EnergyReadState.PRINT : EnergyReadState.IDLE;
                            }
                            break;
                        // Pro-mode devices answer SC 1 with six space-separated fields after the
                        // first character; others answer SC with three. The first field goes to
                        // the power label, the second to energy and the third to exposure. The
                        // remaining three are shown only when the exposure is at most
                        // ProModeMaxExposureTime: with the 4 s limit, 3.2 s shows them and 5 s
                        // shows dashes. The same test decides whether a pulse being captured is
                        // downloaded or capture returns to waiting for the next pulse.
                        case EnergyReadState.PRINT:
                            {
                                StatusString = "WAIT";
                                EnergyStatusLabel.Text = answerStatus + StatusString;
                                if (LocalDefines.DeviceProp.SupporProMode)
                                {
                                    if (GlobalF.SendCommand("SC 1", "*", out AnswerOfCommand, false))
                                    {
                                        PulsePowerValueLabel.Enabled = true;
                                        ExposureTimeValueLabel.Enabled = true;
                                        PulsePowerLabel.Enabled = true;
                                        ExposureTimeLabel.Enabled = true;

                                        String[] Parameters = AnswerOfCommand.Substring(1).Split(' ');

                                        PulsePowerValueLabel.Text = PrepareDataFromStringToDisplay(Parameters[0], out PulsePower, "W");
                                        EnergyValueLabel.Text = PrepareDataFromStringToDisplay(Parameters[1], out PulseEnergy, "J");
                                        ExposureTimeValueLabel.Text = PrepareDataFromStringToDisplay(Parameters[2], out ExposureTime, "s");
                                        if (ExposureTime <= ProModeMaxExposureTime)
                                        {
                                            PowerProModeLabel.Text = PrepareDataFromStringToDisplay(Parameters[3], out ProModePower, "W");
                                            SlopeLabel.Text = PrepareDataFromStringToDisplay(Parameters[4], out Slope, "%");
                                            RaiseTimeLabel.Text = PrepareDataFromStringToDisplay(Parameters[5], out RiseTime, "s");
                                            //Pulse mode------------------------------------>
                                            if (LocalDefines.DeviceProp.SupporProMode)
                                                if (PulseCaptureSt == PulseCaptureState.PULSE_MEASURMENT)
                                                {
                                                    PulseCaptureSt = PulseCaptureState.PULSE_DOWNLOAD;
                                                    PulseCuptureSM_StartTimer(10);
                                                }
                                            //<------------------------------------
                                        }
                                        else
                                        {
                                            PowerProModeLabel.Text =
                                            SlopeLabel.Text =
                                            RaiseTimeLabel.Text = "---";
                                            //Pulse mode------------------------------------>
                                            if (LocalDefines.DeviceProp.SupporProMode)
                                                if (PulseCaptureSt == PulseCaptureState.PULSE_MEASURMENT)
                                                {
                                                    PulseCaptureSt = PulseCaptureState.WAIT_NEXT_PULSE;
                                                    PulseCuptureSM_StartTimer(1);
                                                }
                                            //<------------------------------------
                                        }

                                        PrintRequestFlag1_PulsesLog = true;
                                    }
                                }
                                else if (GlobalF.SendCommand("SC", "*", out AnswerOfCommand, false))
                                {
                                    PulsePowerValueLabel.Enabled = true;
                                    ExposureTimeValueLabel.Enabled = true;
                                    PulsePowerLabel.Enabled = true;
                                    ExposureTimeLabel.Enabled = true;

                                    String[] Parameters = AnswerOfCommand.Substring(1).Split(' ');

                                    PulsePowerValueLabel.Text = PrepareDataFromStringToDisplay(Parameters[0], out PulsePower, "W");
                                    EnergyValueLabel.Text = PrepareDataFromStringToDisplay(Parameters[1], out PulseEnergy, "J");
                                    ExposureTimeValueLabel.Text = PrepareDataFromStringToDisplay(Parameters[2], out ExposureTime, "s");

                                    PrintRequestFlag1_PulsesLog = true;
                                }
                                // A '?NOT SUPPORTED' reply from either command falls back to an SE
                                // energy reading, blanks and disables the power and time labels,
                                // and still logs the row. Every path through PRINT ends in IDLE.
                                if (AnswerOfCommand.Contains("?NOT SUPPORTED"))
                                {
                                    PulsePowerValueLabel.Enabled = false;
                                    ExposureTimeValueLabel.Enabled = false;
                                    PulsePowerValueLabel.Text = "";
                                    ExposureTimeValueLabel.Text = "";
                                    PulsePowerLabel.Enabled = false;
                                    ExposureTimeLabel.Enabled = false;
                                    EnergyValueLabel.Text = PrepareDataFromCommandToDisplay("SE", out PulseEnergy, "J");
                                    PrintRequestFlag1_PulsesLog = true;
                                }
                                EnergySt = EnergyReadState.IDLE;
                            }
                            break;
                    }
#endregion
                }
                // From here on, PrintRequestFlag2 means the temperature was read this tick. It
                // gates the full log's temperature column and the flush.
                PrintRequestFlag2 = false;
#region check temperature and covers states
                if (DateTime.Now.Subtract(lastTime).TotalMilliseconds >= ReadTemperaturePeriod_ms)
                {
                    CheckProtocolStatus();
                    PrintRequestFlag2 = ReadTemperature();
                    CoverFunc.currentCoverState = CoverFunc.CheckCoverState();
                    // While a move runs, its motion tick keeps the target and the texts.
                    if (!CoverFunc.TimerCheckCoverMotion.Enabled) CoverFunc.UpdateNextCoverStateAndTexts(false);
                    lastTime = DateTime.Now;
                }
#endregion
                // The temperature is taken from the label, so after a failed read the pulse log
                // repeats the last shown value, while the full log writes an empty column.
                String TempForFile = TemperatureValueLabel.Text.Replace("°C", "");
#region create file log massive strings
                // Columns are seconds since connect, then the three PRINT values, then three
                // pro-mode values on pro devices, matching the headers built in StartApplication.
                // These are locals, so every value is 0 unless PRINT filled it this tick.
                String TimeStampString = DateTime.Now.Subtract(StartTime).TotalSeconds.ToString("0.000") + "," +
                       PulsePower.ToString("0.0000e0") + ","+ PulseEnergy.ToString("0.0000e0")+"," + ExposureTime.ToString("0.0000e0")+",";
                if(LocalDefines.DeviceProp.SupporProMode)
                    TimeStampString += ProModePower.ToString("0.0000e0") + "," +Slope.ToString("0.000")+"," +RiseTime.ToString("0.000")+",";

                // Only MEASUREMENT writes. After the Stop button sets IDLE, the Start button
                // restarts polling but not logging.
                if (ApplSt == ApplicationState.MEASUREMENT)
                {
                    String strToWriteToFile = TimeStampString
                        + (PrintRequestFlag2 ? TempForFile : "") + ","
                        + InstPower.ToString("0.0000e0") + "," + ProtocolStatusText + "," + StatusString;
                    if (ResultsLogFile != null)
                    {
                        try { ResultsLogFile.WriteLine(strToWriteToFile); }
                        catch { }
                    }
                    //temperature log update
                    if (PrintRequestFlag2)
                        UpdateLogFiles();
                    if (PrintRequestFlag1_PulsesLog)
                    {
                        PrintRequestFlag1_PulsesLog = false;
                        String PulseFileString = TimeStampString
                        + TempForFile;
                        if (PulsesLogFile != null)
                        {
                            try { PulsesLogFile.WriteLine(PulseFileString); }
                            catch { }
                        }
                    }
                }
#endregion
            }
            else
            {
                interval = demoMeasurement();
            }

            // The non-short-circuit | still runs the link check in demo mode. Without either
            // condition the timer stays stopped and the loop ends here.
            if (GlobalF.CheckLinkConnectionStatus() | DemoToolStripMenuItem.Checked)
            {
                MeasurementTimerAct(true, interval);
            }
        }
        //Pulse mode---------------------------
        private String PrepareDataFromStringToDisplay(String ST, out double fDATA, String Unit)
        {
            // Parses a mantissa-exponent string and passes the value, its power of ten and 4
            // digits to General.EngineeringFormat. For example, '1.2345E-3' gives fDATA =
            // 0.0012345 and the string '1E-3', i.e. 0.001. With no 'E', Substring(-1) throws; a
            // non-number throws too. In either case the raw text is returned padded with spaces,
            // and fDATA keeps whatever was parsed before the failure.
            String displayText = "";
            fDATA = 0;
            try
            {
                fDATA = Convert.ToDouble(ST);

                string powerOfTenText = "1" + ST.Substring(ST.IndexOf('E'));
                double powerOfTen = Convert.ToDouble(powerOfTenText);
                displayText = General.EngineeringFormat(fDATA, powerOfTen, 4) + Unit;
            }
            catch { displayText = " " + ST + " " + Unit; }
            return displayText;
        }
        /// <summary>
        /// Sends a query and formats its reply with the first character dropped. A failed send
        /// returns an empty string and 0.
        /// </summary>
        private String PrepareDataFromCommandToDisplay(String comm, out double fDATA, String Unit)
        {
            fDATA = 0;
            String displayText = "";
            String AnswerStr="";
            if (GlobalF.SendCommand(comm, "*", out AnswerStr, false))
            {
                displayText = PrepareDataFromStringToDisplay(AnswerStr.Substring(1), out fDATA, Unit);
            }
            return displayText;
        }//---------------------------

        /// <summary>
        /// Detaches first, so enabling never attaches the handler twice. Disabling leaves the old
        /// Interval unchanged, and demo PRINT reads that value back.
        /// </summary>
        private void MeasurementTimerAct(bool ENABLE, int Interval)
        {
            TimerGeneral.Tick -= new System.EventHandler(StartMeasurement_Event); //unsubscribe
            TimerGeneral.Enabled = ENABLE;
            if (TimerGeneral.Enabled)
            {
                TimerGeneral.Interval = Interval;
                TimerGeneral.Tick += new System.EventHandler(StartMeasurement_Event); //subscribe
            }
        }
        /// <summary>
        /// Every measurement tick runs the same procedure as the Start button.
        /// </summary>
        private void StartMeasurement_Event(object sender, System.EventArgs e)
        {
            ReadMeasurementEnergyThermoProcedure();
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            ReadMeasurementEnergyThermoProcedure();
        }
        /// <summary>
        /// Stopping also detaches the tick handler, so a later enable must go through
        /// MeasurementTimerAct.
        /// </summary>
        public void StopMeasurement()
        {
            MeasurementTimerAct(false, 0);
        }
        /// <summary>
        /// First tick after 100 ms. Marks MEASUREMENT so rows are logged.
        /// </summary>
        public void StartMeasurement()
        {
            MeasurementTimerAct(true, 100);
            ApplSt = ApplicationState.MEASUREMENT;
        }

        /// <summary>
        /// Stops polling and sets IDLE, so a later press of Start polls without logging.
        /// </summary>
        private void StopButton_Click(object sender, EventArgs e)
        {
            this.StopMeasurement();
            ApplSt = ApplicationState.IDLE;
        }


        /// <summary>
        /// Menu->Options->Demo
        /// </summary>
        private void demoToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Turning demo on starts the loop even with no device. Each tick then calls
            // demoMeasurement instead of polling the device.
            if (DemoToolStripMenuItem.Checked)
            {
                StartMeasurement();
                DevelopmentToolGroupBox.Visible = false;
            }
        }

        /// <summary>
        /// Menu->Options->Terminal
        /// terminal window is visible
        /// </summary>
        private void terminalToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            MainWindChangeSize();
        }
        /// <summary>
        /// The height is the bottom edge of the lowest visible panel plus 50: the terminal if
        /// shown, else instantaneous power, else the pro-mode box. A visible development box
        /// overrides all of these. With pro mode shown and both options off: 193 + 150 + 50 = 393.
        /// With the pro box hidden and both options off, no branch matches and the height stays at
        /// the pro box's top plus 50.
        /// </summary>
        private void MainWindChangeSize()
        {
            int normalWindSize = ProModeGroupBox.Location.Y;
            CommandTermGroupBox.Visible = TerminalToolStripMenuItem.Checked;
            InstantaneousPowerGroupBox.Visible = InstantaneousPowerStripMenuItem.Checked;

            if (ProModeGroupBox.Visible && InstantaneousPowerStripMenuItem.Checked && TerminalToolStripMenuItem.Checked)
                normalWindSize = CommandTermGroupBox.Location.Y + CommandTermGroupBox.Size.Height;
            else if (ProModeGroupBox.Visible && InstantaneousPowerStripMenuItem.Checked && !TerminalToolStripMenuItem.Checked)
                normalWindSize = InstantaneousPowerGroupBox.Location.Y + InstantaneousPowerGroupBox.Size.Height;
            else if (ProModeGroupBox.Visible && !InstantaneousPowerStripMenuItem.Checked && TerminalToolStripMenuItem.Checked)
                normalWindSize = CommandTermGroupBox.Location.Y + CommandTermGroupBox.Size.Height;
            else if (ProModeGroupBox.Visible && !InstantaneousPowerStripMenuItem.Checked && !TerminalToolStripMenuItem.Checked)
                normalWindSize = ProModeGroupBox.Location.Y + ProModeGroupBox.Size.Height;

            else if (!ProModeGroupBox.Visible && InstantaneousPowerStripMenuItem.Checked && TerminalToolStripMenuItem.Checked)
                normalWindSize = CommandTermGroupBox.Location.Y + CommandTermGroupBox.Size.Height;
            else if (!ProModeGroupBox.Visible && InstantaneousPowerStripMenuItem.Checked && !TerminalToolStripMenuItem.Checked)
                normalWindSize = InstantaneousPowerGroupBox.Location.Y + InstantaneousPowerGroupBox.Size.Height;
            else if (!ProModeGroupBox.Visible && !InstantaneousPowerStripMenuItem.Checked && TerminalToolStripMenuItem.Checked)
                normalWindSize = CommandTermGroupBox.Location.Y + CommandTermGroupBox.Size.Height;

            if (DevelopmentToolGroupBox.Visible)
                normalWindSize = DevelopmentToolGroupBox.Location.Y + DevelopmentToolGroupBox.Size.Height;
            normalWindSize += 50;
            Size = new Size(Size.Width, normalWindSize);
        }
        /// <summary>
        /// Menu->Help->FirmwareUpgrade
        /// </summary>
        private void firmwareUpgradeToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            StartUpgrade();
        }
        /// <summary>
        /// Stops polling and marks FIRMWARE_UPGRADE, which makes the polling loop and StartReconect
        /// return at once. Control then passes to the upgrade object created here with the
        /// Binary128 method.
        /// </summary>
        public void StartUpgrade()
        {
            StopMeasurement();
            ApplSt = ApplicationState.FIRMWARE_UPGRADE;
            new FirmwarUpgradeClass(this, FirmwarUpgradeClass.UpgradeMethod.Binary128);
        }

        /// <summary>
        /// read device measurement capabilities and pro mode support
        /// </summary>
        private void ReadDeviceProperties()
        {
            // The SC reply picks the panel layout. '?NOT SUPPORTED' means energy only, with no
            // power or exposure labels. '?NOT MEASURING ENERGY' means power only, with the
            // instantaneous panel forced on and energy polling off. Any other reply enables both.
            // A failed send leaves the previous flags. Pro mode needs firmware at least
            // PowerProModeSupportFWverMin and a PE reply of *1.
            InstantaneousPowerGroupBox.Visible = false;


            SP.CoverEn = CoverFunc.CheckCoverSupport();

            String AnswerOfCommand;
            if (GlobalF.SendCommand("SC", "", out AnswerOfCommand))
            {
                if (AnswerOfCommand.Contains("?NOT SUPPORTED"))
                {
                    PulsePowerValueLabel.Enabled = false;
                    PulsePowerLabel.Enabled = false;
                    ExposureTimeLabel.Enabled = false;
                    ExposureTimeValueLabel.Enabled = false;
                    PulseGroupBox.Enabled = true;
                    PulseGroupBox.Visible = true;
                    InstantaneousPowerGroupBox.Visible = false;
                    ThresholdGroupBox.Visible = true;
                    SP.PDtriggerEn = false;
                    SP.EnergyMeasEn = true;
                }
                else if (AnswerOfCommand.Contains("?NOT MEASURING ENERGY"))
                {
                    PulseGroupBox.Enabled = false;
                    InstantaneousPowerGroupBox.Visible = true;
                    ThresholdGroupBox.Visible = false;
                    InstantaneousPowerStripMenuItem.Checked = true;
                    SP.PDtriggerEn = false;
                    SP.EnergyMeasEn = false;
                }
                else
                {
                    PulseGroupBox.Enabled = true;
                    InstantaneousPowerGroupBox.Visible = false;
                    ThresholdGroupBox.Visible = true;
                    SP.PDtriggerEn = true;
                    SP.EnergyMeasEn = true;
                }
            }
            //    Pro Mode Measurement Available?
            LocalDefines.DeviceProp.SupporProMode = false;
            if (LocalDefines.DeviceProp.FWver >= LocalDefines.PowerProModeSupportFWverMin)
            {
                if (GlobalF.SendCommand("PE", "*", out AnswerOfCommand, false))
                {
                    LocalDefines.DeviceProp.SupporProMode = AnswerOfCommand.Contains("*1");
                }
            }
            // The capture box appears and disappears together with the pro-mode box.
            ProModeGroupBox.Visible = PulseCaptureGroupBox.Visible = LocalDefines.DeviceProp.SupporProMode;
            if (LocalDefines.DeviceProp.SupporProMode)
            {
                 // Releases any held pulse data before capture starts, then reads the
                 // exposure-time limit.
                 Pulse_PD_Manage_StopHoldeMode();
                 ProModeMaximumExposureTimeSetup();
            }
        }

        /// <summary>
        /// daq enable option
        /// </summary>
        private void InstantaneousPowerStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows or hides the instantaneous panel and refits the window height.
            InstantaneousPowerGroupBox.Visible = InstantaneousPowerStripMenuItem.Checked;
            MainWindChangeSize();
        }

        /// <summary>
        /// 'Disconnect' does not contain 'Connect' with a capital C, so this case-sensitive test
        /// sends it to the close branch.
        /// </summary>
        private void ConnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(ConnectToolStripMenuItem.Text.Contains("Connect"))
            {
                // Drops a pending reconnect attempt, so StartApplication runs once.
                TimerGeneral.Tick -= new System.EventHandler(TimerApplicationLoad); //unsubscribe
                StartApplication();
                DisableEnableWindElements(true);
            }
            else
            {
                CloseAllFunctions();
                DisableEnableWindElements(false);
            }
            
        }


        /// <summary>
        /// Disabling hides every panel and the Options and Help menus. Enabling shows only four
        /// base items; StartApplication and ReadDeviceProperties restore the rest according to the
        /// device.
        /// </summary>
        private void DisableEnableWindElements(bool enable)
        {
            if(!enable)
            {
                CoverGroupBox.Visible = false;
                ThresholdGroupBox.Visible = false;
                HousingTemperatureGroupBox.Visible = false;
                ProModeGroupBox.Visible = false;
                PulseCaptureGroupBox.Visible = false;
                InstantaneousPowerGroupBox.Visible = false;
                DevelopmentToolGroupBox.Visible = false;
                PulseGroupBox.Visible = false;
                RangeGroupBox.Visible = false;
                WavelengthGroupBox.Visible = false;
                CommandTermGroupBox.Visible = false;
                OptionsToolStripMenuItem.Visible = false;
                HelpToolStripMenuItem.Visible = false;
                ProtocolStatusGroupBox.Visible = false;
            }
            else
            {
                ProtocolStatusGroupBox.Visible = true; 
                PulseGroupBox.Visible = true;
                OptionsToolStripMenuItem.Visible = true;
                HelpToolStripMenuItem.Visible = true;
            }
        }


        /// <summary>
        /// help button event
        /// </summary>
        public static void OpenHelpFile()
        {
            // Opens the last file in the returned array that matches the help pattern in the
            // working directory, using its associated program. No match, or any error, shows the
            // same message.
            String CurrentFileMask = LocalDefines.HelpFileNamePattern;
            String FileDir = Directory.GetCurrentDirectory();
            try
            {
                String[] sFile = Directory.GetFiles(FileDir, CurrentFileMask);
                if (sFile.Length > 0)
                {
                    Process pcs = new Process();
                    pcs.EnableRaisingEvents = false;
                    pcs.StartInfo.FileName = sFile[sFile.Length - 1];
                    pcs.Start();

                }
                else
                    General.WindowMessFomAppl("Help file not found. (" + CurrentFileMask + ")", "Help");
            }
            catch
            {
                General.WindowMessFomAppl("Help file not found. (" + CurrentFileMask + ")", "Help");
            }
        }
        /// <summary>
        /// Open log file folder
        /// </summary>
        public static void OpenLogFolder()
        {
            // Tries Documents\<short app name>\<serial> first, then a folder named by the serial
            // relative to the working directory. Process.Start opens the folder in the shell.
            String logFilesStoreFolder,docsPath;
            try
            {
                docsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), LocalDefines.ApplicationNameShort);
                logFilesStoreFolder = Path.Combine(docsPath, LocalDefines.DeviceProp.SerialNumber.ToString());
                Process.Start(logFilesStoreFolder);
            }
            catch
            {
                try
                {
                    logFilesStoreFolder = Path.Combine("", LocalDefines.DeviceProp.SerialNumber.ToString());
                    Process.Start(logFilesStoreFolder);
                }
                catch
                {
                    General.WindowMessFomAppl("Cannot open folder", "Folder");
                }
            }
        }

        /// <summary>
        /// help button event
        /// </summary>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenHelpFile();
        }

        /// <summary>
        /// The MC reply, minus its first character, goes to the About window as the manufacturer.
        /// It stays empty if the send fails.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String AnswerOfCommand = "";
            String DeviceManufacturer = "";
            if (GlobalF.SendCommand("MC", "*", out AnswerOfCommand))
            {
                DeviceManufacturer = AnswerOfCommand.Substring(1);
            }
            AboutForm AboutF = new AboutForm(LocalDefines.DeviceProp.Name, DeviceManufacturer);
            AboutF.Show();
        }

#region Open log file folder event
        private void openLogFileFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLogFolder();
        }
#endregion
#region demo mode work processor
        /// <summary>
        /// Steps demoEnergySt once per tick and returns the delay before the next tick: 3 s after
        /// IDLE, 3 s after READY, a random 1000–4999 ms after INTEGRATION, and 2 s after PRINT.
        /// </summary>
        private int demoMeasurement()
        {
            int interval = 20;
            Random rndEnergy = new Random();
            switch (demoEnergySt)
            {
                case EnergyReadState.IDLE:
                {
                    EnergyStatusLabel.Text = "STATUS: WAIT";
                    demoEnergySt = EnergyReadState.READY_FOR_TRIGGER;
                    interval = 3000;
                }
                break;
                case EnergyReadState.READY_FOR_TRIGGER:
                {
                    CoverStateLabel.Text = "OPEN";
                    CoverControlButton.Text = "Close";
                    EnergyStatusLabel.Text = "STATUS: READY";
                    demoEnergySt = EnergyReadState.INTEGRATION;
                    interval = 3000;
                }
                break;
                case EnergyReadState.INTEGRATION:
                {
                    EnergyStatusLabel.Text = "STATUS: INTEGRATION";
                    ResetGUI_Values();
                    demoEnergySt = EnergyReadState.PRINT;
                    interval = rndEnergy.Next(1000, 5000);
                }
                break;
                case EnergyReadState.PRINT:
                {
                    PulsePowerValueLabel.Enabled = true;
                    ExposureTimeValueLabel.Enabled = true;
                    PulsePowerLabel.Enabled = true;
                    ExposureTimeLabel.Enabled = true;
                    EnergyStatusLabel.Text = "STATUS: READY";
                    // For example, Next gives 50000, so PulseEnergy = 5000. If integration lasted
                    // 2500 ms, the timer still holds 2500, so exposure shows 2.5 s, power shows
                    // 5000 × 2.5 = 12500 and temperature 25 + 0.5 × 4.6 = 27.3 °C.
                    double PulseEnergy = rndEnergy.Next(10000, 100000) / ProModeMaxExposureTimeOpt2;
                    EnergyValueLabel.Text = General.EngineeringFormat(PulseEnergy, 0.0, 4) + "J";
                    double tVal = TimerGeneral.Interval;
                    ExposureTimeValueLabel.Text = General.EngineeringFormat(tVal / 1000.0, 1.0, 3) + "s";
                    double pVal = PulseEnergy * tVal / 1000.0;
                    PulsePowerValueLabel.Text = General.EngineeringFormat(pVal, 0.0, 4) + "W";
                    double rndTempVal = 25.0 + PulseEnergy / 10000.0 * 4.6;
                    TemperatureValueLabel.Text = rndTempVal.ToString("00.0") + "°C";
                    // Also resets the real energy state, so leaving demo resumes device polling
                    // from IDLE.
                    EnergySt = EnergyReadState.IDLE;
                    demoEnergySt = EnergyReadState.IDLE;
                    interval = 2000;
                }
                break;
                default:
                {
                    EnergyStatusLabel.Text = "STATUS: READY";
                    demoEnergySt = EnergyReadState.IDLE;
                    interval = 3000;
                }
                break;
            }
            return interval;
        }
#endregion

        private void DeviceControlForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window tears down timers, logs and the connection.
            CloseAllFunctions();
        }

        /// <summary>
        /// Runs the cover helper's test procedure from the development box.
        /// </summary>
        private void CoverTestButton_Click(object sender, EventArgs e)
        {
            //test procedure
            CoverFunc.CoverTest();
        }

        /// <summary>
        /// The range index goes to the device 0-based. On success, the shown results clear and both
        /// energy loops restart from IDLE.
        /// </summary>
        private void RangeChoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GlobalF.ChangeRange(RangeChoiceComboBox.SelectedIndex))
            {
                ResetGUI_Values();
                EnergySt = EnergyReadState.IDLE;
                demoEnergySt = EnergyReadState.IDLE;
            }
        }

        /// <summary>
        /// Puts zeros in every result label unless a list reload has cleared NeedResetGUI_flag.
        /// </summary>
        public void ResetGUI_Values()
        {
            if (NeedResetGUI_flag)
            {
                PulsePowerValueLabel.Text = "0.0 W";
                EnergyValueLabel.Text = "0.0 J";
                ExposureTimeValueLabel.Text = "0.0 s";
                PowerProModeLabel.Text = "0.0 W";
                SlopeLabel.Text = "0.0 %";
                RaiseTimeLabel.Text = "0.0 s";
            }
        }
#region Devices properties loader functions
        /// <summary>
        /// GlobalF.ReadRanges supplies the items and the current index. The change handler is
        /// detached before the list is refilled and attached after SelectedIndex is set, so
        /// neither a load nor a reload sends the selection back to the device, and the handler
        /// is attached once. The other two lists do the same.
        /// </summary>
        public void UpdateRanges()
        {
            string[] RangeStrList; //massive for combo box items
            int currentIndex; //selected item index
            if (GlobalF.ReadRanges(out RangeStrList, out currentIndex))
            {
                RangeGroupBox.Visible = true;
                RangeChoiceComboBox.SelectedIndexChanged -= new System.EventHandler(RangeChoiceComboBox_SelectedIndexChanged);
                RangeChoiceComboBox.Items.Clear();
                RangeChoiceComboBox.Items.AddRange(RangeStrList);
                RangeChoiceComboBox.SelectedIndex = currentIndex;
                RangeChoiceComboBox.SelectedIndexChanged += new System.EventHandler(RangeChoiceComboBox_SelectedIndexChanged);
            }
        }
        /// <summary>
        /// Device threshold numbers start at 1, hence the -1 here and the +1 in the change handler.
        /// </summary>
        public void UpdateThresholds()
        {
            string[] StrList; //massive for combo box items
            int currentNumber; //selected item number
            if (GlobalF.ReadThresholds(out StrList, out currentNumber))
            {
                ThresholdGroupBox.Visible = true;
                ThresholdChoiceComboBox.SelectedIndexChanged -= new System.EventHandler(ThresholdChoiceComboBox_SelectedIndexChanged);
                ThresholdChoiceComboBox.Items.Clear();
                ThresholdChoiceComboBox.Items.AddRange(StrList);
                ThresholdChoiceComboBox.SelectedIndex = currentNumber - 1;
                ThresholdChoiceComboBox.SelectedIndexChanged += new System.EventHandler(ThresholdChoiceComboBox_SelectedIndexChanged);
            }
        }
        /// <summary>
        /// Device wavelength numbers start at 1, as with thresholds. The box is hidden when the
        /// list cannot be read.
        /// </summary>
        public void UpdateWavelength()
        {
            string[] StrList; //massive for combo box items
            int currentNumber; //selected item number
            if (GlobalF.ReadWavelengths(out StrList, out currentNumber))
            {
                WavelengthGroupBox.Visible = true;
                WavelengthChoiceComboBox.SelectedIndexChanged -= new System.EventHandler(WavelengthChoiceComboBox_SelectedIndexChanged);
                WavelengthChoiceComboBox.Items.Clear();
                WavelengthChoiceComboBox.Items.AddRange(StrList);
                WavelengthChoiceComboBox.SelectedIndex = currentNumber - 1;
                WavelengthChoiceComboBox.SelectedIndexChanged += new System.EventHandler(WavelengthChoiceComboBox_SelectedIndexChanged);
            }
            else
                WavelengthGroupBox.Visible = false;
        }
#endregion

        /// <summary>
        /// Sends the 1-based wavelength number. On success, the results clear and both energy loops
        /// restart from IDLE.
        /// </summary>
        private void WavelengthChoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GlobalF.ChangeWavelength(WavelengthChoiceComboBox.SelectedIndex+1))
            {
                ResetGUI_Values();
                EnergySt = EnergyReadState.IDLE;
                demoEnergySt = EnergyReadState.IDLE;
            }
        }

        /// <summary>
        /// Sends the 1-based threshold number. On success, the results clear and both energy loops
        /// restart from IDLE.
        /// </summary>
        private void ThresholdChoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GlobalF.ChangeThreshold(ThresholdChoiceComboBox.SelectedIndex+1))
            {
                ResetGUI_Values();
                EnergySt = EnergyReadState.IDLE;
                demoEnergySt = EnergyReadState.IDLE;
            }
        }

        private void ClearReasltButton_Click(object sender, EventArgs e)
        {
            ResetGUI_Values();
        }


        #region Pulse mode---------------------------->
        /// <summary>
        /// Opens the curve window to the right of the main window with the same height, titled with
        /// the firmware version.
        /// </summary>
        private void PulsePowerChartOpen(LineItem PD_LINE,LineItem ROI_LINE, String info)
        {
            GraphsPulsePower = new Chart(PD_LINE, "Power(W)", info, ROI_LINE, "*in region marked by blue markers");
            GraphsPulsePower.Show();
            GraphsPulsePower.Location = new System.Drawing.Point(this.Location.X + this.Size.Width + 10, this.Location.Y);
            GraphsPulsePower.Size = new Size(GraphsPulsePower.Size.Width, this.Size.Height);
            GraphsPulsePower.Text = "Graph. " + this.Text + " F/W: " + LocalDefines.DeviceProp.FWver.ToString("0.00");
        }
        /// <summary>
        /// Only the live power chart restores the button text; closing a pulse chart changes
        /// nothing here.
        /// </summary>
        private void GraphsChartClose(object sender, FormClosedEventArgs e)
        {
            if (sender == GraphsInstantaneousPower) buttonOpenChart.Text = "Chart";
        }

        #region Pulse Mode have and internal State Machine

        #region State Machine function
        /// <summary>
        /// Timer event. Call Pulse Mode SM procedure.
        /// </summary>
        private void PulseCuptureTimerEvent(object sender, System.EventArgs e)
        {
            // One-shot: the handler detaches and stops the timer before repainting, so one request
            // gives one repaint.
            PulseCuptureTimer.Tick -= new System.EventHandler(PulseCuptureTimerEvent); //unsubscribe
            PulseCuptureTimer.Enabled = false; //Timer Disable
            PulseCuptureSM();
        }
        /// <summary>
        /// request call Pulse Mode SM procedure through timer.
        /// </summary>
        /// <param name="interval">timer interval</param>
        public void PulseCuptureSM_StartTimer(int interval)
        {
            // Calling again before the tick fires replaces the pending interval, so several state
            // changes within one tick cause a single repaint.
            PulseCuptureTimer.Tick -= new System.EventHandler(PulseCuptureTimerEvent); //unsubscribe
            PulseCuptureTimer.Interval = interval;
            PulseCuptureTimer.Enabled = true; //Timer Enable
            PulseCuptureTimer.Tick += new System.EventHandler(PulseCuptureTimerEvent); //subscribe
        }
        /// <summary>
        /// Changed by the energy loop, the capture button and the download step. PulseCuptureSM
        /// only paints it, except in PULSE_DOWNLOAD.
        /// </summary>
        PulseCaptureState PulseCaptureSt = PulseCaptureState.IDLE;
        /// <summary>
        /// Pulse Mode Have a internal Pulse Capture and Download procedure.
        ///             Interface part. this procedure change pulse mode state machine behavior
        /// </summary>
        private void PulseCuptureSM()
        {
            // Paints the label and buttons for the current state. Show Graph is enabled only in
            // IDLE and the disabled state, and only after a finished download. PULSE_DOWNLOAD does
            // real work here: it reads the buffer, moves to IDLE and schedules another repaint.
            if (LocalDefines.DeviceProp.SupporProMode)
                switch (PulseCaptureSt)
                {
                    case PulseCaptureState.IDLE:
                        {
                            labelPulseCaptureState.Text = "Ready";
                            buttonPulseCapture.Text = "Capture Next Pulse";
                            buttonPulseCapture.Enabled = true;
                            buttonPulseGetCurveData.Text = "Show Graph";
                            buttonPulseGetCurveData.Enabled = new_curve_ready;
                        }
                        break;
                    case PulseCaptureState.DISABLE_PULSE_CUPTURE:
                        {
                            labelPulseCaptureState.Text = "Wait";
                            buttonPulseCapture.Text = "Capture Next Pulse";
                            buttonPulseCapture.Enabled = false;
                            buttonPulseGetCurveData.Text = "Show Graph";
                            buttonPulseGetCurveData.Enabled =  new_curve_ready;
                        }
                        break;
                    case PulseCaptureState.WAIT_NEXT_PULSE:
                        {
                            labelPulseCaptureState.Text = "Waiting for next pulse";
                            buttonPulseCapture.Text = "Cancel";
                            buttonPulseCapture.Enabled = true;
                            buttonPulseGetCurveData.Text = "Show Graph";
                            buttonPulseGetCurveData.Enabled = false;
                        }
                        break;
                    case PulseCaptureState.PULSE_MEASURMENT:
                        {
                            labelPulseCaptureState.Text = "Working";
                            buttonPulseCapture.Text = "Capture Next Pulse";
                            buttonPulseCapture.Enabled = false;
                            buttonPulseGetCurveData.Text = "Show Graph";
                            buttonPulseGetCurveData.Enabled = false;

                        }
                        break;
                    case PulseCaptureState.PULSE_DOWNLOAD:
                        {
                            labelPulseCaptureState.Text = "Downloading";
                            buttonPulseCapture.Text = "Capture Next Pulse";
                            buttonPulseCapture.Enabled = false;
                            buttonPulseGetCurveData.Text = "Show Graph";
                            buttonPulseGetCurveData.Enabled = false;
                            PulseReadLastResult();
                            PulseCaptureSt = PulseCaptureState.IDLE;
                            PulseCuptureSM_StartTimer(1);
                        }
                        break;
                }
        }
        #endregion

        #region event of button click in pulse mode
        /// <summary>
        /// The capture button doubles as Cancel. In IDLE or PULSE_DOWNLOAD, GR 1 asks the device to
        /// hold the next pulse, and only a confirming reply moves to WAIT_NEXT_PULSE and marks the
        /// old curve as stale. In WAIT_NEXT_PULSE, GR 3 releases the hold and returns to IDLE.
        /// Other states ignore the click, but a repaint is always scheduled.
        /// </summary>
        private void buttonPulseCapture_Click(object sender, EventArgs e)
        {
            if (!LocalDefines.DeviceProp.SupporProMode)
            {
                PulseCaptureGroupBox.Visible = false;
                return;
            }
            switch (PulseCaptureSt)
            {
                case PulseCaptureState.IDLE:
                case PulseCaptureState.PULSE_DOWNLOAD:
                    {
                        if(Pulse_PD_Manage_StartHoldeModeAfterNextPulse())
                        {
                            PulseCaptureSt = PulseCaptureState.WAIT_NEXT_PULSE;
                            new_curve_ready = false;
                        }
                    }
                    break;
                case PulseCaptureState.WAIT_NEXT_PULSE:
                    {
                        if (Pulse_PD_Manage_StopHoldeMode())
                            PulseCaptureSt = PulseCaptureState.IDLE;
                    }
                    break;
            }
            PulseCuptureSM_StartTimer(1);
        }
        /// <summary>
        /// pulse PD data manager. UNHOLD mode
        /// </summary>
        private bool Pulse_PD_Manage_StopHoldeMode()
        {
            // True only when GR 3 succeeds and its reply contains 'UNHOLD DATA'.
            String AnswerOfCommand;
            if (GlobalF.SendCommand("GR 3", "*", out AnswerOfCommand))
                if (AnswerOfCommand.Contains("UNHOLD DATA"))
                    return true;
            return false;
        }
        /// <summary>
        /// pulse PD data manager. Hold new pulse data
        /// </summary>
        private bool Pulse_PD_Manage_StartHoldeModeAfterNextPulse()
        {
            // True only when GR 1 succeeds and its reply contains 'HOLD NEXT PULSE DATA'.
            String AnswerOfCommand;
            if (GlobalF.SendCommand("GR 1", "*", out AnswerOfCommand))
                if (AnswerOfCommand.Contains("HOLD NEXT PULSE DATA"))
                    return true;
            return false;
        }

        /// <summary>
        /// Shows the stored curve only after a completed download; otherwise the user is warned.
        /// </summary>
        private void buttonPulseShowCurve_Click(object sender, EventArgs e)
        {
            if (new_curve_ready)
                Pulse_LastCurveShow();
            else
            {
                General.WindowMessFomAppl("New data is missing!", this.Text);
            }
        }
        /// <summary>
        /// Red line without symbols for the whole curve, blue star markers for the marked window.
        /// </summary>
        private void Pulse_LastCurveShow()
        {
            LineItem PulseLine = new LineItem(chart_title, chart_points, Color.Red, SymbolType.None);
            LineItem ROI = new LineItem("",chart_ROIpoints,Color.Blue,SymbolType.Star);
            PulsePowerChartOpen(PulseLine, ROI, chart_info);
        }

        /// <summary>
        /// read data from pulse power buffer and CALCULATE of all pulse parameters 
        /// </summary>
        private void PulseReadLastResult()
        {
            // SC 1 2 returns twelve summary fields, and GR 7 returns the raw samples one per line.
            // Sample i becomes time i·dt and power raw × field 8; it is charted and written to a
            // new CSV whose header block repeats the summary fields. Samples in [From, To) form
            // the marked window. Errors show 'Error!', and in every case the hold is released with
            // GR 3 at the end.
            double AveragePower = 0,PulseEnergy = 0,ExposureTime = 0,ProModePower = 0,Slope = 0;
            double RiseTime = 0, RelativePower = 0, RelativeEnergy = 0, RealToRelativeRatio = 0;
            double ZeroLevel = 0;
            int RawLastItem_Pulse = 0;
            int RawLastItem_BeforePulse = 0;
            
            String answerfromDevice = "";
            if (LocalDefines.DeviceProp.SupporProMode)
            {
                chart_points.Clear();
                chart_ROIpoints.Clear();
                chart_info = "";
                String[] strResults = new string[12];
                try
                {
                    if (PulseBufferEmptyFlag())
                        General.WindowMessFomAppl("Buffer Empty!", this.Text);
                    else
                    {
                        //read data from device ---->
#region Power Capture and Parameters Read   
                        if (GlobalF.SendCommand("SC 1 2", "*",out answerfromDevice, false))
                        {
                            answerfromDevice = answerfromDevice.Replace("  ", " ");
                            answerfromDevice = answerfromDevice.Replace("OVER","0");
                            strResults = answerfromDevice.Substring(1).Split(' ');
                            AveragePower = Convert.ToDouble(strResults[0]);
                            PulseEnergy = Convert.ToDouble(strResults[1]);
                            ExposureTime = Convert.ToDouble(strResults[2]);
                            ProModePower = Convert.ToDouble(strResults[3]);
                            Slope = Convert.ToDouble(strResults[4]);
                            RiseTime = Convert.ToDouble(strResults[5]);
                            RelativePower = Convert.ToDouble(strResults[6]);
                            RelativeEnergy = Convert.ToDouble(strResults[7]);
                            RealToRelativeRatio = Convert.ToDouble(strResults[8]);
                            ZeroLevel = Convert.ToDouble(strResults[9]);
                            RawLastItem_Pulse = Convert.ToInt32(strResults[10]);
                            RawLastItem_BeforePulse = Convert.ToInt32(strResults[11]);
                        }
#endregion

                        chart_title = "Pulse at: " + LastPulseStartDataTime.ToString("HH:mm:ss") + "      *in region marked by blue markers";
                        //Buffer data calculating --->
                        ProModeMaximumExposureTimeSetup();
                        // With the 4 s limit, dt = 4.0 / 8000 = 0.0005 s, i.e. 2000 samples per
                        // second. With 10 s, dt = 0.00125 s, i.e. 800 per second.
                        double dt = ProModeMaxExposureTime / ProModeBufferSize;
                        double currentFrequancy = 1.0 / dt;
                        String samplesReply, logText;
                        LocalDefines.ComPortClass.SendCommandLongAnsComPort("GR 7", '*', out samplesReply,out logText);
                        // Strips the framing words and carriage returns, leaving one sample per
                        // line.
                        samplesReply = samplesReply.Replace("start\n", "");
                        samplesReply = samplesReply.Replace("\n*", "");
                        samplesReply = samplesReply.Replace("\r", "");
                        String[] strData = samplesReply.Split('\n');
                        // ':' and '/' are replaced because Windows file names cannot contain them.
                        String strPulseDt = LastPulseStartDataTime.ToString("").Replace(':', '-').Replace('/', '-')+" "; 
                        StreamWriter curve_log_file;
                        // Each captured pulse gets its own CSV, named from field 3 and the pulse
                        // start time.
                        General.CreateFilesAndBackup("Pulse-("+strResults[3]+"W) " + strPulseDt, LocalDefines.DeviceProp.SerialNumber.ToString(), "csv", General.FileStoreFolder.Special, out curve_log_file, 10);
                        try
                        {
                            // Header block of label and value pairs. Test mode appends the six raw
                            // fields.
                            String FileMessage =
                     LastPulseStartDataTime.ToString("") + 
                  "\nAverege Pulse Power(W):," + strResults[0] +
                  "\nEnergy Pulse(J):," + strResults[1] +
                  "\nExposure Time(s):," + strResults[2] +
                  "\nPower (Pro Mode) (W):," + strResults[3] +
                  "\nSlope(%):," + strResults[4] +
                  "\nRise Time(s):," + strResults[5] +"\n"+(testDebugMode?"Relative Power (Pro Mode):,"+strResults[6] +
                  "\nRelative Energy:," + strResults[7] +
                  "\nRatio Real/Relative:," + strResults[8] +
                  "\nZero Level:,"+strResults[9]+
                  "\nPD_PulseBufLastCnt:,"+strResults[10] +
                  "\nPD_BeforePulseBufLastCnt:,"+strResults[11] :"")+"\n";

                            String text_strPower = General.EngineeringFormat(ProModePower, 0.0, 3) + "W";
                            String text_strEnergy = General.EngineeringFormat(PulseEnergy, 0.0, 3) + "J";
                            String text_strTime = General.EngineeringFormat(ExposureTime, 0.0, 3) + "s";
                            String text_strSlope = Slope.ToString("0.00") + "%";
                            String text_strRise = General.EngineeringFormat(RiseTime, 0.0, 3) + "s";
                            chart_info = "Power*: " + text_strPower + " Energy: " + text_strEnergy + " Time: " + text_strTime+ " Slope: "+ text_strSlope + " Rise: " + text_strRise;

                            curve_log_file.Write(FileMessage);
                            // Every zero sample is counted, not only trailing ones, so buffer_size
                            // first becomes the number of non-zero samples. If any zero exists,
                            // one is added back and the result is raised to at least
                            // RawLastItem_BeforePulse + 20. Example: 8000 lines with 5000 zeros
                            // gives 3000, then 3001; with field 11 at 2990 it becomes 3010.
                            buffer_size = strData.Length;
                            for (int q = strData.Length-1; q >= 0; q--)
                            {
                                if (Convert.ToInt32(strData[q],10) == 0)
                                    buffer_size--;
                            }
                            if (buffer_size < strData.Length)
                            {
                                buffer_size++;
                                if (buffer_size < RawLastItem_BeforePulse + 20)
                                {
                                    buffer_size = RawLastItem_BeforePulse + 20;
                                }
                            }
                            else
                                buffer_size = strData.Length;

                            // The marked window ends 10 ms before RawLastItem_Pulse and spans 50
                            // ms. At 2000 samples/s with RawLastItem_Pulse = 3000: To = 3000 − 20
                            // = 2980 and From = 2980 − 100 = 2880, so samples 2880–2979 are
                            // marked. Any negative or reversed bound empties the window.
                            int To = RawLastItem_Pulse - (int)Math.Round(0.01 * currentFrequancy);
                            int From = To - (int)Math.Round(0.05 * currentFrequancy);
                            if ((To < 0) || (To < From) || (From < 0))
                            {
                                To = 0;
                                From = 0;
                            }

                            // Test mode adds the raw value and a millivolt column before the
                            // power.
                            String strHeader = @"Index,Time(s)," + (testDebugMode ? "ADC(raw),Value(mV)," : "") + @"Power(W)";
                            curve_log_file.WriteLine(strHeader);
                            int i;
                            for (i = 0; i < buffer_size; i++)
                            {
                                double currentTime = i * dt;
                                int rawData = Convert.ToInt32(strData[i], 10);
                                // Fixed scale factor feeding only the test-mode millivolt column;
                                // the power uses field 8 instead.
                                double valueMilliVolts = rawData * 5.035477225909819E-5 * 1000.0;
                                double currentPower = rawData * RealToRelativeRatio;
                                chart_points.Add(currentTime, currentPower);
                                if ((i >= From) && (i < To))
                                {//the region marked by blue markers. Last Area in graph
                                    chart_ROIpoints.Add(currentTime, currentPower);
                                }
                                String sampleLine = i.ToString("") +
                                    "," + currentTime.ToString("0.00000") +
                                    "," + (testDebugMode ? rawData.ToString("0")+"," + valueMilliVolts.ToString("0.000") + "," : "") + currentPower.ToString("0.000000E00");
                                curve_log_file.WriteLine(sampleLine);

                            }
                 
                            curve_log_file.Close();
                            // Set only after the whole file is written, so any failure leaves Show
                            // Graph disabled.
                            new_curve_ready = true;
                        }
                        catch { if (curve_log_file != null) curve_log_file.Close(); General.WindowMessFomAppl("Error!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);}

                        //<----

                    }
                }
                catch
                {
                    General.WindowMessFomAppl("Error!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    AveragePower = 0; PulseEnergy = 0; ExposureTime = 0; ProModePower = 0; Slope = 0;
                    RiseTime = 0; RelativePower = 0; RelativeEnergy = 0; RealToRelativeRatio = 0;
                    ZeroLevel = 0;RawLastItem_Pulse = 0;RawLastItem_BeforePulse = 0;
                }
                    
                // Releases the hold whether or not the read succeeded, so the next capture can be
                // requested.
                Pulse_PD_Manage_StopHoldeMode();
            }
            //read data from device <----
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// When the text reads Reset, a press clears the history and restarts the time axis instead
        /// of opening another window.
        /// </summary>
        private void buttonOpenChart_Click(object sender, EventArgs e)
        {
            if (buttonOpenChart.Text == "Reset")
            {
                LinePowerFromTH.Clear();
                GraphsInstantaneousPower.Refresh();
                FirstPointChartFlag = true;
                return;
            }
            try
            {
                LineItem emptyItem = new LineItem("");
                GraphsInstantaneousPower = new Chart(LinePowerFromTH, "Power(W)", "", emptyItem, "");
                GraphsInstantaneousPower.Show();
                GraphsInstantaneousPower.Location = new System.Drawing.Point(this.Location.X + this.Size.Width + 10, this.Location.Y);
                GraphsInstantaneousPower.Size = new Size(GraphsInstantaneousPower.Size.Width, this.Size.Height);
                GraphsInstantaneousPower.Text = "Graph. " + this.Text + " F/W: " + LocalDefines.DeviceProp.FWver.ToString("0.00");
                GraphsInstantaneousPower.FormClosed += new FormClosedEventHandler(GraphsChartClose);
                buttonOpenChart.Text = "Reset";
                return;
            }
            catch { }
        }

        private void buttonTest1(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Falls back to 4 s first, then sends PL. A first field of 1 keeps 4 s, and any other
        /// integer selects 10 s. A failed send or parse keeps 4 s. The label shows the result in
        /// every case.
        /// </summary>
        private void ProModeMaximumExposureTimeSetup()
        {
            ProModeMaxExposureTime = ProModeMaxExposureTimeOpt1;
            String devAns;
            if (GlobalF.SendCommand("PL","*",out devAns))
            {
                try
                {
                    String[] strOut = devAns.Substring(1).Split(' ');
                    int intOut = Convert.ToInt32(strOut[0]);
                    if (intOut != 1)
                        ProModeMaxExposureTime = ProModeMaxExposureTimeOpt2;
                }
                catch { }
            }
            this.labelMaxIrradTimeText.Text = "Maximum Exposure Time " + ProModeMaxExposureTime.ToString("0.0") + "s";
        }
    }
}
