/*
 * Defines a CCR PortSet and the message classes it accepts, one per kind of user action. Every
 * message derives from MainUIEvent and carries the MainUI passed to it, plus its own values. These
 * values are set in the constructor and stay writable through properties. Posting picks the port
 * by the message's type, so each class must stay a distinct type. A new message needs its own
 * class added to the PortSet list. OnLoad and OnClosed also write a console line whenever one is
 * constructed.
 */
using System;
using Microsoft.Ccr.Core;
using Microsoft.Robotics.Services.GameController.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
	/// <summary>
	/// The order of this list fixes which port property holds each type: OnLoad is P0 and
	/// OnVideoDeviceChanged is P10.
	/// </summary>
	public class MainUIEvents : PortSet<OnLoad, OnClosed, OnChangeJoystick, OnConnect, OnDisconnect, OnArmMove, OnWristMove, OnGripperMove, OnDemoModeToggled, OnDriveMove, OnVideoDeviceChanged>
	{
		public MainUIEvents()
		{
		}		
	}

	public class MainUIEvent
	{
		/// <summary>
		/// Set by the constructor and replaceable through MainUI; nothing here checks it for null.
		/// </summary>
		private MainUI _mainUI;
		public MainUI MainUI
		{
			get { return _mainUI; }
			set { _mainUI = value; }
		}

		public MainUIEvent(MainUI mainUI)
		{
			_mainUI = mainUI;
		}
	}

	public class OnClosed : MainUIEvent
	{
		public OnClosed(MainUI form)
			: base(form)
		{
			Console.WriteLine("Form: OnClosed called");
		}		
	}

	public class OnChangeJoystick : MainUIEvent
	{
		/// <summary>
		/// Left null by the constructor, so the message carries no controller until Joystick is
		/// assigned.
		/// </summary>
		private Controller _joystick;

        public Controller Joystick
		{
			get { return _joystick; }
			set { _joystick = value; }
		}

        public OnChangeJoystick(MainUI form)
			: base(form)
		{
		}
	}

	public class OnLoad : MainUIEvent
	{
		public OnLoad(MainUI form)
			: base(form)
		{
			Console.WriteLine("Form: OnLoad called");
		}
	}

	public class OnConnect : MainUIEvent
	{
		private string _service;

		public string Service
		{
			get { return _service; }
			set { _service = value; }
		}

		public OnConnect(MainUI form, string service)
			: base(form)
		{
			// Kept exactly as passed, null included.
			this._service = service;
		}
	}

	public class OnDisconnect : MainUIEvent
	{
		public OnDisconnect(MainUI form)
			: base(form)
		{
		}
	}



	public class OnVideoDeviceChanged : MainUIEvent
	{
		private int m_newDevice;
		/// <summary>
		/// Number of video device.
		/// </summary>
		public int NewDevice
		{
			get { return m_newDevice; }
			set { m_newDevice = value; }
		}

		public OnVideoDeviceChanged(MainUI form, int newDevice)
			: base(form)
		{
			// Assigned through the property, which only stores it, so any int is accepted.
			NewDevice = newDevice;
		}
	}

	public class OnArmMove : MainUIEvent
	{
		/// <summary>
		/// Meters outward and upward, the same pair Arm3DOFPanel's callback produces, stored
		/// without conversion.
		/// </summary>
		private double m_metersOutward;
		public double Outward
		{
			get { return m_metersOutward; }
			set { m_metersOutward = value; }
		}
		private double m_metersUpward;
		public double Upward
		{
			get { return m_metersUpward; }
			set { m_metersUpward = value; }
		}

		public OnArmMove(MainUI form, double metersOutward, double metersUpward)
			: base(form)
		{
			m_metersOutward = metersOutward;
			m_metersUpward = metersUpward;
		}
	}

	public class OnWristMove : MainUIEvent
	{
		/// <summary>
		/// Stored as passed, with no wrapping or limit.
		/// </summary>
		double m_radWristRoll;
		public double WristRoll
		{
			get { return m_radWristRoll; }
			set { m_radWristRoll = value; }
		}

		public OnWristMove(MainUI form, double radWristRoll)
			: base(form)
		{
			m_radWristRoll =  radWristRoll;
		}
	}

	public class OnGripperMove : MainUIEvent
	{
		/// <summary>
		/// No lower or upper bound is enforced on the width.
		/// </summary>
		double m_metersGripperWidth;
		public double GripperWidth
		{
			get { return m_metersGripperWidth; }
			set { m_metersGripperWidth = value; }
		}

		public OnGripperMove(MainUI form, double metersGripperWidth)
			: base(form)
		{
			m_metersGripperWidth = metersGripperWidth;
		}
	}


	public class OnDemoModeToggled : MainUIEvent
	{
		private bool		m_bDemoModeEnabled;
		public bool DemoModeEnabled
		{
			get { return m_bDemoModeEnabled; }
			set { m_bDemoModeEnabled = value; }
		}
		/// <summary>
		/// The script name is kept even when the flag is false.
		/// </summary>
		private string		m_strDemoScript;
		public string DemoScript
		{
			get { return m_strDemoScript; }
			set { m_strDemoScript = value; }
		}
		
		
		
		public OnDemoModeToggled( MainUI form, bool bDemoModeEnabled, string strDemoScript )
			: base(form)
		{
			m_bDemoModeEnabled = bDemoModeEnabled;
			m_strDemoScript = strDemoScript;
			
		}
	}

	public class OnDriveMove : MainUIEvent
	{
		private double		m_translation;
		private double		m_rotation;
		/// <summary>
		/// Travels with the translation and rotation, so a single message carries both the command
		/// and whether driving is enabled.
		/// </summary>
		private bool		m_bDriveEnable;
		
		public double Translation
		{
			get { return m_translation; }
			set { m_translation = value; }
		}
		public double Rotation
		{
			get { return m_rotation; }
			set { m_rotation = value; }
		}
		public bool DriveEnable
		{
			get { return m_bDriveEnable; }
			set { m_bDriveEnable = value; }
		}
		
		public OnDriveMove( MainUI form, double trans, double rot, bool enabled )
			: base(form)
		{
			m_translation = trans;
			m_rotation = rot;
			m_bDriveEnable = enabled;		
		}
	}
}
