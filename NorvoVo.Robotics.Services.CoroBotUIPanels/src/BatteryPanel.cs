/*
 * Draws a battery gauge: a rectangular body with a narrower tab on top. It is filled upward in
 * proportion to where Value sits between BottomValue and TopValue, and coloured green, yellow or
 * red by YellowLine and RedLine. Each property setter stores its number and calls Invalidate, so
 * the picture is redrawn later by OnPaint, which reads all five level fields together. A disabled
 * panel is instead filled dark gray and shows no level.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
    public class BatteryPanel : Panel
    {
        /// <summary>
        /// Both are reassigned on every paint and disposed at its end, so they carry no state from
        /// one paint to the next.
        /// </summary>
        protected Pen m_outlinePen;
        protected Brush m_interiorBrush;

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the pen and brush are disposed by
            // OnPaint itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The defaults describe a gauge from 10 (empty) to 14 (full), warning below 12 and
        /// critical below 11; the setters accept any values without checking their order.
        /// </summary>
        private double m_YellowLine = 12.0;
        private double m_RedLine = 11.0;

        private double m_TopValue = 14.0;
        private double m_BottomValue = 10.0;

        /// <summary>
        /// The default of 0.5 is below BottomValue, so a new panel paints as empty and red until
        /// Value is set.
        /// </summary>
        private double m_Value = 0.500;

        public BatteryPanel()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the panel to the container lets the container dispose it along with its other
        /// components.
        /// </summary>
        public BatteryPanel(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Equivalent to a full battery, i.e. 100%
        /// </summary>
        public double TopValue
        {
            get
            {
                return m_TopValue;
            }
            set
            {
                m_TopValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Equivalent to an empty battery, i.e. 0%
        /// </summary>
        public double BottomValue
        {
            get
            {
                return m_BottomValue;
            }
            set
            {
                m_BottomValue = value;

                Invalidate();
            }
        }

        /// <summary>
        /// A level where it is necessary to start charging
        /// </summary>
        public double YellowLine
        {
            get
            {
                return m_YellowLine;
            }
            set
            {
                m_YellowLine = value;

                Invalidate();
            }
        }

        /// <summary>
        /// The second line, after which power is critical
        /// </summary>
        public double RedLine
        {
            get
            {
                return m_RedLine;
            }
            set
            {
                m_RedLine = value;

                Invalidate();
            }
        }

        /// <summary>
        /// The current reading from the battery
        /// </summary>
        public double Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
                Invalidate();
            }
        }



        protected override void OnPaint(PaintEventArgs pe)
        {
            int xCenter = Size.Width / 2;
            int yCenter = Size.Height/2;
            int width = Size.Width;
            int height = Size.Height;
            float fillHeight;


            m_outlinePen = new Pen(Color.Black);
            m_outlinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            int tabHeight;


            try
            {
                pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;


                // The tab is about a tenth of the height plus one pixel; for a height of 101 that
                // is 11.
                tabHeight = height / 10 + 1;

                if (Enabled)
                {
                    //Get the Level to which this bar should be filled (measured from 0 at top to height-1 at bottom)
                    if (m_Value > m_TopValue)
                    {
                        fillHeight = 0;
                    }
                    else if (m_Value < m_BottomValue)
                    {
                        fillHeight = height - 1;
                    }
                    else
                    {
                        // fillHeight is the top edge of the fill, counted down from 0, and this
                        // formula expects TopValue above BottomValue; with the defaults, Value 12
                        // at height 101 gives 100 * (1 - 2/4) = 50.
                        fillHeight = (float)((height - 1) * (1.0 - (m_Value - m_BottomValue) / (m_TopValue - m_BottomValue)));
                    }


                    ///Get the appropriate Brush.
                    if (m_Value >= m_YellowLine)
                    {
                        // The comparisons are greater-or-equal, so a Value exactly on YellowLine
                        // is green and one exactly on RedLine is yellow; with the defaults, 11.5
                        // gives yellow.
                        m_interiorBrush = new SolidBrush(Color.Green);
                    }
                    else if (m_Value >= m_RedLine)
                    {
                        m_interiorBrush = new SolidBrush(Color.Yellow);
                    }
                    else
                    {
                        m_interiorBrush = new SolidBrush(Color.Red);
                    }

                    // If the fill top is below the tab's bottom edge, only the body is filled,
                    // from fillHeight down; the example's 50 against a tab of 11 takes this
                    // branch.
                    if (fillHeight > tabHeight)
                    {
                        pe.Graphics.FillRectangle(m_interiorBrush, 1, fillHeight, width - 2, height - 1);
                    }
                    else
                    {
                        // A level reaching into the tab fills the whole body from the tab line,
                        // then the middle third of the width from fillHeight, so the fill follows
                        // the narrower tab shape.
                        pe.Graphics.FillRectangle(m_interiorBrush, 1, tabHeight, width - 2, height - 1);
                        pe.Graphics.FillRectangle(m_interiorBrush, (width - 1) / 3, fillHeight, (width - 1) / 3, tabHeight);
                    }


                    //top tab logic
                    pe.Graphics.DrawLine(m_outlinePen, 0, tabHeight,
                                                        (width - 1) / 3, tabHeight);
                    pe.Graphics.DrawLine(m_outlinePen, (width - 1) / 3, 0,
                                                        (width - 1) * 2 / 3, 0);
                    pe.Graphics.DrawLine(m_outlinePen, (width - 1) * 2 / 3, tabHeight,
                                                        width - 1, tabHeight);

                    pe.Graphics.DrawLine(m_outlinePen, (width - 1) / 3, 0,
                                                        (width - 1) / 3, tabHeight);
                    pe.Graphics.DrawLine(m_outlinePen, (width - 1) * 2 / 3, 0,
                                                        (width - 1) * 2 / 3, tabHeight);
                    
                    //standard rectangle
                    pe.Graphics.DrawLine(m_outlinePen, width - 1, tabHeight,
                                                        width - 1, height - 1);
                    pe.Graphics.DrawLine(m_outlinePen, 0, height - 1,
                                                        width - 1, height - 1);
                    pe.Graphics.DrawLine(m_outlinePen, 0, tabHeight,
                                                        0, height - 1);

                }
                else
                {
                    // A disabled panel ignores Value and the thresholds and shows a flat dark gray
                    // body below the tab.
                    m_interiorBrush = new SolidBrush(Color.DarkGray);
                    pe.Graphics.FillRectangle(m_interiorBrush, 1, tabHeight + 1, width - 2, height - 1);
                }


                //top tab logic
                pe.Graphics.DrawLine(m_outlinePen, 0, tabHeight,
                                                    (width - 1) / 3, tabHeight);
                // These segments, with the one above, outline the tab across the middle third of
                // the width; they are drawn after the fill, so the black lines stay visible on top
                // of it.
                pe.Graphics.DrawLine(m_outlinePen, (width - 1) / 3, 0,
                                                    (width - 1) * 2 / 3, 0);
                pe.Graphics.DrawLine(m_outlinePen, (width - 1) * 2 / 3, tabHeight,
                                                    width - 1, tabHeight);

                pe.Graphics.DrawLine(m_outlinePen, (width - 1) / 3, 0,
                                                    (width - 1) / 3, tabHeight);
                pe.Graphics.DrawLine(m_outlinePen, (width - 1) * 2 / 3, 0,
                                                    (width - 1) * 2 / 3, tabHeight);

                //standard rectangle
                pe.Graphics.DrawLine(m_outlinePen, width - 1, tabHeight,
                                                    width - 1, height - 1);
                pe.Graphics.DrawLine(m_outlinePen, 0, height - 1,
                                                    width - 1, height - 1);
                pe.Graphics.DrawLine(m_outlinePen, 0, tabHeight,
                                                    0, height - 1);

                // The drawing objects are released at the end of each paint because the next paint
                // creates new ones.
                m_outlinePen.Dispose();
                m_interiorBrush.Dispose();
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

            // The catches above drop GDI+ and disposal errors silently, so a failed paint leaves
            // whatever was drawn so far and still reaches the base handler.
            base.OnPaint(pe);
        }


    }
}
