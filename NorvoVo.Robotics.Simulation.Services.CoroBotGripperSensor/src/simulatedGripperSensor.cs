using System;
using System.Collections.Generic;
using System.ComponentModel;
using NorvoVo.ClassPack;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using proxy = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotGripperSensor
{
	/// <summary>
	/// CoroBotSimulatedGripperSensor Contract class
	/// </summary>
	public sealed class Contract
	{
		/// <summary>
		/// The DSS Contract Identifier for CoroBotSimulatedGripperSensor
		/// </summary>
		public const string Identifier = "http://www.norvovo.com/2008/01/corobotsimulatedgrippersensor.html";
	}

	/// <summary>
	/// CoroBotGripperSensor Service implementation
	/// </summary>
	[DisplayName( "CoroBot Simulated Gripper Sensor" )]
	[AlternateContract( "http://www.norvovo.com/2007/05/corobotgrippersensor.html" )]
	[Description( "The CoroBotGripperSensor Service shows the amount of force being applied to the gripper sensor." )]
	[Contract( Contract.Identifier )]
	public class CoroBotSimulatedGripperSensorService : DsspServiceBase
	{
		[EmbeddedResource( "NorvoVo.Robotics.Simulation.Services.CoroBotGripperSensor.CoroBotGripperSensor.xslt" )]
		private string _transform = null;
		
		/// <summary>
		/// Created with the service, so handlers never see a null state, even before any Replace.
		/// </summary>
		private proxy.CoroBotGripperSensorState _state = new proxy.CoroBotGripperSensorState();
		
		/// <summary>
		/// Main Service Port
		/// </summary>
		[ServicePort( "/corobotgrippersensor", AllowMultipleInstances = true )]
		private proxy.CoroBotGripperSensorOperations _mainPort = new proxy.CoroBotGripperSensorOperations();

		/// <summary>
		/// CreateAlways starts a subscription manager as a partner when the service is created, and
		/// each instance has its own subscriber list.
		/// </summary>
		[Partner( "SubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways )]
		submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();
		
		/// <summary>
		/// Service Constructor
		/// </summary>
		public CoroBotSimulatedGripperSensorService(DsspServiceCreationPort creationPort) : 
				base(creationPort)
		{
			LicenseChecker.Check();
		}
		
		/// <summary>
		/// Service Start
		/// </summary>
		protected override void Start()
		{
			// Base start activates the handlers declared below; no request is served before it
			// runs.
			base.Start();
		}

		/// <summary>
		/// Handles Get requests
		/// </summary>
		/// <param name="get">the Get request message</param>
		/// <returns>an enumerator over a sequence of tasks to perform</returns>
		[ServiceHandler( ServiceHandlerBehavior.Concurrent )]
		public virtual IEnumerator<ITask> GetHandler( proxy.Get get )
		{
			// The live state object is posted as it is. Get runs concurrently, while Replace is
			// exclusive, so no Get runs at the same time as a Replace.
			get.ResponsePort.Post( _state );
			yield break;
		}
		
		/// <summary>
		/// Handle an HttpGet message
		/// </summary>
		/// <param name="httpGet">the HttpGet message</param>
		/// <returns>an enumerator over a sequence of tasks to perform</returns>
		[ServiceHandler( ServiceHandlerBehavior.Concurrent )]
		public IEnumerator<ITask> HttpGetHandler( HttpGet httpGet )
		{
			// The state is rendered with the embedded XSLT, so a browser sees it as a page rather
			// than raw XML.
			httpGet.ResponsePort.Post( new HttpResponseType( System.Net.HttpStatusCode.OK, _state, _transform ) );
			yield break;
		}

		/// <summary>
		/// Handles Replace requests
		/// </summary>
		/// <param name="replace">the Replace request message</param>
		/// <returns>an enumerator over a sequence of tasks to perform</returns>
		[ServiceHandler( ServiceHandlerBehavior.Exclusive )]
		public IEnumerator<ITask> ReplaceHandler( proxy.Replace replace )
		{
			_state = replace.Body;
			SendNotification<proxy.Replace>( _submgrPort, _state );
			replace.ResponsePort.Post( DefaultReplaceResponseType.Instance );
			yield break;
		}	
		
		/// <summary>
		/// Handles Subscribe requests
		/// </summary>
		/// <param name="subscribe">the Subscribe request message</param>
		/// <returns>an enumerator over a sequence of tasks to perform</returns>
		[ServiceHandler( ServiceHandlerBehavior.Concurrent )]
		public IEnumerator<ITask> SubscribeHandler( proxy.Subscribe subscribe )
		{
			SubscribeRequestType request = subscribe.Body;

			// The handler waits here until the subscription manager reports success or an
			// exception; exactly one of the two delegates runs. SubscribeHelper answers the
			// requester on subscribe.ResponsePort.
			yield return Arbiter.Choice(
				SubscribeHelper( _submgrPort, request, subscribe.ResponsePort ),
				delegate( SuccessResult success )
				{
					LogInfo( "CoroBotGripperSensor subscription received from: " + 
						request.Subscriber + "\nSubscribe successful" );

					// Only the new subscriber gets the current state, sent as a Replace
					// notification, so it starts from a known value without waiting for a change.
					// Other subscribers are not notified.
					SendNotification<proxy.Replace>( _submgrPort, request.Subscriber, 
						_state);                
				},
				delegate( Exception e )
				{
					// A failed subscription is only logged, and the new subscriber gets no initial
					// state.
					LogError( "CoroBotGripperSensor subscription received from: " + 
						request.Subscriber + "\nSubscribe failed" );
					LogError( e );
				}
			);
		}
	}
}
