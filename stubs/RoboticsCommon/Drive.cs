// Stand-in for the runtime library's generic Drive and Motor contracts (Microsoft.Robotics.Services.Drive(.Proxy),
// Microsoft.Robotics.Services.Motor.Proxy): state, requests and operations, the members the project's code uses.
using System;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace Microsoft.Robotics.Services.Drive
{
    public sealed class Contract
    {
        public const string Identifier = "http://schemas.microsoft.com/robotics/2006/05/drive.html";
    }
}

namespace Microsoft.Robotics.Services.Motor.Proxy
{
    [DataContract]
    public class MotorState
    {
        [DataMember] public double CurrentPower { get; set; }
        [DataMember] public double PowerScalingFactor { get; set; }
    }

    [DataContract]
    public class WheeledMotorState
    {
        [DataMember] public double WheelSpeed { get; set; }
        [DataMember] public double Radius { get; set; }
        [DataMember] public MotorState MotorState { get; set; }
    }
}

namespace Microsoft.Robotics.Services.Drive.Proxy
{
    using Microsoft.Robotics.Services.Motor.Proxy;

    public sealed class Contract
    {
        public const string Identifier = Microsoft.Robotics.Services.Drive.Contract.Identifier;
    }

    [DataContract]
    public enum DriveState
    {
        Stopped,
        SpeedBusy,
        RawPowerBusy,
        DistanceBusy,
        RotateDegreesBusy
    }

    [DataContract]
    public class DriveDifferentialTwoWheelState
    {
        [DataMember] public DateTime TimeStamp { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        [DataMember] public DriveState DriveState { get; set; }
        [DataMember] public double DistanceBetweenWheels { get; set; }
        [DataMember] public WheeledMotorState LeftWheel { get; set; }
        [DataMember] public WheeledMotorState RightWheel { get; set; }
    }

    [DataContract]
    public class EnableDriveRequest
    {
        public EnableDriveRequest() { }
        public EnableDriveRequest(bool enable) { Enable = enable; }
        [DataMember] public bool Enable { get; set; }
    }

    [DataContract]
    public class SetDrivePowerRequest
    {
        public SetDrivePowerRequest() { }
        public SetDrivePowerRequest(double leftWheelPower, double rightWheelPower) { LeftWheelPower = leftWheelPower; RightWheelPower = rightWheelPower; }
        [DataMember] public double LeftWheelPower { get; set; }
        [DataMember] public double RightWheelPower { get; set; }
    }

    [DataContract]
    public class SetDriveSpeedRequest
    {
        [DataMember] public double LeftWheelSpeed { get; set; }
        [DataMember] public double RightWheelSpeed { get; set; }
    }

    [DataContract]
    public class RotateDegreesRequest
    {
        public RotateDegreesRequest() { }
        public RotateDegreesRequest(double degrees, double power) { Degrees = degrees; Power = power; }
        [DataMember] public double Degrees { get; set; }
        [DataMember] public double Power { get; set; }
    }

    [DataContract]
    public class DriveDistanceRequest
    {
        public DriveDistanceRequest() { }
        public DriveDistanceRequest(double distance, double power) { Distance = distance; Power = power; }
        [DataMember] public double Distance { get; set; }
        [DataMember] public double Power { get; set; }
    }

    [DataContract]
    public class AllStopRequest
    {
    }

    public class DriveOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, HttpPost, Update, Subscribe, ReliableSubscribe,
        EnableDrive, SetDrivePower, SetDriveSpeed, RotateDegrees, DriveDistance, AllStop>
    {
    }

    public class Get : Get<GetRequestType, PortSet<DriveDifferentialTwoWheelState, Fault>>
    {
        public Get() { }
        public Get(GetRequestType body) : base(body) { }
    }

    public class Update : Update<DriveDifferentialTwoWheelState, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public Update() { }
        public Update(DriveDifferentialTwoWheelState body) : base(body) { }
    }

    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        public Subscribe() { }
        public Subscribe(SubscribeRequestType body) : base(body) { }
    }

    public class ReliableSubscribe : ReliableSubscribe<ReliableSubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        public ReliableSubscribe() { }
        public ReliableSubscribe(ReliableSubscribeRequestType body) : base(body) { }
    }

    public class EnableDrive : Update<EnableDriveRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public EnableDrive() { }
        public EnableDrive(EnableDriveRequest body) : base(body) { }
    }

    public class SetDrivePower : Update<SetDrivePowerRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetDrivePower() { }
        public SetDrivePower(SetDrivePowerRequest body) : base(body) { }
    }

    public class SetDriveSpeed : Update<SetDriveSpeedRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetDriveSpeed() { }
        public SetDriveSpeed(SetDriveSpeedRequest body) : base(body) { }
    }

    public class RotateDegrees : Update<RotateDegreesRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public RotateDegrees() { }
        public RotateDegrees(RotateDegreesRequest body) : base(body) { }
    }

    public class DriveDistance : Update<DriveDistanceRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public DriveDistance() { }
        public DriveDistance(DriveDistanceRequest body) : base(body) { }
    }

    public class AllStop : Update<AllStopRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public AllStop() { }
        public AllStop(AllStopRequest body) : base(body) { }
    }
}
