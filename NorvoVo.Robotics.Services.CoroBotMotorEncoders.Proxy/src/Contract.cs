using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;


using Microsoft.Dss.ServiceModel.Dssp;

using Microsoft.Dss.Core.DsspHttp;



using Microsoft.Dss.Services.Constructor;

using Microsoft.Dss.Services.ContractManager;

using Microsoft.Dss.Services.ContractModel;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy
{
	/// <summary>
	/// CoroBotMotorEncoders Contract
	/// </summary>

    [XmlType(IncludeInSchema = false)] 
	public sealed class Contract
	{
		/// <summary>
		/// Dss Service Contract
		/// </summary>
		///
		public const string Identifier = "http://www.norvovo.com/2007/06/corobotmotorencoders.html";
	
        /// <summary>
        /// ServiceModel
        /// </summary>
        /// <returns>List of ServiceSummaryies</returns>
		public static List<ServiceSummary> ServiceModel()
		{
			ServiceSummaryLoader service = new ServiceSummaryLoader();
			// Summaries are read from the assembly that holds this contract type, so moving the
			// proxy types to another assembly changes the result.
			return service.GetServiceSummaries(typeof(Contract).Assembly);
		}
		
        /// <summary>
        /// Get The Service Creation Port Assocated with this service
        /// Create the new service and notify the constructor
        /// </summary>
        /// <param name="contructorServicePort">Constructor Port</param>
        /// <param name="partners">Partner List</param>
        /// <returns>DSS Response  Port</returns>
		public static DsspResponsePort<CreateResponse> CreateService(
				ConstructorPort contructorServicePort, 
				params PartnerType[] partners)
		{
            DsspResponsePort<CreateResponse> newServicePort = new DsspResponsePort<CreateResponse>();
			
            ServiceInfoType serviceInfo = new ServiceInfoType(Identifier, null);
			// A call written as CreateService(port, null) binds null to the params array itself,
			// so this check is needed before the list copy.
			if (partners != null)
			{
				serviceInfo.PartnerList = new List<PartnerType>(partners);
			}
			
			Create create = new Create(serviceInfo, newServicePort);		
			// The create request is only posted here; the caller must wait on the returned port
			// for the created service or a fault.
			contructorServicePort.Post(create);
			return newServicePort;
		}

        /// <summary>
        /// Notifies Construction Service that DSS node that you wish to 
        /// create a of the new service.
        /// </summary>
        /// <param name="contructorServicePort">Constructor Port</param>
        /// <returns>DSS Response  Port</returns>
		public static DsspResponsePort<CreateResponse> CreateService(
				ConstructorPort contructorServicePort)
		{
			// Passing null for the partner array leaves the service info with no partner list of
			// its own, since the overload above only copies partners when the array is non-null.
			return CreateService(contructorServicePort, null);
		}
	}
		
}
