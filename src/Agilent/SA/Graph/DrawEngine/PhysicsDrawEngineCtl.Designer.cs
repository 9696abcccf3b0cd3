namespace Agilent.SA.Graph.DrawEngine
{
    partial class PhysicsDrawEngineCtl
    {
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhysicsDrawEngineCtl));
            this.DrawEngineContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AutoScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openNewWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activeMarkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.marker1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markerPeakToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.peakToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextPeakLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextPeakRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minimumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legend = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ZoomButton = new System.Windows.Forms.ToolStripButton();
            this.ShowLegendButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.AutoShowLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.HideLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.DrawEngineContextMenuStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DrawEngineContextMenuStrip
            // 
            this.DrawEngineContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AutoScaleMenuItem,
            this.CopyMenuItem,
            this.openNewWindowMenuItem,
            this.activeMarkerToolStripMenuItem,
            this.markerPeakToolStripMenuItem});
            this.DrawEngineContextMenuStrip.Name = "DrawEngineContextMenuStrip";
            this.DrawEngineContextMenuStrip.Size = new System.Drawing.Size(191, 114);
            // 
            // AutoScaleMenuItem
            // 
            this.AutoScaleMenuItem.Name = "AutoScaleMenuItem";
            this.AutoScaleMenuItem.Size = new System.Drawing.Size(190, 22);
            this.AutoScaleMenuItem.Text = "Auto Scale";
            this.AutoScaleMenuItem.Click += new System.EventHandler(this.AutoScaleMenuItem_Click);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.Size = new System.Drawing.Size(190, 22);
            this.CopyMenuItem.Text = "Copy";
            this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // openNewWindowMenuItem
            // 
            this.openNewWindowMenuItem.Name = "openNewWindowMenuItem";
            this.openNewWindowMenuItem.Size = new System.Drawing.Size(190, 22);
            this.openNewWindowMenuItem.Text = "Open in New Window";
            this.openNewWindowMenuItem.Click += new System.EventHandler(this.openNewWindowMenuItem_Click);
            // 
            // activeMarkerToolStripMenuItem
            // 
            this.activeMarkerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.marker1ToolStripMenuItem});
            this.activeMarkerToolStripMenuItem.Name = "activeMarkerToolStripMenuItem";
            this.activeMarkerToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.activeMarkerToolStripMenuItem.Text = "Active Marker";
            // 
            // marker1ToolStripMenuItem
            // 
            this.marker1ToolStripMenuItem.Name = "marker1ToolStripMenuItem";
            this.marker1ToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.marker1ToolStripMenuItem.Text = "Marker 1";
            // 
            // markerPeakToolStripMenuItem
            // 
            this.markerPeakToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.peakToolStripMenuItem,
            this.nextPeakLeftToolStripMenuItem,
            this.nextPeakRightToolStripMenuItem,
            this.minimumToolStripMenuItem});
            this.markerPeakToolStripMenuItem.Name = "markerPeakToolStripMenuItem";
            this.markerPeakToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.markerPeakToolStripMenuItem.Text = "Marker Position";
            // 
            // peakToolStripMenuItem
            // 
            this.peakToolStripMenuItem.Name = "peakToolStripMenuItem";
            this.peakToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.peakToolStripMenuItem.Text = "Peak";
            this.peakToolStripMenuItem.Click += new System.EventHandler(this.markerPeakToolStripMenuItem_Click);
            // 
            // nextPeakLeftToolStripMenuItem
            // 
            this.nextPeakLeftToolStripMenuItem.Name = "nextPeakLeftToolStripMenuItem";
            this.nextPeakLeftToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.nextPeakLeftToolStripMenuItem.Text = "Next Peak Left";
            this.nextPeakLeftToolStripMenuItem.Click += new System.EventHandler(this.markerPeakToolStripMenuItem_Click);
            // 
            // nextPeakRightToolStripMenuItem
            // 
            this.nextPeakRightToolStripMenuItem.Name = "nextPeakRightToolStripMenuItem";
            this.nextPeakRightToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.nextPeakRightToolStripMenuItem.Text = "Next Peak Right";
            this.nextPeakRightToolStripMenuItem.Click += new System.EventHandler(this.markerPeakToolStripMenuItem_Click);
            // 
            // minimumToolStripMenuItem
            // 
            this.minimumToolStripMenuItem.Name = "minimumToolStripMenuItem";
            this.minimumToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.minimumToolStripMenuItem.Text = "Minimum";
            this.minimumToolStripMenuItem.Click += new System.EventHandler(this.markerPeakToolStripMenuItem_Click);
            // 
            // legend
            // 
            this.legend.BackColor = System.Drawing.Color.Black;
            this.legend.Location = new System.Drawing.Point(3, 27);
            this.legend.Name = "legend";
            this.legend.Size = new System.Drawing.Size(66, 240);
            this.legend.TabIndex = 1;
            this.legend.Visible = false;
            this.legend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.legend_MouseDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 83.33334F));
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(437, 270);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.toolStrip1, 2);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomButton,
            this.ShowLegendButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(437, 24);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ZoomButton
            // 
            this.ZoomButton.CheckOnClick = true;
            this.ZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ZoomButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomButton.Image")));
            this.ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomButton.Name = "ZoomButton";
            this.ZoomButton.Size = new System.Drawing.Size(43, 21);
            this.ZoomButton.Text = "Zoom";
            this.ZoomButton.CheckedChanged += new System.EventHandler(this.ZoomButton_CheckedChanged);
            this.ZoomButton.Click += new System.EventHandler(this.ZoomButton_Click);
            // 
            // ShowLegendButton
            // 
            this.ShowLegendButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ShowLegendButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AutoShowLegend,
            this.ShowLegend,
            this.HideLegend});
            this.ShowLegendButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowLegendButton.Image")));
            this.ShowLegendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowLegendButton.Name = "ShowLegendButton";
            this.ShowLegendButton.Size = new System.Drawing.Size(59, 21);
            this.ShowLegendButton.Text = "Legend";
            // 
            // AutoShowLegend
            // 
            this.AutoShowLegend.Checked = true;
            this.AutoShowLegend.CheckOnClick = true;
            this.AutoShowLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoShowLegend.Name = "AutoShowLegend";
            this.AutoShowLegend.Size = new System.Drawing.Size(152, 22);
            this.AutoShowLegend.Text = "Auto";
            this.AutoShowLegend.CheckedChanged += new System.EventHandler(this.AutoShowLegend_CheckedChanged);
            // 
            // ShowLegend
            // 
            this.ShowLegend.CheckOnClick = true;
            this.ShowLegend.Name = "ShowLegend";
            this.ShowLegend.Size = new System.Drawing.Size(152, 22);
            this.ShowLegend.Text = "Show";
            this.ShowLegend.CheckedChanged += new System.EventHandler(this.ShowLegend_CheckedChanged);
            // 
            // HideLegend
            // 
            this.HideLegend.CheckOnClick = true;
            this.HideLegend.Name = "HideLegend";
            this.HideLegend.Size = new System.Drawing.Size(152, 22);
            this.HideLegend.Text = "Hide";
            this.HideLegend.CheckedChanged += new System.EventHandler(this.HideLegend_CheckedChanged);
            // 
            // PhysicsDrawEngineCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.legend);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PhysicsDrawEngineCtl";
            this.Size = new System.Drawing.Size(437, 270);
            this.Load += new System.EventHandler(this.PhysicsDrawEngineCtl_Load);
            this.DrawEngineContextMenuStrip.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip DrawEngineContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AutoScaleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activeMarkerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem marker1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markerPeakToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem peakToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextPeakLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextPeakRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minimumToolStripMenuItem;
        private System.Windows.Forms.Panel legend;
        private System.Windows.Forms.ToolStripMenuItem openNewWindowMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton ZoomButton;
        private System.Windows.Forms.ToolStripDropDownButton ShowLegendButton;
        private System.Windows.Forms.ToolStripMenuItem AutoShowLegend;
        private System.Windows.Forms.ToolStripMenuItem ShowLegend;
        private System.Windows.Forms.ToolStripMenuItem HideLegend;
    }
}
