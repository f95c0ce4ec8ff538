/*
 * Shows a robot's arm, gripper, drive, battery, IR and camera state in a Windows Forms window, and
 * turns user input into events posted to m_eventsPort. Panel callbacks and Enter key presses
 * convert units before posting, such as degrees to radians and millimetres to metres. The host
 * calls the public Update* and Enable* methods to push readings back into the controls. A
 * connection state machine runs from disconnected through connecting to connected; each
 * Set*ServiceConnected call records one service, and the UI switches over only when all seven
 * services agree. Closing while not disconnected is cancelled, OnDisconnect is posted, and a 100
 * ms timer rechecks until the services report disconnected or the tick count passes 450, then
 * closes the form again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Microsoft.Robotics.Services.GameController.Proxy;
using System.Runtime.InteropServices;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
	/// <summary>
	/// Summary description for MainUI.
	/// </summary>
	public class MainUI : System.Windows.Forms.Form
	{
		#region For close without exit button to gray out button
		/// <summary>
		/// MainUI_FormClosing uses GetSystemMenu and EnableMenuItem together to gray the window's
		/// close command while a disconnect is in progress.
		/// </summary>
		[DllImport("User32.DLL")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[DllImport("User32.DLL")]
		private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

		private const int SC_CLOSE = 0xF060;
		private const int MF_GRAYED = 0x00000001;

		#endregion

		/// <summary>
		/// Used when the config file has no Demo/Script entry. It is shown in DemoScriptTextBox and
		/// sent with OnDemoModeToggled.
		/// </summary>
		public const string DEFAULT_DEMO_SCRIPT = "DELAY 1000 REPEAT";

		/// <summary>
		/// Receives every UI event the form raises. It is set first in the constructor, before any
		/// control callback can fire.
		/// </summary>
		public MainUIEvents m_eventsPort;
		public enum ConnectionState { UI_DISCONNECTED, UI_DISCONNECTING, UI_CONNECTED, UI_CONNECTING };
		/// <summary>
		/// Moves from disconnected to connecting on the toggle button, and to connected in
		/// CheckAllServicesConnection(true). It moves to disconnecting on toggle or close, and back
		/// to disconnected when every service reports false.
		/// </summary>
		public ConnectionState connectionState = ConnectionState.UI_DISCONNECTED;
		
		// Internal disconnect details
		private readonly string DEFAULT_ROBOT_NAME = "MyCoroBot";
		/// <summary>
		/// These readonly fields are passed by ref to XMLConfig in the constructor, which the
		/// language allows there. They keep their initial values when the config has no matching
		/// key.
		/// </summary>
		private readonly int    DEFAULT_ROBOT_PORT = 50000;
		/// <summary>
		/// True from the first cancelled close until the timer handler calls Close again. While it
		/// is set, further close attempts are cancelled without starting a second disconnect.
		/// </summary>
		private bool disconnectingForClose = false;
		/// <summary>
		/// Runs one tick at a time because AutoReset is false; the handler restarts it.
		/// </summary>
		private System.Timers.Timer closeTimer = new System.Timers.Timer();		
		/// <summary>
		/// Counts 100 ms ticks of the close-time disconnect. Nothing resets it, so once it passes
		/// 450 any later close skips the wait.
		/// </summary>
		private int totalTmoCount = 0;
		UIDevelopment.UI.WaitClose waitClose = null;
		
        private Arm3DOFPanel ArmPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.Label Label19;
        private System.Windows.Forms.TextBox WristTextBox;
        private RollPanel WristPanel;
        private System.Windows.Forms.GroupBox groupBox2;
        private LinearPanel GripperPanel;
        internal System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox GripperTextBox;

        private System.Windows.Forms.GroupBox ArmGroupBox;
        private System.Windows.Forms.GroupBox groupBox5;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox ElbowTextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ShoulderTextBox;
        private System.Windows.Forms.GroupBox CameraGroupBox;
        private ConnectionPanel connectionPanel1;
        private DrivePanel DrivePanel;
        private System.Windows.Forms.GroupBox DriveGroupBox;
        private System.Windows.Forms.Panel DriveEnabledPanel;
        private System.Windows.Forms.TextBox TranslationTextBox;
        private System.Windows.Forms.Label SpeedUnitLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox RotationTextBox;
        private System.Windows.Forms.Label RotationUnitLabel;
        private BatteryPanel BatteryPanel;
        private System.Windows.Forms.PictureBox CameraPictureBox;
        private System.Windows.Forms.TextBox VoltageTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        public Controller m_Joystick;
		private System.Windows.Forms.CheckBox DemoCheckBox;
		private System.Windows.Forms.TextBox DemoScriptTextBox;
		private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox VideoDeviceComboBox;
        private System.Windows.Forms.Label label7;

		/// <summary>
		/// Each service flag has three values. Null means no report since the last connect or
		/// disconnect request; true or false is the last report. The "== true" and "== false"
		/// checks treat null as neither, so a single silent service holds the aggregate check back.
		/// </summary>
		private System.Nullable<bool> batteryConnected = false;
		private System.Nullable<bool> armConnected = false;
		private System.Nullable<bool> ikarmConnected = false;
		private System.Nullable<bool> irConnected = false;
		private System.Nullable<bool> driveConnected = false;
		private System.Nullable<bool> gripperConnected = false;
		private System.Nullable<bool> cameraConnected = false;
		private bool allServicesConnected = false;
		private bool allServicesDisconnected = true;

		private System.ComponentModel.IContainer components = null;

		static MainUI()
		{}

		public MainUI(MainUIEvents EventsPort)
		{
			m_eventsPort = EventsPort;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Loads the config before the defaults are read. Later reads, including Demo/Script in
            // MainUI_Load, use this same file.
            XMLConfig.XMLConfig.SetConfigFile("C:\\uiconfig.xml", "CoroBotUIConfig");

            // Get Robot Address/Port defaults from the XML
            // These values must be initialized to defaults, because they won't be changed if the XML value
            // isn't present
            XMLConfig.XMLConfig.GetAsString("DefaultName", ref DEFAULT_ROBOT_NAME);
            XMLConfig.XMLConfig.GetAsInt("DefaultPort", ref DEFAULT_ROBOT_PORT);

            connectionPanel1.IP = DEFAULT_ROBOT_NAME;
            connectionPanel1.Port = DEFAULT_ROBOT_PORT;

            connectionPanel1.setToggleConnectionButtonDelegate(
                new ConnectionPanel.ToggleConnectionButtonPressed(ToggleConnectionButtonPressed));

            connectionPanel1.setCancelButtonDelegate(
                new ConnectionPanel.CancelButtonPressed(CancelButtonPressed));

            // Every display starts disabled, matching the initial UI_DISCONNECTED state.
            EnableCameraDisplay(false);
			EnableArmDisplay(false);
			EnableBatteryDisplay(false);
			EnableDriveDisplay(false);
            EnableGripperSensorDisplay(false);

            // Callbacks are wired only after InitializeComponent, because the panels exist only
            // from then on.
            ArmPanel.SetArmMouseMoveCallback(new Arm3DOFPanel.ArmMouseMoveCallback(ArmMouseMoveCallback));
            WristPanel.SetRollPanelMoveCallback(new RollPanel.RollPanelMoveCallback(WristMouseMoveCallback));
            GripperPanel.SetLinearPanelMoveCallback(new LinearPanel.LinearPanelMoveCallback(LinearMouseMoveCallback));
            DrivePanel.SetDrivePanelMoveCallback(new DrivePanel.DrivePanelMoveCallback(DrivePanelMouseMoveCallback));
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
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainUI));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Label19 = new System.Windows.Forms.Label();
			this.WristTextBox = new System.Windows.Forms.TextBox();
			this.WristPanel = new RollPanel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.GripperPanel = new LinearPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.GripperTextBox = new System.Windows.Forms.TextBox();
			this.ArmGroupBox = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ElbowTextBox = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ShoulderTextBox = new System.Windows.Forms.TextBox();
			this.ArmPanel = new Arm3DOFPanel(this.components);
			this.CameraGroupBox = new System.Windows.Forms.GroupBox();
			this.CameraPictureBox = new System.Windows.Forms.PictureBox();
			this.DriveGroupBox = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.VoltageTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.BatteryPanel = new BatteryPanel(this.components);
			this.DriveEnabledPanel = new System.Windows.Forms.Panel();
			this.RotationTextBox = new System.Windows.Forms.TextBox();
			this.RotationUnitLabel = new System.Windows.Forms.Label();
			this.TranslationTextBox = new System.Windows.Forms.TextBox();
			this.SpeedUnitLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.DrivePanel = new DrivePanel(this.components);
			this.DemoCheckBox = new System.Windows.Forms.CheckBox();
			this.DemoScriptTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.VideoDeviceComboBox = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.connectionPanel1 = new ConnectionPanel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.ArmGroupBox.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.CameraGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CameraPictureBox)).BeginInit();
			this.DriveGroupBox.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Label19);
			this.groupBox1.Controls.Add(this.WristTextBox);
			this.groupBox1.Controls.Add(this.WristPanel);
			this.groupBox1.Location = new System.Drawing.Point(174, 19);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(112, 78);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Wrist";
			// 
			// Label19
			// 
			this.Label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label19.Location = new System.Drawing.Point(61, 20);
			this.Label19.Name = "Label19";
			this.Label19.Size = new System.Drawing.Size(32, 16);
			this.Label19.TabIndex = 15;
			this.Label19.Text = "Deg:";
			this.Label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WristTextBox
			// 
			this.WristTextBox.Location = new System.Drawing.Point(62, 47);
			this.WristTextBox.Name = "WristTextBox";
			this.WristTextBox.Size = new System.Drawing.Size(42, 20);
			this.WristTextBox.TabIndex = 1;
			this.WristTextBox.Text = "0.0";
			this.WristTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.WristTextBox_KeyPress);
			// 
			// WristPanel
			// 
			this.WristPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.WristPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.WristPanel.Location = new System.Drawing.Point(7, 20);
			this.WristPanel.Name = "WristPanel";
			this.WristPanel.ServiceConnected = false;
			this.WristPanel.Size = new System.Drawing.Size(48, 48);
			this.WristPanel.TabIndex = 0;
			this.WristPanel.Value = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.GripperPanel);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.GripperTextBox);
			this.groupBox2.Location = new System.Drawing.Point(174, 103);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(112, 78);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Gripper";
			// 
			// GripperPanel
			// 
			this.GripperPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.GripperPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.GripperPanel.GripperPressure = 0;
			this.GripperPanel.GripperServiceConnected = false;
			this.GripperPanel.Location = new System.Drawing.Point(7, 19);
			this.GripperPanel.MaxDistance = 0.03302;
			this.GripperPanel.Name = "GripperPanel";
			this.GripperPanel.ServiceConnected = false;
			this.GripperPanel.Size = new System.Drawing.Size(48, 48);
			this.GripperPanel.TabIndex = 16;
			this.GripperPanel.Value = 0;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(61, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "mm:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// GripperTextBox
			// 
			this.GripperTextBox.Location = new System.Drawing.Point(62, 47);
			this.GripperTextBox.Name = "GripperTextBox";
			this.GripperTextBox.Size = new System.Drawing.Size(42, 20);
			this.GripperTextBox.TabIndex = 1;
			this.GripperTextBox.Text = "25.0";
			this.GripperTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GripperTextBox_KeyPress);
			// 
			// ArmGroupBox
			// 
			this.ArmGroupBox.Controls.Add(this.groupBox5);
			this.ArmGroupBox.Controls.Add(this.groupBox4);
			this.ArmGroupBox.Controls.Add(this.ArmPanel);
			this.ArmGroupBox.Controls.Add(this.groupBox2);
			this.ArmGroupBox.Controls.Add(this.groupBox1);
			this.ArmGroupBox.Location = new System.Drawing.Point(12, 12);
			this.ArmGroupBox.Name = "ArmGroupBox";
			this.ArmGroupBox.Size = new System.Drawing.Size(293, 236);
			this.ArmGroupBox.TabIndex = 3;
			this.ArmGroupBox.TabStop = false;
			this.ArmGroupBox.Text = "Arm";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.ElbowTextBox);
			this.groupBox5.Location = new System.Drawing.Point(149, 188);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(137, 42);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Elbow";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(17, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 15;
			this.label3.Text = "Deg:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ElbowTextBox
			// 
			this.ElbowTextBox.Location = new System.Drawing.Point(73, 15);
			this.ElbowTextBox.Name = "ElbowTextBox";
			this.ElbowTextBox.Size = new System.Drawing.Size(42, 20);
			this.ElbowTextBox.TabIndex = 1;
			this.ElbowTextBox.Text = "0";
			this.ElbowTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ElbowTextBox_KeyPress);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.ShoulderTextBox);
			this.groupBox4.Location = new System.Drawing.Point(7, 188);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(137, 42);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Shoulder";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(15, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 15;
			this.label2.Text = "Deg:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ShoulderTextBox
			// 
			this.ShoulderTextBox.Location = new System.Drawing.Point(71, 16);
			this.ShoulderTextBox.Name = "ShoulderTextBox";
			this.ShoulderTextBox.Size = new System.Drawing.Size(42, 20);
			this.ShoulderTextBox.TabIndex = 1;
			this.ShoulderTextBox.Text = "0";
			this.ShoulderTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ShoulderTextBox_KeyPress);
			// 
			// ArmPanel
			// 
			this.ArmPanel.BackColor = System.Drawing.Color.White;
			this.ArmPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ArmPanel.ElbowTheta = 1.570796325;
			this.ArmPanel.FrontIR = 0;
			this.ArmPanel.Location = new System.Drawing.Point(6, 19);
			this.ArmPanel.Name = "ArmPanel";
			this.ArmPanel.ServiceConnected = false;
			this.ArmPanel.ShoulderTheta = -1.570796325;
			this.ArmPanel.Size = new System.Drawing.Size(162, 162);
			this.ArmPanel.TabIndex = 0;
			this.ArmPanel.Value = 0;
			// 
			// CameraGroupBox
			// 
			this.CameraGroupBox.BackColor = System.Drawing.SystemColors.Control;
			this.CameraGroupBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.CameraGroupBox.Controls.Add(this.CameraPictureBox);
			this.CameraGroupBox.Location = new System.Drawing.Point(311, 12);
			this.CameraGroupBox.Name = "CameraGroupBox";
			this.CameraGroupBox.Size = new System.Drawing.Size(649, 496);
			this.CameraGroupBox.TabIndex = 4;
			this.CameraGroupBox.TabStop = false;
			this.CameraGroupBox.Text = "Camera";
			// 
			// CameraPictureBox
			// 
			this.CameraPictureBox.Location = new System.Drawing.Point(5, 12);
			this.CameraPictureBox.Name = "CameraPictureBox";
			this.CameraPictureBox.Size = new System.Drawing.Size(640, 480);
			this.CameraPictureBox.TabIndex = 0;
			this.CameraPictureBox.TabStop = false;
			// 
			// DriveGroupBox
			// 
			this.DriveGroupBox.Controls.Add(this.groupBox3);
			this.DriveGroupBox.Controls.Add(this.DriveEnabledPanel);
			this.DriveGroupBox.Controls.Add(this.RotationTextBox);
			this.DriveGroupBox.Controls.Add(this.RotationUnitLabel);
			this.DriveGroupBox.Controls.Add(this.TranslationTextBox);
			this.DriveGroupBox.Controls.Add(this.SpeedUnitLabel);
			this.DriveGroupBox.Controls.Add(this.label4);
			this.DriveGroupBox.Controls.Add(this.DrivePanel);
			this.DriveGroupBox.Location = new System.Drawing.Point(12, 254);
			this.DriveGroupBox.Name = "DriveGroupBox";
			this.DriveGroupBox.Size = new System.Drawing.Size(293, 190);
			this.DriveGroupBox.TabIndex = 7;
			this.DriveGroupBox.TabStop = false;
			this.DriveGroupBox.Text = "Drive";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.VoltageTextBox);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.BatteryPanel);
			this.groupBox3.Location = new System.Drawing.Point(177, 92);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(108, 90);
			this.groupBox3.TabIndex = 13;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Battery";
			// 
			// VoltageTextBox
			// 
			this.VoltageTextBox.Location = new System.Drawing.Point(51, 48);
			this.VoltageTextBox.Name = "VoltageTextBox";
			this.VoltageTextBox.Size = new System.Drawing.Size(47, 20);
			this.VoltageTextBox.TabIndex = 11;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(52, 27);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(46, 13);
			this.label5.TabIndex = 12;
			this.label5.Text = "Voltage:";
			// 
			// BatteryPanel
			// 
			this.BatteryPanel.BackColor = System.Drawing.SystemColors.Control;
			this.BatteryPanel.BottomValue = 10;
			this.BatteryPanel.Location = new System.Drawing.Point(10, 13);
			this.BatteryPanel.Name = "BatteryPanel";
			this.BatteryPanel.RedLine = 11;
			this.BatteryPanel.Size = new System.Drawing.Size(23, 71);
			this.BatteryPanel.TabIndex = 10;
			this.BatteryPanel.TopValue = 14;
			this.BatteryPanel.Value = 0;
			this.BatteryPanel.YellowLine = 12;
			// 
			// DriveEnabledPanel
			// 
			this.DriveEnabledPanel.BackColor = System.Drawing.Color.Yellow;
			this.DriveEnabledPanel.ForeColor = System.Drawing.Color.Yellow;
			this.DriveEnabledPanel.Location = new System.Drawing.Point(255, 19);
			this.DriveEnabledPanel.Name = "DriveEnabledPanel";
			this.DriveEnabledPanel.Size = new System.Drawing.Size(32, 16);
			this.DriveEnabledPanel.TabIndex = 9;
			// 
			// RotationTextBox
			// 
			this.RotationTextBox.Location = new System.Drawing.Point(220, 68);
			this.RotationTextBox.Name = "RotationTextBox";
			this.RotationTextBox.Size = new System.Drawing.Size(66, 20);
			this.RotationTextBox.TabIndex = 8;
			this.RotationTextBox.Text = "0.0";
			// 
			// RotationUnitLabel
			// 
			this.RotationUnitLabel.AutoSize = true;
			this.RotationUnitLabel.Location = new System.Drawing.Point(175, 71);
			this.RotationUnitLabel.Name = "RotationUnitLabel";
			this.RotationUnitLabel.Size = new System.Drawing.Size(37, 13);
			this.RotationUnitLabel.TabIndex = 7;
			this.RotationUnitLabel.Text = "rotate:";
			// 
			// TranslationTextBox
			// 
			this.TranslationTextBox.Location = new System.Drawing.Point(220, 42);
			this.TranslationTextBox.Name = "TranslationTextBox";
			this.TranslationTextBox.Size = new System.Drawing.Size(66, 20);
			this.TranslationTextBox.TabIndex = 8;
			this.TranslationTextBox.Text = "0.0";
			// 
			// SpeedUnitLabel
			// 
			this.SpeedUnitLabel.AutoSize = true;
			this.SpeedUnitLabel.Location = new System.Drawing.Point(171, 45);
			this.SpeedUnitLabel.Name = "SpeedUnitLabel";
			this.SpeedUnitLabel.Size = new System.Drawing.Size(50, 13);
			this.SpeedUnitLabel.TabIndex = 7;
			this.SpeedUnitLabel.Text = "translate:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(175, 19);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(77, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "Drive Enabled:";
			// 
			// DrivePanel
			// 
			this.DrivePanel.BackColor = System.Drawing.Color.White;
			this.DrivePanel.BackIR = 0;
			this.DrivePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.DrivePanel.FrontIR = 0;
			this.DrivePanel.Location = new System.Drawing.Point(7, 19);
			this.DrivePanel.MaxRotation = 180;
			this.DrivePanel.MaxTranslation = 3;
			this.DrivePanel.Name = "DrivePanel";
			this.DrivePanel.RobotLength = 0.32385;
			this.DrivePanel.Rotation = 0;
			this.DrivePanel.Size = new System.Drawing.Size(162, 162);
			this.DrivePanel.TabIndex = 6;
			this.DrivePanel.Translation = 0;
			// 
			// DemoCheckBox
			// 
			this.DemoCheckBox.AutoSize = true;
			this.DemoCheckBox.Enabled = false;
			this.DemoCheckBox.Location = new System.Drawing.Point(872, 524);
			this.DemoCheckBox.Name = "DemoCheckBox";
			this.DemoCheckBox.Size = new System.Drawing.Size(84, 17);
			this.DemoCheckBox.TabIndex = 8;
			this.DemoCheckBox.Text = "Demo Mode";
			this.DemoCheckBox.UseVisualStyleBackColor = true;
			this.DemoCheckBox.CheckedChanged += new System.EventHandler(this.DemoCheckBox_CheckedChanged);
			// 
			// DemoScriptTextBox
			// 
			this.DemoScriptTextBox.Location = new System.Drawing.Point(343, 567);
			this.DemoScriptTextBox.Multiline = true;
			this.DemoScriptTextBox.Name = "DemoScriptTextBox";
			this.DemoScriptTextBox.Size = new System.Drawing.Size(541, 91);
			this.DemoScriptTextBox.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(891, 597);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "Demo Script";
			// 
			// VideoDeviceComboBox
			// 
			this.VideoDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.VideoDeviceComboBox.Enabled = false;
			this.VideoDeviceComboBox.FormattingEnabled = true;
			this.VideoDeviceComboBox.Location = new System.Drawing.Point(633, 522);
			this.VideoDeviceComboBox.Name = "VideoDeviceComboBox";
			this.VideoDeviceComboBox.Size = new System.Drawing.Size(196, 21);
			this.VideoDeviceComboBox.TabIndex = 11;
			this.VideoDeviceComboBox.SelectedIndexChanged += new System.EventHandler(this.VideoDeviceComboBox_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(547, 525);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(74, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "Video Device:";
			// 
			// connectionPanel1
			// 
			this.connectionPanel1.IP = "";
			this.connectionPanel1.Location = new System.Drawing.Point(37, 450);
			this.connectionPanel1.Name = "connectionPanel1";
			this.connectionPanel1.Port = 50000;
			this.connectionPanel1.Size = new System.Drawing.Size(249, 107);
			this.connectionPanel1.TabIndex = 5;
			// 
			// MainUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(978, 554);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.VideoDeviceComboBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.DemoScriptTextBox);
			this.Controls.Add(this.DemoCheckBox);
			this.Controls.Add(this.DriveGroupBox);
			this.Controls.Add(this.connectionPanel1);
			this.Controls.Add(this.CameraGroupBox);
			this.Controls.Add(this.ArmGroupBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainUI";
			this.Text = "CoroBot Control Panel";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainUI_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainUI_FormClosing);
			this.Load += new System.EventHandler(this.MainUI_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ArmGroupBox.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.CameraGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CameraPictureBox)).EndInit();
			this.DriveGroupBox.ResumeLayout(false);
			this.DriveGroupBox.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void ArmMouseMoveCallback(double metersOutward, double metersUpward)
		{
			// The arm panel reports a target point in metres, which is forwarded unchanged.
			m_eventsPort.Post(new OnArmMove(this, metersOutward, metersUpward));
		}

		private void WristMouseMoveCallback(double degrees)
		{
            // The wrist panel and WristTextBox both supply degrees, which are converted to radians
            // here. For example, 90 becomes π/2, about 1.571.
            m_eventsPort.Post(new OnWristMove(this, (degrees / 180.0 * System.Math.PI)));
		}

        private void LinearMouseMoveCallback(double metersWidth)
        {
            // Takes a width in metres. The GripperTextBox path divides millimetres by 1000 first,
            // so 25.0 mm posts 0.025.
            m_eventsPort.Post(new OnGripperMove(this, metersWidth));
        }

        private void DrivePanelMouseMoveCallback(double trans, double rot, bool enabled)
        {
            // Only the display is scaled, by 2 and by 180, so rot 0.5 shows as 90. The posted
            // event carries the unscaled trans and rot plus the enabled flag.
            DrivePanel.Translation = trans * 2;
            DrivePanel.Rotation = rot * 180;
            TranslationTextBox.Text = DrivePanel.Translation.ToString("G3");
            RotationTextBox.Text = DrivePanel.Rotation.ToString("G3");
            m_eventsPort.Post(new OnDriveMove(this, trans, rot, enabled));
        }

		private void MainUI_Load(object sender, System.EventArgs e)
		{
			m_eventsPort.Post (new OnLoad(this));
			Console.WriteLine("Form: Form loaded");
            string demoScript = DEFAULT_DEMO_SCRIPT;
            // GetAsString returns false when the key is missing. The default is then kept and the
            // failure flagged, so the box always gets a script.
            if (!XMLConfig.XMLConfig.GetAsString("Demo/Script", ref demoScript))
            {
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotUIConfig/Demo/Script from config file, using default: " + demoScript);
            }

            DemoScriptTextBox.Text = demoScript;
		}

        private void MainUI_FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // This is a close attempt made while a disconnect for close is already running.
            if (disconnectingForClose)
            {
                e.Cancel = true;
                return;
            }

			// While services are attached, the close is cancelled. The form posts OnDisconnect and
			// polls every 100 ms until every service reports disconnected or 450 ticks (about 45
			// s) have passed; after that timeout the close goes ahead.
			if ((connectionState != ConnectionState.UI_DISCONNECTED) && (totalTmoCount <= 450))
			{
				// CheckAllServicesConnection restores the arrow cursor once every service reports
				// disconnected.
				Cursor = Cursors.WaitCursor;

				disconnectingForClose = true; // Only try to remove it once
				e.Cancel = true;

				// Disable the close 'x'
				EnableMenuItem(GetSystemMenu(Handle, false), SC_CLOSE, MF_GRAYED);

				waitClose = new UIDevelopment.UI.WaitClose();
				waitClose.timeoutBar.Value = 0;
				waitClose.Show(this);
				// Centres the wait dialog over the form.
				waitClose.Location = new System.Drawing.Point(this.Location.X + this.Width/2 - waitClose.Width/2,
																this.Location.Y + this.Height/2 - waitClose.Height/2);				

				// Mirrors the toggle button's disconnect branch, but the per-service flags keep
				// their last values. Services that already reported false therefore count as
				// disconnected straight away.
				connectionState = ConnectionState.UI_DISCONNECTING;
				connectionPanel1.ToggleConnectionButton.Text = "Disconnecting";
				connectionPanel1.ToggleConnectionButton.Enabled = false;

				DemoCheckBox.Checked = false;
				DemoCheckBox.Enabled = false;

				m_eventsPort.Post(new OnDisconnect(this));

				closeTimer.Interval = 100;
				// The ticks run on this form's thread, as they touch its controls and close it.
				closeTimer.SynchronizingObject = this;
				closeTimer.Elapsed += new System.Timers.ElapsedEventHandler(MainUI_DisconnectToCloseTimerHandler);
				closeTimer.AutoReset = false;
				closeTimer.Start();
			}
        }

		private void MainUI_DisconnectToCloseTimerHandler(object sender, System.Timers.ElapsedEventArgs e)
		{
			((System.Timers.Timer)sender).Stop();

			totalTmoCount++;
			if (waitClose != null)
			{
				// The progress bar value is clamped so it never exceeds 450.
				waitClose.timeoutBar.Value = totalTmoCount > 450 ? 450 : totalTmoCount;
			}

			// The false argument sets the state to UI_DISCONNECTED once all seven flags are false.
			// Set*ServiceConnected(false) calls between ticks can do the same.
			CheckAllServicesConnection(false);
				
			if ((connectionState == ConnectionState.UI_DISCONNECTED) || (totalTmoCount > 450))
			{
				waitClose.Close();
				if (totalTmoCount > 450)
				{
					MessageBox.Show("An error occured trying to disconnect from the services.  This application\nwill close, however service subscriptions may remain and interfere with future connections.");
				}
				// Cleared before calling Close so that FormClosing lets this close through. At
				// this point the state is disconnected or the count is above 450, so the
				// disconnect branch is skipped.
				disconnectingForClose = false;
				Close();
			}
			else
			{
				((System.Timers.Timer)sender).Interval = 100;
				((System.Timers.Timer)sender).Start();
			}
		}

		private void MainUI_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Posted once the form has actually closed, which happens after any disconnect wait.
			m_eventsPort.Post (new OnClosed(this));
			Console.WriteLine("Form: Form closed");
		}

		/// <summary>
		/// Treats axes X and Y as values in ±1000. It normalises them, caps the magnitude at 1, and
		/// measures the angle in degrees with stick-forward (Y negative) as 0. For example, X=0 and
		/// Y=-1000 give magnitude 1 and angle 90-90=0, so translation = 3·cos 0 = 3, rotation = 0,
		/// and the text shows "100%".
		/// </summary>
		public void UpdateJoystickAxes(Axes axes)
		{
			const double MAX_TRANSLATION = 3.0;
			const double MAX_ROTATION = 180.0;
			double translation;
			double rotation;
            double normalizedX, normalizedY, normalizedMagnitude, normalizedAngle;

            normalizedX = (double)(axes.X) / 1000.0;
            normalizedY = (double)(axes.Y) / 1000.0;
            normalizedMagnitude = Math.Sqrt((normalizedX * normalizedX) + (normalizedY * normalizedY));
            if (normalizedMagnitude > 1.0)
                normalizedMagnitude = 1.0;
            // Pushing the stick straight right (X=1000, Y=0) gives atan2(0,1)=0, which yields
            // -90°. Pulling it back (Y=1000) gives -180°, so cos is -1 and translation is
            // negative.
            normalizedAngle = (Math.Atan2(-normalizedY, normalizedX) / Math.PI) * 180.0 - 90.0;

            translation = normalizedMagnitude * MAX_TRANSLATION * Math.Cos((normalizedAngle / 180.0 * Math.PI));
            rotation = MAX_ROTATION * Math.Sin(normalizedAngle / 180.0 * Math.PI);
            if ((axes.X == 0) && (axes.Y == 0))
            {
                translation = 0;
                rotation = 0;
                TranslationTextBox.Text = "0%";
                // This text always reads "0%", because rotation was just set to 0.
                RotationTextBox.Text = ((rotation * 100).ToString("G3") + "%");
            }
            else if (axes.X == 0)
            {
                rotation = 0;
                TranslationTextBox.Text = ((100 * translation / MAX_TRANSLATION).ToString("G3") + "%");
                RotationTextBox.Text = (rotation * 100).ToString("G3") + "%";
            }
            else if (axes.Y == 0)
            {
                translation = 0;
                // For a purely sideways stick, rotation is a fraction in -1..1 rather than
                // degrees. For example, X=500 gives -0.5, which shows "-50%" and is scaled to -90
                // further down.
                rotation = -axes.X / 1000.0;
                TranslationTextBox.Text = ((translation * 100).ToString("G3") + "%");
                RotationTextBox.Text = (rotation * 100).ToString("G3") + "%";
            }
            else 
            {
                // For a diagonal stick, rotation is in degrees and the text shows it as a percent
                // of 180. For example, X=1000 and Y=-1000 give a magnitude capped at 1 and an
                // angle of -45°. That yields translation ≈ 2.12 ("70.7%") and rotation ≈ -127
                // ("-70.7%").
                TranslationTextBox.Text = ((100 * translation / MAX_TRANSLATION).ToString("G3") + "%");
                RotationTextBox.Text = (rotation * 100 / MAX_ROTATION).ToString("G3") + "%";
            }

            DrivePanel.Translation = translation;
            // Translation is zero only in the centred and sideways branches. There rotation is a
            // fraction, so it is scaled to degrees here; every other branch already holds degrees.
            if (translation == 0)
            {
                DrivePanel.Rotation = MAX_ROTATION * rotation;
            }
            else
            {
                DrivePanel.Rotation = rotation;
            }
 		}

		public void UpdateIRs(double frontIR, double backIR)
        {
            DrivePanel.FrontIR = frontIR;
            DrivePanel.BackIR = backIR;
			// The front IR reading feeds both the drive and arm panels; the back reading feeds
			// only the drive panel.
			ArmPanel.FrontIR = frontIR;
        }

        public void ClearVideoDevices()
        {
            VideoDeviceComboBox.Items.Clear();
        }

        public void UpdateVideoDevices(string[] deviceNames)
        {
            // The list is cleared first so repeated calls do not duplicate entries.
            ClearVideoDevices();
            foreach (string deviceName in deviceNames)
            {
                VideoDeviceComboBox.Items.Add(deviceName);
            }
        }

        public void UpdateCurrentVideoDevice(string deviceName)
        {
            // On a DropDownList, if this changes the selected item, SelectedIndexChanged fires and
            // posts OnVideoDeviceChanged just as a user pick would.
            VideoDeviceComboBox.Text = deviceName;
        }

        public void UpdateGripperForce(double force)
        {
            // Only values from 0 to 1 are accepted. Anything else is logged and the previous
            // pressure stays.
            if ((force >= 0.0) && (force <= 1.0))
                GripperPanel.GripperPressure = force;
            else
                Console.WriteLine("Invalid Gripper Force value of {0}.", force);
        }

        public void UpdateBattery(double volts)
        {
            BatteryPanel.Value = volts;
            // Rounds to three decimals, so 12.34567 becomes "12.346".
            VoltageTextBox.Text = Math.Round(volts, 3).ToString();
        }

        public void EnableBatteryDisplay(bool bEnabled)
        {
            BatteryPanel.Enabled = bEnabled;
        }

        public void EnableArmDisplay(bool bEnabled)
        {
			if (!bEnabled)
			{
				// Zeroed so an old IR reading is not drawn while the arm display is disabled.
				ArmPanel.FrontIR = 0.0;
			}
            ArmGroupBox.Enabled = bEnabled;
            ArmPanel.ServiceConnected = bEnabled;
            WristPanel.ServiceConnected = bEnabled;
            GripperPanel.ServiceConnected = bEnabled;
        }

         public void EnableCameraDisplay(bool bEnabled)
        {
            CameraGroupBox.Enabled = bEnabled;
            // The device list is emptied on both enable and disable. UpdateVideoDevices refills
            // it.
            ClearVideoDevices();
            if (!bEnabled) // Clear out the frame
            {
                CameraPictureBox.Image = null;
            }
            CameraPictureBox.Enabled = bEnabled;
            VideoDeviceComboBox.Enabled = bEnabled;
        }

        public void EnableDriveDisplay(bool bEnabled)
        {
			if (!bEnabled)
			{
				// Both IR readings are zeroed so the disabled drive panel shows no old values.
				DrivePanel.FrontIR = DrivePanel.BackIR = 0;
			}
            DriveGroupBox.Enabled = bEnabled;
        }

        public void EnableGripperSensorDisplay(bool bEnabled)
        {
            GripperPanel.GripperServiceConnected = bEnabled;
        }
		
		public void SetBatteryServiceConnected(bool connected)
		{
			// Each Set*ServiceConnected records one service, then runs the aggregate check in the
			// direction of that report. Only a true report can complete a connect, and only a
			// false report can complete a disconnect.
			batteryConnected = connected;
			CheckAllServicesConnection(connected);
		}

		public void SetArmServiceConnected(bool connected)
		{
			armConnected = connected;
			CheckAllServicesConnection(connected);
		}

		public void SetIKArmServiceConnected(bool connected)
		{
			ikarmConnected = connected;
			CheckAllServicesConnection(connected);
		}

		public void SetIRServiceConnected(bool connected)
		{
			irConnected = connected;
			CheckAllServicesConnection(connected);
		}
		
		public void SetDriveServiceConnected(bool connected)
		{
			driveConnected = connected;
			CheckAllServicesConnection(connected);
		}
		
		public void SetGripperServiceConnected(bool connected)
		{
			gripperConnected = connected;
			CheckAllServicesConnection(connected);
		}

		public void SetCameraServiceConnected(bool connected)
		{
			cameraConnected = connected;
			CheckAllServicesConnection(connected);
		}

		public void CheckAllServicesConnection(bool checkConnected)
		{
			if (checkConnected)
			{
				// All seven flags must be exactly true; a null still counts as not yet reported.
				allServicesConnected = (	( armConnected == true ) &&
												( ikarmConnected == true ) &&
												( batteryConnected == true ) &&
												( driveConnected == true ) &&
												( irConnected == true ) &&
											    ( gripperConnected == true ) &&
											    (cameraConnected == true) );

				if (allServicesConnected)
				{
						connectionPanel1.ToggleConnectionButton.Text = "Disconnect";
						connectionPanel1.ToggleConnectionButton.Enabled = true;
						connectionPanel1.IPTextBox.Enabled= false;
						connectionPanel1.PortTextBox.Enabled= false;
						// Demo mode becomes available only once the connection is complete. Every
						// disconnect path unchecks and disables it again.
						DemoCheckBox.Enabled = true;
						connectionState = ConnectionState.UI_CONNECTED;
				}
			}
			else
			{
				allServicesDisconnected = (	( armConnected == false ) &&
												( ikarmConnected == false ) &&
												( batteryConnected == false ) &&
												( driveConnected == false ) &&
												( irConnected == false ) &&
												( gripperConnected == false ) &&
												 (cameraConnected == false) );
								
				if (allServicesDisconnected)
				{
					connectionPanel1.ToggleConnectionButton.Text = "Connect";
					connectionPanel1.ToggleConnectionButton.Enabled = true;
					connectionPanel1.IPTextBox.Enabled = true;
					connectionPanel1.PortTextBox.Enabled= true;
					connectionState = ConnectionState.UI_DISCONNECTED;
					// Restores the cursor that the toggle and close paths set to wait.
					Cursor = Cursors.Arrow;
				}
			}
		}

		public void UpdateJoystickButtons(Buttons buttons)
		{
			// The drive-enabled indicator is green only while button 0 is held. It is red when no
			// buttons are reported or button 0 is released.
			if (buttons.Pressed.Count == 0)
			{
			    DriveEnabledPanel.BackColor = Color.Red;
			}
			else if (buttons.Pressed[0] == true)
			{
			    DriveEnabledPanel.BackColor = Color.Green;
			}
			else
			{
			    DriveEnabledPanel.BackColor = Color.Red;
			}
		}

		public void UpdateArmJoints(double radShoulderPitch, double radElbowPitch, double radWristRoll, double metersGripperWidth)
		{
			// The arm panel's angles are the negatives of the joint pitches. The text shows whole
			// degrees truncated toward zero, so 0.5 rad (28.65°) shows "28".
			ArmPanel.ShoulderTheta = -radShoulderPitch;
			ArmPanel.ElbowTheta = -radElbowPitch;
            ShoulderTextBox.Text =  ((int) (radShoulderPitch / Math.PI * 180)).ToString();
            ElbowTextBox.Text =  ((int) (radElbowPitch / Math.PI * 180)).ToString();
            double RollDegrees = radWristRoll / Math.PI * 180;
			WristPanel.Value = RollDegrees;
			WristTextBox.Text = Math.Round(RollDegrees, 1).ToString();
            GripperPanel.Value =  metersGripperWidth;
            // Converts metres to millimetres at one decimal place, so 0.0254 shows "25.4".
            GripperTextBox.Text = Math.Round(metersGripperWidth * 1000, 1).ToString();
		}

        protected void ToggleConnectionButtonPressed()
        {
            string address = connectionPanel1.IP;
            // With an empty address the button does nothing, whatever the state.
            if (address.Length == 0)
            {
                return;
            }

            ushort portNum = (ushort)connectionPanel1.Port;

            UriBuilder uriBuilder = new UriBuilder("http", address, portNum, "directory");

            switch (connectionState)
            {
            case ConnectionState.UI_DISCONNECTED:
                connectionState = ConnectionState.UI_CONNECTING;
                // Flags are cleared to null so that only reports arriving after this request count
                // toward connected.
                batteryConnected = armConnected = ikarmConnected = irConnected = driveConnected = gripperConnected = cameraConnected = null;

                connectionPanel1.ToggleConnectionButton.Text = "Cancel Connection";
                connectionPanel1.IPTextBox.Enabled = false;
                connectionPanel1.PortTextBox.Enabled = false;

                m_eventsPort.Post(new OnConnect(this, uriBuilder.ToString()));
                break;
            case ConnectionState.UI_CONNECTED:
            // Pressing the toggle while connecting takes the same disconnect path as when
            // connected.
            case ConnectionState.UI_CONNECTING:
                connectionState = ConnectionState.UI_DISCONNECTING;
                batteryConnected = armConnected = ikarmConnected = irConnected = driveConnected = gripperConnected = cameraConnected = null;

                Cursor = Cursors.WaitCursor;
                connectionPanel1.ToggleConnectionButton.Text = "Disconnecting";
                connectionPanel1.ToggleConnectionButton.Enabled = false;
                DemoCheckBox.Checked = false;
                DemoCheckBox.Enabled = false;

                m_eventsPort.Post(new OnDisconnect(this));
                break;
            }

            return;
        }

        protected void CancelButtonPressed()
        {
        }

		private void WristTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only the Enter key acts. Text that fails to parse is ignored by the empty catch, so
			// nothing is posted.
			if (e.KeyChar.ToString() == "\r")
			{
				try
				{
					WristMouseMoveCallback(Double.Parse(WristTextBox.Text));
				}
				catch {}
			}
		}

        private void GripperTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == "\r")
            {
                try
                {
                    // Converts the millimetres typed into the box to the metres
                    // LinearMouseMoveCallback expects.
                    LinearMouseMoveCallback(Double.Parse(GripperTextBox.Text) / 1000.0);
                }
                catch { }
            }
        }

        private void ShoulderTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == "\r")
            {
                try
                {
                }
                catch { }
            }
        }

        private void ElbowTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == "\r")
            {
                try
                {
                }
                catch { }
            }
        }

        public void UpdateImage(byte[] imageData)
        {
            Bitmap cameraImage;

            // Frames are dropped while the camera display is disabled, so the picture stays empty
            // after EnableCameraDisplay(false).
            if ((CameraGroupBox.Enabled) && (CameraPictureBox.Enabled))
            {
                if (imageData == null)
                {
                    // Null data produces a blank bitmap the size of the picture box.
                    cameraImage = new Bitmap(CameraPictureBox.Width, CameraPictureBox.Height);
                }
                else
                {
                    MemoryStream memoryStream = new MemoryStream();
                    memoryStream.Write(imageData, 0, imageData.Length);
                    // The stream is rewound after writing so that Bitmap decodes from the first
                    // byte.
                    memoryStream.Position = 0;
                    cameraImage = new Bitmap(memoryStream);
                }

                // The frame shown before is released once replaced.
                Image previousImage = CameraPictureBox.Image;
                CameraPictureBox.Image = cameraImage;
                if (previousImage != null)
                    previousImage.Dispose();
            }
        }

        public void ReplaceJoystickList(System.Collections.Generic.IEnumerable<Controller> controllers)
        {
            // The last controller in the sequence ends up in m_Joystick. An empty sequence leaves
            // it unchanged.
            foreach (Controller controller in controllers)
            {
                m_Joystick = controller;
            }
        }

		private void DemoCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			bool demoEnableConfirmed = false;
			// Only checking the box asks for confirmation; unchecking goes straight to posting.
			if (DemoCheckBox.Checked)
			{
				// Ask if we're sure, we don't know the CoroBot won't move...
				DialogResult res = MessageBox.Show("Your CoroBot may be damaged by using Demo Mode if it is not properly immobilized.  Are you sure you want to enable Demo mode?", 
						"Demo Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				switch (res)
				{
				    case DialogResult.Yes:
						demoEnableConfirmed = true; 
						break;
					case DialogResult.No:    // Undo it
						// Setting Checked here raises this handler again, this time with the box
						// unchecked, and that call posts the disable event.
						DemoCheckBox.Checked = false;
						demoEnableConfirmed = false; 
						return;
					default: // Undo it
						DemoCheckBox.Checked = false;
						demoEnableConfirmed = false;
						return;
				}
			}
			// The event is posted after a Yes or whenever the box ends up unchecked.
			// demoEnableConfirmed is true only after Yes.
			if ((demoEnableConfirmed == true) || (DemoCheckBox.Checked == false))
			{
				// Posts the current state together with the script text, so edits in the script
				// box take effect when demo mode is switched on.
				m_eventsPort.Post(new OnDemoModeToggled(this, DemoCheckBox.Checked, DemoScriptTextBox.Text));
			}
		}

        private void VideoDeviceComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is the position in the list that UpdateVideoDevices filled.
            m_eventsPort.Post(new OnVideoDeviceChanged(this, VideoDeviceComboBox.SelectedIndex));
        }
	}
}
