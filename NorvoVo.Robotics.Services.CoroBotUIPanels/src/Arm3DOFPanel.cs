/*
 * Draws a side view of a two-link arm with a gripper, a grey base and a vertical obstacle line,
 * and turns left-button presses and drags into target points in meters. Both constructors call
 * MyInitialize, which creates the pens and brushes that OnPaint draws with and Dispose releases.
 * OnPaint and ConvertPixelToWorldCoordinate both place the shoulder at 40% of the width and 60% of
 * the height, and both let the shorter side span 25 inches. Changing one without the other breaks
 * the match between the drawing and where a click lands. The angle and obstacle setters repaint
 * only when the value changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
	public class Arm3DOFPanel : Panel
	{
		/// <summary>
		/// Holds only the empty container made in InitializeComponent; Dispose releases it when it
		/// is not null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Receives the pointer position relative to the shoulder in meters: outward is to the
		/// right of the shoulder and upward is above it.
		/// </summary>
		public delegate void ArmMouseMoveCallback(double metersOutward, double metersUpward);

		#region MyDataMembers
		/// <summary>
		/// Inches spanned by the shorter panel side, for both drawing and click mapping; a 250 by
		/// 300 pixel panel gets 250 / 25 = 10 pixels per inch.
		/// </summary>
		private const double panelLength = 25;	

		protected Pen m_basePen;
		protected Pen m_penObstacle;
		protected Pen m_armPen;
		protected Pen m_jointPen;
		protected Brush m_jointBrush;
		protected Brush m_baseBrush;
		
		protected double m_value = 0;	
		protected double m_ShoulderTheta, m_ElbowTheta;
		/// <summary>
		/// Distance in inches from the front edge of the base, 3 inches right of the shoulder, to
		/// the obstacle line that OnPaint draws.
		/// </summary>
		protected double m_inchFrontIR;
		/// <summary>
		/// Null until set; both mouse handlers skip the call while it is null.
		/// </summary>
		public ArmMouseMoveCallback m_ArmMouseMoveCallback;
		/// <summary>
		/// Only picks the arm color in OnPaint: red when true, dark red when false.
		/// </summary>
		protected bool	m_bConnected;

		#endregion

		#region Standard Library Methods
		/// <summary>
		/// The pens and brushes come from MyInitialize, so they exist once either constructor has
		/// finished.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				m_armPen.Dispose();
				m_jointPen.Dispose();
				m_basePen.Dispose();
				m_jointBrush.Dispose();
				m_baseBrush.Dispose();
				m_penObstacle.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Constructor
		public Arm3DOFPanel() : base()
		{
			m_ArmMouseMoveCallback = null;
			InitializeComponent();
			MyInitialize();			
			this.MouseDown += new MouseEventHandler(Arm3DOFPanel_MouseDown);
			this.MouseMove += new MouseEventHandler(Arm3DOFPanel_MouseMove);
		}

		/// <summary>
		/// Registers the panel with the given container, which then disposes it along with itself;
		/// a null container throws here.
		/// </summary>
		public Arm3DOFPanel(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			MyInitialize();
			this.MouseDown += new MouseEventHandler(Arm3DOFPanel_MouseDown);
			this.MouseMove += new MouseEventHandler(Arm3DOFPanel_MouseMove);			
		}

		public void SetArmMouseMoveCallback(ArmMouseMoveCallback ArmMouseMoveCallback)
		{
			m_ArmMouseMoveCallback = ArmMouseMoveCallback;
		}

		private void Arm3DOFPanel_MouseMove(object sender, MouseEventArgs e)
		{
			// MouseMove also fires with no button held, so only drags with the left button report
			// a target.
			if (e.Button == MouseButtons.Left)
			{
				float world_x = 0;
				float world_y = 0;
				// Example in a 250 by 250 panel, shoulder at (100, 150): pixel (150, 100) becomes
				// 5 inches outward and 5 upward, reported as 5 × 2.54 / 100 = 0.127 meters each.
				ConvertPixelToWorldCoordinate(e.X, e.Y, ref world_x, ref world_y);
				if (m_ArmMouseMoveCallback != null)
					m_ArmMouseMoveCallback((world_x * 2.54) / 100, (world_y * 2.54) / 100);
			}
		}

		private void Arm3DOFPanel_MouseDown(object sender, MouseEventArgs e)
		{
			// A press reports the same target a drag would, so a click with no drag still sends a
			// point.
			if (e.Button == MouseButtons.Left)
			{
				float world_x = 0;
				float world_y = 0;
				ConvertPixelToWorldCoordinate(e.X, e.Y, ref world_x, ref world_y);
				if (m_ArmMouseMoveCallback != null)
					m_ArmMouseMoveCallback((world_x * 2.54) / 100, (world_y * 2.54) / 100);
			}
		}

		private float ConvertPixelsToInches(float pixels)
		{
			int width = Size.Width;
			int height = Size.Height;
			int minsize = width < height ? width : height;
			float scale_factor = (float)(panelLength / minsize);			
			return scale_factor * pixels;
		}

		/// <summary>
		/// The int minsize is divided by the double panelLength, so fractions are kept: a 260 pixel
		/// side gives 10.4 pixels per inch. A zero-size panel gives 0 and collapses every length.
		/// </summary>
		private float ConvertInchesToPixels(float inches)
		{
			int width = Size.Width;
			int height = Size.Height;
			int minsize = width < height ? width : height;
			float scale_factor = (float)(minsize / panelLength);
			return scale_factor * inches;
		}

		// NOTE: y is negated
		private void ConvertPixelToWorldCoordinate(float pixelX, float pixelY, ref float worldX, ref float worldY)
		{
			int width = Size.Width;
			int height = Size.Height;

			int minsize = width < height ? width : height;			

			// With a zero width or height this is a double division by zero, giving infinity
			// rather than an exception.
			float scale_factor = (float)(panelLength / minsize);			
			
			// The origin sits 40% across and 60% down, where OnPaint draws the shoulder.
			float translate_x = width *(0.4f);
			float translate_y = height *(0.6f);


			worldX = (pixelX - translate_x) * scale_factor;
			// Screen y grows downward, so the sign flip makes points above the shoulder positive.
			worldY = -(pixelY - translate_y) * scale_factor;			
		}

		public void MyInitialize()
		{			
			
			// The shoulder starts at -pi/2 (up, as screen y grows downward) and the elbow at pi/2,
			// the arm's resting pose until the service reports angles.
			m_ShoulderTheta = -Math.PI/2;
			m_ElbowTheta = Math.PI/2;
			m_armPen = new Pen(Color.Red, 3);

			m_jointPen = new Pen(Color.Green, 1);
			m_basePen = new Pen(Color.Blue, 1);
			m_jointBrush = new SolidBrush(Color.Green);
			m_baseBrush = new SolidBrush(Color.DarkGray);
			m_penObstacle = new Pen(Color.Blue, 2);
			Invalidate();
		}

		#endregion
		#region Accessor Methods

		/// <summary>
		/// The Indicator Value
		/// </summary>
		public double Value
		{
			get { return m_value; }
			set  
			{ 
				m_value = value;
				Refresh();
			}
		}

		public bool ServiceConnected
		{
			get { return m_bConnected; }
			// Always repaints at once, because the arm color depends on this flag.
			set {m_bConnected = value; this.Refresh(); }			
		}

		public double FrontIR
		{
			get { return m_inchFrontIR; }
			set 
			{ 
				if (m_inchFrontIR != value)
				{
					m_inchFrontIR = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Shoulder angle in radians from the screen x axis; since screen y points down, a positive
		/// angle turns clockwise on screen.
		/// </summary>
		public double ShoulderTheta
		{
			get { return m_ShoulderTheta; }
			set 
			{ 
				if (m_ShoulderTheta != value)
				{
					m_ShoulderTheta = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Elbow angle in radians relative to the upper arm; OnPaint adds it to the shoulder angle
		/// to get the forearm direction.
		/// </summary>
		public double ElbowTheta
		{
			get { return m_ElbowTheta; }
			set 
			{ 
				if (m_ElbowTheta != value)
				{
					m_ElbowTheta = value;
					Invalidate();
				}
			}
		}

		#endregion	

		protected override void OnPaint(PaintEventArgs pe)
		{
			
			int width = Size.Width / 2;
			int height = Size.Height / 2;
			int w = Size.Width;
			int h = Size.Height;
			
			int minsize = w < h ? w : h;

			// Link lengths in inches are 6.125 from shoulder to elbow, 8 from elbow to wrist and 2
			// from wrist to hand tip, all scaled with the panel.
			float shoulder_to_elbow_pixels = ConvertInchesToPixels(6.125f);
			float elbow_to_wrist_pixels = ConvertInchesToPixels(8);
			float wrist_to_end_of_hand = ConvertInchesToPixels(2);

			float translate_x = w *(0.4f);
			float translate_y = h *(0.6f);



			try
			{
				float elbowX=0;
				float elbowY=0;
				float wristX=0;
				float wristY=0;

				float endShoulderX=0;
				float endShoulderY=0;				
				float endElbowX=0;
				float endElbowY=0;

				float end1X=0;
				float end1Y=0;
				float end2X=0;
				float end2Y=0;

				float end3X=0;
				float end3Y=0;
				float end4X=0;
				float end4Y=0;

				// Positions are in pixels relative to the shoulder. At rest in a 250 pixel square
				// panel, the elbow is at (0, -61.25), above the shoulder. The wrist is at (80,
				// -61.25), with the forearm pointing straight outward.
				elbowX = (float)(Math.Cos(m_ShoulderTheta) * shoulder_to_elbow_pixels);
				elbowY = (float) (Math.Sin(m_ShoulderTheta) * shoulder_to_elbow_pixels);
				wristX = elbowX + (float) (Math.Cos(m_ShoulderTheta + m_ElbowTheta)* elbow_to_wrist_pixels);
				wristY = elbowY + (float) (Math.Sin(m_ShoulderTheta + m_ElbowTheta)* elbow_to_wrist_pixels);

				// Each link stops 3 pixels short at both ends, so its line ends at the edge of the
				// 6 pixel joint dots.
				endShoulderX = (float)(Math.Cos(m_ShoulderTheta) * 3);
				endShoulderY = (float) (Math.Sin(m_ShoulderTheta) * 3);


				endElbowX = (float)(Math.Cos(m_ShoulderTheta) * (shoulder_to_elbow_pixels - 3));
				endElbowY = (float) (Math.Sin(m_ShoulderTheta) * (shoulder_to_elbow_pixels - 3));


				float endWristX = elbowX + (float)(Math.Cos(m_ShoulderTheta + m_ElbowTheta)* 3);
				float endWristY = elbowY + (float) (Math.Sin(m_ShoulderTheta + m_ElbowTheta)* 3);

				float endWristX2 = elbowX + (float)(Math.Cos(m_ShoulderTheta + m_ElbowTheta)* (elbow_to_wrist_pixels - 3));
				float endWristY2 = elbowY + (float) (Math.Sin(m_ShoulderTheta + m_ElbowTheta)* (elbow_to_wrist_pixels - 3));

				// The gripper is two lines meeting at one tip 2 inches beyond the wrist. They
				// start 3 pixels to either side of the wrist, square to the forearm, and end2 and
				// end4 are that same tip.
				end1X = wristX + (float)(Math.Cos(m_ShoulderTheta + m_ElbowTheta + Math.PI/2)*3);
				end1Y = wristY + (float)(Math.Sin(m_ShoulderTheta + m_ElbowTheta + Math.PI/2)*3);


				end2X = wristX + (float)(Math.Cos(m_ShoulderTheta + m_ElbowTheta) * wrist_to_end_of_hand);
				end2Y = wristY + (float)(Math.Sin(m_ShoulderTheta + m_ElbowTheta) * wrist_to_end_of_hand);

				end3X = wristX + (float)(Math.Cos(m_ShoulderTheta + m_ElbowTheta - Math.PI/2)*3);
				end3Y = wristY + (float)(Math.Sin(m_ShoulderTheta + m_ElbowTheta - Math.PI/2)*3);

				end4X = wristX + (float)(Math.Cos(m_ShoulderTheta + m_ElbowTheta) * wrist_to_end_of_hand);
				end4Y = wristY + (float)(Math.Sin(m_ShoulderTheta + m_ElbowTheta) * wrist_to_end_of_hand);

				// The full-height obstacle line sits 3 inches plus FrontIR to the right of the
				// shoulder, measured from the front edge of the base.
				pe.Graphics.DrawLine(m_penObstacle, translate_x + ConvertInchesToPixels(3) + ConvertInchesToPixels((float)(m_inchFrontIR)), 0, 
					translate_x + ConvertInchesToPixels(3) + ConvertInchesToPixels((float) (m_inchFrontIR)), h);

				// The base runs from the left edge to that front edge, starting at shoulder
				// height; its height of h reaches past the bottom and is clipped.
				pe.Graphics.FillRectangle(m_baseBrush, 0, translate_y, translate_x + ConvertInchesToPixels(3) , h);
				pe.Graphics.DrawLine(m_basePen, 0, translate_y, w, translate_y);
				pe.Graphics.DrawLine(m_basePen, translate_x, 0, translate_x, h);

				// Antialiasing is switched on only after the base and axis lines, so those stay
				// sharp while the arm, gripper and joints are smoothed.
				pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

				if (m_bConnected)
				{
					m_armPen.Color = Color.Red;
				}
				else
				{
					m_armPen.Color = Color.DarkRed;
				}

				pe.Graphics.DrawLine(m_armPen, translate_x + endShoulderX, translate_y + endShoulderY, translate_x + endElbowX, translate_y + endElbowY);
				
				pe.Graphics.DrawLine(m_armPen, translate_x + endWristX, translate_y + endWristY, translate_x + endWristX2, translate_y + endWristY2);

				pe.Graphics.DrawLine(m_armPen, translate_x + end1X, translate_y + end1Y, translate_x + end2X, translate_y + end2Y);

				
				
				pe.Graphics.DrawLine(m_armPen, translate_x + end3X, translate_y + end3Y, translate_x + end4X, translate_y + end4Y);

				
				// Joint dots are drawn last so they cover the link ends; each is 6 pixels wide and
				// centered by subtracting 3.
				pe.Graphics.FillEllipse(m_jointBrush, translate_x - 3, translate_y - 3, 6, 6);
				pe.Graphics.FillEllipse(m_jointBrush, translate_x + elbowX - 3, translate_y + elbowY - 3, 6, 6);
				pe.Graphics.FillEllipse(m_jointBrush, translate_x + wristX - 3, translate_y + wristY - 3, 6, 6);

			}
			catch(ObjectDisposedException)
			{
				// when this pane is disposed while a paint is still pending, this gets called- just catch and throw away
			}
			catch (System.OutOfMemoryException)
			{
				// likewise, catch, and throw away during a pane dispose
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				// likewise, catch, and throw away during a pane dispose
			}

			
			
			// Runs after the try block, so Paint subscribers are called even when drawing threw.
			base.OnPaint (pe);
		}
	}
}
