/*
 * Declares the UI service's contract identifier, the state it reports and a port that only reads
 * it: the Get and HttpGet handlers post this state object as it stands.
 */
using System;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotUI
{
    public sealed class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotui.html";
    }

    /// <summary>
    /// The panel's state: the last sequence numbers sent to and received from each service, the demo and drive
    /// flags, the last joystick position and what the joystick is jogging (arm, wrist, gripper).
    /// </summary>
    [DataContract]
    public class CoroBotUIState
    {
        /// <summary>
        /// Plain auto-properties with no initializers: every sequence number starts at 0 and every
        /// flag at false.
        /// </summary>
        [DataMember] public int LastIRSequenceNumber { get; set; }
        [DataMember] public int LastGripperForceSequenceNumber { get; set; }
        [DataMember] public int LastSetMotorSequenceNumber { get; set; }
        [DataMember] public int LastArmSequenceNumber { get; set; }
        [DataMember] public int LastIKArmMoveSequenceNumber { get; set; }
        [DataMember] public int LastBattSequenceNumber { get; set; }
        [DataMember] public bool DemoOperating { get; set; }
        [DataMember] public bool DriveEnable { get; set; }
        [DataMember] public int LastJoystickX { get; set; }
        [DataMember] public int LastJoystickY { get; set; }
        [DataMember] public bool TimerActive { get; set; }
        /// <summary>
        /// The jog flags come in opposite pairs (out/in, up/down, wrist left/right, gripper
        /// opening/closing); nothing in this type keeps both of a pair from being true at once.
        /// </summary>
        [DataMember] public bool ArmMovingOut { get; set; }
        [DataMember] public bool ArmMovingIn { get; set; }
        [DataMember] public bool ArmMovingUp { get; set; }
        [DataMember] public bool ArmMovingDown { get; set; }
        [DataMember] public bool WristTurningLeft { get; set; }
        [DataMember] public bool WristTurningRight { get; set; }
        [DataMember] public bool GripperOpening { get; set; }
        [DataMember] public bool GripperClosing { get; set; }
        [DataMember] public double GripperWidth { get; set; }
    }

    /// <summary>
    /// There is no Replace or Subscribe here, so callers can read the state but cannot overwrite it
    /// or get notified of changes through this port.
    /// </summary>
    public class CoroBotUIOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, HttpGet, Get>
    {
    }

    public class Get : Get<GetRequestType, PortSet<CoroBotUIState, Fault>>
    {
    }
}
