/*
 * Shows the caller's measurement curve, plus an optional second curve, in a resizable ZedGraph
 * window with time in seconds on the X axis. The constructor builds the pane once. ChartClosing
 * clears Running so the owning form can tell the window has closed, and ChartResize keeps the
 * graph filling the client area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZedGraph;

namespace HeliosControlApplication
{
    /// \brief class representing window with separate chart that can be moved accros the screen
    public class Chart : System.Windows.Forms.Form
    {
        /// \brief refference on plot 
        public ZedGraph.ZedGraphControl myGraphControl;

        /// \brief if false the window of plot is closed (used by main form)
        public bool Running = false;

        private System.ComponentModel.IContainer components = null;        

        /// \param  CurveData_Line - data to be displayed as line
        /// \param  YAxisName - title of the Y axis
        /// \param  info_text - Info string for the whole window
        /// \param  SecondaryLine - secondary line that can be to the plot
        /// \param  Secondary_InfoString - Info string about secondary line
        public Chart(LineItem CurveData_Line, string YAxisName, string info_text, LineItem SecondaryLine, string Secondary_InfoString)
        {
            InitializeComponent();
         
            myGraphControl.Location = new System.Drawing.Point(10, 10);
            // Leaves a 10-pixel margin at the left and top and makes the graph 20 pixels narrower
            // and 50 pixels shorter than the client area; ChartResize applies the same sizes
            // again.
            myGraphControl.Size = new System.Drawing.Size(this.ClientRectangle.Width-20, this.ClientRectangle.Height-50);

            Running = true;

            myGraphControl.GraphPane.XAxis.Title.Text = "Time(s)";
            myGraphControl.GraphPane.YAxis.Title.Text = YAxisName;
            myGraphControl.GraphPane.Title.IsVisible = true;
            myGraphControl.GraphPane.Title.Text = info_text;
            myGraphControl.GraphPane.IsFontsScaled = false;
            myGraphControl.GraphPane.XAxis.MajorGrid.IsVisible = true;
            myGraphControl.GraphPane.YAxis.MajorGrid.IsVisible = true;
            myGraphControl.GraphPane.YAxis.MinorGrid.IsVisible = true;
            // A new curve is added to this pane from the given line's label, points and color,
            // drawn without symbols, and the parameter is reassigned to it; the title of its Y
            // axis is then set to black.
            CurveData_Line = myGraphControl.GraphPane.AddCurve(CurveData_Line.Label.Text, CurveData_Line.Points, CurveData_Line.Color, SymbolType.None);
            myGraphControl.GraphPane.YAxisList[CurveData_Line.YAxisIndex].Title.FontSpec.FontColor = Color.Black;

            // The second line is added only when it has points; SecondaryLine must not be null,
            // and it keeps ZedGraph's default symbols.
            if (SecondaryLine.Points.Count > 0)
            {
                SecondaryLine = myGraphControl.GraphPane.AddCurve(SecondaryLine.Label.Text, SecondaryLine.Points, SecondaryLine.Color);
            }

            // AxisChange recalculates the axis ranges after the curves have been added.
            myGraphControl.GraphPane.AxisChange();

        }

        private void ChartClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared as the window closes so the owner stops treating it as open.
            Running = false;
        }

        private void ChartResize(object sender, EventArgs e)
        {
            myGraphControl.Size = new System.Drawing.Size(this.ClientRectangle.Width - 20, this.ClientRectangle.Height - 50);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeliosControlApplication.Chart));
            this.myGraphControl = new ZedGraph.ZedGraphControl();
            this.SuspendLayout();
            // 
            // myGraphControl
            // 
            this.myGraphControl.IsShowPointValues = true;
            this.myGraphControl.Location = new System.Drawing.Point(12, 12);
            this.myGraphControl.Name = "myGraphControl";
            this.myGraphControl.ScrollGrace = 0D;
            this.myGraphControl.ScrollMaxX = 0D;
            this.myGraphControl.ScrollMaxY = 0D;
            this.myGraphControl.ScrollMaxY2 = 0D;
            this.myGraphControl.ScrollMinX = 0D;
            this.myGraphControl.ScrollMinY = 0D;
            this.myGraphControl.ScrollMinY2 = 0D;
            this.myGraphControl.Size = new System.Drawing.Size(872, 511);
            this.myGraphControl.TabIndex = 6;
            // 
            // Chart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 545);
            this.Controls.Add(this.myGraphControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Chart";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChartClosing);
            this.Resize += new System.EventHandler(this.ChartResize);
            this.ResumeLayout(false);

        }
    }
}
