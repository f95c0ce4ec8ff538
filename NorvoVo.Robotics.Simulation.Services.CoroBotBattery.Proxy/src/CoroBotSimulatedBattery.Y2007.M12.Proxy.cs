using batteryproxy = global::NorvoVo.Robotics.Simulation.Services.CoroBotBattery.Proxy;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using dssphttp = Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using dss = Microsoft.Dss.Core;
using dssa = Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Services.Constructor;
using core = global::NorvoVo.Robotics.Simulation.Services.CoroBotBattery;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotBattery.Proxy
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core.Attributes;
    using System.Reflection;

    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.Constructor;


    ///<summary>
    ///corobot_sim Contracts class
    ///</summary>
    [XmlTypeAttribute(IncludeInSchema = false)]
    public sealed class Contract
    {
        ///<summary>
        ///The Dss Service Contract
        ///</summary>
        public const String Identifier = "http://www.norvovo.com/2007/12/corobotsimulatedbattery.html";

                // <summary>
        // Gets a list of one or more services being described in this assembly.
        // </summary>
        public static List<Microsoft.Dss.Services.ContractModel.ServiceSummary> ServiceModel()
        {
            // Summaries are read from this proxy assembly, so the list covers every service
            // described here, not only the battery.
            var reader = new Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader();
            return reader.GetServiceSummaries(typeof(Contract).Assembly);
        }
        ///<summary>
        ///Creates a new instance of the service
        ///</summary>
        ///<param name="contructorServicePort">The Constructor Service port</param>
        ///<param name="partners">Optional partners to pass on creation of the service</param>
        ///<returns>A response port from the newly created service instance</returns>
        public static dssphttp.DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort, params PartnerType[] partners)
        {
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();

            // The new instance is requested by contract identifier only, with no specific service
            // address.
            ServiceInfoType si = new ServiceInfoType(Identifier, null);
            // A null array leaves PartnerList unset; an empty array still assigns an empty list.
            if (partners != null)
            {
                // The list is built from a copy of the array's elements, so later changes to the
                // caller's array do not alter the request.
                si.PartnerList = new List<PartnerType>(partners);
            }

            Microsoft.Dss.Services.Constructor.Create create = new Microsoft.Dss.Services.Constructor.Create(si, response);
            // Posting only queues the request; creation finishes later, and its success or fault
            // arrives on the returned port.
            contructorServicePort.Post(create);
            return response;
        }

        ///<summary>
        ///Creates a new instance of the service
        ///</summary>
        ///<param name="contructorServicePort">The Constructor Service port</param>
        ///<returns>Response Port</returns>
        public static dssphttp.DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort)
        {
            // Passing null selects the params overload with a null array rather than a one-element
            // array, so the service is created with no partner list.
            return CreateService(contructorServicePort, null);
        }
    }
}
