using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace windowsTest
{
	/// <summary>
	/// Summary description for SpectrogramControl.
	/// </summary>
	public class SpectrogramControl : System.Windows.Forms.UserControl
	{
		/**
		 * Keep track of the visibility of the scale at the left of the spectrogram
		 */
		bool m_DisplayScale = true;
		/**
		 * A bitmap of the colored scale set at the left of the spectrogram
		 **/
		Bitmap m_PaletteBitmap;
		/** 
		** A bitmap of the spectrogram.  Scaling (vertical and horizontal) are handled outside this bitmap
		**/
		Bitmap m_SpectrogramBitmap;
		/**
		 * Recorded resolution of both the spectrogram bitmap and the spectrogram data.  Because there is no
		 * scaling on the horizontal axis, this resolution should match the resolution of the spectrogram bitmap
		 * as well.  
		 * Note that the size of this bitmap should only change when all vestiges of the previous bitmap are gone.
		 */
		uint m_FrequencyBins = 1024;
		/**
		 * Recorded resolution of the vertical axis of the spectrogram.  Because the vertical save will not 
		 * fit on the display easily, the resolution of the bitmap is that of the scan lines recorded.  The
		 * spectrogram control will do its own vertical scaling.
		 */
		uint m_ScanLines = 100;
		/**
		 * Index of the next scan line to be written.  If no scan lines have been written and the current 
		 * size of the spectrogram bitmap yet.
		 */
		uint m_CurrentDrawLine = 0;
		/**
		 * Variable to control if the Invalidate is called after the bitmap is updated.
		 * This should only be set to false if more than one update is happening at a time.
		 */
		bool m_UpdateDisplay = true;

		uint m_TopOfScreen = 0;
		uint m_BottomOfScreen = 0;

		bool m_ShowMarker = false;
		uint m_MarkerLine = 0;

		double m_MinValue = -140;
		double m_MaxValue = 20;

		/**
		 *	Event used when this spectrogram control needs to request display lines.
		 *	The trigger for raising this event is either ShowLine() being called with 
		 *	line that is not currently in the bitmap, or scrolling past the end of the
		 *	bitmap's lines.  
		 *	The receiver of this event is responsible for either filling in the lines
		 *	with FillInScan() or using AddScan().
		 */
		public delegate void ExposeScanEventHandler(object sender, SpectrogramScanExposeEventArgs arg );
		public class SpectrogramScanExposeEventArgs
		{
			uint m_ScanNumber;
			uint m_NumberOfScans;
			uint m_ScreenPosition;
			public SpectrogramScanExposeEventArgs(uint scanNumber, uint numberOfScans, uint screenPosition)
			{
				m_ScanNumber = scanNumber;
				m_NumberOfScans = numberOfScans;
				m_ScreenPosition = screenPosition;
			}
			/**
			 * The line number of the first line to expose.  Note that this line number should match
			 * the line numbers scrolled in ShowLine and MarkerLineAbsolute.
			 */
			public uint ScanNumber 
			{ 
				get{
					return m_ScanNumber; 
				}
			}
			/**
			 * how many lines after ScanNumber should be exposed
			 */
			public uint NumberOfScans
			{
				get
				{
					return m_NumberOfScans;
				}
			}
			/**
			 * the line in the screen where this event needs to be positioned.  This value is 
			 * absolute (as opposed ScanNumber which is distance from the absolute start of the whole file).
			 * For example if the bitmap is currently scrolled to line 20, and the application 
			 * needs to fill in lines 5 through 15, ScreenPosition should be 5 instead of 20 + 5.
			 */
			public uint ScreenPosition
			{
				get
				{
					return m_ScreenPosition;
				}
			}
		}
		ExposeScanEventHandler ExposeScanCallback;
		public event ExposeScanEventHandler ExposeScan{
			add{
				ExposeScanCallback += value;
			}
			remove{
				ExposeScanCallback -= value;
			}
		}

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyOnlySpectrogramToolStripMenuItem;

		/**
		 * Direction of panning for PanBitmap function.
		 */
		enum PanDirection
		{
			up,
			down
		};

		public SpectrogramControl()
		{
			InitializeComponent();
			this.ContextMenuStrip = contextMenuStrip1;
		}

		public uint FrequencyBins
		{
			get{
				return m_FrequencyBins;
			}
			set
			{
				if(m_FrequencyBins != value ){
					m_FrequencyBins = value;
					// The bitmap is dropped rather than resized; the next FillInScan rebuilds it
					// at the new size.
					m_SpectrogramBitmap = null;
					m_CurrentDrawLine = 0;
				}
			}
		}

		public uint ScanLines
		{
			get{
				return m_ScanLines;
			}
			set{
				if(m_ScanLines != value ){
					m_ScanLines = value;
					m_SpectrogramBitmap = null;
					m_CurrentDrawLine = 0;
				}
			}
		}

		/**
		 *	The next line to be written.  If this control is linked to a SACore measurement,
		 *	then this will also be the line where new values are expected to go, so this function
		 *	can be used to track the latest measured trace.
		 */
		public uint CurrentDrawLine{
			get{
				return m_CurrentDrawLine;
			}
		}

		/**
		 *	What line number is currently at the top of the display.  Note that this property will
		 *	return 0 (indicating the top of the file) even when the bitmap is not filled with 
		 *	the contents of the file (both at the beginning of the file with less than a screen
		 *	of measurements, and at the end of the file when the bitmap is scrolled past the 
		 *	end of the file).
		 */
		public uint TopOfScreen
		{
			get{
				return m_TopOfScreen;
			}
		}

		/**
		 *	Bottom of the screen contains the last line with data on it, not necessarily the 
		 *	bottom line of the display.
		 */
		public uint BottomOfScreen
		{
			get{
				return m_BottomOfScreen;
			}
		}

		/**
		 *	If set to true, a thin line will be shown at the location of the last SetMarkerLine.
		 *	When set to false the line will disappear.
		 */
		public bool ShowMarker
		{
			get{
				return m_ShowMarker;
			}
			set
			{
				if(value != m_ShowMarker)
				{
					m_ShowMarker = value;
					if(UpdateDisplay) Invalidate();
				}
			}
		}

		/**
		 *	Request that the marker line be shown at the screen position of LineNumber.
		 *	setting this value will not affect the internal bitmap, nor will it 
		 *	cause scrolling to happen.  Use MarkerLineAbsolute for line values outside
		 *	those acutally on the screen currently.
		 */
		public uint MarkerLine
		{
			get{
				return m_MarkerLine;
			}
			set{
				uint newVal = value;
				// The marker is held to the screen row of BottomOfScreen so it never points below
				// the last line with data.
				if(newVal > m_BottomOfScreen - m_TopOfScreen)
					newVal = m_BottomOfScreen - m_TopOfScreen;

				if(newVal != m_MarkerLine)
				{
					m_MarkerLine = newVal;
					if(m_ShowMarker && UpdateDisplay) Invalidate();
				}
			}
		}

		/**
		 *	Similar in function to MarkerLine, except that this property also handles setting
		 *	lines that are currently off the screen.  When setting a new MarkerLine value
		 *	in this way, the previous marker line will be saved along with all the scrolling
		 *	and bitmap deletions it caused to happen.
		 *	
		 *	When the MarkerLine value that has scrolled off the top of the screen through normal
		 *	command will also be moved to the top of the bitmap.  This behaiour is not neccesarily
		 *	desireable, but it comes naturally from using the absolute value.  When this event 
		 *	occurs, the value of the marker line is not updated, only the position in the bitmap.
		 *
		 *	Setting this value will cause scrolling of the bitmap if the value is outside the 
		 *	area currently viewed (in which case, scrolling the display will bring the Marker line
		 *	back to the position it was set it).
		 */
		public uint MarkerLineAbsolute
		{
			get{
				return m_MarkerLine + m_TopOfScreen;
			}
			set{
				// Unsigned subtraction: a value above the top wraps to a large number, which the
				// MarkerLine setter clamps to BottomOfScreen.
				MarkerLine = value - m_TopOfScreen;
			}
		}

		public bool DisplayScale
		{
			get{
				return m_DisplayScale;
			}
			set{
				if(value != m_DisplayScale){
					m_DisplayScale = value;
					Invalidate();
				}
			}
		}

		public bool UpdateDisplay
		{
			get{
				return m_UpdateDisplay;
			}
			set{
				m_UpdateDisplay = value;
				if(m_UpdateDisplay) 
					Invalidate();
			}
		}

		/**
		 * Specifies the saturation (blue) color of the spectrogram
		 */
		public double MinValue
		{
			get{
				return m_MinValue;
			}
			set{
				m_MinValue = value;
			}
		}

		/**
		 * Specifies the limit (red) color of the spectrogram
		 */
		public double MaxValue
		{
			get{
				return m_MaxValue;
			}
			set{
				m_MaxValue = value;
			}
		}

		public void Clear()
		{
			m_TopOfScreen = m_BottomOfScreen = m_CurrentDrawLine = 0;
			ClearBitMap();
			if(m_UpdateDisplay) Invalidate();
		}
		private void ClearBitMap()
		{
			if(m_SpectrogramBitmap != null)
			{
				BitmapData d;
				Rectangle r = new Rectangle(0,0,(int)m_FrequencyBins, (int)m_ScanLines);
				d = m_SpectrogramBitmap.LockBits(r, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
				byte[] b = new byte[d.Stride * d.Height];
				Marshal.Copy(b, 0, d.Scan0, b.Length);
				m_SpectrogramBitmap.UnlockBits(d);
			}
		}

		/**
		 * Scroll a specified number of rows.  This function will discard rows that are off the screen
		 * and event a full refresh of the screen if the number of rows specified is greater than the size
		 * of the screen.
		 */
		public void ScrollLines(uint scrollLines)
		{
			m_TopOfScreen += scrollLines;
			// Scrolling more than a full screen keeps no rows, so the bitmap is cleared instead of
			// panned.
			if(scrollLines > m_ScanLines)
			{
				m_CurrentDrawLine = 0;
				if(m_SpectrogramBitmap != null) ClearBitMap();
			}
			else
			{
				if(m_SpectrogramBitmap != null) PanBitmap(PanDirection.up, scrollLines);
				// The unsigned subtraction is guarded so the draw line stops at 0 instead of
				// wrapping.
				if(m_CurrentDrawLine > scrollLines)
					m_CurrentDrawLine -= scrollLines;
				else 
					m_CurrentDrawLine = 0;
			}
			// BottomOfScreen is always recomputed from TopOfScreen and the draw line, keeping the
			// pair within one screen.
			m_BottomOfScreen = m_TopOfScreen + m_CurrentDrawLine;
			CheckBounds();
			if(m_UpdateDisplay) Invalidate();
		}

		/**
		 * Check the bitmap and move it up or down the number of specified lines.  The space opened
		 * is filled in with zeros.  This function does not assume anything about how many scan lines are
		 * currenly filled in, or where the data currently appears on the bitmap.  It simply 
		 * shifts all the data and fills in the lines opened up.
		 */
		private void PanBitmap(PanDirection direction, uint lines)
		{
			BitmapData d;
			Rectangle r = new Rectangle(0,0,(int)m_FrequencyBins, (int)m_ScanLines);
			d = m_SpectrogramBitmap.LockBits(r, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
			byte[] b = new byte[d.Stride * d.Height];
			if(direction == PanDirection.up)
			{
				// Panning up copies rows lines..ScanLines-1 to the top of the buffer; the bottom
				// lines rows stay zero, which is black.
				Marshal.Copy(IntPtr.Add(d.Scan0,d.Stride*(int)lines), b, 0, d.Stride * (int)(m_ScanLines - lines));
			}
			else
			{
				// Panning down writes the old rows starting at row lines, leaving the top lines
				// rows zero. lines must not exceed ScanLines or the count goes negative.
				Marshal.Copy(d.Scan0, b, (int)lines * d.Stride, d.Stride * (int)(m_ScanLines - lines));
			}
			// The whole buffer is written back, so the opened rows are cleared in the same copy.
			Marshal.Copy(b, 0, d.Scan0, d.Stride * (int)m_ScanLines);
			m_SpectrogramBitmap.UnlockBits(d);
		}

		unsafe void CreatePalette()
		{
			int numColors = 11;
			int numRepeatedColors = 2;
			int numberOfColorRows = 512;
			Rectangle rect = new Rectangle(0,0,numColors, numberOfColorRows);

			m_PaletteBitmap = new Bitmap(numColors, numberOfColorRows, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

			BitmapData bmdata = m_PaletteBitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
			IntPtr baseReference = bmdata.Scan0;

			// Each palette row is padded to a multiple of 4 bytes, so 11 colors give a 12-byte
			// row; 12 * 2 = 24 bytes per value fill 2 rows, and 256 values cover all 512 rows.
			int paddedRowWidth = (numColors + 3) & ~ 3;
			int paddedNumOfColors = paddedRowWidth * numRepeatedColors;

			//Set the colors in the palette image 
			byte* ptr = (byte*)baseReference.ToPointer();

			// Top rows get index 255 and bottom rows index 1, then 0, so the scale runs from the
			// MaxValue color at the top down to the MinValue color.
			for(int x = 0; x < 256; x++)
			{
				byte colorByte = (byte)(255 - x);
				for(int y = 0; y < paddedNumOfColors; y++)
				{
					*ptr++ = colorByte;
				}
			}
			m_PaletteBitmap.UnlockBits(bmdata);
			System.Drawing.Imaging.ColorPalette pal = m_PaletteBitmap.Palette;
			//set the 0 value to black
			pal.Entries[0] = System.Drawing.Color.FromArgb(0,0,0);
			for(int x = 1; x <256; x++)
			{
				// Index 0 stays black so cleared or unfilled lines show as black; indices 1..255
				// sweep hue from about 269 degrees down toward 0, e.g. index 128 gives hue 135.
				pal.Entries[x] = HsbToRgb( 270 * (1.0 - x/256.0), 1.0, 1.0);
			}
			m_PaletteBitmap.Palette = pal;  // Assign the edited palette to the original bitmap
		}
		Color HsbToRgb(double hue, double saturation, double brightness)
		{
			int i;
			double f, m3;
			int p, v;
			// DivRem splits the 60-degree sector count into whole turns and a sector i in 0..5, so
			// hues of 360 or more wrap; negative hues give a negative i and fall to the black
			// default.
			int turns = Math.DivRem((int)Math.Floor(hue / 60), 6, out i);  // Sector of the hue value
			f = hue / 60 - turns * 6 - i;  // The fractional part of the above
			if((i & 1) == 1) f = 1.0 - f;  // if i is odd
			// The tangent curve reshapes the linear ramp inside the sector; f is 0 at 0 and 1 at
			// 1, so sector edges still match the plain HSB result.
			f = (Math.Tan((Math.PI/3)*(1-f)))/Math.Sqrt(3);   //This is our adjustment
			m3 =  255 * brightness * (1-f*saturation);
			v = (int)(255 * brightness);
			p = (int)(255 * brightness * (1 - saturation));
			switch (i)
			{
				case 0:
					return Color.FromArgb(v, (int)m3, p);
				case 1:
					return Color.FromArgb((int)m3, v, p);
				case 2:
					return Color.FromArgb(p, v, (int)m3);
				case 3:
					return Color.FromArgb(p, (int)m3, v);
				case 4:
					return Color.FromArgb((int)m3, p, v);
				case 5:
					return Color.FromArgb(v, p, (int)m3);
				default:
					return Color.FromArgb(0,0,0);
			}
		}

		public void AddScan(double[] values, int offset, int len)
		{
			FillInScan(m_CurrentDrawLine, values, offset, len);
			// Once the last row is reached the draw line stays on it, so further AddScan calls
			// overwrite the bottom row until the caller scrolls.
			m_CurrentDrawLine ++;
			if(m_CurrentDrawLine >= m_ScanLines)
			{
				m_CurrentDrawLine = m_ScanLines - 1;
			}
			m_BottomOfScreen = m_TopOfScreen + m_CurrentDrawLine;
			CheckBounds();
		}

		/**
		 * Values is an array of doubles containing the value that should be drawn in the spectrogram.  If this value is not
		 * FrequencyBins long, then data will be cut off or behave in an undefined way.  This function will create a bitmap that
		 * FrequencyBins long and will clear the bitmap unless ScanLines*ScanRepetitions lines have already been 
		 * drawn in.  If this function is called with a scanNumber larger than that, then no drawing will be done (because
		 * there is no bitmap space for the request).  This limitation can be changed by replacing the maxScans in the code.
		 *
		 * This function uses the marshalling copy function with an IntPtr created directly from the pointer.  
		 *
		 * http://msdn2.microsoft.com/en-us/library/system.runtime.interopservices.marshal.copy.aspx
		 */
		public void FillInScan(uint scanNumber, double[] values, int offset, int len)
		{
			BitmapData d = null;
			if(m_PaletteBitmap == null)
			{
				CreatePalette();
			}
			if(m_SpectrogramBitmap == null)
			{
				// The bitmap is built lazily here because FrequencyBins and ScanLines discard it
				// on change; it takes the palette built above so index values map to scale colors.
				m_SpectrogramBitmap = new Bitmap((int)m_FrequencyBins, (int)m_ScanLines, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
				m_SpectrogramBitmap.Palette = m_PaletteBitmap.Palette;
			}
			// The bitmap and palette are still created even when the scan is out of range, so a
			// later paint has something to draw.
			if(scanNumber >= m_ScanLines) return;

			Rectangle r = new Rectangle(0,0,(int)m_FrequencyBins, (int)m_ScanLines);
			try
			{
				d = m_SpectrogramBitmap.LockBits(r, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
				byte[] b = new byte[m_FrequencyBins];
				IntPtr ptr = IntPtr.Add(d.Scan0,d.Stride*(int)scanNumber);
				for(int x = 0; x < len; x ++)
				{
					// Maps MinValue..MaxValue onto 0..255, e.g. with -140..20, -60 dBm becomes (80
					// * 255 / 160) = 127. MaxValue equal to MinValue divides by zero.
					int tmp = (int)((values[x + offset] - m_MinValue)*255/(m_MaxValue - m_MinValue));
					// Values outside the range are clamped, so readings below MinValue share index
					// 0 with cleared pixels.
					if(tmp >255) tmp = 255;
					if(tmp < 0) tmp = 0;
					b[x] = (byte)tmp;
				}
				// Copies a full row of FrequencyBins bytes; entries past len stay 0 from the new
				// array, and len larger than FrequencyBins overruns b.
				Marshal.Copy(b, 0, ptr, (int)m_FrequencyBins);
			}
			finally
			{
				if(d != null)m_SpectrogramBitmap.UnlockBits(d);
			}
			if(m_UpdateDisplay) Invalidate();
		}

		/**
		 *	Used when a desired line is not currently in the bitmap, or when this
		 *	control is linked to a SACore measurement and that measurement needs 
		 *	to be shown on screen.  If the line is not found in the current
		 *	bitmap, the bitmap will be scrolled to show the new line and
		 *	scanning lines that are needed will be requested via the
		 *	ExposeScan event.  In the event that this request will overrun the 
		 *	display, the whole display will be refreshed.
		 */
		public void ShowLine(uint lineNumber)
		{
			uint topOfRefresh = 0;
			uint bottomOfRefresh = 0;
			// A line already between TopOfScreen and BottomOfScreen needs no scroll and raises no
			// ExposeScan.
			if(lineNumber >= m_TopOfScreen && lineNumber <= m_BottomOfScreen)
			{
				//The requested line is already on the screen, just update the bitmap
				return;
			}
			if(lineNumber < m_TopOfScreen)
			{
				//Scroll down (the requested line is above the screen)
				//if the gap between the new line and the old top is larger than the 
				//entire bitmap size, then we need to refill the entire dislpay
				uint diff = m_TopOfScreen - lineNumber;
				// If the gap is more than a screen, nothing in the bitmap can be reused, so all
				// ScanLines rows are requested.
				if(diff > m_ScanLines)
				{
					ClearBitMap();
					topOfRefresh = 0;
					bottomOfRefresh = m_ScanLines;
				}
				else
				{
					if(m_SpectrogramBitmap != null) PanBitmap(PanDirection.down, diff);
					topOfRefresh = 0;
					bottomOfRefresh = diff;
				}
				m_TopOfScreen -= diff;
				// The check stops the unsigned BottomOfScreen from wrapping below zero.
				if (diff <= m_BottomOfScreen)
				{
					m_BottomOfScreen -= diff;
				}
				else
				{
					m_BottomOfScreen = m_TopOfScreen;
				}
				//get the note about refreshing into the system
				RefreshBitmap(lineNumber, topOfRefresh, bottomOfRefresh);
			}
			else
			{
				//like the scroll down, but opposite (and screen positions computed differently)
				uint diff = lineNumber - m_BottomOfScreen;
				uint desiredScan;
				if(diff > m_ScanLines)
				{
					ClearBitMap();
					topOfRefresh = 0;
					bottomOfRefresh = m_ScanLines;
					desiredScan = lineNumber - m_ScanLines;
				}
				else
				{
					if(m_SpectrogramBitmap != null) PanBitmap(PanDirection.up, diff);
					// After panning up by diff, the fresh rows are the last diff rows of the
					// bitmap.
					topOfRefresh = m_ScanLines - diff;
					bottomOfRefresh = m_ScanLines;
					desiredScan = lineNumber - diff;
				}
				m_TopOfScreen += diff;
				m_BottomOfScreen += diff;
				RefreshBitmap(desiredScan, topOfRefresh, bottomOfRefresh);
			}
			CheckBounds();
			if(m_UpdateDisplay) Invalidate();
		}

		void RefreshBitmap(uint lineNumber, uint topOfRefresh, uint bottomOfRefresh)
		{
			// NumberOfScans is the height of the exposed band; ScreenPosition is its first row in
			// the bitmap, not an absolute line.
			OnExposeScan(new SpectrogramScanExposeEventArgs(lineNumber, bottomOfRefresh - topOfRefresh, topOfRefresh));
		}

		protected virtual void OnExposeScan(SpectrogramScanExposeEventArgs args)
		{
			if(ExposeScanCallback !=null) ExposeScanCallback(this, args);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			Invalidate();
			base.OnSizeChanged(e);
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(m_PaletteBitmap != null && m_DisplayScale)
			{
				// Both images are stretched to the control size, so the bitmaps keep their own
				// resolution regardless of window size.
				e.Graphics.DrawImage(m_PaletteBitmap, 10,20, 10, this.Height-20);
			}
			if(m_SpectrogramBitmap != null)
			{
				e.Graphics.DrawImage(m_SpectrogramBitmap, 30, 20, this.Width - 40, this.Height - 20);
			}
			if(m_ShowMarker)
			{
				const int heightIndent = 20;
				Color c = Color.FromArgb(128, Color.White);
				// Rows are scaled from ScanLines to the drawn height, matching the stretch of the
				// spectrogram image below the 20-pixel top indent.
				int height = heightIndent + (int)((m_MarkerLine)*(this.Height - heightIndent) / (m_ScanLines));
				using(Pen pen = new Pen(c)) e.Graphics.DrawLine(pen, 30, height, this.Width - 10, height);
			}
		}


		void CheckBounds()
		{
			if(m_BottomOfScreen < m_TopOfScreen)
			{
				Trace.WriteLine("screen is inverted??");
			}
			// Both checks only write a trace message; nothing is corrected here.
			if (m_BottomOfScreen - m_TopOfScreen > m_ScanLines)
			{
				Trace.WriteLine("Screen showing too many lines?");
			}
		}

		/**
		 *	Makes this spectrogram a copy of the one passed in.
		 */
		public void CopyFrom(SpectrogramControl copy)
		{
			m_DisplayScale = copy.m_DisplayScale;
			m_FrequencyBins = copy.m_FrequencyBins;
			m_ScanLines = copy.m_ScanLines;
			m_CurrentDrawLine = copy.m_CurrentDrawLine;
			m_UpdateDisplay = copy.m_UpdateDisplay;
			m_TopOfScreen = copy.m_TopOfScreen;
			m_BottomOfScreen = copy.m_BottomOfScreen;
			m_ShowMarker = copy.m_ShowMarker;
			m_MarkerLine = copy.m_MarkerLine;
			if(copy.m_SpectrogramBitmap == null) 
				m_SpectrogramBitmap = null;
			else m_SpectrogramBitmap = copy.m_SpectrogramBitmap.Clone() as Bitmap;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyOnlySpectrogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.copyOnlySpectrogramToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(202, 70);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.copyToolStripMenuItem.Text = "Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// copyOnlySpectrogramToolStripMenuItem
			// 
			this.copyOnlySpectrogramToolStripMenuItem.Name = "copyOnlySpectrogramToolStripMenuItem";
			this.copyOnlySpectrogramToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.copyOnlySpectrogramToolStripMenuItem.Text = "Copy Only Spectrogram";
			this.copyOnlySpectrogramToolStripMenuItem.Click += new System.EventHandler(this.copyOnlySpectrogramToolStripMenuItem_Click);
			// 
			// SpectrogramControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "SpectrogramControl";
			this.Size = new System.Drawing.Size(264, 179);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Renders the whole control, scale and marker included, rather than the raw bitmap.
			Bitmap b = new Bitmap(Width, Height);
			DrawToBitmap(b, ClientRectangle);
			Clipboard.SetImage(b);

		}

		private void copyOnlySpectrogramToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(m_SpectrogramBitmap != null)Clipboard.SetImage(m_SpectrogramBitmap);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
