/*
 * A Windows Forms panel that acts both as a drive joystick and as a display of the robot's current
 * motion. Left-button presses and drags go through PixelToTransRot, which turns the pointer
 * position into a translation and rotation relative to the panel centre. The result is passed to
 * the callback stored by SetDrivePanelMoveCallback, and releasing the button sends (0, 0, false).
 * The drawing side is separate: callers set Translation, Rotation, their maxima, RobotLength and
 * the two IR distances, and the setters invalidate the panel. OnPaint then redraws a top-down
 * robot icon with obstacle lines and a straight, circular or curved arrow scaled to those values,
 * using pens and brushes that MyInitialize creates and Dispose releases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
    public class DrivePanel : Panel
    {
        /// <summary>
        /// The callback starts null, so mouse input is ignored until SetDrivePanelMoveCallback
        /// supplies one.
        /// </summary>
        public DrivePanel()
        {
            m_drivePanelMoveCallback = null;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // MyInitialize has to run before the first paint, because OnPaint draws with the pens
            // and brushes it creates.
            MyInitialize();

            // None of these handlers changes Translation or Rotation, so the drawn arrow moves
            // only when the owner feeds values back through the properties.
            MouseDown += new MouseEventHandler(MouseDownHandler);
            MouseUp += new MouseEventHandler(MouseUpHandler);
            MouseMove += new MouseEventHandler(MouseMoveHandler);

        }

        /// <summary>
        /// Adding the panel to the container ties its disposal to the container's.
        /// </summary>
        public DrivePanel(System.ComponentModel.IContainer container)
        {
            m_drivePanelMoveCallback = null;

            /// Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            MyInitialize();

            MouseDown += new MouseEventHandler(MouseDownHandler);
            MouseUp += new MouseEventHandler(MouseUpHandler);
            MouseMove += new MouseEventHandler(MouseMoveHandler);

        }

        /// <summary>
        /// While the left button is held, each move reports the pointer position as a new drive
        /// command with enabled true. Moves with no button or another button do nothing.
        /// </summary>
        private void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Compute translation and rotation

                double trans = 0;
                double rot = 0;

                PixelToTransRot(e.X, e.Y, ref trans, ref rot);

                if ((null != m_drivePanelMoveCallback))
                    m_drivePanelMoveCallback(trans, rot, true);

            }
        }

        /// <summary>
        /// Pressing the left button issues a command at once, so a click without dragging still
        /// drives. The body matches MouseMoveHandler.
        /// </summary>
        private void MouseDownHandler(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Compute translation and rotation

                double trans = 0;
                double rot = 0;

                PixelToTransRot(e.X, e.Y, ref trans, ref rot);

                if ((null != m_drivePanelMoveCallback))
                    m_drivePanelMoveCallback(trans, rot, true);

            }
        }

        /// <summary>
        /// Releasing the left button sends a zero command with enabled false. This is the only
        /// place the callback receives false.
        /// </summary>
        private void MouseUpHandler(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if ((null != m_drivePanelMoveCallback))
                    m_drivePanelMoveCallback(0, 0, false);
            }
        }

        /// <summary>
        /// The vertical offset from the centre divided by half the height gives translation,
        /// positive above centre. The horizontal offset over half the width gives rotation,
        /// positive left of centre. Example: on a 200 by 100 panel, (50, 25) gives trans = -(25 -
        /// 50) / 50 = 0.5 and rot = -(50 - 100) / 100 = 0.5. Nothing is clamped, so coordinates
        /// beyond the panel's Size give magnitudes above 1.
        /// </summary>
        public void PixelToTransRot(int pixelX, int pixelY, ref double trans, ref double rot)
        {
            // Trans
            trans = -(pixelY - this.Size.Height / 2.0) / (this.Size.Height / 2.0);
            // Rot
            rot = -(pixelX - this.Size.Width / 2.0) / (this.Size.Width / 2.0);
        }

        /// <summary>
        /// This replaces any earlier callback. Passing null silences the mouse handlers.
        /// </summary>
        public void SetDrivePanelMoveCallback(DrivePanelMoveCallback drivePanelMoveCallback)
        {
            m_drivePanelMoveCallback = drivePanelMoveCallback;
        }

        /// <summary>
        /// trans and rot are the values PixelToTransRot produces. enabled is true while the left
        /// button is down and false on release.
        /// </summary>
        public delegate void DrivePanelMoveCallback(double trans, double rot, bool enabled);

        public DrivePanelMoveCallback m_drivePanelMoveCallback;
        
        /// <summary>
        /// Resets the displayed motion to zero, sets the default robot length in metres, and
        /// creates the pen and brushes that OnPaint reuses and Dispose releases. MaxTranslation,
        /// MaxRotation and the IR distances are not set here, so they keep their zero defaults
        /// until assigned.
        /// </summary>
        public void MyInitialize()
        {
            // Set drawing parameters to default values.
            m_Translation = 0;
            m_Rotation = 0;
            // The Scribbie is actually 14.25 inches long, BUT
            // we don't need the command bar to draw all the way to 
            // the ends.  
            m_metersRobotLength = 0.32385;

            m_armPen = new Pen(Color.LightGray, 5);
            m_baseBrush = new SolidBrush(Color.DarkGray);
            m_WheelBrush = new SolidBrush(Color.Black);

            m_penObstacle = new Pen(Color.Blue, 2);           

            // Queues a repaint so the reset shows on screen.
            this.Invalidate();
        }

        // Here we expose the various parameters for setting.
        public double MaxTranslation
        {
            get
            {
                return m_MaxTranslation;
            }
            // OnPaint divides |Translation| by this to size the straight arrow and the turning
            // arc. A Translation equal to it draws a full-length arrow or a complete circle, so it
            // needs a nonzero value before a nonzero Translation is painted.
            set
            {
                m_MaxTranslation = value;
                this.Invalidate();
            }
        }
        public double FrontIR
        {
            get
            {
                return m_inchFrontIR;
            }
            // The value is in inches, and zero or less hides the front obstacle line. Only a
            // changed value invalidates, so repeated identical readings cause no repaint.
            set
            {
                if (m_inchFrontIR != value)
                {
                    m_inchFrontIR = value;                    
                    this.Invalidate();
                }
            }
        }
        public double BackIR
        {
            get
            {
                return m_inchBackIR;
            }
            // This mirrors FrontIR for the line drawn behind the robot.
            set
            {
                if (m_inchBackIR != value)
                {
                    m_inchBackIR = value;
                    this.Invalidate();
                }
            }
        }
        public double Translation
        {
            get
            {
                return m_Translation;
            }
            // OnPaint uses both sign and magnitude. A magnitude below 0.00001 counts as no
            // translation.
            set
            {
                m_Translation = value;
                this.Invalidate();
            }
        }
        public double Rotation
        {
            get
            {
                return m_Rotation;
            }
            // A magnitude under 0.001 is drawn as no rotation. When translation is also present,
            // the turning circle's radius grows with Translation / Rotation.
            set
            {
                m_Rotation = value;
                this.Invalidate();
            }
        }
        public double MaxRotation
        {
            get
            {
                return m_MaxRotation;
            }
            // This is the divisor for the spin indicator. A Rotation equal to it fills both 120
            // degree guide arcs in red.
            set
            {
                m_MaxRotation = value;
                this.Invalidate();
            }
        }
        public double RobotLength
        {
            get
            {
                return m_metersRobotLength;
            }
            // This is the number of metres shown by one icon height (dxRobotHeight pixels) when
            // the turning circle is scaled, so a smaller value enlarges the drawn circle.
            set
            {
                m_metersRobotLength = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The number of pixels the right-edge arrowhead is pulled in from the panel border so it
        /// stays visible.
        /// </summary>
        private const int ORIENTATION_PEN_WIDTH = 3;


        /// <summary>
        /// Draws the obstacle lines, then the robot icon, then one motion indicator chosen by the
        /// Rotation and Translation thresholds.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Visual Height and Width

            int vHeight = this.Size.Width / 2;
            int vWidth = this.Size.Height / 2;
            // length is the panel width and width the panel height. Likewise rHeight below is the
            // x of the centre and rWidth its y.
            int length = this.Size.Width;
            int width = this.Size.Height;

            // Robot Height and Width

            float rHeight = (float)(length * 0.5);
            // we want height center of vehicle to be in middle of screen.
            float rWidth = (float)(width * 0.5);

            // Every icon dimension is a fraction of this, so the drawing scales with panel height.
            // With a height of 200 it is 30 px, which gives a body 25.1 px long, wheels 8.1 by
            // 16.2 px, and wheel centres 9.7 px above and below the centre.
            float dxRobotHeight = (float)(width * 0.15);

            float dxRobotLength = dxRobotHeight * 7.75f / 9.25f;
            float dxRobotWheelSize = dxRobotHeight * 2.5f / 9.25f;
            float dxRobotWheelWidth = dxRobotHeight * 5f / 9.25f;
            float dxRobotOffset = dxRobotHeight * 3.0f / 9.25f;

            // This is only assigned and used in the combined translation-and-rotation case.
            float distance_to_circle_center;

            // These pens are made per paint and disposed after the try block. The shared pens from
            // MyInitialize are left alone.
            Pen drawPenAuxiliaryOrientation = new Pen(Color.LightGray);
            Pen drawPenNoneOrientation = new Pen(Color.Red, 1); // Longitudinal and Lateral Vector always red


            // Draw IR distances:
            try
            {

                // A line is drawn only for a positive reading, one icon height per 9.25 inches
                // beyond the icon's top edge. Example: height 200 and FrontIR 9.25 give y = 100 -
                // 15 - 30 = 55, a full-width line above the robot.
                if (m_inchFrontIR > 0)
                {
                    float cornerToRange = rWidth - (dxRobotHeight / 2) - (float)(m_inchFrontIR * dxRobotHeight / 9.25); // 9.25 is 4 inches above the robot, 3.25 is nominal, and 6.25 inches is mounted off ground on Scribbie.  This will draw a rough approximation.
                    pe.Graphics.DrawLine(m_penObstacle, 0, cornerToRange, length, cornerToRange);
                }

                // This mirrors the front line below the icon, so a larger BackIR moves it toward
                // the bottom edge.
                if (m_inchBackIR > 0)
                {
                    float cornerToRange = rWidth + (dxRobotHeight/2) + (float)(m_inchBackIR * dxRobotHeight / 9.25);
                    pe.Graphics.DrawLine(m_penObstacle, 0, cornerToRange, length, cornerToRange);
                }

                // Draw robot icon
                pe.Graphics.FillRectangle(m_baseBrush, rHeight - (dxRobotLength/2), rWidth - (dxRobotHeight / 2), dxRobotLength, dxRobotHeight);

                // Draw arm
                pe.Graphics.DrawLine(m_armPen, rHeight, rWidth, rHeight, rWidth - dxRobotHeight);
            
                // Draw wheels
                pe.Graphics.FillRectangle(m_WheelBrush, rHeight - (dxRobotLength/2) - dxRobotWheelSize, rWidth - dxRobotOffset - (dxRobotWheelWidth / 2), dxRobotWheelSize, dxRobotWheelWidth);
                // The four wheels sit just outside the body's left and right ends, each centred
                // dxRobotOffset above or below the panel centre.
                pe.Graphics.FillRectangle(m_WheelBrush, rHeight - (dxRobotLength/2) - dxRobotWheelSize, rWidth + dxRobotOffset - (dxRobotWheelWidth / 2), dxRobotWheelSize, dxRobotWheelWidth);
                pe.Graphics.FillRectangle(m_WheelBrush, rHeight + (dxRobotLength/2), rWidth - dxRobotOffset - (dxRobotWheelWidth / 2), dxRobotWheelSize, dxRobotWheelWidth);
                pe.Graphics.FillRectangle(m_WheelBrush, rHeight + (dxRobotLength/2), rWidth + dxRobotOffset - (dxRobotWheelWidth / 2), dxRobotWheelSize, dxRobotWheelWidth);
                
                // To make lines look smooth. 
                pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // The thresholds pick the mode. If both values are near zero, only the icon is
                // drawn. Near-zero rotation draws a straight arrow, near-zero translation draws a
                // spin indicator, and anything else draws a turning circle.
                if (Math.Abs(m_Rotation) < 0.001f)
                {
                    // If translation is very low or zero, also don't draw.
                    if (Math.Abs(m_Translation) < 0.00001f)
                    {
                    }
                    else
                    {
                        #region Pure Translation Indicator Display
                        // The arrow length is this fraction of the space from the arm tip to the
                        // panel edge, so |Translation| = MaxTranslation reaches the edge exactly.
                        // Example: height 200 puts the arm tip at y = 70, and s = 0.5 draws red
                        // from 70 up to 35.
                        float scaleFactor = (float)(Math.Abs(m_Translation) / m_MaxTranslation);

                        // Positive translation points up from the arm tip, and the gray line marks
                        // the full-scale path to the top edge.
                        if (m_Translation > 0)
                        {
                            pe.Graphics.DrawLine(drawPenAuxiliaryOrientation, (float)vHeight, rWidth - dxRobotHeight, (float)vHeight, 0);

                            // Draw vectors in positive direction
                            pe.Graphics.DrawLine(drawPenNoneOrientation, (float)vHeight, rWidth - dxRobotHeight, (float)vHeight, (rWidth - dxRobotHeight)-scaleFactor*(rWidth - dxRobotHeight));

                            // add arrowheads
                            pe.Graphics.DrawLine(drawPenNoneOrientation, (float)vHeight, (rWidth - dxRobotHeight) - scaleFactor * (rWidth - dxRobotHeight), (float)vHeight + (float)(Math.Cos(45.0 / 360 * 2 * Math.PI) * ARROW_LENGTH), (rWidth - dxRobotHeight) - scaleFactor * (rWidth - dxRobotHeight) + (float)(Math.Sin(45.0 / 360 * 2 * Math.PI) * ARROW_LENGTH));
                            // Screen y grows downward, so strokes at 45 and 135 degrees run
                            // down-right and down-left from the tip, forming an upward arrowhead.
                            pe.Graphics.DrawLine(drawPenNoneOrientation, (float)vHeight, (rWidth - dxRobotHeight) - scaleFactor * (rWidth - dxRobotHeight), (float)vHeight + (float)(Math.Cos(135.0 / 360 * 2 * Math.PI) * ARROW_LENGTH), (rWidth - dxRobotHeight) - scaleFactor * (rWidth - dxRobotHeight) + (float)(Math.Sin(135.0 / 360 * 2 * Math.PI) * ARROW_LENGTH));
                        }
                        else
                        {
                            // Negative translation mirrors this below the icon. The red length
                            // still uses rWidth - dxRobotHeight, so at full scale it ends at 2 *
                            // rWidth, the bottom edge.
                            pe.Graphics.DrawLine(drawPenAuxiliaryOrientation, (float)vHeight, rWidth + dxRobotHeight, (float)vHeight, width);
                            // Draw vectors in negative direction

                            pe.Graphics.DrawLine(drawPenNoneOrientation, (float)vHeight, rWidth + dxRobotHeight, (float)vHeight, (rWidth + dxRobotHeight) + scaleFactor * (rWidth - dxRobotHeight));

                            // add arrowheads
                            pe.Graphics.DrawLine(drawPenNoneOrientation, (float)vHeight, (rWidth + dxRobotHeight) + scaleFactor * (rWidth - dxRobotHeight), (float)vHeight + (float)(Math.Cos(-45.0 / 360 * 2 * Math.PI) * ARROW_LENGTH), (rWidth + dxRobotHeight) + scaleFactor * (rWidth - dxRobotHeight) + (float)(Math.Sin(-45.0 / 360 * 2 * Math.PI) * ARROW_LENGTH));
                            // Strokes at -45 and -135 degrees point upward, giving a downward
                            // arrowhead.
                            pe.Graphics.DrawLine(drawPenNoneOrientation, (float)vHeight, (rWidth + dxRobotHeight) + scaleFactor * (rWidth - dxRobotHeight), (float)vHeight + (float)(Math.Cos(-135.0 / 360 * 2 * Math.PI) * ARROW_LENGTH), (rWidth + dxRobotHeight) + scaleFactor * (rWidth - dxRobotHeight) + (float)(Math.Sin(-135.0 / 360 * 2 * Math.PI) * ARROW_LENGTH));

                        }
                        #endregion
                    }

                }


                else // Cases when robot has angular Rotation, whether zero or non-zero Translation.
                {
                    // If there's no translation, just a rotation
                    if (Math.Abs(m_Translation) < 0.00001f)
                    {

                        drawPenNoneOrientation.Width = 1;
                        #region Pure Rotation Indicator Display

                        // This fraction of MaxRotation sets how much of each 120 degree gray arc
                        // turns red.
                        float scaleFactor = (float)(Math.Abs(m_Rotation) / m_MaxRotation);

                        // Draw full arrow 
                        pe.Graphics.DrawArc(drawPenAuxiliaryOrientation, rHeight - dxRobotHeight * CIRCLE_FACTOR/2, rWidth - dxRobotHeight* CIRCLE_FACTOR/2, dxRobotHeight * CIRCLE_FACTOR, dxRobotHeight * CIRCLE_FACTOR, 30, 120);
                        // The gray guide arcs lie on a circle four icon heights across about the
                        // centre. GDI+ angles run clockwise on screen, so 30 to 150 degrees is the
                        // lower arc and 210 to 330 the upper.
                        pe.Graphics.DrawArc(drawPenAuxiliaryOrientation, rHeight - dxRobotHeight * CIRCLE_FACTOR/2, rWidth - dxRobotHeight* CIRCLE_FACTOR/2, dxRobotHeight * CIRCLE_FACTOR, dxRobotHeight * CIRCLE_FACTOR, 210, 120);

                        // Positive rotation is drawn counterclockwise. Each red arc is centred on
                        // the top (-90) or bottom (-270, which is 90) point, spans 120 * s degrees
                        // and is swept negatively. Example: s = 0.5 covers -60 to -120 on top.
                        if (m_Rotation > 0)
                        {
                            pe.Graphics.DrawArc(drawPenNoneOrientation, rHeight - dxRobotHeight * CIRCLE_FACTOR / 2, rWidth - dxRobotHeight*CIRCLE_FACTOR/2, dxRobotHeight * CIRCLE_FACTOR, dxRobotHeight * CIRCLE_FACTOR, -90 + (60 * scaleFactor), -120 * scaleFactor);
                            pe.Graphics.DrawArc(drawPenNoneOrientation, rHeight - dxRobotHeight * CIRCLE_FACTOR / 2, rWidth - dxRobotHeight*CIRCLE_FACTOR/2, dxRobotHeight * CIRCLE_FACTOR, dxRobotHeight * CIRCLE_FACTOR, -270 + (60 * scaleFactor), -120 * scaleFactor);

                            // This is the counterclockwise end of the upper arc. Passing angle +
                            // 180 makes DrawArrowHeads point along the counterclockwise tangent
                            // there.
                            float angle = -90 - (60 * scaleFactor);
                            float xSnipArrow1 = (float)(rHeight + (Math.Cos((angle / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2)));
                            float ySnipArrow1 = (float)(rWidth + (Math.Sin((angle / 180) *Math.PI) * (dxRobotHeight *CIRCLE_FACTOR / 2)));

                            // add arrowheads

                            DrawArrowHeads(drawPenNoneOrientation, xSnipArrow1, ySnipArrow1, angle + 180, dxRobotHeight, rHeight, rWidth, pe);

                            // The matching end on the lower arc, half a turn round.
                            float angle2 = 90 - (60 * scaleFactor);
                            float xSnipArrow2 = (float)(rHeight + (Math.Cos((angle2 / 180) * Math.PI) * (dxRobotHeight *CIRCLE_FACTOR / 2)));
                            float ySnipArrow2 = (float)(rWidth + (Math.Sin((angle2 / 180) * Math.PI) * (dxRobotHeight *CIRCLE_FACTOR / 2)));

                            DrawArrowHeads(drawPenNoneOrientation, xSnipArrow2, ySnipArrow2, angle2 + 180, dxRobotHeight, rHeight, rWidth, pe);

                        }
                        else
                        {
                            // Non-positive rotation
                            pe.Graphics.DrawArc(drawPenNoneOrientation, rHeight - dxRobotHeight * CIRCLE_FACTOR / 2, rWidth - dxRobotHeight* CIRCLE_FACTOR/2, dxRobotHeight * CIRCLE_FACTOR, dxRobotHeight * CIRCLE_FACTOR, 90 - (60 * scaleFactor), 120 * scaleFactor);
                            pe.Graphics.DrawArc(drawPenNoneOrientation, rHeight - dxRobotHeight * CIRCLE_FACTOR / 2, rWidth - dxRobotHeight* CIRCLE_FACTOR/2, dxRobotHeight * CIRCLE_FACTOR, dxRobotHeight * CIRCLE_FACTOR, 270 - (60 * scaleFactor), 120 * scaleFactor);

                            // Non-positive rotation sweeps clockwise, so the arrowheads go at the
                            // clockwise ends. Passing the angle unchanged makes DrawArrowHeads
                            // point along the clockwise tangent.
                            float angle = -90 + (60 * scaleFactor);
                            float xSnipArrow1 = (float)(rHeight + (Math.Cos((angle / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2)));
                            float ySnipArrow1 = (float)(rWidth + (Math.Sin((angle / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2)));

                            DrawArrowHeads(drawPenNoneOrientation, xSnipArrow1, ySnipArrow1, angle, dxRobotHeight, rHeight, rWidth, pe);

                            float angle2 = 90 + (60 * scaleFactor);
                            float xSnipArrow2 = (float)(rHeight + (Math.Cos((angle2 / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2)));
                            float ySnipArrow2 = (float)(rWidth + (Math.Sin((angle2 / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2)));

                            DrawArrowHeads(drawPenNoneOrientation, xSnipArrow2, ySnipArrow2, angle2, dxRobotHeight, rHeight, rWidth, pe);

                        }                       
                        #endregion

                    }
                    else
                    {
                        #region Translation and Rotation Indicator Display

                        // The three steps give a radius of 360 * |Translation| / (2π * |Rotation|)
                        // in the robot-length units used by RobotLength.
                        float circleCircumference = (float)(360 / Math.Abs(m_Rotation));
                        float arcLength = (float)(circleCircumference * Math.Abs(m_Translation));
                        float radius = (float)(arcLength / Math.PI / 2);
                        // Metres become pixels at dxRobotHeight pixels per RobotLength. Example:
                        // Rotation 36, Translation 0.5 and height 200 give 10 * 0.5 = 5, a radius
                        // of 0.796, and 0.796 / 0.32385 * 30 ≈ 73.7 px.
                        distance_to_circle_center = (float)(radius / m_metersRobotLength * dxRobotHeight);

                        // In this mode the arc fraction comes from translation alone, and
                        // |Translation| = MaxTranslation closes the full circle.
                        float scaleFactor = (float)(Math.Abs(m_Translation) / m_MaxTranslation);

                        #region Drawing of Sensor Orientation component            
                        // Here the circle diameter is being scaled by dxRobotHeight instead of a constant
                        // to keep the orientation display relative to the heigh of the robot.
                        // "Circle" in practice is really an ellipse of a certain transparency.

                        if (m_Rotation > 0)
                        {
                            // Draw circle.. 
                            pe.Graphics.DrawEllipse(drawPenAuxiliaryOrientation, rHeight - distance_to_circle_center * 2, rWidth - distance_to_circle_center, distance_to_circle_center * 2, distance_to_circle_center * 2);
                        
                        }
                        else  // m_Rotation <= 0
                        {
                            // Draw circle
                            pe.Graphics.DrawEllipse(drawPenAuxiliaryOrientation, rHeight, rWidth - distance_to_circle_center, distance_to_circle_center * 2, distance_to_circle_center * 2);
                        }     



                        // The circle always passes through the robot centre. For positive rotation
                        // its centre lies d to the left, and for negative rotation d to the right,
                        // so the robot sits on it at its side point. deltaX is the left panel edge
                        // (x = 0) measured from the left-hand circle's centre.
                        float deltaX = distance_to_circle_center - rHeight;

                        double distance_from_vertical_zero = Math.Abs(deltaX);

                        // Default Case the display lies outside the circle, and we
                        // simply draw a 360 degree or incomplete  circle
                        float x_slice = 0;
                        float y_slice = 0;

                        // This holds exactly when d < rHeight / 2, that is, when the circle fits
                        // in the half of the panel beside the robot. Example: a width of 400 and d
                        // = 73.7 < 100 take this branch.
                        if (distance_from_vertical_zero > distance_to_circle_center)
                        {
                            if (m_Rotation > 0)
                            {
                                // Angle 0 is the robot centre on this circle. Forward motion
                                // sweeps negatively, so the arc climbs counterclockwise ahead of
                                // the robot, while reverse sweeps clockwise below.
                                pe.Graphics.DrawArc(drawPenNoneOrientation,
                                                    rHeight - distance_to_circle_center * 2, rWidth - distance_to_circle_center,
                                                    distance_to_circle_center * 2, distance_to_circle_center * 2,
                                                    0, scaleFactor * 360 * -Math.Sign(m_Translation));

                                // Note that this is only snipping arrowsheads.
                                float angle = 90 + scaleFactor * 360 * -Math.Sign(m_Translation);

                                // The arc end is computed around the robot centre. Subtracting d
                                // in the call below moves it onto this circle, whose centre is at
                                // rHeight - d.
                                x_slice = (float)(rHeight + (Math.Cos((((scaleFactor * 360 * -Math.Sign(m_Translation)) / 180) * Math.PI)) * distance_to_circle_center));
                                y_slice = (float)(rWidth + (Math.Sin((((scaleFactor * 360 * -Math.Sign(m_Translation)) / 180) * Math.PI)) * distance_to_circle_center));

                                DrawArrowHeads(drawPenNoneOrientation, x_slice - distance_to_circle_center, y_slice, angle + Math.Sign(m_Translation) * 90, dxRobotHeight, rHeight, rWidth, pe);
                            }
                            else
                            {
                                // Negative rotation mirrors this. Start angle 180 is the robot
                                // centre on the right-hand circle, and the sweep sign follows
                                // Translation, so forward runs clockwise upward.
                                pe.Graphics.DrawArc(drawPenNoneOrientation, rHeight, rWidth - distance_to_circle_center, distance_to_circle_center * 2, distance_to_circle_center * 2,
                                                    180,
                                                    scaleFactor * 360 * Math.Sign(m_Translation));

                                float angle = 90 + scaleFactor * 360 * Math.Sign(m_Translation);

                                // Adding d in the call below shifts the point onto the circle
                                // centred at rHeight + d.
                                x_slice = (float)(rHeight + (Math.Cos((180 + scaleFactor * 360 * Math.Sign(m_Translation)) / 180 * Math.PI) * distance_to_circle_center));
                                y_slice = (float)(rWidth + (Math.Sin((180 + scaleFactor * 360 * Math.Sign(m_Translation)) / 180 * Math.PI) * distance_to_circle_center));

                                DrawArrowHeads(drawPenNoneOrientation, x_slice + distance_to_circle_center, y_slice, angle + Math.Sign(m_Translation) * 90, dxRobotHeight, rHeight, rWidth, pe);
                            }
                        }
                        else // Cases when display lies within the draw circle.
                        {
                            if (m_Rotation > 0)
                            {
                                // Here the circle reaches past the panel side. The cosine of this
                                // angle equals deltaX / d, so it is where the circle meets x = 0.
                                // Example: rHeight 200 and d 150 give deltaX = -50 and acos(-1/3)
                                // ≈ 109.5 degrees, or 250.5 after the flip for forward motion.
                                float angle_circumference = (float)(Math.Acos(deltaX / distance_to_circle_center) / Math.PI * 180);

                                // Now angle_circumference is the actual measure in degrees that we can use
                                // directly when drawing line segments, etc.
                                if (m_Translation > 0)
                                {
                                    // Switch direction 
                                    angle_circumference = 360 - angle_circumference;
                                }

                                // Draw arc segment of actual snip.
                                pe.Graphics.DrawArc(drawPenNoneOrientation,
                                                    rHeight - distance_to_circle_center * 2, rWidth - distance_to_circle_center,
                                                    distance_to_circle_center * 2, distance_to_circle_center * 2,
                                                    0, -Math.Sign(m_Translation) * angle_circumference);

                                // Note that this is only drawing semi-head at the end of the arc.
                                float angle = 90 + angle_circumference;

                                // The arrowhead goes on the circle at angle_circumference, which
                                // after the d shift lies on the left panel edge. Example: 200 +
                                // cos(250.5°) * 150 - 150 = 0, the upper crossing.
                                x_slice = (float)(rHeight + (Math.Cos((angle_circumference / 180) * Math.PI) * distance_to_circle_center));

                                y_slice = (float)(rWidth + (Math.Sin((angle_circumference / 180) * Math.PI) * distance_to_circle_center));

                                DrawArrowHeads(drawPenNoneOrientation, x_slice - distance_to_circle_center, y_slice, angle + Math.Sign(m_Translation) * 90, dxRobotHeight, rHeight, rWidth, pe);

                            }
                            else
                            {
                                // This mirrors the positive case for the circle to the right. The
                                // same angle, reflected about the vertical, marks where it crosses
                                // the right edge.
                                float angle_circumference = (float)(Math.Acos(deltaX / distance_to_circle_center) / Math.PI * 180);

                                // Now angle_circumference is the actual measure in degrees that we can use
                                // directly when drawing line segments, etc.
                                if (m_Translation > 0)
                                {
                                    // Switch direction 
                                    angle_circumference = 360 - angle_circumference;
                                }

                                // Draw actual snip.
                                pe.Graphics.DrawArc(drawPenNoneOrientation,
                                                    rHeight, rWidth - distance_to_circle_center,
                                                    distance_to_circle_center * 2, distance_to_circle_center * 2,
                                                    180, Math.Sign(m_Translation) * angle_circumference);

                                // Note that this is only snipping arrowsheads.
                                float angle = 90 - angle_circumference;

                                // Only y_slice is used. The sine matches that of the right-edge
                                // crossing, and the call pins x to length - ORIENTATION_PEN_WIDTH
                                // so the arrowhead stays inside the border.
                                x_slice = (float)(rHeight + (Math.Cos((angle_circumference / 180) * Math.PI) * distance_to_circle_center));
                                y_slice = (float)(rWidth + (Math.Sin((angle_circumference / 180) * Math.PI) * distance_to_circle_center));

                                DrawArrowHeads(drawPenNoneOrientation, length - ORIENTATION_PEN_WIDTH, y_slice, angle + Math.Sign(m_Translation) * 90, dxRobotHeight, rHeight, rWidth, pe);

                            }
                        }
                        #endregion // Drawing Sensor orientation component  
                        #endregion
                    }
                }// Translation and Rotation Indicator Display.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (OutOfMemoryException)
            {
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
            }

            // These pens are created on every paint, so they are disposed here after drawing.
            drawPenAuxiliaryOrientation.Dispose();
            drawPenNoneOrientation.Dispose();

            // The base call comes last and raises the Paint event, so any external handler draws
            // over this picture.
            base.OnPaint(pe);
        }


        /// <summary>
        /// Draws a two-stroke arrowhead at the tip (x, y). degDirection is in degrees. The strokes
        /// go out at degDirection - 45 and degDirection + 225, each ARROW_LENGTH pixels long.
        /// </summary>
        private void DrawArrowHeads(Pen pen, float x, float y, float degDirection, float dxRobotHeight, float anchorX, float anchorY, PaintEventArgs pe)
        {
            // The strokes lie 135 degrees either side of degDirection + 90, so the arrowhead
            // points toward degDirection + 90. Example: degDirection 0 gives strokes going
            // up-right and up-left, an arrow pointing down.
            float sideAngle1 = degDirection + 90 - 135;
            float sideAngle2 = degDirection + 90 + 135;

            // Figure out where to arrows hang from
            float xArrowHead = anchorX + (float)(Math.Cos(((degDirection) / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2));
            float yArrowHead = anchorY + (float)(Math.Sin(((degDirection) / 180) * Math.PI) * (dxRobotHeight * CIRCLE_FACTOR / 2));

            // ARROW_LENGTH fixes the stroke length in pixels, so arrowheads do not grow with the
            // panel.
            float xOffset1 = (float)(Math.Cos(((sideAngle1) / 180) * Math.PI) * ARROW_LENGTH);
            float yOffset1 = (float)(Math.Sin(((sideAngle1) / 180) * Math.PI) * ARROW_LENGTH);
            float xOffset2 = (float)(Math.Cos(((sideAngle2) / 180) * Math.PI) * ARROW_LENGTH);
            float yOffset2 = (float)(Math.Sin(((sideAngle2) / 180) * Math.PI) * ARROW_LENGTH);

            pe.Graphics.DrawLine(pen, x, y, x + xOffset1, y + yOffset1);
            pe.Graphics.DrawLine(pen, x, y, x + xOffset2, y + yOffset2);
        }

        // These protected variables are the raw data to draw the robot according to its 
        // most recent velocities.
        protected Pen m_armPen;
        protected Pen m_extentPen;
        protected Brush m_baseBrush;
        protected Brush m_WheelBrush;
        protected Pen m_penObstacle;

        /// <summary>
        /// The last commanded motion. OnPaint reads these fields, and only the property setters and
        /// MyInitialize write them.
        /// </summary>
        protected Double m_Translation;
        protected Double m_MaxTranslation;
        protected Double m_MaxRotation;
        protected Double m_Rotation;
        /// <summary>
        /// In metres, 0.32385 by default.
        /// </summary>
        protected Double m_metersRobotLength;
        /// <summary>
        /// In inches, and a value of 0 or less draws no obstacle line.
        /// </summary>
        protected Double m_inchFrontIR;
        protected Double m_inchBackIR;
        protected Double m_LowerLinkLength;
        protected Double m_UpperLinkLength;
        protected Double m_value = 0;
        protected Double m_maxDistance = 1;

        private const int INDICATOR_LENGTH = 25;
        /// <summary>
        /// The spin indicator draws on a circle CIRCLE_FACTOR icon heights across.
        /// </summary>
        protected const float CIRCLE_FACTOR = 4;
        protected const int ARROW_LENGTH = 10;
        private const int linearReticleOffset = 5;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent creates components, so it is normally non-null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Releases the shared drawing objects from MyInitialize, and only when disposing is
            // true.
            if (disposing)
            {
                m_armPen.Dispose();
                m_penObstacle.Dispose();
                m_baseBrush.Dispose();
                m_WheelBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        ///<summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
