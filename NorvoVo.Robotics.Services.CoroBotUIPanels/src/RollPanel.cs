using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
	/// <summary>
	/// A roll indicator, where the boresight goes "up", left, and right (along the horizontal), but does not show pitch.
	/// </summary>
	public class RollPanel : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Reports the roll angle in degrees, not radians.
		/// </summary>
		public delegate void RollPanelMoveCallback(double degrees);

		#region MyDataMembers

		private const int rollReticleOffset = 5;
		private const int ORIENTATION_PEN_WIDTH = 3;

		protected Pen m_basePen;
		protected Pen m_orientationPen;
		protected Pen m_circlePen;
		protected Pen m_erasepen;		

		// machine variables
		protected double m_value;
		protected bool m_bConnected;
		/// <summary>
		/// Fixed on mouse down so a drag stays on the half it started in; crossing the vertical
		/// center line stops updates.
		/// </summary>
		protected bool m_bMouseStartOnRight;
		public RollPanelMoveCallback m_rollPanelMoveCallback;
		#endregion
		private System.ComponentModel.IContainer components = null;

		#region Constructor and Initialization

		public RollPanel() : base()
		{
			InitializeComponent();
			m_basePen = new Pen(Color.Green);
			m_orientationPen = new Pen(Color.Red, ORIENTATION_PEN_WIDTH);
			m_circlePen = new Pen(Color.Blue);
			m_erasepen = new Pen(this.BackColor, ORIENTATION_PEN_WIDTH);
			this.MouseDown += new MouseEventHandler(MouseDownHandler);
			this.MouseMove += new MouseEventHandler(MouseMoveHandler);
			m_bConnected = false;
			m_rollPanelMoveCallback = null;
		}

		public void SetRollPanelMoveCallback(RollPanelMoveCallback rollPanelMoveCallback)
		{
			m_rollPanelMoveCallback = rollPanelMoveCallback;
		}

		private void MouseMoveHandler(object sender, MouseEventArgs e)
		{
			// compute vector with origin at center of panel
			if (e.Button == MouseButtons.Left)
			{
				float dx = e.X - Size.Width / 2f;
				float dy = -(e.Y - Size.Height / 2f);		// panel y-axis is opposite of standard notion of y
				// On the right half atan2 gives minus 90 to 90 degrees, zero pointing right.
				if (dx >= 0 && m_bMouseStartOnRight)
				{
					// use atan2 to compute angle
					double val = Math.Atan2(dy, dx);
					if (m_rollPanelMoveCallback != null) m_rollPanelMoveCallback(val / Math.PI * 180);
				}
				else if (dx <= 0 && !m_bMouseStartOnRight)
				{
					// add pi to make origin be on the far left
					double val = Math.PI + Math.Atan2(dy, dx);
					// Keeps the left-half result within plus or minus pi; atan2 near 180 degrees
					// would otherwise push it past pi.
					while (val > Math.PI)
						val -= 2 * Math.PI;
					if (m_rollPanelMoveCallback != null) m_rollPanelMoveCallback(val / Math.PI * 180);
				}
			}
		}

		private void MouseDownHandler(object sender, MouseEventArgs e)
		{
			// compute vector with origin at center of panel
			if (e.Button == MouseButtons.Left)
			{
				float dx = e.X - Size.Width / 2f;
				float dy = -(e.Y - Size.Height / 2f);		// panel y-axis is opposite of standard notion of y
				double val;
				// A click exactly on the center line counts as left.
				if (dx > 0)
				{
					// use atan2 to compute angle
					val = Math.Atan2(dy, dx);
					m_bMouseStartOnRight = true;
				}
				else
				{
					// add pi to make origin be on the far left
					val = Math.PI + Math.Atan2(dy, dx);
					// Wrapped into plus or minus pi, as the move handler does.
					while (val > Math.PI)
						val -= 2 * Math.PI;
					m_bMouseStartOnRight = false;
				}
				if (m_rollPanelMoveCallback != null) m_rollPanelMoveCallback(val / Math.PI * 180);
			}
		}

		#endregion

		#region Accessor Methods

		public double Value
		{
			get { return m_value; }
			set
			{
				// Unchanged values skip the synchronous Refresh.
				if (m_value != value)
				{
					m_value = value;
					Refresh();
				}
			}
		}

		public bool ServiceConnected
		{
			get { return m_bConnected; }
			set
			{
				m_bConnected = value;
				this.Refresh();
			}
		}

		#endregion

		#region Drawing
		/// <summary>
		/// Custom paint method
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			int halfwidth = Size.Width / 2;
			int halfheight = Size.Height / 2;
			int w = Size.Width;
			int h = Size.Height;
			
			try
			{
				// draw two lines forming an upside-down T, meeting in the center
				// base lines
				pe.Graphics.DrawLine(m_basePen, 0, halfheight, w, halfheight);
				pe.Graphics.DrawLine(m_basePen, halfwidth - 1, halfheight, halfwidth - 1, 0);

				pe.Graphics.DrawEllipse(m_circlePen, new RectangleF(halfwidth - 10 - 1, halfheight - 10 - 1, 20, 20));

				// draw the horizon line and its upward marker, rotated by the roll angle in degrees
				double theta = -m_value / 180 * Math.PI;
				// Horizon bar is 40 pixels long centered on the panel; the marker is 8 pixels,
				// perpendicular, pointing up at zero roll.
				int x0 = halfwidth - 1 - (int)(20 * Math.Cos(theta));
				int y0 = halfheight - (int)(20 * Math.Sin(theta));

				int x1 = halfwidth - 1 + (int)(20 * Math.Cos(theta));
				int y1 = halfheight + (int)(20 * Math.Sin(theta));

				int x2 = halfwidth - (int)(8 * Math.Cos(theta + 0.5 * Math.PI));
				int y2 = halfheight - (int)(8 * Math.Sin(theta + 0.5 * Math.PI));

				pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

				if (m_bConnected)
				{
					m_orientationPen.Color = Color.Red;
				}
				else
				{
					m_orientationPen.Color = Color.DarkRed;
				}

				pe.Graphics.DrawLine(m_orientationPen, x0, y0, x1, y1);		// x-axis

				pe.Graphics.DrawLine(m_orientationPen, halfwidth, halfheight, x2, y2);
			}
			catch (System.ObjectDisposedException)
			{
				// when this panel is disposed while a paint is still pending, this gets called- just catch and throw away
			}
			catch (System.OutOfMemoryException)
			{
				// likewise, catch, and throw away during a pane dispose
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				// likewise, catch, and throw away during a pane dispose
			}

			base.OnPaint (pe);
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				m_basePen.Dispose();
				m_orientationPen.Dispose();
				m_circlePen.Dispose();
				m_erasepen.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			// 
			// RollPanel
			// 
			BackColor = System.Drawing.SystemColors.ControlLightLight;
			BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

			ResumeLayout(false);
		}

		#endregion

	}
}
