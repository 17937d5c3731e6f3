namespace HeliosControlApplication
{
    partial class DeviceControlForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.ClearReasltButton = new System.Windows.Forms.Button();
            this.CoverGroupBox = new System.Windows.Forms.GroupBox();
            this.PowerGroupBox = new System.Windows.Forms.GroupBox();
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
            this.CommandTermGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.DevelopmentToolGroupBox.SuspendLayout();
            this.PulseGroupBox.SuspendLayout();
            this.CoverGroupBox.SuspendLayout();
            this.PowerGroupBox.SuspendLayout();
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
            this.SuspendLayout();
            // 
            // CommandTermGroupBox
            // 
            this.CommandTermGroupBox.Controls.Add(this.groupBox2);
            this.CommandTermGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CommandTermGroupBox.Location = new System.Drawing.Point(6, 317);
            this.CommandTermGroupBox.Name = "CommandTermGroupBox";
            this.CommandTermGroupBox.Size = new System.Drawing.Size(525, 71);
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
            this.groupBox2.Size = new System.Drawing.Size(496, 43);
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
            this.DevelopmentToolGroupBox.Controls.Add(this.StepModeTextBox);
            this.DevelopmentToolGroupBox.Controls.Add(this.StopButton);
            this.DevelopmentToolGroupBox.Controls.Add(this.CoverTestButton);
            this.DevelopmentToolGroupBox.Controls.Add(this.StartButton);
            this.DevelopmentToolGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.DevelopmentToolGroupBox.Location = new System.Drawing.Point(316, 235);
            this.DevelopmentToolGroupBox.Name = "DevelopmentToolGroupBox";
            this.DevelopmentToolGroupBox.Size = new System.Drawing.Size(256, 41);
            this.DevelopmentToolGroupBox.TabIndex = 100;
            this.DevelopmentToolGroupBox.TabStop = false;
            this.DevelopmentToolGroupBox.Text = "Development Tools";
            this.DevelopmentToolGroupBox.Visible = false;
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
            this.CoverControlButton.Location = new System.Drawing.Point(6, 19);
            this.CoverControlButton.Name = "CoverControlButton";
            this.CoverControlButton.Size = new System.Drawing.Size(104, 24);
            this.CoverControlButton.TabIndex = 82;
            this.CoverControlButton.Text = "Open";
            this.CoverControlButton.UseVisualStyleBackColor = false;
            // 
            // PulsePowerLabel
            // 
            this.PulsePowerLabel.AutoSize = true;
            this.PulsePowerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulsePowerLabel.Location = new System.Drawing.Point(4, 16);
            this.PulsePowerLabel.Name = "PulsePowerLabel";
            this.PulsePowerLabel.Size = new System.Drawing.Size(131, 39);
            this.PulsePowerLabel.TabIndex = 83;
            this.PulsePowerLabel.Text = "Power:";
            // 
            // EnergyLabel
            // 
            this.EnergyLabel.AutoSize = true;
            this.EnergyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.EnergyLabel.Location = new System.Drawing.Point(6, 76);
            this.EnergyLabel.Name = "EnergyLabel";
            this.EnergyLabel.Size = new System.Drawing.Size(144, 39);
            this.EnergyLabel.TabIndex = 84;
            this.EnergyLabel.Text = "Energy:";
            // 
            // ExposureTimeLabel
            // 
            this.ExposureTimeLabel.AutoSize = true;
            this.ExposureTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ExposureTimeLabel.Location = new System.Drawing.Point(9, 54);
            this.ExposureTimeLabel.Name = "ExposureTimeLabel";
            this.ExposureTimeLabel.Size = new System.Drawing.Size(137, 20);
            this.ExposureTimeLabel.TabIndex = 85;
            this.ExposureTimeLabel.Text = "Exposure Time :";
            // 
            // EnergyStatusLabel
            // 
            this.EnergyStatusLabel.AutoSize = true;
            this.EnergyStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.EnergyStatusLabel.Location = new System.Drawing.Point(13, 115);
            this.EnergyStatusLabel.Name = "EnergyStatusLabel";
            this.EnergyStatusLabel.Size = new System.Drawing.Size(132, 20);
            this.EnergyStatusLabel.TabIndex = 86;
            this.EnergyStatusLabel.Text = "STATUS: WAIT";
            // 
            // ExposureTimeValueLabel
            // 
            this.ExposureTimeValueLabel.AutoSize = true;
            this.ExposureTimeValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ExposureTimeValueLabel.Location = new System.Drawing.Point(156, 54);
            this.ExposureTimeValueLabel.Name = "ExposureTimeValueLabel";
            this.ExposureTimeValueLabel.Size = new System.Drawing.Size(48, 20);
            this.ExposureTimeValueLabel.TabIndex = 89;
            this.ExposureTimeValueLabel.Text = "0.0 s";
            // 
            // EnergyValueLabel
            // 
            this.EnergyValueLabel.AutoSize = true;
            this.EnergyValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.EnergyValueLabel.Location = new System.Drawing.Point(150, 76);
            this.EnergyValueLabel.Name = "EnergyValueLabel";
            this.EnergyValueLabel.Size = new System.Drawing.Size(87, 39);
            this.EnergyValueLabel.TabIndex = 88;
            this.EnergyValueLabel.Text = "0.0J";
            // 
            // PulsePowerValueLabel
            // 
            this.PulsePowerValueLabel.AutoSize = true;
            this.PulsePowerValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulsePowerValueLabel.Location = new System.Drawing.Point(150, 16);
            this.PulsePowerValueLabel.Name = "PulsePowerValueLabel";
            this.PulsePowerValueLabel.Size = new System.Drawing.Size(102, 39);
            this.PulsePowerValueLabel.TabIndex = 87;
            this.PulsePowerValueLabel.Text = "0.0W";
            // 
            // CoverStateLabel
            // 
            this.CoverStateLabel.AutoSize = true;
            this.CoverStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CoverStateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CoverStateLabel.Location = new System.Drawing.Point(114, 19);
            this.CoverStateLabel.Name = "CoverStateLabel";
            this.CoverStateLabel.Size = new System.Drawing.Size(67, 25);
            this.CoverStateLabel.TabIndex = 90;
            this.CoverStateLabel.Text = "State";
            // 
            // PulseGroupBox
            // 
            this.PulseGroupBox.Controls.Add(this.ClearReasltButton);
            this.PulseGroupBox.Controls.Add(this.PulsePowerLabel);
            this.PulseGroupBox.Controls.Add(this.EnergyLabel);
            this.PulseGroupBox.Controls.Add(this.PulsePowerValueLabel);
            this.PulseGroupBox.Controls.Add(this.EnergyValueLabel);
            this.PulseGroupBox.Controls.Add(this.ExposureTimeValueLabel);
            this.PulseGroupBox.Controls.Add(this.EnergyStatusLabel);
            this.PulseGroupBox.Controls.Add(this.ExposureTimeLabel);
            this.PulseGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PulseGroupBox.Location = new System.Drawing.Point(6, 27);
            this.PulseGroupBox.Name = "PulseGroupBox";
            this.PulseGroupBox.Size = new System.Drawing.Size(335, 146);
            this.PulseGroupBox.TabIndex = 96;
            this.PulseGroupBox.TabStop = false;
            this.PulseGroupBox.Text = "Pulse";
            // 
            // ClearReasltButton
            // 
            this.ClearReasltButton.BackColor = System.Drawing.SystemColors.Control;
            this.ClearReasltButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ClearReasltButton.Location = new System.Drawing.Point(282, 122);
            this.ClearReasltButton.Name = "ClearReasltButton";
            this.ClearReasltButton.Size = new System.Drawing.Size(49, 20);
            this.ClearReasltButton.TabIndex = 103;
            this.ClearReasltButton.Text = "Clear";
            this.ClearReasltButton.UseVisualStyleBackColor = false;
            this.ClearReasltButton.Click += new System.EventHandler(this.ClearReasltButton_Click);
            // 
            // CoverGroupBox
            // 
            this.CoverGroupBox.Controls.Add(this.CoverStateLabel);
            this.CoverGroupBox.Controls.Add(this.CoverControlButton);
            this.CoverGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CoverGroupBox.Location = new System.Drawing.Point(6, 177);
            this.CoverGroupBox.Name = "CoverGroupBox";
            this.CoverGroupBox.Size = new System.Drawing.Size(335, 56);
            this.CoverGroupBox.TabIndex = 97;
            this.CoverGroupBox.TabStop = false;
            this.CoverGroupBox.Text = "Cover";
            // 
            // PowerGroupBox
            // 
            this.PowerGroupBox.Controls.Add(this.InstantaneousPowerValueLabel);
            this.PowerGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PowerGroupBox.Location = new System.Drawing.Point(344, 69);
            this.PowerGroupBox.Name = "PowerGroupBox";
            this.PowerGroupBox.Size = new System.Drawing.Size(196, 71);
            this.PowerGroupBox.TabIndex = 98;
            this.PowerGroupBox.TabStop = false;
            this.PowerGroupBox.Text = "Instantaneous Power";
            this.PowerGroupBox.Visible = false;
            // 
            // InstantaneousPowerValueLabel
            // 
            this.InstantaneousPowerValueLabel.AutoSize = true;
            this.InstantaneousPowerValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.InstantaneousPowerValueLabel.Location = new System.Drawing.Point(7, 22);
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
            this.Main_Menu.Size = new System.Drawing.Size(621, 24);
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
            this.TemperatureValueLabel.Location = new System.Drawing.Point(13, 15);
            this.TemperatureValueLabel.Name = "TemperatureValueLabel";
            this.TemperatureValueLabel.Size = new System.Drawing.Size(37, 20);
            this.TemperatureValueLabel.TabIndex = 92;
            this.TemperatureValueLabel.Text = "0°C";
            // 
            // HousingTemperatureGroupBox
            // 
            this.HousingTemperatureGroupBox.Controls.Add(this.TemperatureValueLabel);
            this.HousingTemperatureGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.HousingTemperatureGroupBox.Location = new System.Drawing.Point(344, 27);
            this.HousingTemperatureGroupBox.Name = "HousingTemperatureGroupBox";
            this.HousingTemperatureGroupBox.Size = new System.Drawing.Size(196, 38);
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
            this.ProtocolStatusGroupBox.Location = new System.Drawing.Point(540, 27);
            this.ProtocolStatusGroupBox.Name = "ProtocolStatusGroupBox";
            this.ProtocolStatusGroupBox.Size = new System.Drawing.Size(80, 113);
            this.ProtocolStatusGroupBox.TabIndex = 100;
            this.ProtocolStatusGroupBox.TabStop = false;
            this.ProtocolStatusGroupBox.Text = "Industrial Protocol Status";
            // 
            // ProtocolStatusIndicatorTrans
            // 
            this.ProtocolStatusIndicatorTrans.Image = ((System.Drawing.Image)(resources.GetObject("ProtocolStatusIndicatorTrans.Image")));
            this.ProtocolStatusIndicatorTrans.Location = new System.Drawing.Point(32, 45);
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
            this.ProtocolLogo_Profinet.Location = new System.Drawing.Point(5, 66);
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
            this.ProtocolLogo_EthernetIP.Location = new System.Drawing.Point(5, 66);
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
            this.ProtocolLogo_EtherCAT.Location = new System.Drawing.Point(5, 66);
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
            this.ProtocolStatusIndicatorGREEN.Location = new System.Drawing.Point(32, 45);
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
            this.ProtocolStatusIndicatorRED.Location = new System.Drawing.Point(32, 45);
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
            this.RangeGroupBox.Location = new System.Drawing.Point(6, 235);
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
            this.ThresholdGroupBox.Location = new System.Drawing.Point(208, 235);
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
            this.WavelengthGroupBox.Location = new System.Drawing.Point(107, 235);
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
            // DeviceControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 439);
            this.Controls.Add(this.ThresholdGroupBox);
            this.Controls.Add(this.RangeGroupBox);
            this.Controls.Add(this.DevelopmentToolGroupBox);
            this.Controls.Add(this.ProtocolStatusGroupBox);
            this.Controls.Add(this.HousingTemperatureGroupBox);
            this.Controls.Add(this.PowerGroupBox);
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
            this.PowerGroupBox.ResumeLayout(false);
            this.PowerGroupBox.PerformLayout();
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
        private System.Windows.Forms.GroupBox PowerGroupBox;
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
    }
}
