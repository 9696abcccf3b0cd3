/*
 * Edits the limits of one axis of a DrawEngineCtl through four linked text boxes: maximum,
 * minimum, center and span. The form keeps its own min and max, taken from the engine's scale when
 * it is constructed. Each parsed edit rewrites that pair, redraws all four boxes in engineering
 * notation and writes the pair back to the engine's scale. Writing a box's text raises its
 * TextChanged event, so display updates and user edits both run through ValueTextChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utility.Graph.DrawEngine;
using XAxisType = Agilent.SA.Utility.Graph.DrawEngine.Scale.XAxisType;
using YAxisType = Agilent.SA.Utility.Graph.DrawEngine.Scale.YAxisType;

namespace Agilent.SA.Graph.DrawEngine
{
    public class frmPhysicsDrawEngineAxis : Form
    {
        public enum AxisType { xAxis, yAxis };

        private DrawEngineCtl m_Engine;
        private AxisType m_WhichAxis;
        double m_Min;
        double m_Max;
        /// <summary>
        /// Limits captured at construction; Reset returns to these, not to whatever the engine
        /// holds later.
        /// </summary>
        double m_ResetMin;
        double m_ResetMax;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label MaxValueLabel;
        private System.Windows.Forms.TextBox MaxValueTextBox;
        private System.Windows.Forms.Label MinLabel;
        private System.Windows.Forms.TextBox MinValueTextBox;
        private System.Windows.Forms.Label CenterLabel;
        private System.Windows.Forms.TextBox CenterValueTextBox;
        private System.Windows.Forms.Label SpanLabel;
        private System.Windows.Forms.TextBox SpanValueTextBox;
        private System.Windows.Forms.Button ResetButton;

        public frmPhysicsDrawEngineAxis(DrawEngineCtl engineIn, AxisType whichIn)
        {
            m_Engine = engineIn;
            m_WhichAxis = whichIn;
            // The X axis uses the data limits XDataMin/XDataMax and the Y axis uses YMin/YMax;
            // ValueTextChanged writes back to the same pair.
            if (m_WhichAxis == AxisType.xAxis)
            {
                m_Min = m_ResetMin = m_Engine.CScale.XDataMin;
                m_Max = m_ResetMax = m_Engine.CScale.XDataMax;
            }
            else
            {
                m_Min = m_ResetMin = m_Engine.CScale.YMin;
                m_Max = m_ResetMax = m_Engine.CScale.YMax;
            }
            InitializeComponent();
        }

        private void frmPhysicsDrawEngineAxis_Load(object sender, EventArgs e)
        {
            UpdateDisplay();
        }

        /// <summary>
        /// Shows value as a two-decimal mantissa and an exponent that is a multiple of three: 12345
        /// gives power 3 and "12.35e3", and 0.005 gives power -3 and "5.00e-3". The box is left
        /// alone when its text already parses to exactly value, which keeps the TextChanged raised
        /// by this assignment from rewriting it again.
        /// </summary>
        private void ChangeDisplay(TextBox textBox, double value)
        {
            double currentValue;
            if (!(double.TryParse(textBox.Text, out currentValue)) || (currentValue != value))
            {
                int power;
                // Magnitudes below 1e-300, zero included, are shown as 0.00e0, which also keeps
                // Log10 away from zero.
                if (Math.Abs(value) < 1e-300)
                {
                    power = 0;
                    value = 0;
                }
                else
                {
                    power = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) * 3;
                    value /= Math.Pow(10, power);
                }
                textBox.Text = value.ToString("f") + "e" + power.ToString();
            }
        }

        private void UpdateDisplay()
        {
            ChangeDisplay(MaxValueTextBox, m_Max);
            ChangeDisplay(MinValueTextBox, m_Min);
            ChangeDisplay(CenterValueTextBox, (m_Max + m_Min) / 2);
            ChangeDisplay(SpanValueTextBox, m_Max - m_Min);
        }

        /// <summary>
        /// Handles TextChanged for all four boxes, and text that Double.Parse rejects is ignored.
        /// Center moves the range and keeps its span, while Span resizes it about the current
        /// center: with min 0 and max 10, a span of 4 gives min 3 and max 7.
        /// </summary>
        private void ValueTextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            double value;
            try
            {
                value = Double.Parse(textBox.Text);

            }
            catch
            {
                return;
            }

            if (textBox == MaxValueTextBox)
            {
                m_Max = value;
            }
            else if (textBox == MinValueTextBox)
            {
                m_Min = value;
            }
            else if (textBox == CenterValueTextBox)
            {
                double span = m_Max - m_Min;
                m_Min = value - span / 2;
                m_Max = value + span / 2;
            }
            else if (textBox == SpanValueTextBox)
            {
                double center = (m_Max + m_Min) / 2;
                m_Min = center - value / 2;
                m_Max = center + value / 2;
            }

            // An inverted range stays in the fields but is not shown in the other boxes or sent to
            // the engine.
            if (m_Max < m_Min)
            {
                return;
            }
            UpdateDisplay();

            // Refresh-on-change is off while the axis style and both limits are set, then restored
            // before one explicit refresh.
            bool onChanged = m_Engine.IsRefreshOnChanged;
            m_Engine.IsRefreshOnChanged = false;

            if (m_WhichAxis == AxisType.yAxis)
            {
                m_Engine.CScale.YStyle = YAxisType.YSCALE;
                m_Engine.CScale.YMax = m_Max;
                m_Engine.CScale.YMin = m_Min;
            }
            else
            {
                m_Engine.CScale.XStyle = XAxisType.XSCALE;
                m_Engine.CScale.XDataMax = m_Max;
                m_Engine.CScale.XDataMin = m_Min;
            }

            m_Engine.IsRefreshOnChanged = onChanged;
            m_Engine.RefreshIfChanged();
            m_Engine.Refresh();
        }

        /// <summary>
        /// UpdateDisplay rewrites the boxes, and their TextChanged events carry the restored limits
        /// on to the engine.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            m_Max = m_ResetMax;
            m_Min = m_ResetMin;
            UpdateDisplay();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MaxValueLabel = new System.Windows.Forms.Label();
            this.MaxValueTextBox = new System.Windows.Forms.TextBox();
            this.MinLabel = new System.Windows.Forms.Label();
            this.MinValueTextBox = new System.Windows.Forms.TextBox();
            this.CenterLabel = new System.Windows.Forms.Label();
            this.CenterValueTextBox = new System.Windows.Forms.TextBox();
            this.SpanLabel = new System.Windows.Forms.Label();
            this.SpanValueTextBox = new System.Windows.Forms.TextBox();
            this.ResetButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MaxValueLabel
            // 
            this.MaxValueLabel.AutoSize = true;
            this.MaxValueLabel.Location = new System.Drawing.Point(13, 13);
            this.MaxValueLabel.Name = "MaxValueLabel";
            this.MaxValueLabel.Size = new System.Drawing.Size(27, 13);
            this.MaxValueLabel.TabIndex = 0;
            this.MaxValueLabel.Text = "Max";
            // 
            // MaxValueTextBox
            // 
            this.MaxValueTextBox.Location = new System.Drawing.Point(67, 10);
            this.MaxValueTextBox.Name = "MaxValueTextBox";
            this.MaxValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.MaxValueTextBox.TabIndex = 1;
            this.MaxValueTextBox.TextChanged += new System.EventHandler(this.ValueTextChanged);
            // 
            // MinLabel
            // 
            this.MinLabel.AutoSize = true;
            this.MinLabel.Location = new System.Drawing.Point(13, 41);
            this.MinLabel.Name = "MinLabel";
            this.MinLabel.Size = new System.Drawing.Size(24, 13);
            this.MinLabel.TabIndex = 2;
            this.MinLabel.Text = "Min";
            // 
            // MinValueTextBox
            // 
            this.MinValueTextBox.Location = new System.Drawing.Point(67, 37);
            this.MinValueTextBox.Name = "MinValueTextBox";
            this.MinValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.MinValueTextBox.TabIndex = 3;
            this.MinValueTextBox.TextChanged += new System.EventHandler(this.ValueTextChanged);
            // 
            // CenterLabel
            // 
            this.CenterLabel.AutoSize = true;
            this.CenterLabel.Location = new System.Drawing.Point(13, 67);
            this.CenterLabel.Name = "CenterLabel";
            this.CenterLabel.Size = new System.Drawing.Size(38, 13);
            this.CenterLabel.TabIndex = 4;
            this.CenterLabel.Text = "Center";
            // 
            // CenterValueTextBox
            // 
            this.CenterValueTextBox.Location = new System.Drawing.Point(67, 63);
            this.CenterValueTextBox.Name = "CenterValueTextBox";
            this.CenterValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.CenterValueTextBox.TabIndex = 5;
            this.CenterValueTextBox.TextChanged += new System.EventHandler(this.ValueTextChanged);
            // 
            // SpanLabel
            // 
            this.SpanLabel.AutoSize = true;
            this.SpanLabel.Location = new System.Drawing.Point(13, 94);
            this.SpanLabel.Name = "SpanLabel";
            this.SpanLabel.Size = new System.Drawing.Size(32, 13);
            this.SpanLabel.TabIndex = 6;
            this.SpanLabel.Text = "Span";
            // 
            // SpanValueTextBox
            // 
            this.SpanValueTextBox.Location = new System.Drawing.Point(67, 89);
            this.SpanValueTextBox.Name = "SpanValueTextBox";
            this.SpanValueTextBox.Size = new System.Drawing.Size(100, 20);
            this.SpanValueTextBox.TabIndex = 7;
            this.SpanValueTextBox.TextChanged += new System.EventHandler(this.ValueTextChanged);
            // 
            // ResetButton
            // 
            this.ResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetButton.Location = new System.Drawing.Point(67, 115);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(75, 23);
            this.ResetButton.TabIndex = 8;
            this.ResetButton.Text = "Reset";
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // frmPhysicsDrawEngineAxis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(179, 144);
            this.Controls.Add(this.ResetButton);
            this.Controls.Add(this.SpanValueTextBox);
            this.Controls.Add(this.SpanLabel);
            this.Controls.Add(this.CenterValueTextBox);
            this.Controls.Add(this.CenterLabel);
            this.Controls.Add(this.MinValueTextBox);
            this.Controls.Add(this.MinLabel);
            this.Controls.Add(this.MaxValueTextBox);
            this.Controls.Add(this.MaxValueLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmPhysicsDrawEngineAxis";
            this.Text = "frmPhysicsDrawEngineAxis";
            this.Load += new System.EventHandler(this.frmPhysicsDrawEngineAxis_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
