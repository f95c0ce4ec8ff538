/*
 * Relays sensor notifications (gripper force, arm joints, IR ranges, battery voltage) to the main
 * window and keeps polling a remote node's directory for the services this UI depends on. Each
 * notification handler drops stale messages by comparing the message's out sequence number with
 * the last one kept in _state, then moves the UI update onto the form's thread with FormInvoke.
 * Each connect timer handler queries the directory at serviceToConnect for one contract while
 * connectTo is true and its port is still null. It passes a non-empty response to a connect method
 * and always rearms itself 100 ms later, so polling never stops.
 */
using System;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;

using W3C.Soap;
using System.Security.Permissions;
using System.Security.Policy;
using Microsoft.Dss.Services.Directory;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Ccr.Adapters.WinForms;
using System.Xml.Schema;
using System.Windows.Forms;

namespace NorvoVo.Robotics.Services.CoroBotUI
{
    // Inside the namespace, so that these names mean the proxies and not the services' namespaces.
    using CoroBotDrive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
    using CoroBotCamera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
    using CoroBotIR = NorvoVo.Robotics.Services.CoroBotIR.Proxy;
    using CoroBotBattery = NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
    using QuaveZa = NorvoVo.Robotics.Services.QuaveZa.Proxy;
    using CoroBotArm = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
    using CoroBotGripperSensor = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;

    public partial class CoroBotUIService : DsspServiceBase
    {
        /// <summary>
        /// A message is accepted when its sequence number is newer than the stored one, or when it
        /// is zero or negative. Non-positive numbers are shown but never stored, so an unsequenced
        /// message cannot block later ones. With 5 stored, 6 is shown and stored, 4 is dropped, and
        /// 0 is shown while 5 stays.
        /// </summary>
        void NotifyGripperForceUpdateHandler(CoroBotGripperSensor.Replace repl)
        {
            if (repl.Body.OutSequenceNumber > _state.LastGripperForceSequenceNumber || repl.Body.OutSequenceNumber <= 0)
            {
                if (repl.Body.OutSequenceNumber > 0)
                {
                    // The stored number is raised before the form update is queued, so a later
                    // message with a lower number is dropped even if this one has not been drawn
                    // yet.
                    _state.LastGripperForceSequenceNumber = repl.Body.OutSequenceNumber;
                }


                // FormInvoke runs the delegate on the form's thread, which is required because the
                // controls may only be touched there.
                WinFormsServicePort.FormInvoke(delegate()
                {
                    m_mainUIForm.UpdateGripperForce(repl.Body.GripperForce);
                });
            }
        }
		
		/// <summary>
		/// Same filter as the gripper handler, but with its own counter, so arm messages are
		/// ordered independently of the other sensors.
		/// </summary>
		void NotifyArmUpdateJointsHandler(CoroBotArm.Replace updateJoints)
		{
			if (updateJoints.Body.OutSequenceNumber > _state.LastArmSequenceNumber || updateJoints.Body.OutSequenceNumber <= 0)
			{
				if (updateJoints.Body.OutSequenceNumber > 0)
				{
					_state.LastArmSequenceNumber = updateJoints.Body.OutSequenceNumber;
				}
            
            
				WinFormsServicePort.FormInvoke(delegate()
				{
					m_mainUIForm.UpdateArmJoints(updateJoints.Body.ShoulderPitch, updateJoints.Body.ElbowPitch, updateJoints.Body.WristRoll, updateJoints.Body.GripperWidth);
				});
			}
		}

        /// <summary>
        /// IR messages have their own counter, so an old IR number never suppresses battery or arm
        /// updates.
        /// </summary>
        void NotifyIRUpdateHandler(CoroBotIR.Replace update)
        {
            if (update.Body.OutSequenceNumber > _state.LastIRSequenceNumber || update.Body.OutSequenceNumber <= 0)
            {
                if (update.Body.OutSequenceNumber > 0)
                {
                    _state.LastIRSequenceNumber = update.Body.OutSequenceNumber;
                }


                // For example, a front range of 0.5 m reaches UpdateIRs as about 19.7 inches.
                WinFormsServicePort.FormInvoke(delegate()
                {
                    // The IR service reports metres; the panels hold and draw inches.
                    m_mainUIForm.UpdateIRs(update.Body.LastFrontRange / 0.0254, update.Body.LastBackRange / 0.0254);
                });
            }
        }

