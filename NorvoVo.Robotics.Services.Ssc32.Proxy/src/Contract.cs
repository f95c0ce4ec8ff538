using System.Collections.Generic;
using System.Xml.Serialization;

using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.Constructor;
using Microsoft.Dss.Services.ContractManager;
using Microsoft.Dss.Services.ContractModel;


namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for Ssc32
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/01/ssc32.html";

        /// <summary>
        /// Gets the service summary.
        /// </summary>
        public static List<ServiceSummary> ServiceModel()
        {
            // Summaries are read from this proxy assembly's own types, so types added or removed
            // here change what the loader reports.
            ServiceSummaryLoader loader = new ServiceSummaryLoader();
            return loader.GetServiceSummaries(typeof(Contract).Assembly);
        }

        /// <summary>
        /// Creates an instance of Ssc32
        /// </summary>
        /// <param name="contructorServicePort">Constructor service port</param>
        /// <param name="partners">Partners provided as service dependencies to the instance</param>
        /// <returns>DSS Response Port</returns>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort, params PartnerType[] partners)
        {
            // The response port is returned to the caller before the constructor service replies,
            // so the create result arrives on it later and not within this call.
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();
            // The contract identifier selects which service the constructor creates. The second
            // argument is left null.
            ServiceInfoType serviceInfo = new ServiceInfoType(Contract.Identifier, null);
            // A null partner array leaves the partner list as set by ServiceInfoType's
            // constructor, so the single-argument overload creates the service with no partners
            // added.
            if (partners != null)
            {
                // The params array is copied into a new list, so later changes to the caller's
                // array do not reach the posted request.
                serviceInfo.PartnerList = new List<PartnerType>(partners);
            }
            Create create = new Create(serviceInfo, response);
            contructorServicePort.Post(create);
            return response;
        }
        /// <summary>
        /// Creates an instance of Ssc32
        /// </summary>
        /// <param name="contructorServicePort">Constructor service port</param>
        /// <returns>DSS Response Port</returns>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort)
        {
            // Passing null here takes the no-partner path in the overload above.
            return CreateService(contructorServicePort, null);
        }
    }
}
