/*
 * The proxy side's Get operation for the ClassPackEnvironment contract: a GetRequestType body,
 * answered on its response port by the environment state or a Fault.
 */
namespace Robotics.ClassPackEnvironment.Proxy
{
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.ServiceModel.Dssp;
    using W3C.Soap;
    using System.Xml.Serialization;

    [XmlType(IncludeInSchema=false)]
    public class Get : Get<GetRequestType, PortSet<ClassPackEnvironmentState, Fault>>
    {
        
        public Get()
        {
        }
        
        public Get(GetRequestType body) : 
                base(body)
        {
        }
    }
}