        void NotifyBattUpdateHandler(CoroBotBattery.Replace replace)
        {
            if (replace.Body.OutSequenceNumber > _state.LastBattSequenceNumber || replace.Body.OutSequenceNumber <= 0)
            {
                if (replace.Body.OutSequenceNumber > 0)
                {
                    _state.LastBattSequenceNumber = replace.Body.OutSequenceNumber;
                }


                WinFormsServicePort.FormInvoke(delegate()
                {
                    // The voltage is passed through unconverted.
                    m_mainUIForm.UpdateBattery(replace.Body.Voltage);
                });
            }
        }
		

        /// <summary>
        /// This is one of seven connect loops that share the same shape, each watching its own port
        /// field and reposting to its own timer port, so every dependency is found and retried
        /// independently.
        /// </summary>
        protected void DriveConnectTimerHandler(DateTime signal)
        {
            // After the port is assigned, each tick only rearms the timer, so the loop stays alive
            // at little cost.
            if (connectTo == true && _drivePort == null)
            {

                // The forwarder addresses the directory service at serviceToConnect, so the lookup
                // runs on that node rather than locally.
                DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

                // The query matches only records registered under the drive contract.
                Query query = new Query(new QueryRequestType(new ServiceInfoType(CoroBotDrive.Contract.Identifier)));
                directoryPort.Post(query);

                // Choice handles exactly one outcome per query. A fault is swallowed, so the next
                // tick simply asks again.
                Activate(Arbiter.Choice( query.ResponsePort,
                delegate(QueryResponseType response)
                {

                    // The port is checked again here because queries from earlier ticks can still
                    // be pending, and a response that arrives after one has already connected must
                    // not connect a second time. An empty record list means the service has not
                    // started yet, and the timer keeps retrying.
                    if (0 < response.RecordList.Length && _drivePort == null)
                    {
                        // Only the first matching record is used. Any other instances registered
                        // under the same contract are ignored.
                        // The handler assigns the port, which ends the retries for the drive, because
                        // the guard above tests it for null.
                        DriveQueryResponseHandler(response);

                    }
                },
                delegate(W3C.Soap.Fault fault)
                {

                }));
            }
                //run this every 100ms
                Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
                {
                    // Receive with false fires once, so every tick schedules exactly one successor
                    // on _driveConnectTimerPort 100 ms later.
                    this._driveConnectTimerPort.Post(ps);
                }));
        }
		/// <summary>
		/// Same loop for the arm contract, stopping once _armPort is set by
		/// ArmQueryResponseHandler's path.
		/// </summary>
		protected void ArmConnectTimerHandler(DateTime signal)
		{
			if (connectTo == true && _armPort == null)
			{

				DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

				Query query = new Query(new QueryRequestType(new ServiceInfoType(CoroBotArm.Contract.Identifier)));
				directoryPort.Post(query);

				Activate(Arbiter.Choice(query.ResponsePort,
				delegate(QueryResponseType response)
				{

					if (0 < response.RecordList.Length && _armPort == null)
					{

						ArmQueryResponseHandler(response);

					}
				},
				delegate(W3C.Soap.Fault fault)
				{

				}));
			}
			//run this every 100ms
			Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
			{
				this._armConnectTimerPort.Post(ps);
			}));
		}

		/// <summary>
		/// Same loop for the QuaveZa contract, guarded by _ikarmPort and rearmed on its own
		/// _ikArmConnectTimerPort.
		/// </summary>
		protected void IkArmConnectTimerHandler(DateTime signal)
		{
			if (connectTo == true && _ikarmPort == null)
			{

				DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

				Query query = new Query(new QueryRequestType(new ServiceInfoType(QuaveZa.Contract.Identifier)));
				directoryPort.Post(query);

				Activate(Arbiter.Choice(query.ResponsePort,
				delegate(QueryResponseType response)
				{

					if (0 < response.RecordList.Length && _ikarmPort == null)
					{

						IKArmQueryResponseHandler(response);
					}
				},
				delegate(W3C.Soap.Fault fault)
				{

				}));
			}
			//run this every 100ms
			Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
			{
				this._ikArmConnectTimerPort.Post(ps);
			}));
		}

        /// <summary>
        /// Same loop for the IR contract. ConnectToIRService receives the directory response once a
        /// record exists.
        /// </summary>
        protected void IrConnectTimerHandler(DateTime signal)
        {
            if (connectTo == true && _irPort == null)
            {

                DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

                Query query = new Query(new QueryRequestType(new ServiceInfoType(CoroBotIR.Contract.Identifier)));
                directoryPort.Post(query);

                Activate(Arbiter.Choice(query.ResponsePort,
                delegate(QueryResponseType response)
                {

                    if (0 < response.RecordList.Length && _irPort == null)
                    {

                        ConnectToIRService(response);
                        
                    }
                },
                delegate(W3C.Soap.Fault fault)
                {

                }));
            }
            //run this every 100ms
            Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
            {
                this._irConnectTimerPort.Post(ps);
            }));
            
        }

        /// <summary>
        /// Same loop for the battery contract, guarded by _battPort.
        /// </summary>
        protected void BatteryConnectTimerHandler(DateTime signal)
        {
            if (connectTo == true && _battPort == null)
            {

                DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

                Query query = new Query(new QueryRequestType(new ServiceInfoType(CoroBotBattery.Contract.Identifier)));
                directoryPort.Post(query);

                Activate(Arbiter.Choice(query.ResponsePort,
                delegate(QueryResponseType response)
                {

                    if (0 < response.RecordList.Length && _battPort == null)
                    {

                        ConnectToBatteryService(response);

                    }
                },
                delegate(W3C.Soap.Fault fault)
                {

                }));
            }
            //run this every 100ms
            Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
            {
                this._batteryConnectTimerPort.Post(ps);
            }));
            
        }
		
		/// <summary>
		/// Same loop for the gripper sensor contract, guarded by _gripForcePort.
		/// </summary>
		protected void GripForceConnectTimerHandler(DateTime signal)
		{
			if (connectTo == true && _gripForcePort == null)
			{

				DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

				Query query = new Query(new QueryRequestType(new ServiceInfoType(CoroBotGripperSensor.Contract.Identifier)));
				directoryPort.Post(query);

				Activate(Arbiter.Choice(query.ResponsePort,
				delegate(QueryResponseType response)
				{

					if (0 < response.RecordList.Length && _gripForcePort == null)
					{

						ConnectToGripForceService(response);
						
					}
				},
				delegate(W3C.Soap.Fault fault)
				{

				}));
			}
			//run this every 100ms
			Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
			{
				this._gripForceConnectTimerPort.Post(ps);
			}));
			
		}

        
        /// <summary>
        /// Same loop for the camera contract, guarded by _cameraPort and rearmed on
        /// _cameraConnectTimerPort.
        /// </summary>
        protected void CameraConnectTimerHandler(DateTime signal)
        {
            if (connectTo == true && _cameraPort == null)
            {

                DirectoryPort directoryPort
				= ServiceForwarder<DirectoryPort>(serviceToConnect);

                Query query = new Query(new QueryRequestType(new ServiceInfoType(CoroBotCamera.Contract.Identifier)));
                directoryPort.Post(query);

                Activate(Arbiter.Choice(query.ResponsePort,
                delegate(QueryResponseType response)
                {

                    if (0 < response.RecordList.Length && _cameraPort == null)
                    {

                        ConnectToCameraService(response);
                    }
                },
                delegate(W3C.Soap.Fault fault)
                {

                }));
            }
            //run this every 100ms
            Activate(Arbiter.Receive(false, TimeoutPort(100), delegate(DateTime ps)
            {
                this._cameraConnectTimerPort.Post(ps);
            }));
            
        }
    }
}
