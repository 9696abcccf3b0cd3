/*
 * Renders a two-dimensional count histogram as a bitmap of logarithmic color indices, with
 * frequency bins across and amplitude bins up, and draws it scaled into the control with a hue
 * color bar and min/max frequency labels. PlotHistogram is the entry point: it builds the shared
 * palette once, reallocates the plot bitmap when the bin dimensions or the fade mode change,
 * writes every pixel, then invalidates so OnPaint can lay out the bitmap, bar and labels. In fade
 * mode the bitmap is 32-bit, and a per-bin decay table carried between calls dims bins that stop
 * receiving counts. That mode uses color tables built by SetFadingSteps, which must run first, and
 * noise de-emphasis also needs SetNoiseTrace.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace windowsTest
{
	/// <summary>
	/// Summary description for HistogramControl.
	/// </summary>
	public class HistogramControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Tall indexed bitmap drawn as the color bar; its palette is also given to every plot
        /// bitmap, so index n means the same color in both.
        /// </summary>
        private System.Drawing.Bitmap m_PaletteBitmap = null;
        private System.Drawing.Bitmap m_Bitmap = null;
		/// <summary>
		/// Pixel offsets added to the plot and label positions in OnPaint; PlotHistogram copies
		/// m_dx and m_dy into m_ddx and m_ddy and then zeroes the first pair.
		/// </summary>
		private int m_dx = 0;
		private int m_dy = 0;
        private int m_ddx = 0;
        private int m_ddy = 0;
        /// <summary>
        /// Bin dimensions the current m_Bitmap was allocated for; a change in either forces a new
        /// bitmap.
        /// </summary>
        private int m_XSize = 0;
        private int m_YSize = 0;
        private bool m_DisplayScale = true;
        private int m_NumFadingSteps = 0;
        /// <summary>
        /// Indexed as [decay step][color index]; step n holds the palette at brightness 1 -
        /// n/m_NumFadingSteps.
        /// </summary>
        private Color[][] m_FadingTable = null;
        /// <summary>
        /// One entry per bin in fade mode: the low 8 bits keep the last drawn color index and the
        /// bits above hold the decay step, e.g. color 200 at step 3 is (3&lt;&lt;8)|200 = 968; zero
        /// means black with no fade pending.
        /// </summary>
        private int[] m_DecayTable = null;
        private bool m_Fade = false;
        /// <summary>
        /// Set when Fade flips, so the next PlotHistogram reallocates the bitmap in the other pixel
        /// format.
        /// </summary>
        private bool m_FadeStateChange = false;
        private bool m_Normalize = false;
        private int m_MaxBinCount = 0;
        private double m_MinFreq = 0;
        private double m_MaxFreq = 0;
        private bool m_LockAspectRatio = true;
        private bool m_DeEmphasizeNoise = false;
        /// <summary>
        /// Reference counts per bin, indexed like the plotted data but without its offset; the
        /// upper and lower traces hold the same values widened by half of m_NoiseThreshold each
        /// way.
        /// </summary>
        private int[] m_NoiseTrace = null;
        private int[] m_UpperNoiseTrace = null;
        private int[] m_LowerNoiseTrace = null;
        private double m_NoiseThreshold = 0.1;
		private System.Windows.Forms.Label MinFreqLabel;
		private System.Windows.Forms.Label MaxFreqLabel;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem copyOnlyHistogramToolStripMenuItem;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

		public HistogramControl()
		{
			InitializeComponent();
            // Attaches the designer-built copy menu so a right click on the control shows it.
            this.ContextMenuStrip = contextMenuStrip1;
        }

        public bool DisplayScale
        {
            get 
            {
                return m_DisplayScale;
            }
            set
            {
                // Repaints only on an actual change; OnPaint shifts the plot 20 pixels right while
                // the bar is shown.
                if (value != m_DisplayScale)
                {
                    m_DisplayScale = value;
                    this.Invalidate();
                }
            }
        }

        public bool Fade
        {
            get 
            {
                return m_Fade;
            }
            set
            {
                // Only records the change; the bitmap is rebuilt on the next PlotHistogram, and
                // nothing is repainted here.
                if (m_Fade != value)
                {
                    m_FadeStateChange = true;
                    m_Fade = value;
                }
            }
        }

        public bool Normalize
        {
            get 
            {
                return m_Normalize;
            }
            set 
            {
                // When true, PlotHistogram scales colors to the largest count of each call; when
                // false it uses MaxBinCount, so colors stay comparable between calls.
                m_Normalize = value;
            }
        }

        public int MaxBinCount
        {
            set 
            {
                // Count that maps to the top color when Normalize is off; 1 or less, including the
                // default 0, leaves the log of each count unscaled.
                m_MaxBinCount = value;
            }
        }

        public double MinFreq
        {
            get
            {
                return m_MinFreq;
            }
            set
            {
                m_MinFreq = value;
                MinFreqLabel.Text = FormatFreq(m_MinFreq);
            }
        }

        public double MaxFreq
        {
            get
            {
                return m_MaxFreq;
            }
            set
            {
                m_MaxFreq = value;
                MaxFreqLabel.Text = FormatFreq(m_MaxFreq);
            }
        }

        public bool LockAspectRatio
        {
            get
            {
                return m_LockAspectRatio;
            }
            set
            {
                m_LockAspectRatio = value;
            }
        }

        public bool DeEmphasizeNoise
        {
            get
            {
                return m_DeEmphasizeNoise;
            }
            set
            {
                m_DeEmphasizeNoise = value;
            }
        }

        public double NoiseThreshold
        {
            get 
            {
                return m_NoiseThreshold;
            }
            set
            {
                // Bands are rebuilt only when a trace exists; SetNoiseTrace applies the current
                // threshold itself. Example: threshold 0.1 and trace value 200 give upper 210 and
                // lower 190, truncated to int.
                if (m_NoiseThreshold != value)
                {
                    m_NoiseThreshold = value;
                    if (m_NoiseTrace != null)
                    {
                        for (int i = 0; i < m_NoiseTrace.Length; i++)
                        {
                            m_UpperNoiseTrace[i] = (int)(m_NoiseTrace[i] * (1 + m_NoiseThreshold/2.0));
                            m_LowerNoiseTrace[i] = (int)(m_NoiseTrace[i] * (1 - m_NoiseThreshold/2.0));
                        }
                    }
                }
            }
        }

        public void SetNoiseTrace(int[] noiseTrace, int noiseTraceOffset, int len)
        {
            // Buffers are reused when len is unchanged and replaced otherwise; noiseTrace must
            // hold at least noiseTraceOffset + len values.
            if (m_NoiseTrace == null || m_NoiseTrace.Length != len)
                m_NoiseTrace = new int[len];
            if (m_UpperNoiseTrace == null || m_UpperNoiseTrace.Length != len)
                m_UpperNoiseTrace = new int[len];
            if (m_LowerNoiseTrace == null || m_LowerNoiseTrace.Length != len)
                m_LowerNoiseTrace = new int[len];
            for (int i = 0; i < len; i++)
            {
                m_NoiseTrace[i] = noiseTrace[i + noiseTraceOffset];
                m_UpperNoiseTrace[i] = (int)(noiseTrace[i + noiseTraceOffset] * (1 + m_NoiseThreshold/2.0));
                m_LowerNoiseTrace[i] = (int)(noiseTrace[i + noiseTraceOffset] * (1 - m_NoiseThreshold/2.0));
            }
        }

        private string FormatFreq(double freq)
        {
            // The unit comes from the decimal exponent rounded to the nearest integer: 2.4e9 gives
            // n = 9, fails n > 9 and is printed as 2.4e3 in MHz, while 5e9 rounds to 10 and is
            // printed in GHz.
            int n = (int)Math.Round(Math.Log(Math.Abs(freq), 10));

            if (n > 9)
                return String.Format("{0:e} GHz", freq/1e9);
            else if (n > 6)
                return String.Format("{0:e} MHz", freq/1e6);
            else if (n > 3)
                return String.Format("{0:e} KHz", freq/1e3);
            else
                return String.Format("{0:e} Hz", freq );
        }

		private unsafe void CreatePalette()
		{
			int width = 11;
			int height = 512;

			Rectangle rect = new Rectangle(0, 0, width, height);
			// The bitmap is 11 by 512; only index values are written here, and the colors come
			// from the palette set below.
			m_PaletteBitmap = new System.Drawing.Bitmap(width, height, PixelFormat.Format8bppIndexed);
			BitmapData data = m_PaletteBitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

			IntPtr scan0 = data.Scan0;

			// Note: a DWORD boundary is required for pointer incrementing but not exposed so must calculate
			int alignedWidth = (width + 3) & ~3; // width + additional pixels to extend to DWORD boundary
			// Rows are 12 bytes after alignment, and each pass of the inner loop writes 24 bytes,
			// i.e. two rows, so the 256 values fill all 512 rows: 255 in the top two rows down to
			// 0 in the bottom two.
			int stride = alignedWidth*2;
			byte* pixel = (byte*)scan0.ToPointer();
			for(int h = 0; h<256; h++)
			{
				// Reverse the pixel color so red is at the top (hot).
				byte pixelColor = (byte)(255 - h);
				for(int w = 0; w<stride; w++)
					*pixel++ = pixelColor;
			}
			m_PaletteBitmap.UnlockBits(data);

			// Now fill the palette with equally spaced hues in the HSB color space.
			ColorPalette palette = m_PaletteBitmap.Palette;

            // Because GDI assumes and requires all images to be based on RGB colors,
            // we specify values of RGB colors. All PixelFormat Indexed pixels are
            // an index into the color table for each pixel.
            palette.Entries[0] = Color.FromArgb(0, 0, 0);
			// Entry 0 stays black for empty bins; entry c gets hue 270*(1 - c/256), so c = 1 is
			// about 269 degrees (violet) and c = 255 about 1 degree (red).
			for (int color = 1; color < 256; color++ )			
				palette.Entries[color] = HsbToRgb( 270.0*(1.0-(double)color/256), 1.0, 1.0);

			m_PaletteBitmap.Palette = palette;
		}

        // Determines the appropriate RGB colors for the palette.
		private Color HsbToRgb(double hue, double saturation, double brightness)
		{
			int sector;
			int quotient;
			double modulo;

			// The hue is read as 6 sectors of 60 degrees each.  The sector is kept as an integer, and the
			// modulo is a double to hold the floating point remainder.
			quotient = Math.DivRem((int)Math.Floor(hue/60.0), 6, out sector);
            // modulo is the position within the sector, in [0, 1): hue 90 gives floor(1.5) = 1, so
            // quotient 0, sector 1 and modulo 0.5; hues of 360 or more wrap through the quotient.
            modulo = hue/60.0-quotient*6-sector;

			// Odd sectors need for the modulus to be reversed.
			if ((sector & 1)==1)
				modulo = 1.0-modulo;

			// If the hue falls within the sector, apply a simple tangent curve to the modulo to allow a smooth
			// transition from one hue into another.  The saturation is applied to the curve.
			modulo = Math.Tan(Math.PI/6.0*(1-modulo))*Math.Sqrt(3)*saturation;

            // Calculate the highest, middle and lowest color components.
            int lowest = (int)(255*brightness*(1.0-saturation));
            // Brightness scales all three components, which is how the fading tables get dimmer
            // copies of the same hues.
            int highest = (int)(255*brightness);
            int middle = (int)(255*brightness*(1.0-modulo));

			// Restore the correct sector RGB values.
			switch (sector)
			{
                case 0: return Color.FromArgb(highest, middle, lowest);
                case 1: return Color.FromArgb(middle, highest, lowest);
                case 2: return Color.FromArgb(lowest, highest, middle);
                case 3: return Color.FromArgb(lowest, middle, highest);
                case 4: return Color.FromArgb(middle, lowest, highest);
				case 5:	return Color.FromArgb(highest, lowest, middle);
            }

            // Defensively include value
            return Color.FromArgb(0, 0, 0);
		}


        /// <summary>
        /// Builds numSteps copies of the palette, step n at brightness 1 - n/numSteps, so 4 steps
        /// give 1, 0.75, 0.5 and 0.25; fade plotting indexes rows 0 to numSteps - 1, so at least
        /// one step is needed before plotting with Fade on.
        /// </summary>
        public void SetFadingSteps(int numSteps)
        {
            double brightnessDelta = 1.0/numSteps;
            m_NumFadingSteps = numSteps;
            m_FadingTable = new Color[numSteps][];
            for (int n = 0; n < numSteps; n++)
            {
                m_FadingTable[n] = new Color[256];
                m_FadingTable[n][0] = Color.FromArgb(0, 0, 0);
                for (int color = 1; color < 256; color++)
                {
                    m_FadingTable[n][color]= HsbToRgb( 270.0*(1.0-(double)color/256), 1.0, 1.0 - (n * brightnessDelta));
                }
            }
        }

        /// <summary>
        /// Blacks out every bin with nothing left to fade on the next fade-mode plot; before the
        /// first such plot there is no table and nothing happens.
        /// </summary>
        public void ClearFading()
        {
            if (m_DecayTable != null)
            {
                for (int i = 0; i < m_DecayTable.Length; i++)
                    m_DecayTable[i] = 0;
            }
        }

		protected override void OnSizeChanged (EventArgs e)
		{
			// Plot and label layout in OnPaint derive from Width and Height, so any resize needs a
			// full repaint.
			Invalidate (); // see OnPaint for explanation
			base.OnSizeChanged(e);
		}

		protected override void OnPaint (PaintEventArgs e)
		{
        	if (m_Bitmap != null)
            {
                int left;
                // Leaves a 20-pixel strip for the 10-pixel-wide color bar drawn at x = 10.
                if (m_PaletteBitmap != null && m_DisplayScale)
                    left = 20;
                else
                    left = 0;
	    		// Nearest-neighbor sampling with a half-pixel offset keeps each bin a sharp block
	    		// of equal size when enlarged.
	    		e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                float verticalScale = (float)(Height - 20) / m_Bitmap.Height;
                float horizontalScale = (float)(Width - 10 - left) / m_Bitmap.Width;
                // The smaller fit wins and, above 1, is floored to a whole number. Example: a 100
                // by 50 bitmap in a 420 by 300 control with the bar gives 280/50 = 5.6 and 390/100
                // = 3.9, so scale 3 and a 300 by 150 plot when locked; unlocked, 3.9 and 5.6 are
                // used as they are.
                float scale = Math.Min(verticalScale, horizontalScale);
                if (scale > 1)
                    scale = (float)Math.Floor(scale);
                if (m_LockAspectRatio)
                {
                    horizontalScale = scale;
                    verticalScale = scale;
                }

				float plotWidth = horizontalScale*m_Bitmap.Width;
				float plotHeight = verticalScale*m_Bitmap.Height;

				// The negative height flips the image, so bitmap row 0, the first amplitude bin,
				// is drawn at the bottom, and the top edge lands at y = 20 plus the offsets.
				e.Graphics.DrawImage(m_Bitmap, 10 + left + m_dx+m_ddx, plotHeight + 20 + m_dy+m_ddy, plotWidth, -plotHeight);

				if (m_PaletteBitmap != null && m_DisplayScale)
	                e.Graphics.DrawImage ( m_PaletteBitmap, 10, 20, 10, plotHeight);
    
				// Both labels sit one pixel below the plot, the minimum at its left edge and the
				// maximum right-aligned to its right edge.
				MinFreqLabel.Location = new Point(10 + left + m_dx+m_ddx, (int)(plotHeight + 20 + m_dy+m_ddy + 1));
                MaxFreqLabel.Location = new Point((int)(10 + left + m_dx+m_ddx+plotWidth-MaxFreqLabel.Width), (int)(plotHeight + 20 + m_dy+m_ddy + 1));
			}

            base.OnPaint(e);
		}

        /// <summary>
        /// Data is row-major from DataOffset, one row per amplitude bin with frequency varying
        /// fastest, and needs FrequencyBins * AmplitudeBins values.
        /// </summary>
        public unsafe void PlotHistogram(int[] Data, int DataOffset, int FrequencyBins, int AmplitudeBins)
		{
			int frequencyBins = FrequencyBins;
			int amplitudeBins = AmplitudeBins;

			// Data must hold DataOffset + numBins values, and for noise de-emphasis the noise
			// trace must hold numBins.
			int numBins = frequencyBins*amplitudeBins;

            if (m_PaletteBitmap == null)
			    CreatePalette();

            // A new bitmap, plus a zeroed decay table in fade mode, is built on first use, when
            // either bin count changes or after Fade was toggled; otherwise the previous bitmap
            // and decay state carry over.
            if (frequencyBins != m_XSize || amplitudeBins != m_YSize || m_Bitmap == null || m_FadeStateChange)
            {
 				m_XSize = frequencyBins;
				m_YSize = amplitudeBins;
  
                if (m_Fade)
                {
  					m_Bitmap = new Bitmap(m_XSize, m_YSize, PixelFormat.Format32bppArgb);
                    m_DecayTable = new int[m_XSize*m_YSize];
                }
                else
                {
  					m_Bitmap = new Bitmap(m_XSize, m_YSize, PixelFormat.Format8bppIndexed);
                }
				// The 8-bit plot shares the color bar's palette so indices match the bar; fade
				// mode writes ARGB values directly.
				m_Bitmap.Palette = m_PaletteBitmap.Palette;
                m_FadeStateChange = false;
            }

			double scale =1.0;
			if (m_Normalize)
			{
				for(int i = 0; i<numBins; i++)
					if (Data[i+DataOffset] > scale)
						scale = Data[i+DataOffset];
			}
			else
			{
				scale = m_MaxBinCount;
			}

			// Maps the log of the reference count to 254 so the +1 below reaches 255: with a
			// maximum of 1000, scale is 254/3 ≈ 84.67, so a count of 1000 gets index 255, 10 gets
			// 85 and 1 gets 1.
			scale = (scale > 1 ? 254.0/Math.Log10(scale) : 1);
  
			// Byte length of an 8-bit row, rounded up to a multiple of 4.
			int alignedWidth = (m_XSize + 3) & ~3; // for DWORD boundary
			int stride = alignedWidth;
			Rectangle rect = new Rectangle(0, 0, frequencyBins, amplitudeBins);
			BitmapData data;

            if (m_Fade)
            {
                data = m_Bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            }
            else
            {
                data = m_Bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
            }

			IntPtr scan0 = data.Scan0;
			byte* pixel = (byte*)scan0.ToPointer();
			// Fade mode writes through pixInt, one 32-bit value per bin with no per-row skip,
			// since 32-bit rows already end on a DWORD boundary; the 8-bit path uses pixel.
			int* pixInt = (int*)scan0.ToPointer();
			int index = 0;
            int color;
            int entry;
            
            for(int y = 0; y<amplitudeBins; y++)
			{
				for(int x = 0; x<frequencyBins; x++)
				{
					// Counts under 1 give index 0, black; larger ones are clipped to 255 so counts
					// above the reference do not wrap in the byte cast.
					if (Data[index+DataOffset] < 1)
						color = 0;
					else
						color = (byte)Math.Min(Math.Floor((Math.Log10(Data[index+DataOffset])) * scale + 1.0), 255);

                    if (m_Fade)
                    {
                        if (color == 0)
                        {
                            // A bin with no counts keeps fading its last color, one step per call,
                            // and at m_NumFadingSteps it turns black and its entry resets; with 4
                            // steps a bin hit once shows three dimmer frames, then black.
                            entry = m_DecayTable[y*frequencyBins+x];
                            int decay = entry>>8;
                            int c = entry&255;
                            decay++;
                            if (decay >= m_NumFadingSteps)
                            {
                                *pixInt++ = m_FadingTable[0][0].ToArgb();

                                m_DecayTable[y*frequencyBins+x] = 0;
                            }
                            else
                            {
                                *pixInt++ = m_FadingTable[decay][c].ToArgb();
                                m_DecayTable[y*frequencyBins+x] = ((decay<<8)|c);
                            }
                        }
                        else
                        {

                            // A fresh hit starts at full brightness unless de-emphasis applies; a
                            // zero noise value skips it for that bin.
                            int decay = 0;
                            if (m_DeEmphasizeNoise && m_NoiseTrace[index] != 0)
                            {
 								// With 10 steps, a count of 200 over a trace of 100 gives diff 0.5
 								// and step 5; a count equal to the trace gives 10, clamped to 9,
 								// the dimmest; half the trace or less gives 0 or below, clamped to
 								// 0, full brightness.
 								double diff = (Math.Abs((double)Data[index+DataOffset] - (double)m_NoiseTrace[index])) / (double)Data[index+DataOffset]; 
                                diff = Math.Floor(diff * m_NumFadingSteps);
                                decay = m_NumFadingSteps - (int)diff;
                                if (decay < 0)
                                {
                                    decay = 0;
                                }
                                else if (decay >= m_NumFadingSteps)
                                {
                                    decay = m_NumFadingSteps-1;
                                }
                            }
                            *pixInt++ = m_FadingTable[decay][color].ToArgb();
                            // Remembers the index and starting step so later empty calls fade from
                            // here.
                            m_DecayTable[y*frequencyBins+x] = color|(decay<<8);
                        }
                    }
                    else
                    {
                        // scale the color and handle overflow and negative numbers
				        *pixel++ = (byte)(color);
                    }
                    index++;

                }
                // Skips the padding at the end of each 8-bit row, e.g. 2 bytes for 10 bins in a
                // 12-byte row.
                pixel += (stride - frequencyBins);
            }
			m_Bitmap.UnlockBits(data);
			Invalidate();

            // The offsets used for this plot stay in m_ddx and m_ddy for painting while m_dx and
            // m_dy return to zero.
            m_ddx = m_dx;
            m_ddy = m_dy;

			if (m_dx != 0 || m_dy != 0)
			{
				m_dx = 0;
				m_dy = 0;
			}
		}

		private void HistogramControl_Load(object sender, EventArgs e)
		{
		
		}

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Renders the whole control, color bar and labels included, at its current size.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(this.Width, this.Height);

            this.DrawToBitmap(bmp, this.ClientRectangle);

            Clipboard.SetImage(bmp);
        }

        private void copyOnlyHistogramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the raw plot at one pixel per bin and without OnPaint's vertical flip; before
            // the first plot nothing is copied.
            if (m_Bitmap != null)
                Clipboard.SetImage(this.m_Bitmap);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DoubleBuffered is set below, so repeated repaints of the scaled plot are drawn
        /// off-screen first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MinFreqLabel = new System.Windows.Forms.Label();
            this.MaxFreqLabel = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyOnlyHistogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinFreqLabel
            // 
            this.MinFreqLabel.AutoSize = true;
            this.MinFreqLabel.Location = new System.Drawing.Point(3, 124);
            this.MinFreqLabel.Name = "MinFreqLabel";
            this.MinFreqLabel.Size = new System.Drawing.Size(13, 13);
            this.MinFreqLabel.TabIndex = 0;
            this.MinFreqLabel.Text = "0";
            // 
            // MaxFreqLabel
            // 
            this.MaxFreqLabel.AutoSize = true;
            this.MaxFreqLabel.Location = new System.Drawing.Point(112, 124);
            this.MaxFreqLabel.Name = "MaxFreqLabel";
            this.MaxFreqLabel.Size = new System.Drawing.Size(13, 13);
            this.MaxFreqLabel.TabIndex = 1;
            this.MaxFreqLabel.Text = "1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.copyOnlyHistogramToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(190, 70);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // copyOnlyHistogramToolStripMenuItem
            // 
            this.copyOnlyHistogramToolStripMenuItem.Name = "copyOnlyHistogramToolStripMenuItem";
            this.copyOnlyHistogramToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.copyOnlyHistogramToolStripMenuItem.Text = "Copy Only Histogram";
            this.copyOnlyHistogramToolStripMenuItem.Click += new System.EventHandler(this.copyOnlyHistogramToolStripMenuItem_Click);
            // 
            // HistogramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MaxFreqLabel);
            this.Controls.Add(this.MinFreqLabel);
            this.DoubleBuffered = true;
            this.Name = "HistogramControl";
            this.Load += new System.EventHandler(this.HistogramControl_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
