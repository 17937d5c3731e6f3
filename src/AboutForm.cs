/*
 * Fills the About dialog. After InitializeComponent creates the designer labels, the constructor
 * replaces their placeholder texts with its two arguments and the name, company and version values
 * from LocalDefines, showing versions with two decimals (1.5 becomes "1.50").
 */
using HeliosControlApplication;
using System.Windows.Forms;

namespace HeliosControlApplication
{
    public partial class AboutForm : Form
    {


        public AboutForm(string  devName, string manufacturer)
        {
            
            InitializeComponent();

            PC_ApplVerLabel.Text = LocalDefines.ApplicationVer.ToString("0.00");
            devNameLabel.Text = devName;
            MAC_addressLabel.Text = manufacturer;
            
            ApplicationNameLabel.Text = LocalDefines.ApplicationName;
            CompanyNameLabel.Text = LocalDefines.CompanyName;
            FW_ver_Label.Text = LocalDefines.DeviceProp.FWver.ToString("0.00");
                             
        }
        

    }
}
