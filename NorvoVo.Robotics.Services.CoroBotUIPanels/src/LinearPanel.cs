using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
    /// <summary>
    /// This is a Mono-Directional Linear Control Panel for the CoroBot.  The quick
    /// summary is that you have a haptic gripper and the CoroBot Gripper sensor gives
    /// us feedback to the service. If the gripper sensor is connected the Blue Center
    /// Circle is drawn, and its intensity shows how hard the gripper is pressing
    /// down on the object.  This is one way the CoroBot simulates touch, hence the
    /// haptic gripper.
    /// </summary>
    
    
    public class LinearPanel : Panel
    {

        private const int ORIENTATION_PEN_WIDTH = 3;

        protected Pen m_basePen, m_orientationPen, m_circlePen, m_erasepen;
        protected SolidBrush m_circleBrush;

        protected double m_value = 0.0;
        protected double m_maxDistance = 1.3; // m

        private const int linearReticleOffset = 5;

        protected bool m_bConnected;
        protected bool m_bGripperSensorConnected;

        protected double m_GripperPressure = 0.0;

        public delegate void LinearPanelMoveCallback(double metersWidth);
        public LinearPanelMoveCallback m_linearPanelMoveCallback;

        public LinearPanel()
        {
            InitializeComponent();

            m_basePen = new Pen(Color.Green);

            m_orientationPen = new Pen(Color.Red, ORIENTATION_PEN_WIDTH);
            m_circlePen = new Pen(Color.Blue);
            m_erasepen = new Pen(this.BackColor, ORIENTATION_PEN_WIDTH);
            m_circleBrush = new SolidBrush(Color.Blue);

            m_maxDistance = 1.3;

            this.MouseDown +=new MouseEventHandler(MouseDownHandler);
            this.MouseMove += new MouseEventHandler(MouseMoveHandler);
            m_linearPanelMoveCallback = null;

            GripperServiceConnected = false;
        }

        public void SetLinearPanelMoveCallback(LinearPanelMoveCallback linearPanelMoveCallback)
        {
            m_linearPanelMoveCallback = linearPanelMoveCallback;
        }

        /// <summary>
        /// Our Handler for Mouse Input on the Linear Control Panel.
        /// 
        /// Written so that you can only control it by dragging
        /// the cursor and clicking near the middle of the panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseMoveHandler(Object sender, MouseEventArgs e)
        {
            float xOffset;
            double linearValue;

            //if the Left Button is pressed Down
            if (e.Button == MouseButtons.Left)
            {
                // The cursor's horizontal offset from centre, shifted by the pen width so it lines
                // up with the drawn markers; both sides of centre give the same width.
                xOffset = Math.Abs((e.X - Size.Width / 2f) + ORIENTATION_PEN_WIDTH);

                //if the position of the cursor is within 30% of the width from the center
                if (xOffset <= 0.3 * Size.Width)
                {
                    //Get the Distance (In Meters) of this simulate distance sensor
                    linearValue = xOffset / (0.3 * Size.Width) * MaxDistance;
                    // The panel only reports the width; Value is not changed here, so the markers
                    // move only when the owner sets Value.
                    if (m_linearPanelMoveCallback != null) m_linearPanelMoveCallback(linearValue);
                }
            }
        }

        /// <summary>
        /// Same mapping as the drag handler, so a single click sets the width without dragging.
        /// </summary>
        private void MouseDownHandler(Object sender, MouseEventArgs e)
        {
            float xOffset;
            double linearValue;

            //if the Left Button is pressed Down
            if (e.Button == MouseButtons.Left)
            {
                xOffset = Math.Abs((e.X - Size.Width / 2f) + ORIENTATION_PEN_WIDTH);

                //if the position of the cursor is within 30% of the width from the center
                if (xOffset <= 0.3 * Size.Width)
                {
                    //Get the Distance (In Meters) of this simulate distance sensor
                    linearValue = xOffset / (0.3 * Size.Width) * MaxDistance;
                    if (m_linearPanelMoveCallback!=null) m_linearPanelMoveCallback(linearValue);
                }
            }
        }

        /// <summary>
        /// Function to determine the status of the connection to the CoroBot Gripper Sensor Service.
        /// This just lets the panel know whether or not to render the Blue Center Circle.
        /// </summary>
        public bool GripperServiceConnected
        {
            get
            {
                return m_bGripperSensorConnected;
            }

            set
            {
                m_bGripperSensorConnected = value;
                Refresh();
            }
        }

        /// <summary>
        /// Is the CoroBot Linear Control Panel connected to a CoroBot
        /// </summary>
        public bool ServiceConnected
        {
            get
            {
                return m_bConnected;
               
            }

            set
            {
                m_bConnected = value;
                Refresh();
               
            }
        }

        /// <summary>
        /// Get the currently selected value of the LinearPanel
        /// </summary>
        public double Value
        {
            get
            {
                return m_value;
            }

            set
            {
                // Repaint only on a real change, so repeated sensor readings of the same width
                // cost nothing.
                if (m_value != value)
                {
                    m_value = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Determines the value at which the Red Markers in the Haptic
        /// representation of the CoroBot's Linear Channel are furthest apart
        /// </summary>
        public double MaxDistance
        {
            get
            {
                return m_maxDistance;
            }

            set
            {
                m_maxDistance = value;
                Refresh();
            }
        }

        /// <summary>
        /// The amount of pressure that the CoroBot's Haptic Gripper
        /// is applying towards an object that it is in contact with.
        /// </summary>
        public double GripperPressure
        {
            get
            {
                return m_GripperPressure;
            }

            set
            {
                // Values outside 0..1 are dropped and the previous pressure is kept, since it
                // becomes an alpha of pressure * 255 when painted.
                if ((value >= 0.0) && (value <= 1.0)) m_GripperPressure = value;
                Refresh();
            }
        }



        protected override void OnPaint(PaintEventArgs pe)
        {
            int xCenter = Size.Width / 2;
            int yCenter = Size.Height/ 2;
            int width = Size.Width;
            int height = Size.Height;

            double arrowWidth;


            try
            {
                pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
             
                //Draw the Linear Panel Reticle in the Center
                if (m_bGripperSensorConnected)
                {
                    // The blue outline appears only with both services connected; the filled
                    // circle shows whenever the gripper sensor is connected.
                    if (m_bConnected)
                    {
                        pe.Graphics.DrawEllipse(m_circlePen,
                                                 new RectangleF((xCenter) - 2 * linearReticleOffset - ORIENTATION_PEN_WIDTH,
                                                 yCenter - 2 * linearReticleOffset - 1, 4 * linearReticleOffset, 4 * linearReticleOffset));
                    }
                    // Pressure sets the fill's transparency: 0.5 gives alpha 127, a
                    // half-transparent blue.
                    m_circleBrush.Color = Color.FromArgb((int)(m_GripperPressure*255), Color.Blue);
                    pe.Graphics.FillEllipse(m_circleBrush, new RectangleF((xCenter) - 2 * linearReticleOffset - ORIENTATION_PEN_WIDTH,
                                                 yCenter - 2 * linearReticleOffset - 1, 4 * linearReticleOffset, 4 * linearReticleOffset));
                }
                //draw the orientation marker
                if (m_bConnected)
                {
                    // The markers are drawn bright red when connected and dark red otherwise, so a
                    // stale width stays visible but muted.
                    m_orientationPen.Color = Color.Red;
                }
                else
                {
                    m_orientationPen.Color = Color.DarkRed;
                }
                
                pe.Graphics.DrawLine(m_circlePen, (float)(width * 0.2 - ORIENTATION_PEN_WIDTH), (float)((height - 1) * 0.0), (float)(width * 0.2 - ORIENTATION_PEN_WIDTH), (float)((height - 1) * 1.0));
                pe.Graphics.DrawLine(m_circlePen, (float)(width * 0.8 - ORIENTATION_PEN_WIDTH), (float)((height - 1) * 0.0), (float)(width * 0.8 - ORIENTATION_PEN_WIDTH), (float)((height - 1) * 1.0));

                pe.Graphics.DrawLine(m_basePen, 0, height-10,
                                                    width, height-10);

                // A width equal to MaxDistance puts each marker 0.3 of the panel width from
                // centre, on the blue limit lines: at width 300 that is 90 px either side.
                arrowWidth = m_value / m_maxDistance * width * 0.3;
                
                // The two markers are mirrored about the centre, so together they show the full
                // opening.
                pe.Graphics.DrawLine(m_orientationPen,
                                            (float)(xCenter + arrowWidth) - ORIENTATION_PEN_WIDTH,
                                            (float)((height - 1) * 0.2),
                                            (float)(xCenter + arrowWidth) - ORIENTATION_PEN_WIDTH,
                                            (float)((height - 1) * 0.8));

                pe.Graphics.DrawLine(m_orientationPen,
                                            (float)(xCenter - arrowWidth) - ORIENTATION_PEN_WIDTH,
                                            (float)((height - 1) * 0.2),
                                            (float)(xCenter - arrowWidth) - ORIENTATION_PEN_WIDTH,
                                            (float)((height - 1) * 0.8));
            }
            catch (System.ObjectDisposedException)
            {
            }
            catch (System.OutOfMemoryException)
            {
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
            }

            base.OnPaint(pe);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                m_basePen.Dispose();
                m_orientationPen.Dispose();
                m_circlePen.Dispose();
                m_erasepen.Dispose();
                m_circleBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LinearPanel
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
    }
}
