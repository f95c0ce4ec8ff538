// Stand-in for the runtime library's generic ArticulatedArm contract (Microsoft.Robotics.Services.ArticulatedArm and
// its Proxy twin): state, requests and operations, the members the project's code uses.
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace Microsoft.Robotics.Services.ArticulatedArm
{
    using Microsoft.Robotics.PhysicalModel;

    public sealed class Contract
    {
        public const string Identifier = "http://schemas.microsoft.com/robotics/2006/06/articulatedarm.html";
    }

    [DataContract]
    public class ArticulatedArmState
    {
        [DataMember] public List<Joint> Joints { get; set; }
        [DataMember] public Pose EndEffectorPose { get; set; }
    }

    [DataContract]
    public class SetJointTargetPoseRequest
    {
        [DataMember] public string JointName { get; set; }
        [DataMember] public AxisAngle TargetOrientation { get; set; }
        [DataMember] public Vector3 TargetPosition { get; set; }
    }

    [DataContract]
    public class SetJointTargetVelocityRequest
    {
        [DataMember] public string JointName { get; set; }
        [DataMember] public Vector3 TargetVelocity { get; set; }
    }

    [DataContract]
    public class GetEndEffectorPoseRequest
    {
    }

    [DataContract]
    public class GetEndEffectorPoseResponse
    {
        [DataMember] public Pose EndEffectorPose { get; set; }
    }

    [DataContract]
    public class SetEndEffectorPoseRequest
    {
        [DataMember] public Pose EndEffectorPose { get; set; }
    }

    public class ArticulatedArmOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, Replace, Subscribe, ReliableSubscribe,
        SetJointTargetPose, SetJointTargetVelocity, GetEndEffectorPose, SetEndEffectorPose>
    {
    }

    public class Get : Get<GetRequestType, PortSet<ArticulatedArmState, Fault>>
    {
        public Get() { }
        public Get(GetRequestType body) : base(body) { }
    }

    public class Replace : Replace<ArticulatedArmState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        public Replace() { }
        public Replace(ArticulatedArmState body) : base(body) { }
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

    public class SetJointTargetPose : Update<SetJointTargetPoseRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetJointTargetPose() { }
        public SetJointTargetPose(SetJointTargetPoseRequest body) : base(body) { }
    }

    public class SetJointTargetVelocity : Update<SetJointTargetVelocityRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetJointTargetVelocity() { }
        public SetJointTargetVelocity(SetJointTargetVelocityRequest body) : base(body) { }
    }

    public class GetEndEffectorPose : Query<GetEndEffectorPoseRequest, PortSet<GetEndEffectorPoseResponse, Fault>>
    {
        public GetEndEffectorPose() { }
        public GetEndEffectorPose(GetEndEffectorPoseRequest body) : base(body) { }
    }

    public class SetEndEffectorPose : Update<SetEndEffectorPoseRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetEndEffectorPose() { }
        public SetEndEffectorPose(SetEndEffectorPoseRequest body) : base(body) { }
    }
}

namespace Microsoft.Robotics.Services.ArticulatedArm.Proxy
{
    using Microsoft.Robotics.PhysicalModel.Proxy;

    public sealed class Contract
    {
        public const string Identifier = "http://schemas.microsoft.com/robotics/2006/06/articulatedarm.html";
    }

    [DataContract]
    public class ArticulatedArmState
    {
        [DataMember] public List<Joint> Joints { get; set; }
        [DataMember] public Pose EndEffectorPose { get; set; }
    }

    [DataContract]
    public class SetJointTargetPoseRequest
    {
        [DataMember] public string JointName { get; set; }
        [DataMember] public AxisAngle TargetOrientation { get; set; }
        [DataMember] public Vector3 TargetPosition { get; set; }
    }

    [DataContract]
    public class SetJointTargetVelocityRequest
    {
        [DataMember] public string JointName { get; set; }
        [DataMember] public Vector3 TargetVelocity { get; set; }
    }

    [DataContract]
    public class GetEndEffectorPoseRequest
    {
    }

    [DataContract]
    public class GetEndEffectorPoseResponse
    {
        [DataMember] public Pose EndEffectorPose { get; set; }
    }

    [DataContract]
    public class SetEndEffectorPoseRequest
    {
        [DataMember] public Pose EndEffectorPose { get; set; }
    }

    public class ArticulatedArmOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, Replace, Subscribe, ReliableSubscribe,
        SetJointTargetPose, SetJointTargetVelocity, GetEndEffectorPose, SetEndEffectorPose>
    {
    }

    public class Get : Get<GetRequestType, PortSet<ArticulatedArmState, Fault>>
    {
        public Get() { }
        public Get(GetRequestType body) : base(body) { }
    }

    public class Replace : Replace<ArticulatedArmState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        public Replace() { }
        public Replace(ArticulatedArmState body) : base(body) { }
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

    public class SetJointTargetPose : Update<SetJointTargetPoseRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetJointTargetPose() { }
        public SetJointTargetPose(SetJointTargetPoseRequest body) : base(body) { }
    }

    public class SetJointTargetVelocity : Update<SetJointTargetVelocityRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetJointTargetVelocity() { }
        public SetJointTargetVelocity(SetJointTargetVelocityRequest body) : base(body) { }
    }

    public class GetEndEffectorPose : Query<GetEndEffectorPoseRequest, PortSet<GetEndEffectorPoseResponse, Fault>>
    {
        public GetEndEffectorPose() { }
        public GetEndEffectorPose(GetEndEffectorPoseRequest body) : base(body) { }
    }

    public class SetEndEffectorPose : Update<SetEndEffectorPoseRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public SetEndEffectorPose() { }
        public SetEndEffectorPose(SetEndEffectorPoseRequest body) : base(body) { }
    }
}
