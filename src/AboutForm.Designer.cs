namespace HeliosControlApplication
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.ApplicationNameLabel = new System.Windows.Forms.Label();
            this.ApplicationVerLabel = new System.Windows.Forms.Label();
            this.PC_ApplVerLabel = new System.Windows.Forms.Label();
            this.devNameLabel = new System.Windows.Forms.Label();
            this.MAC_addressLabel = new System.Windows.Forms.Label();
            this.MACaddLabel = new System.Windows.Forms.Label();
            this.CompanyNameLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.FWverLabel = new System.Windows.Forms.Label();
            this.FW_ver_Label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ApplicationNameLabel
            // 
            this.ApplicationNameLabel.AutoSize = true;
            this.ApplicationNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ApplicationNameLabel.Location = new System.Drawing.Point(0, 3);
            this.ApplicationNameLabel.Name = "ApplicationNameLabel";
            this.ApplicationNameLabel.Size = new System.Drawing.Size(371, 39);
            this.ApplicationNameLabel.TabIndex = 97;
            this.ApplicationNameLabel.Text = "Helios PC Application";
            // 
            // ApplicationVerLabel
            // 
            this.ApplicationVerLabel.AutoSize = true;
            this.ApplicationVerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ApplicationVerLabel.Location = new System.Drawing.Point(3, 71);
            this.ApplicationVerLabel.Name = "ApplicationVerLabel";
            this.ApplicationVerLabel.Size = new System.Drawing.Size(164, 20);
            this.ApplicationVerLabel.TabIndex = 98;
            this.ApplicationVerLabel.Text = "PC Application Ver:";
            // 
            // PC_ApplVerLabel
            // 
            this.PC_ApplVerLabel.AutoSize = true;
            this.PC_ApplVerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PC_ApplVerLabel.Location = new System.Drawing.Point(173, 71);
            this.PC_ApplVerLabel.Name = "PC_ApplVerLabel";
            this.PC_ApplVerLabel.Size = new System.Drawing.Size(34, 20);
            this.PC_ApplVerLabel.TabIndex = 99;
            this.PC_ApplVerLabel.Text = "0.0";
            // 
            // devNameLabel
            // 
            this.devNameLabel.AutoSize = true;
            this.devNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.devNameLabel.Location = new System.Drawing.Point(3, 91);
            this.devNameLabel.Name = "devNameLabel";
            this.devNameLabel.Size = new System.Drawing.Size(59, 20);
            this.devNameLabel.TabIndex = 101;
            this.devNameLabel.Tag = "";
            this.devNameLabel.Text = "Helios";
            // 
            // MAC_addressLabel
            // 
            this.MAC_addressLabel.AutoSize = true;
            this.MAC_addressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.MAC_addressLabel.Location = new System.Drawing.Point(118, 129);
            this.MAC_addressLabel.Name = "MAC_addressLabel";
            this.MAC_addressLabel.Size = new System.Drawing.Size(154, 20);
            this.MAC_addressLabel.TabIndex = 103;
            this.MAC_addressLabel.Tag = "";
            this.MAC_addressLabel.Text = "00:00:00:00:00:00";
            // 
            // MACaddLabel
            // 
            this.MACaddLabel.AutoSize = true;
            this.MACaddLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.MACaddLabel.Location = new System.Drawing.Point(3, 129);
            this.MACaddLabel.Name = "MACaddLabel";
            this.MACaddLabel.Size = new System.Drawing.Size(121, 20);
            this.MACaddLabel.TabIndex = 102;
            this.MACaddLabel.Text = "MAC address:";
            // 
            // CompanyNameLabel
            // 
            this.CompanyNameLabel.AutoSize = true;
            this.CompanyNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CompanyNameLabel.Location = new System.Drawing.Point(42, 43);
            this.CompanyNameLabel.Name = "CompanyNameLabel";
            this.CompanyNameLabel.Size = new System.Drawing.Size(52, 20);
            this.CompanyNameLabel.TabIndex = 104;
            this.CompanyNameLabel.Text = "Mivelin";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::HeliosControlApplication.Properties.Resources.MivelinOnlySymbol;
            this.pictureBox1.Location = new System.Drawing.Point(7, 37);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 30);
            this.pictureBox1.TabIndex = 105;
            this.pictureBox1.TabStop = false;
            // 
            // FWverLabel
            // 
            this.FWverLabel.AutoSize = true;
            this.FWverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.FWverLabel.Location = new System.Drawing.Point(3, 109);
            this.FWverLabel.Name = "FWverLabel";
            this.FWverLabel.Size = new System.Drawing.Size(153, 20);
            this.FWverLabel.TabIndex = 106;
            this.FWverLabel.Text = "Firmware Version:";
            // 
            // FW_ver_Label
            // 
            this.FW_ver_Label.AutoSize = true;
            this.FW_ver_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.FW_ver_Label.Location = new System.Drawing.Point(173, 109);
            this.FW_ver_Label.Name = "FW_ver_Label";
            this.FW_ver_Label.Size = new System.Drawing.Size(34, 20);
            this.FW_ver_Label.TabIndex = 107;
            this.FW_ver_Label.Text = "0.0";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 162);
            this.Controls.Add(this.FW_ver_Label);
            this.Controls.Add(this.FWverLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.CompanyNameLabel);
            this.Controls.Add(this.MAC_addressLabel);
            this.Controls.Add(this.MACaddLabel);
            this.Controls.Add(this.devNameLabel);
            this.Controls.Add(this.PC_ApplVerLabel);
            this.Controls.Add(this.ApplicationVerLabel);
            this.Controls.Add(this.ApplicationNameLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutForm";
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ApplicationNameLabel;
        private System.Windows.Forms.Label ApplicationVerLabel;
        private System.Windows.Forms.Label PC_ApplVerLabel;
        private System.Windows.Forms.Label devNameLabel;
        private System.Windows.Forms.Label MAC_addressLabel;
        private System.Windows.Forms.Label MACaddLabel;
        private System.Windows.Forms.Label CompanyNameLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label FWverLabel;
        private System.Windows.Forms.Label FW_ver_Label;
    }
}
