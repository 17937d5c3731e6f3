namespace HeliosControlApplication
{
    partial class DeviceControlForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceControlForm));
            this.CommandTermGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SendCommButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.CommandReply = new System.Windows.Forms.Label();
            this.CommandStringTextBox = new System.Windows.Forms.TextBox();
            this.StepModeTextBox = new System.Windows.Forms.TextBox();
            this.CoverTestButton = new System.Windows.Forms.Button();
            this.DevelopmentToolGroupBox = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.StartButton = new System.Windows.Forms.Button();
            this.CoverControlButton = new System.Windows.Forms.Button();
            this.PulsePowerLabel = new System.Windows.Forms.Label();
            this.EnergyLabel = new System.Windows.Forms.Label();
            this.ExposureTimeLabel = new System.Windows.Forms.Label();
            this.EnergyStatusLabel = new System.Windows.Forms.Label();
            this.ExposureTimeValueLabel = new System.Windows.Forms.Label();
            this.EnergyValueLabel = new System.Windows.Forms.Label();
            this.PulsePowerValueLabel = new System.Windows.Forms.Label();
            this.CoverStateLabel = new System.Windows.Forms.Label();
            this.PulseGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ClearReasltButton = new System.Windows.Forms.Button();
            this.buttonOpenChart = new System.Windows.Forms.Button();
            this.CoverGroupBox = new System.Windows.Forms.GroupBox();
            this.InstantaneousPowerGroupBox = new System.Windows.Forms.GroupBox();
            this.InstantaneousPowerValueLabel = new System.Windows.Forms.Label();
            this.InstantaneousPowerStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLogFileFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Main_Menu = new System.Windows.Forms.MenuStrip();
            this.OptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TerminalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FirmwareUpgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TemperatureValueLabel = new System.Windows.Forms.Label();
            this.HousingTemperatureGroupBox = new System.Windows.Forms.GroupBox();
            this.ProtocolStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.ProtocolStatusIndicatorTrans = new System.Windows.Forms.PictureBox();
            this.ProtocolLogo_Profinet = new System.Windows.Forms.PictureBox();
            this.ProtocolLogo_EthernetIP = new System.Windows.Forms.PictureBox();
            this.ProtocolLogo_EtherCAT = new System.Windows.Forms.PictureBox();
            this.ProtocolStatusIndicatorGREEN = new System.Windows.Forms.PictureBox();
            this.ProtocolStatusIndicatorRED = new System.Windows.Forms.PictureBox();
            this.RangeGroupBox = new System.Windows.Forms.GroupBox();
            this.RangeChoiceComboBox = new System.Windows.Forms.ComboBox();
            this.ThresholdGroupBox = new System.Windows.Forms.GroupBox();
            this.ThresholdChoiceComboBox = new System.Windows.Forms.ComboBox();
            this.WavelengthGroupBox = new System.Windows.Forms.GroupBox();
            this.WavelengthChoiceComboBox = new System.Windows.Forms.ComboBox();
            this.ProModeGroupBox = new System.Windows.Forms.GroupBox();
            this.labelMaxIrradTimeText = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SlopeLabel = new System.Windows.Forms.Label();
            this.RaiseTimeLabel = new System.Windows.Forms.Label();
            this.PowerProModeLabel = new System.Windows.Forms.Label();
            this.PulseCaptureGroupBox = new System.Windows.Forms.GroupBox();
            this.CaptureAutoModeCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonPulseGetCurveData = new System.Windows.Forms.Button();
            this.labelPulseCaptureState = new System.Windows.Forms.Label();
            this.buttonPulseCapture = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.CommandTermGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.DevelopmentToolGroupBox.SuspendLayout();
            this.PulseGroupBox.SuspendLayout();
            this.CoverGroupBox.SuspendLayout();
            this.InstantaneousPowerGroupBox.SuspendLayout();
            this.Main_Menu.SuspendLayout();
            this.HousingTemperatureGroupBox.SuspendLayout();
            this.ProtocolStatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolStatusIndicatorTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolLogo_Profinet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolLogo_EthernetIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolLogo_EtherCAT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolStatusIndicatorGREEN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolStatusIndicatorRED)).BeginInit();
            this.RangeGroupBox.SuspendLayout();
            this.ThresholdGroupBox.SuspendLayout();
            this.WavelengthGroupBox.SuspendLayout();
            this.ProModeGroupBox.SuspendLayout();
            this.PulseCaptureGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // CommandTermGroupBox
            // 
            this.CommandTermGroupBox.Controls.Add(this.groupBox2);
            this.CommandTermGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CommandTermGroupBox.Location = new System.Drawing.Point(7, 395);
            this.CommandTermGroupBox.Name = "CommandTermGroupBox";
            this.CommandTermGroupBox.Size = new System.Drawing.Size(643, 71);
            this.CommandTermGroupBox.TabIndex = 74;
            this.CommandTermGroupBox.TabStop = false;
            this.CommandTermGroupBox.Text = "Terminal";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SendCommButton);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.CommandReply);
            this.groupBox2.Controls.Add(this.CommandStringTextBox);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.groupBox2.Location = new System.Drawing.Point(11, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(612, 43);
            this.groupBox2.TabIndex = 100;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Send Command";
            // 
            // SendCommButton
            // 
            this.SendCommButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.SendCommButton.Location = new System.Drawing.Point(75, 16);
            this.SendCommButton.Name = "SendCommButton";
            this.SendCommButton.Size = new System.Drawing.Size(41, 22);
            this.SendCommButton.TabIndex = 11;
            this.SendCommButton.Text = "Send";
            this.SendCommButton.UseVisualStyleBackColor = true;
            this.SendCommButton.Click += new System.EventHandler(this.SendCommButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(10, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "$";
            // 
            // CommandReply
            // 
            this.CommandReply.AutoSize = true;
            this.CommandReply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CommandReply.Location = new System.Drawing.Point(122, 19);
            this.CommandReply.Name = "CommandReply";
            this.CommandReply.Size = new System.Drawing.Size(10, 13);
            this.CommandReply.TabIndex = 10;
            this.CommandReply.Text = ":";
            // 
            // CommandStringTextBox
            // 
            this.CommandStringTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CommandStringTextBox.Location = new System.Drawing.Point(23, 16);
            this.CommandStringTextBox.Name = "CommandStringTextBox";
            this.CommandStringTextBox.Size = new System.Drawing.Size(49, 20);
            this.CommandStringTextBox.TabIndex = 8;
            this.CommandStringTextBox.Text = "VE 1";
            this.CommandStringTextBox.DoubleClick += new System.EventHandler(this.SendCommButton_Click);
            this.CommandStringTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CommandStringTextBox_KeyDown);
            // 
            // StepModeTextBox
            // 
            this.StepModeTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.StepModeTextBox.Location = new System.Drawing.Point(216, 13);
            this.StepModeTextBox.Name = "StepModeTextBox";
            this.StepModeTextBox.Size = new System.Drawing.Size(19, 20);
            this.StepModeTextBox.TabIndex = 102;
            this.StepModeTextBox.Text = "0";
            // 
            // CoverTestButton
            // 
            this.CoverTestButton.BackColor = System.Drawing.SystemColors.Control;
            this.CoverTestButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CoverTestButton.Location = new System.Drawing.Point(123, 15);
            this.CoverTestButton.Name = "CoverTestButton";
            this.CoverTestButton.Size = new System.Drawing.Size(88, 20);
            this.CoverTestButton.TabIndex = 101;
            this.CoverTestButton.Text = "Cover Test";
            this.CoverTestButton.UseVisualStyleBackColor = false;
            this.CoverTestButton.Click += new System.EventHandler(this.CoverTestButton_Click);
            // 
            // DevelopmentToolGroupBox
            // 
            this.DevelopmentToolGroupBox.Controls.Add(this.button2);
            this.DevelopmentToolGroupBox.Controls.Add(this.button1);
            this.DevelopmentToolGroupBox.Controls.Add(this.StepModeTextBox);
            this.DevelopmentToolGroupBox.Controls.Add(this.StopButton);
            this.DevelopmentToolGroupBox.Controls.Add(this.CoverTestButton);
            this.DevelopmentToolGroupBox.Controls.Add(this.StartButton);
            this.DevelopmentToolGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.DevelopmentToolGroupBox.Location = new System.Drawing.Point(7, 478);
            this.DevelopmentToolGroupBox.Name = "DevelopmentToolGroupBox";
            this.DevelopmentToolGroupBox.Size = new System.Drawing.Size(643, 41);
            this.DevelopmentToolGroupBox.TabIndex = 100;
            this.DevelopmentToolGroupBox.TabStop = false;
            this.DevelopmentToolGroupBox.Text = "Development Tools";
            this.DevelopmentToolGroupBox.Visible = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button2.Location = new System.Drawing.Point(545, 13);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(48, 20);
            this.button2.TabIndex = 104;
            this.button2.Text = "Test2";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Location = new System.Drawing.Point(468, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(48, 20);
            this.button1.TabIndex = 103;
            this.button1.Text = "Test1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.buttonTest1);
            // 
            // StopButton
            // 
            this.StopButton.BackColor = System.Drawing.SystemColors.Control;
            this.StopButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StopButton.Location = new System.Drawing.Point(7, 15);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(49, 20);
            this.StopButton.TabIndex = 93;
            this.StopButton.Text = "Stop";
            this.StopButton.UseVisualStyleBackColor = false;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // StartButton
            // 
            this.StartButton.BackColor = System.Drawing.SystemColors.Control;
            this.StartButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StartButton.Location = new System.Drawing.Point(61, 15);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(57, 20);
            this.StartButton.TabIndex = 94;
            this.StartButton.Text = "Start";
            this.StartButton.UseVisualStyleBackColor = false;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // CoverControlButton
            // 
            this.CoverControlButton.BackColor = System.Drawing.SystemColors.Control;
            this.CoverControlButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CoverControlButton.Location = new System.Drawing.Point(4, 15);
            this.CoverControlButton.Name = "CoverControlButton";
            this.CoverControlButton.Size = new System.Drawing.Size(57, 24);
            this.CoverControlButton.TabIndex = 82;
            this.CoverControlButton.Text = "Open";
            this.CoverControlButton.UseVisualStyleBackColor = false;
            // 
            // PulsePowerLabel
            // 
            this.PulsePowerLabel.AutoSize = true;
            this.PulsePowerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulsePowerLabel.Location = new System.Drawing.Point(1, 16);
            this.PulsePowerLabel.Name = "PulsePowerLabel";
            this.PulsePowerLabel.Size = new System.Drawing.Size(131, 39);
            this.PulsePowerLabel.TabIndex = 83;
            this.PulsePowerLabel.Text = "Power:";
            // 
            // EnergyLabel
            // 
            this.EnergyLabel.AutoSize = true;
            this.EnergyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.EnergyLabel.Location = new System.Drawing.Point(1, 99);
            this.EnergyLabel.Name = "EnergyLabel";
            this.EnergyLabel.Size = new System.Drawing.Size(144, 39);
            this.EnergyLabel.TabIndex = 84;
            this.EnergyLabel.Text = "Energy:";
            // 
            // ExposureTimeLabel
            // 
            this.ExposureTimeLabel.AutoSize = true;
            this.ExposureTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ExposureTimeLabel.Location = new System.Drawing.Point(8, 77);
            this.ExposureTimeLabel.Name = "ExposureTimeLabel";
            this.ExposureTimeLabel.Size = new System.Drawing.Size(137, 20);
            this.ExposureTimeLabel.TabIndex = 85;
            this.ExposureTimeLabel.Text = "Exposure Time :";
            // 
            // EnergyStatusLabel
            // 
            this.EnergyStatusLabel.AutoSize = true;
            this.EnergyStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.EnergyStatusLabel.Location = new System.Drawing.Point(8, 138);
            this.EnergyStatusLabel.Name = "EnergyStatusLabel";
            this.EnergyStatusLabel.Size = new System.Drawing.Size(132, 20);
            this.EnergyStatusLabel.TabIndex = 86;
            this.EnergyStatusLabel.Text = "STATUS: WAIT";
            // 
            // ExposureTimeValueLabel
            // 
            this.ExposureTimeValueLabel.AutoSize = true;
            this.ExposureTimeValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ExposureTimeValueLabel.Location = new System.Drawing.Point(185, 77);
            this.ExposureTimeValueLabel.Name = "ExposureTimeValueLabel";
            this.ExposureTimeValueLabel.Size = new System.Drawing.Size(48, 20);
            this.ExposureTimeValueLabel.TabIndex = 89;
            this.ExposureTimeValueLabel.Text = "0.0 s";
            // 
            // EnergyValueLabel
            // 
            this.EnergyValueLabel.AutoSize = true;
            this.EnergyValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.EnergyValueLabel.Location = new System.Drawing.Point(147, 99);
            this.EnergyValueLabel.Name = "EnergyValueLabel";
            this.EnergyValueLabel.Size = new System.Drawing.Size(87, 39);
            this.EnergyValueLabel.TabIndex = 88;
            this.EnergyValueLabel.Text = "0.0J";
            // 
            // PulsePowerValueLabel
            // 
            this.PulsePowerValueLabel.AutoSize = true;
            this.PulsePowerValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulsePowerValueLabel.Location = new System.Drawing.Point(147, 16);
            this.PulsePowerValueLabel.Name = "PulsePowerValueLabel";
            this.PulsePowerValueLabel.Size = new System.Drawing.Size(102, 39);
            this.PulsePowerValueLabel.TabIndex = 87;
            this.PulsePowerValueLabel.Text = "0.0W";
            // 
            // CoverStateLabel
            // 
            this.CoverStateLabel.AutoSize = true;
            this.CoverStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CoverStateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CoverStateLabel.Location = new System.Drawing.Point(64, 16);
            this.CoverStateLabel.Name = "CoverStateLabel";
            this.CoverStateLabel.Size = new System.Drawing.Size(56, 24);
            this.CoverStateLabel.TabIndex = 90;
            this.CoverStateLabel.Text = "State";
            // 
            // PulseGroupBox
            // 
            this.PulseGroupBox.Controls.Add(this.label5);
            this.PulseGroupBox.Controls.Add(this.ClearReasltButton);
            this.PulseGroupBox.Controls.Add(this.PulsePowerLabel);
            this.PulseGroupBox.Controls.Add(this.EnergyLabel);
            this.PulseGroupBox.Controls.Add(this.PulsePowerValueLabel);
            this.PulseGroupBox.Controls.Add(this.EnergyValueLabel);
            this.PulseGroupBox.Controls.Add(this.ExposureTimeValueLabel);
            this.PulseGroupBox.Controls.Add(this.EnergyStatusLabel);
            this.PulseGroupBox.Controls.Add(this.ExposureTimeLabel);
            this.PulseGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulseGroupBox.Location = new System.Drawing.Point(315, 29);
            this.PulseGroupBox.Name = "PulseGroupBox";
            this.PulseGroupBox.Size = new System.Drawing.Size(335, 160);
            this.PulseGroupBox.TabIndex = 96;
            this.PulseGroupBox.TabStop = false;
            this.PulseGroupBox.Text = "Pulse";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label5.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label5.Location = new System.Drawing.Point(8, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(151, 15);
            this.label5.TabIndex = 107;
            this.label5.Text = "Averaged over entire pulse";
            // 
            // ClearReasltButton
            // 
            this.ClearReasltButton.BackColor = System.Drawing.SystemColors.Control;
            this.ClearReasltButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ClearReasltButton.Location = new System.Drawing.Point(280, 136);
            this.ClearReasltButton.Name = "ClearReasltButton";
            this.ClearReasltButton.Size = new System.Drawing.Size(49, 20);
            this.ClearReasltButton.TabIndex = 103;
            this.ClearReasltButton.Text = "Clear";
            this.ClearReasltButton.UseVisualStyleBackColor = false;
            this.ClearReasltButton.Click += new System.EventHandler(this.ClearReasltButton_Click);
            // 
            // buttonOpenChart
            // 
            this.buttonOpenChart.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOpenChart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonOpenChart.Location = new System.Drawing.Point(280, 26);
            this.buttonOpenChart.Name = "buttonOpenChart";
            this.buttonOpenChart.Size = new System.Drawing.Size(49, 21);
            this.buttonOpenChart.TabIndex = 106;
            this.buttonOpenChart.Text = "Chart";
            this.buttonOpenChart.UseVisualStyleBackColor = false;
            this.buttonOpenChart.Visible = false;
            this.buttonOpenChart.Click += new System.EventHandler(this.buttonOpenChart_Click);
            // 
            // CoverGroupBox
            // 
            this.CoverGroupBox.Controls.Add(this.CoverStateLabel);
            this.CoverGroupBox.Controls.Add(this.CoverControlButton);
            this.CoverGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CoverGroupBox.Location = new System.Drawing.Point(115, 118);
            this.CoverGroupBox.Name = "CoverGroupBox";
            this.CoverGroupBox.Size = new System.Drawing.Size(196, 46);
            this.CoverGroupBox.TabIndex = 97;
            this.CoverGroupBox.TabStop = false;
            this.CoverGroupBox.Text = "Cover";
            // 
            // InstantaneousPowerGroupBox
            // 
            this.InstantaneousPowerGroupBox.Controls.Add(this.InstantaneousPowerValueLabel);
            this.InstantaneousPowerGroupBox.Controls.Add(this.buttonOpenChart);
            this.InstantaneousPowerGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.InstantaneousPowerGroupBox.Location = new System.Drawing.Point(315, 343);
            this.InstantaneousPowerGroupBox.Name = "InstantaneousPowerGroupBox";
            this.InstantaneousPowerGroupBox.Size = new System.Drawing.Size(335, 54);
            this.InstantaneousPowerGroupBox.TabIndex = 98;
            this.InstantaneousPowerGroupBox.TabStop = false;
            this.InstantaneousPowerGroupBox.Text = "Instantaneous Power";
            this.InstantaneousPowerGroupBox.Visible = false;
            // 
            // InstantaneousPowerValueLabel
            // 
            this.InstantaneousPowerValueLabel.AutoSize = true;
            this.InstantaneousPowerValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.InstantaneousPowerValueLabel.Location = new System.Drawing.Point(7, 14);
            this.InstantaneousPowerValueLabel.Name = "InstantaneousPowerValueLabel";
            this.InstantaneousPowerValueLabel.Size = new System.Drawing.Size(86, 33);
            this.InstantaneousPowerValueLabel.TabIndex = 87;
            this.InstantaneousPowerValueLabel.Text = "0.0W";
            // 
            // InstantaneousPowerStripMenuItem
            // 
            this.InstantaneousPowerStripMenuItem.CheckOnClick = true;
            this.InstantaneousPowerStripMenuItem.Name = "InstantaneousPowerStripMenuItem";
            this.InstantaneousPowerStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.InstantaneousPowerStripMenuItem.Text = "Instantaneous Power";
            this.InstantaneousPowerStripMenuItem.Click += new System.EventHandler(this.InstantaneousPowerStripMenuItem_Click);
            // 
            // OpenLogFileFolderToolStripMenuItem
            // 
            this.OpenLogFileFolderToolStripMenuItem.Name = "OpenLogFileFolderToolStripMenuItem";
            this.OpenLogFileFolderToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.OpenLogFileFolderToolStripMenuItem.Text = "Open Log File Folder";
            this.OpenLogFileFolderToolStripMenuItem.Click += new System.EventHandler(this.openLogFileFolderToolStripMenuItem_Click);
            // 
            // ConnectToolStripMenuItem
            // 
            this.ConnectToolStripMenuItem.Name = "ConnectToolStripMenuItem";
            this.ConnectToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.ConnectToolStripMenuItem.Text = "Connect";
            this.ConnectToolStripMenuItem.Click += new System.EventHandler(this.ConnectToolStripMenuItem_Click);
            // 
            // Main_Menu
            // 
            this.Main_Menu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.Main_Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectToolStripMenuItem,
            this.OptionsToolStripMenuItem,
            this.HelpToolStripMenuItem});
            this.Main_Menu.Location = new System.Drawing.Point(0, 0);
            this.Main_Menu.Name = "Main_Menu";
            this.Main_Menu.Size = new System.Drawing.Size(656, 24);
            this.Main_Menu.TabIndex = 81;
            this.Main_Menu.Text = "MainMenu";
            // 
            // OptionsToolStripMenuItem
            // 
            this.OptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TerminalToolStripMenuItem,
            this.InstantaneousPowerStripMenuItem,
            this.OpenLogFileFolderToolStripMenuItem,
            this.DemoToolStripMenuItem});
            this.OptionsToolStripMenuItem.Name = "OptionsToolStripMenuItem";
            this.OptionsToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.OptionsToolStripMenuItem.Text = "Options";
            // 
            // TerminalToolStripMenuItem
            // 
            this.TerminalToolStripMenuItem.CheckOnClick = true;
            this.TerminalToolStripMenuItem.Name = "TerminalToolStripMenuItem";
            this.TerminalToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.TerminalToolStripMenuItem.Text = "Terminal";
            this.TerminalToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.terminalToolStripMenuItem_CheckStateChanged);
            // 
            // DemoToolStripMenuItem
            // 
            this.DemoToolStripMenuItem.CheckOnClick = true;
            this.DemoToolStripMenuItem.Name = "DemoToolStripMenuItem";
            this.DemoToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.DemoToolStripMenuItem.Text = "Demo";
            this.DemoToolStripMenuItem.Visible = false;
            this.DemoToolStripMenuItem.CheckedChanged += new System.EventHandler(this.demoToolStripMenuItem_CheckedChanged);
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ManualToolStripMenuItem,
            this.FirmwareUpgradeToolStripMenuItem,
            this.AboutToolStripMenuItem});
            this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            this.HelpToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.HelpToolStripMenuItem.Text = "Help";
            // 
            // ManualToolStripMenuItem
            // 
            this.ManualToolStripMenuItem.Name = "ManualToolStripMenuItem";
            this.ManualToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ManualToolStripMenuItem.Text = "Manual";
            this.ManualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // FirmwareUpgradeToolStripMenuItem
            // 
            this.FirmwareUpgradeToolStripMenuItem.Name = "FirmwareUpgradeToolStripMenuItem";
            this.FirmwareUpgradeToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.FirmwareUpgradeToolStripMenuItem.Text = "Firmware Upgrade";
            this.FirmwareUpgradeToolStripMenuItem.Click += new System.EventHandler(this.firmwareUpgradeToolStripMenuItem_Click_1);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.AboutToolStripMenuItem.Text = "About";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // TemperatureValueLabel
            // 
            this.TemperatureValueLabel.AutoSize = true;
            this.TemperatureValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.TemperatureValueLabel.Location = new System.Drawing.Point(13, 17);
            this.TemperatureValueLabel.Name = "TemperatureValueLabel";
            this.TemperatureValueLabel.Size = new System.Drawing.Size(37, 20);
            this.TemperatureValueLabel.TabIndex = 92;
            this.TemperatureValueLabel.Text = "0°C";
            // 
            // HousingTemperatureGroupBox
            // 
            this.HousingTemperatureGroupBox.Controls.Add(this.TemperatureValueLabel);
            this.HousingTemperatureGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.HousingTemperatureGroupBox.Location = new System.Drawing.Point(115, 73);
            this.HousingTemperatureGroupBox.Name = "HousingTemperatureGroupBox";
            this.HousingTemperatureGroupBox.Size = new System.Drawing.Size(196, 45);
            this.HousingTemperatureGroupBox.TabIndex = 99;
            this.HousingTemperatureGroupBox.TabStop = false;
            this.HousingTemperatureGroupBox.Text = "Housing Temperature";
            this.HousingTemperatureGroupBox.Visible = false;
            // 
            // ProtocolStatusGroupBox
            // 
            this.ProtocolStatusGroupBox.Controls.Add(this.ProtocolStatusIndicatorTrans);
            this.ProtocolStatusGroupBox.Controls.Add(this.ProtocolLogo_Profinet);
            this.ProtocolStatusGroupBox.Controls.Add(this.ProtocolLogo_EthernetIP);
            this.ProtocolStatusGroupBox.Controls.Add(this.ProtocolLogo_EtherCAT);
            this.ProtocolStatusGroupBox.Controls.Add(this.ProtocolStatusIndicatorGREEN);
            this.ProtocolStatusGroupBox.Controls.Add(this.ProtocolStatusIndicatorRED);
            this.ProtocolStatusGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ProtocolStatusGroupBox.Location = new System.Drawing.Point(12, 73);
            this.ProtocolStatusGroupBox.Name = "ProtocolStatusGroupBox";
            this.ProtocolStatusGroupBox.Size = new System.Drawing.Size(95, 91);
            this.ProtocolStatusGroupBox.TabIndex = 100;
            this.ProtocolStatusGroupBox.TabStop = false;
            this.ProtocolStatusGroupBox.Text = "Industrial Protocol Status";
            // 
            // ProtocolStatusIndicatorTrans
            // 
            this.ProtocolStatusIndicatorTrans.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolStatusIndicatorTrans.Image")));
            this.ProtocolStatusIndicatorTrans.Location = new System.Drawing.Point(70, 13);
            this.ProtocolStatusIndicatorTrans.Name = "ProtocolStatusIndicatorTrans";
            this.ProtocolStatusIndicatorTrans.Size = new System.Drawing.Size(16, 16);
            this.ProtocolStatusIndicatorTrans.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ProtocolStatusIndicatorTrans.TabIndex = 105;
            this.ProtocolStatusIndicatorTrans.TabStop = false;
            // 
            // ProtocolLogo_Profinet
            // 
            this.ProtocolLogo_Profinet.ErrorImage = null;
            this.ProtocolLogo_Profinet.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolLogo_Profinet.Image")));
            this.ProtocolLogo_Profinet.Location = new System.Drawing.Point(12, 44);
            this.ProtocolLogo_Profinet.Name = "ProtocolLogo_Profinet";
            this.ProtocolLogo_Profinet.Size = new System.Drawing.Size(70, 41);
            this.ProtocolLogo_Profinet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ProtocolLogo_Profinet.TabIndex = 107;
            this.ProtocolLogo_Profinet.TabStop = false;
            this.ProtocolLogo_Profinet.Visible = false;
            // 
            // ProtocolLogo_EthernetIP
            // 
            this.ProtocolLogo_EthernetIP.ErrorImage = null;
            this.ProtocolLogo_EthernetIP.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolLogo_EthernetIP.Image")));
            this.ProtocolLogo_EthernetIP.Location = new System.Drawing.Point(12, 44);
            this.ProtocolLogo_EthernetIP.Name = "ProtocolLogo_EthernetIP";
            this.ProtocolLogo_EthernetIP.Size = new System.Drawing.Size(70, 41);
            this.ProtocolLogo_EthernetIP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ProtocolLogo_EthernetIP.TabIndex = 106;
            this.ProtocolLogo_EthernetIP.TabStop = false;
            this.ProtocolLogo_EthernetIP.Visible = false;
            // 
            // ProtocolLogo_EtherCAT
            // 
            this.ProtocolLogo_EtherCAT.ErrorImage = null;
            this.ProtocolLogo_EtherCAT.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolLogo_EtherCAT.Image")));
            this.ProtocolLogo_EtherCAT.Location = new System.Drawing.Point(12, 44);
            this.ProtocolLogo_EtherCAT.Name = "ProtocolLogo_EtherCAT";
            this.ProtocolLogo_EtherCAT.Size = new System.Drawing.Size(70, 41);
            this.ProtocolLogo_EtherCAT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ProtocolLogo_EtherCAT.TabIndex = 106;
            this.ProtocolLogo_EtherCAT.TabStop = false;
            this.ProtocolLogo_EtherCAT.Visible = false;
            // 
            // ProtocolStatusIndicatorGREEN
            // 
            this.ProtocolStatusIndicatorGREEN.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolStatusIndicatorGREEN.Image")));
            this.ProtocolStatusIndicatorGREEN.Location = new System.Drawing.Point(70, 13);
            this.ProtocolStatusIndicatorGREEN.Name = "ProtocolStatusIndicatorGREEN";
            this.ProtocolStatusIndicatorGREEN.Size = new System.Drawing.Size(16, 16);
            this.ProtocolStatusIndicatorGREEN.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ProtocolStatusIndicatorGREEN.TabIndex = 104;
            this.ProtocolStatusIndicatorGREEN.TabStop = false;
            this.ProtocolStatusIndicatorGREEN.Visible = false;
            // 
            // ProtocolStatusIndicatorRED
            // 
            this.ProtocolStatusIndicatorRED.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolStatusIndicatorRED.Image")));
            this.ProtocolStatusIndicatorRED.Location = new System.Drawing.Point(70, 13);
            this.ProtocolStatusIndicatorRED.Name = "ProtocolStatusIndicatorRED";
            this.ProtocolStatusIndicatorRED.Size = new System.Drawing.Size(16, 16);
            this.ProtocolStatusIndicatorRED.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ProtocolStatusIndicatorRED.TabIndex = 103;
            this.ProtocolStatusIndicatorRED.TabStop = false;
            this.ProtocolStatusIndicatorRED.Visible = false;
            // 
            // RangeGroupBox
            // 
            this.RangeGroupBox.Controls.Add(this.RangeChoiceComboBox);
            this.RangeGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.RangeGroupBox.Location = new System.Drawing.Point(12, 29);
            this.RangeGroupBox.Name = "RangeGroupBox";
            this.RangeGroupBox.Size = new System.Drawing.Size(95, 41);
            this.RangeGroupBox.TabIndex = 101;
            this.RangeGroupBox.TabStop = false;
            this.RangeGroupBox.Text = "Range";
            // 
            // RangeChoiceComboBox
            // 
            this.RangeChoiceComboBox.AccessibleDescription = "0";
            this.RangeChoiceComboBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.RangeChoiceComboBox.Location = new System.Drawing.Point(4, 14);
            this.RangeChoiceComboBox.Name = "RangeChoiceComboBox";
            this.RangeChoiceComboBox.Size = new System.Drawing.Size(85, 21);
            this.RangeChoiceComboBox.TabIndex = 70;
            // 
            // ThresholdGroupBox
            // 
            this.ThresholdGroupBox.Controls.Add(this.ThresholdChoiceComboBox);
            this.ThresholdGroupBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.ThresholdGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ThresholdGroupBox.Location = new System.Drawing.Point(216, 29);
            this.ThresholdGroupBox.Name = "ThresholdGroupBox";
            this.ThresholdGroupBox.Size = new System.Drawing.Size(95, 41);
            this.ThresholdGroupBox.TabIndex = 102;
            this.ThresholdGroupBox.TabStop = false;
            this.ThresholdGroupBox.Text = "Threshold";
            // 
            // ThresholdChoiceComboBox
            // 
            this.ThresholdChoiceComboBox.AccessibleDescription = "0";
            this.ThresholdChoiceComboBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.ThresholdChoiceComboBox.Location = new System.Drawing.Point(4, 14);
            this.ThresholdChoiceComboBox.Name = "ThresholdChoiceComboBox";
            this.ThresholdChoiceComboBox.Size = new System.Drawing.Size(85, 21);
            this.ThresholdChoiceComboBox.TabIndex = 70;
            // 
            // WavelengthGroupBox
            // 
            this.WavelengthGroupBox.Controls.Add(this.WavelengthChoiceComboBox);
            this.WavelengthGroupBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.WavelengthGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.WavelengthGroupBox.Location = new System.Drawing.Point(115, 29);
            this.WavelengthGroupBox.Name = "WavelengthGroupBox";
            this.WavelengthGroupBox.Size = new System.Drawing.Size(95, 41);
            this.WavelengthGroupBox.TabIndex = 103;
            this.WavelengthGroupBox.TabStop = false;
            this.WavelengthGroupBox.Text = "Wavelength";
            // 
            // WavelengthChoiceComboBox
            // 
            this.WavelengthChoiceComboBox.AccessibleDescription = "0";
            this.WavelengthChoiceComboBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.WavelengthChoiceComboBox.Location = new System.Drawing.Point(4, 14);
            this.WavelengthChoiceComboBox.Name = "WavelengthChoiceComboBox";
            this.WavelengthChoiceComboBox.Size = new System.Drawing.Size(85, 21);
            this.WavelengthChoiceComboBox.TabIndex = 70;
            // 
            // ProModeGroupBox
            // 
            this.ProModeGroupBox.Controls.Add(this.labelMaxIrradTimeText);
            this.ProModeGroupBox.Controls.Add(this.label7);
            this.ProModeGroupBox.Controls.Add(this.label6);
            this.ProModeGroupBox.Controls.Add(this.label4);
            this.ProModeGroupBox.Controls.Add(this.label3);
            this.ProModeGroupBox.Controls.Add(this.label2);
            this.ProModeGroupBox.Controls.Add(this.SlopeLabel);
            this.ProModeGroupBox.Controls.Add(this.RaiseTimeLabel);
            this.ProModeGroupBox.Controls.Add(this.PowerProModeLabel);
            this.ProModeGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ProModeGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ProModeGroupBox.Location = new System.Drawing.Point(315, 193);
            this.ProModeGroupBox.Name = "ProModeGroupBox";
            this.ProModeGroupBox.Size = new System.Drawing.Size(335, 150);
            this.ProModeGroupBox.TabIndex = 104;
            this.ProModeGroupBox.TabStop = false;
            this.ProModeGroupBox.Text = "Pro Mode";
            this.ProModeGroupBox.Visible = false;
            // 
            // labelMaxIrradTimeText
            // 
            this.labelMaxIrradTimeText.AutoSize = true;
            this.labelMaxIrradTimeText.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelMaxIrradTimeText.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.labelMaxIrradTimeText.Location = new System.Drawing.Point(6, 130);
            this.labelMaxIrradTimeText.Name = "labelMaxIrradTimeText";
            this.labelMaxIrradTimeText.Size = new System.Drawing.Size(132, 12);
            this.labelMaxIrradTimeText.TabIndex = 110;
            this.labelMaxIrradTimeText.Text = "Maximum Exposure Time 4.0s";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label7.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label7.Location = new System.Drawing.Point(8, 112);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(258, 15);
            this.label7.TabIndex = 109;
            this.label7.Text = "Indicates if laser has stabilized by end of pulse";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label6.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label6.Location = new System.Drawing.Point(8, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(189, 15);
            this.label6.TabIndex = 108;
            this.label6.Text = "Averaged over last 50 ms of pulse";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label4.Location = new System.Drawing.Point(1, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(131, 39);
            this.label4.TabIndex = 105;
            this.label4.Text = "Power:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.Location = new System.Drawing.Point(8, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.TabIndex = 106;
            this.label3.Text = "Slope:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(8, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 20);
            this.label2.TabIndex = 105;
            this.label2.Text = "Rise Time (0-95%):";
            // 
            // SlopeLabel
            // 
            this.SlopeLabel.AutoSize = true;
            this.SlopeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.SlopeLabel.Location = new System.Drawing.Point(185, 91);
            this.SlopeLabel.Name = "SlopeLabel";
            this.SlopeLabel.Size = new System.Drawing.Size(49, 20);
            this.SlopeLabel.TabIndex = 91;
            this.SlopeLabel.Text = "0.0%";
            // 
            // RaiseTimeLabel
            // 
            this.RaiseTimeLabel.AutoSize = true;
            this.RaiseTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.RaiseTimeLabel.Location = new System.Drawing.Point(185, 68);
            this.RaiseTimeLabel.Name = "RaiseTimeLabel";
            this.RaiseTimeLabel.Size = new System.Drawing.Size(48, 20);
            this.RaiseTimeLabel.TabIndex = 90;
            this.RaiseTimeLabel.Text = "0.0 s";
            // 
            // PowerProModeLabel
            // 
            this.PowerProModeLabel.AutoSize = true;
            this.PowerProModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PowerProModeLabel.Location = new System.Drawing.Point(147, 16);
            this.PowerProModeLabel.Name = "PowerProModeLabel";
            this.PowerProModeLabel.Size = new System.Drawing.Size(102, 39);
            this.PowerProModeLabel.TabIndex = 88;
            this.PowerProModeLabel.Text = "0.0W";
            // 
            // PulseCaptureGroupBox
            // 
            this.PulseCaptureGroupBox.Controls.Add(this.CaptureAutoModeCheckBox);
            this.PulseCaptureGroupBox.Controls.Add(this.buttonPulseGetCurveData);
            this.PulseCaptureGroupBox.Controls.Add(this.labelPulseCaptureState);
            this.PulseCaptureGroupBox.Controls.Add(this.buttonPulseCapture);
            this.PulseCaptureGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulseCaptureGroupBox.Location = new System.Drawing.Point(119, 193);
            this.PulseCaptureGroupBox.Name = "PulseCaptureGroupBox";
            this.PulseCaptureGroupBox.Size = new System.Drawing.Size(192, 150);
            this.PulseCaptureGroupBox.TabIndex = 107;
            this.PulseCaptureGroupBox.TabStop = false;
            this.PulseCaptureGroupBox.Text = "Pulse Capture";
            this.PulseCaptureGroupBox.Visible = false;
            // 
            // CaptureAutoModeCheckBox
            // 
            this.CaptureAutoModeCheckBox.AutoSize = true;
            this.CaptureAutoModeCheckBox.Location = new System.Drawing.Point(8, 116);
            this.CaptureAutoModeCheckBox.Name = "CaptureAutoModeCheckBox";
            this.CaptureAutoModeCheckBox.Size = new System.Drawing.Size(87, 17);
            this.CaptureAutoModeCheckBox.TabIndex = 92;
            this.CaptureAutoModeCheckBox.Text = "Auto Mode";
            this.CaptureAutoModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // buttonPulseGetCurveData
            // 
            this.buttonPulseGetCurveData.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPulseGetCurveData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPulseGetCurveData.Location = new System.Drawing.Point(8, 76);
            this.buttonPulseGetCurveData.Name = "buttonPulseGetCurveData";
            this.buttonPulseGetCurveData.Size = new System.Drawing.Size(88, 24);
            this.buttonPulseGetCurveData.TabIndex = 91;
            this.buttonPulseGetCurveData.Text = "Show Graph";
            this.buttonPulseGetCurveData.UseVisualStyleBackColor = false;
            this.buttonPulseGetCurveData.Click += new System.EventHandler(this.buttonPulseShowCurve_Click);
            // 
            // labelPulseCaptureState
            // 
            this.labelPulseCaptureState.AutoSize = true;
            this.labelPulseCaptureState.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelPulseCaptureState.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.labelPulseCaptureState.Location = new System.Drawing.Point(8, 16);
            this.labelPulseCaptureState.Name = "labelPulseCaptureState";
            this.labelPulseCaptureState.Size = new System.Drawing.Size(47, 18);
            this.labelPulseCaptureState.TabIndex = 90;
            this.labelPulseCaptureState.Text = "State";
            // 
            // buttonPulseCapture
            // 
            this.buttonPulseCapture.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPulseCapture.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPulseCapture.Location = new System.Drawing.Point(8, 46);
            this.buttonPulseCapture.Name = "buttonPulseCapture";
            this.buttonPulseCapture.Size = new System.Drawing.Size(135, 24);
            this.buttonPulseCapture.TabIndex = 82;
            this.buttonPulseCapture.Text = "Capture Next Pulse";
            this.buttonPulseCapture.UseVisualStyleBackColor = false;
            this.buttonPulseCapture.Click += new System.EventHandler(this.buttonPulseCapture_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = global::HeliosControlApplication.Properties.Resources.CYMENEX_Mivelin_Stacked;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(7, 204);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(107, 67);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 108;
            this.pictureBox1.TabStop = false;
            // 
            // DeviceControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 525);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.PulseCaptureGroupBox);
            this.Controls.Add(this.ProModeGroupBox);
            this.Controls.Add(this.ThresholdGroupBox);
            this.Controls.Add(this.RangeGroupBox);
            this.Controls.Add(this.DevelopmentToolGroupBox);
            this.Controls.Add(this.ProtocolStatusGroupBox);
            this.Controls.Add(this.HousingTemperatureGroupBox);
            this.Controls.Add(this.InstantaneousPowerGroupBox);
            this.Controls.Add(this.CoverGroupBox);
            this.Controls.Add(this.PulseGroupBox);
            this.Controls.Add(this.Main_Menu);
            this.Controls.Add(this.CommandTermGroupBox);
            this.Controls.Add(this.WavelengthGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DeviceControlForm";
            this.Text = "Helios";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceControlForm_FormClosing);
            this.Load += new System.EventHandler(this.DeviceControlForm_Load);
            this.CommandTermGroupBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.DevelopmentToolGroupBox.ResumeLayout(false);
            this.DevelopmentToolGroupBox.PerformLayout();
            this.PulseGroupBox.ResumeLayout(false);
            this.PulseGroupBox.PerformLayout();
            this.CoverGroupBox.ResumeLayout(false);
            this.CoverGroupBox.PerformLayout();
            this.InstantaneousPowerGroupBox.ResumeLayout(false);
            this.InstantaneousPowerGroupBox.PerformLayout();
            this.Main_Menu.ResumeLayout(false);
            this.Main_Menu.PerformLayout();
            this.HousingTemperatureGroupBox.ResumeLayout(false);
            this.HousingTemperatureGroupBox.PerformLayout();
            this.ProtocolStatusGroupBox.ResumeLayout(false);
            this.ProtocolStatusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolStatusIndicatorTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolLogo_Profinet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolLogo_EthernetIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolLogo_EtherCAT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolStatusIndicatorGREEN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProtocolStatusIndicatorRED)).EndInit();
            this.RangeGroupBox.ResumeLayout(false);
            this.ThresholdGroupBox.ResumeLayout(false);
            this.WavelengthGroupBox.ResumeLayout(false);
            this.ProModeGroupBox.ResumeLayout(false);
            this.ProModeGroupBox.PerformLayout();
            this.PulseCaptureGroupBox.ResumeLayout(false);
            this.PulseCaptureGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox CommandTermGroupBox;
        public System.Windows.Forms.Button CoverControlButton;
        private System.Windows.Forms.Label PulsePowerLabel;
        private System.Windows.Forms.Label EnergyLabel;
        private System.Windows.Forms.Label ExposureTimeLabel;
        private System.Windows.Forms.Label EnergyStatusLabel;
        private System.Windows.Forms.Label ExposureTimeValueLabel;
        private System.Windows.Forms.Label EnergyValueLabel;
        private System.Windows.Forms.Label PulsePowerValueLabel;
        public System.Windows.Forms.Label CoverStateLabel;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.GroupBox PulseGroupBox;
        public System.Windows.Forms.GroupBox CoverGroupBox;
        private System.Windows.Forms.GroupBox InstantaneousPowerGroupBox;
        private System.Windows.Forms.Label InstantaneousPowerValueLabel;
        private System.Windows.Forms.GroupBox DevelopmentToolGroupBox;
        private System.Windows.Forms.ToolStripMenuItem InstantaneousPowerStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConnectToolStripMenuItem;
        private System.Windows.Forms.MenuStrip Main_Menu;
        private System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DemoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FirmwareUpgradeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TerminalToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button SendCommButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label CommandReply;
        private System.Windows.Forms.TextBox CommandStringTextBox;
        private System.Windows.Forms.Label TemperatureValueLabel;
        private System.Windows.Forms.GroupBox HousingTemperatureGroupBox;
        private System.Windows.Forms.ToolStripMenuItem OpenLogFileFolderToolStripMenuItem;
        private System.Windows.Forms.GroupBox ProtocolStatusGroupBox;
        private System.Windows.Forms.Button CoverTestButton;
        private System.Windows.Forms.GroupBox RangeGroupBox;
        private System.Windows.Forms.ComboBox RangeChoiceComboBox;
        public System.Windows.Forms.TextBox StepModeTextBox;
        private System.Windows.Forms.GroupBox ThresholdGroupBox;
        private System.Windows.Forms.ComboBox ThresholdChoiceComboBox;
        private System.Windows.Forms.PictureBox ProtocolStatusIndicatorRED;
        private System.Windows.Forms.PictureBox ProtocolStatusIndicatorGREEN;
        private System.Windows.Forms.PictureBox ProtocolLogo_Profinet;
        private System.Windows.Forms.PictureBox ProtocolLogo_EthernetIP;
        private System.Windows.Forms.PictureBox ProtocolLogo_EtherCAT;
        private System.Windows.Forms.PictureBox ProtocolStatusIndicatorTrans;
        private System.Windows.Forms.Button ClearReasltButton;
        private System.Windows.Forms.GroupBox WavelengthGroupBox;
        private System.Windows.Forms.ComboBox WavelengthChoiceComboBox;
        private System.Windows.Forms.GroupBox ProModeGroupBox;
        private System.Windows.Forms.Label SlopeLabel;
        private System.Windows.Forms.Label RaiseTimeLabel;
        private System.Windows.Forms.Label PowerProModeLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.Button buttonOpenChart;
        public System.Windows.Forms.GroupBox PulseCaptureGroupBox;
        public System.Windows.Forms.Button buttonPulseGetCurveData;
        public System.Windows.Forms.Label labelPulseCaptureState;
        public System.Windows.Forms.Button buttonPulseCapture;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox CaptureAutoModeCheckBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelMaxIrradTimeText;
    }
}
