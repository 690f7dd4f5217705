namespace Infragistics.Win.GarnoZoReportViewer
{
    using System.Windows.Forms;

    partial class UltraReportViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Integration.ElementHost ViewerElementHost;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // base.Dispose also disposes child controls, so the ElementHost added to Controls is
            // released here rather than through components.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Leaves the host's Child empty. The constructor assigns the WPF wrapper after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            ViewerElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // ViewerElementHost
            // 
            ViewerElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            ViewerElementHost.Location = new System.Drawing.Point(0, 0);
            ViewerElementHost.Name = "ViewerElementHost";
            ViewerElementHost.Size = new System.Drawing.Size(640, 480);
            ViewerElementHost.TabIndex = 0;
            ViewerElementHost.Child = null;
            // 
            // UltraReportViewer
            // 
            this.Controls.Add(ViewerElementHost);
            this.Name = "UltraReportViewer";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
