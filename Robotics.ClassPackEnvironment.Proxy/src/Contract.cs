/*
 * Defines the client-side contract for a DSS service: a state type that carries no data, a
 * Contract class that identifies the service and asks a constructor to start it, and a port set
 * for posting lookup, drop and get requests. Each port-set helper builds an operation, posts it to
 * the port set itself and returns that operation's response port. The reply, or a Fault, therefore
 * arrives by receiving on the returned port, not as the method's return value.
 */
namespace Robotics.ClassPackEnvironment.Proxy
{
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Services.Constructor;
    using Microsoft.Dss.ServiceModel.Dssp;
    using W3C.Soap;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using submgr = Microsoft.Dss.Services.SubscriptionManager;
    
    [Microsoft.Dss.Core.Attributes.DataContract()]
    [XmlRoot(ElementName="ClassPackEnvironmentState", Namespace="http://schemas.tempuri.org/2008/04/classpackenvironment.html")]
    public class ClassPackEnvironmentState : ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// Only checks that the target is a ClassPackEnvironmentState and throws ArgumentException
        /// otherwise; the type has no fields, so nothing is copied.
        /// </summary>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            ClassPackEnvironmentState typedTarget = target as ClassPackEnvironmentState;
            if (typedTarget == null) throw new System.ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName));
        }
        
        public virtual object Clone()
        {
            // Returns this same instance rather than a new object; with no fields there is nothing
            // to duplicate.
            return this;
        }
        
        /// <summary>
        /// Writes nothing, and Deserialize reads nothing and returns this instance, so the binary
        /// form of this state is empty.
        /// </summary>
        public virtual void Serialize(System.IO.BinaryWriter writer)
        {
        }
        
        public virtual object Deserialize(System.IO.BinaryReader reader)
        {
            return this;
        }
    }
    
    [XmlType(IncludeInSchema=false)]
    public sealed class Contract
    {
        
        public const string Identifier = "http://schemas.tempuri.org/2008/04/classpackenvironment.html";
        
        public static List<Microsoft.Dss.Services.ContractModel.ServiceSummary> ServiceModel()
        {
            Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader loader = new Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader();
            // Summaries are built from the whole assembly that contains Contract, not from this
            // type alone.
            return loader.GetServiceSummaries(typeof(Contract).Assembly);
        }
        
        /// <summary>
        /// Posts a Create request for the service named by Identifier and returns at once; the
        /// caller must receive on the returned port to learn whether creation produced a
        /// CreateResponse or a Fault.
        /// </summary>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort, params PartnerType[] partners)
        {
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();
            ServiceInfoType serviceInfo = new ServiceInfoType(Contract.Identifier, null);
            if (partners != null)
            {
                // Copying the array into a new list keeps later changes to the caller's array out
                // of the request.
                serviceInfo.PartnerList = new List<PartnerType>(partners);
            }
            Create createOp = new Create(serviceInfo, response);
            contructorServicePort.Post(createOp);
            return response;
        }
        
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort)
        {
            // A null array passes no partner list at all, so the null check in
            // the other overload leaves PartnerList unset.
            return CreateService(contructorServicePort, null);
        }
    }
    
    [XmlType(IncludeInSchema=false)]
    [Microsoft.Dss.Core.Attributes.ServicePort()]
    public class ClassPackEnvironmentOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get>
    {
        
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup()
        {
            LookupRequestType body = new LookupRequestType();
            DsspDefaultLookup op = new DsspDefaultLookup(body);
            Post(op);
            return op.ResponsePort;
        }
        
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup(LookupRequestType body)
        {
            // Unlike the parameterless overload, a null body is replaced with a default
            // LookupRequestType, so the posted operation always carries a body.
            DsspDefaultLookup op = new DsspDefaultLookup();
            op.Body = body ?? new LookupRequestType();
            Post(op);
            return op.ResponsePort;
        }
        
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            DropRequestType body = new DropRequestType();
            DsspDefaultDrop op = new DsspDefaultDrop(body);
            Post(op);
            return op.ResponsePort;
        }
        
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            // A null body falls back to a default DropRequestType, the same way the lookup
            // overload handles it.
            op.Body = body ?? new DropRequestType();
            Post(op);
            return op.ResponsePort;
        }
        
        public virtual PortSet<ClassPackEnvironmentState, Fault> Get()
        {
            GetRequestType body = new GetRequestType();
            Get op = new Get(body);
            Post(op);
            return op.ResponsePort;
        }
        
        public virtual PortSet<ClassPackEnvironmentState, Fault> Get(GetRequestType body)
        {
            Get op = new Get();
            // A null body falls back to a default GetRequestType; the response port then yields a
            // ClassPackEnvironmentState or a Fault.
            op.Body = body ?? new GetRequestType();
            Post(op);
            return op.ResponsePort;
        }
    }
}
