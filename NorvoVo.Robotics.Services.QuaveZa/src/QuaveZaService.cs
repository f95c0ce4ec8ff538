using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using W3C.Soap;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.DsspHttpUtilities;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using CoroBotArmProxy = NorvoVo.Robotics.Services.CoroBotArm.Proxy;

using Microsoft.Dss.Services.SubscriptionManager;

namespace NorvoVo.Robotics.Services.QuaveZa
{
    /// <summary>
    /// QuaveZa Service
    /// </summary>
	[Contract(Contract.Identifier)]
    [DisplayName("CoroBot IK Arm")]
    [Description("The QuaveZa Service allows the CoroBot 4DoF arm to be driven using inverse kinematics.")]
    public class QuaveZaService : DsspServiceBase
    {
        /// <summary>
        /// Service State
        /// </summary>
		private QuaveZaState _state = new QuaveZaState();

        /// <summary>
        /// Main Service Port
        /// </summary>
		[ServicePort("/quaveza", AllowMultipleInstances=false)]
		private QuaveZaOperations _mainPort = new QuaveZaOperations();

		/// <summary>
		/// UseExistingOrCreate binds to an arm service already running, or starts one, and all
		/// joint commands are posted there.
		/// </summary>
		[Partner("Arm", Contract = CoroBotArmProxy.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate)]
		private NorvoVo.Robotics.Services.CoroBotArm.Proxy.CoroBotArmOperations _armPort = new NorvoVo.Robotics.Services.CoroBotArm.Proxy.CoroBotArmOperations();

		[Partner("SubMgr", Contract = Microsoft.Dss.Services.SubscriptionManager.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
		private SubscriptionManagerPort _submgrPort = new SubscriptionManagerPort();

		// We need this operations port to be able to handle the form that the user
		// submits to us
		private DsspHttpUtilitiesPort _httpUtilities = new DsspHttpUtilitiesPort();

        /// <summary>
        /// This XSLT renders the state returned by HTTP GET and by the form post.
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Services.QuaveZa.QuaveZa.xslt")]
		string _transform = null;

        // Default lenght of outer arm link in meters and inner link in meters
		private double m_metersLowerLinkLength = METERS_DEFAULT_LOWERLINK_LENGTH;
        private double m_metersUpperLinkLength = METERS_DEFAULT_UPPERLINK_LENGTH;
        // Defaults are for the CoroBot 4DoF 
        // Measurements taken in shoulder at full extension 
        private const double METERS_DEFAULT_LOWERLINK_LENGTH = 0.15557500000000002;
        private const double METERS_DEFAULT_UPPERLINK_LENGTH = 0.2032;

        /// <summary>
        /// Service Constructor
        /// </summary>
        public QuaveZaService(DsspServiceCreationPort creationPort) : 
				base(creationPort)
		{
			// Both link lengths are read from this file section. If a key is missing, its default
			// is kept and an error is flagged, so the service still starts.
			XMLConfig.XMLConfig.SetConfigFile(@"C:\config.xml", "CoroBotConfig/Arm");

			if(!XMLConfig.XMLConfig.GetAsDouble("LowerLinkLength", ref m_metersLowerLinkLength))
			{
				XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/LowerLinkLength from config file, using default: " + METERS_DEFAULT_LOWERLINK_LENGTH);
			}

			if(!XMLConfig.XMLConfig.GetAsDouble("UpperLinkLength", ref m_metersUpperLinkLength))
			{
				XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/UpperLinkLength from config file, using default: " + METERS_DEFAULT_UPPERLINK_LENGTH);
			}
        }

        /// <summary>
        /// Service Start
        /// </summary>
		protected override void Start()
		{
			// Create the HTTP utilities port
			_httpUtilities = DsspHttpUtilitiesService.Create(Environment);

			// Update the position to the default, since it now reflects the
			// default arm state
			double shoulder = _state.ShoulderJoint;
			// Start solves for the default Outward/Upward and sends the result, so the arm is
			// moved to match the initial state before handlers run.
			double elbow = _state.ElbowJoint;
			UpdateArm(
					_state.Outward, 
					_state.Upward,
					ref shoulder,
					ref elbow);
			_state.ShoulderJoint = shoulder;
			_state.ElbowJoint = elbow;

			// base.Start is called last, so no handler can run before the joint angles have been
			// set.
			base.Start();
		}

        /// <summary>
        /// Handles Get requests
        /// </summary>
        /// <param name="get"></param>
        /// <returns></returns>
		[ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public virtual IEnumerator<ITask> GetHandler(Get get)
        {
			get.ResponsePort.Post(_state);
			yield break;
		}

        /// <summary>
        /// Handles HttpGet requests
        /// </summary>
        /// <param name="httpGet"></param>
        /// <returns></returns>
		[ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public IEnumerator<ITask> HttpGetHandler(Microsoft.Dss.Core.DsspHttp.HttpGet httpGet)
		{
			httpGet.ResponsePort.Post(
				new Microsoft.Dss.Core.DsspHttp.HttpResponseType(
					System.Net.HttpStatusCode.OK, 
					_state, 
					_transform));

			// Let the activation runtime know that this handler is done
			yield break;
		}

        /// <summary>
        /// Replace Handler
        /// </summary>
        /// <param name="replace"></param>
        /// <returns></returns>
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public IEnumerator<ITask> ReplaceHandler(Replace replace)
		{
			// Change state
			if(replace.Body.InSequenceNumber > _state.InSequenceNumber ||
				replace.Body.InSequenceNumber <= 0)
			{
				_state.WristRoll = replace.Body.WristRoll;

				// Limit wrist to reasonable values
				if(_state.WristRoll > Math.PI / 2.0) _state.WristRoll = Math.PI / 2.0;
				if(_state.WristRoll < -Math.PI / 2.0) _state.WristRoll = -Math.PI / 2.0;

				_state.GripperWidth = replace.Body.GripperWidth;

				// Update arm
				bool updated = false;

				// Targets below the base (upward < 0) within 0.1016 m outward, or more than 0.1016
				// m behind it, are refused without asking the IK solver. The arm is then not
				// posted at all, and Outward and Upward stay unchanged.
				if(replace.Body.Upward < 0 && replace.Body.Outward < 0.1016 || replace.Body.Outward < -0.1016)
				{
					updated = false;
				}
				else
				{
					double shoulder = _state.ShoulderJoint;
					double elbow = _state.ElbowJoint;
					updated = UpdateArm(
							replace.Body.Outward, 
							replace.Body.Upward,
							ref shoulder,
							ref elbow);
					_state.ShoulderJoint = shoulder;
					_state.ElbowJoint = elbow;
				}

				// Outward and Upward are only stored when the solver found angles, so the state
				// always describes a reachable pose.
				if(updated)
				{
					_state.Outward = replace.Body.Outward;
					_state.Upward = replace.Body.Upward;
				}

				// Update the sequence number, if it's valid
				if(replace.Body.InSequenceNumber > 0)
				{
					_state.InSequenceNumber = replace.Body.InSequenceNumber; 
				}

				// OutSequenceNumber goes up for every accepted request, even one whose target was
				// refused, so subscribers see one notification per applied request.
				_state.OutSequenceNumber++;

				// Send notification
				SendNotification<Replace>(_submgrPort, _state);

			}

			// Let the requestor know that the replace has completed
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
			yield break;
		}

        /// <summary>
        /// Subscribe Handler
        /// </summary>
        /// <param name="subscribe"></param>
        /// <returns></returns>
		[ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
		{
			SubscribeRequestType request = subscribe.Body;

			// When subscribing succeeds, the current state is sent to this subscriber alone, so it
			// does not have to wait for the next move.
			yield return Arbiter.Choice(
					// Subscribe
					base.SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),

					// Success
					delegate(SuccessResult success)
					{
						LogInfo("QuaveZa subscription received from: " + request.Subscriber + 
								"\nSubscribe successful");

						// Send initial position notification
						SendNotification<Replace>(_submgrPort, 
								request.Subscriber, 
								_state);
					},

					// Failure
					delegate(Exception e)
					{
						LogError("QuaveZa subscription received from: " + request.Subscriber + 
								"\nSubscribe failed");
						LogError(e);
					}
			);
			yield break;
		}

        /// <summary>
        /// Performs a relative movement of the arm.
        /// </summary>
        /// <param name="msgMove">Movement message.</param>
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public IEnumerator<ITask> RelativeMoveHandler(RelativeMove msgMove)
		{
			// Change state
			if(msgMove.Body.InSequenceNumber > _state.InSequenceNumber 
					|| msgMove.Body.InSequenceNumber <= 0)
			{
				double outward = _state.Outward + msgMove.Body.Outward;
				double upward = _state.Upward + msgMove.Body.Upward;
                // The relative roll is added first and then clamped to ±π/2. A large step
                // therefore stops at the limit and is not rejected.
                _state.WristRoll += msgMove.Body.WristRoll;
                // Limit wrist to reasonable values
                if(_state.WristRoll > Math.PI / 2.0) _state.WristRoll = Math.PI / 2.0;
                if(_state.WristRoll < -Math.PI / 2.0) _state.WristRoll = -Math.PI / 2.0;


				double shoulder = _state.ShoulderJoint;
				double elbow = _state.ElbowJoint;

                // The relative gripper change is accumulated and then clamped to the range 0 to
                // 0.03302, the same range that the absolute gripper move accepts.
                _state.GripperWidth += msgMove.Body.GripperWidth;

                // Limit gripper
                if(_state.GripperWidth < 0.000)
                {
                    _state.GripperWidth = 0.000;
                }
                if(_state.GripperWidth > 0.03302)
                {
                    _state.GripperWidth = 0.03302;
                }

                // Update arm
				if(upward < 0 && outward < 0.1016 || outward < -0.1016)
				{
					outward = _state.Outward;
					upward = _state.Upward;
				}
                bool updated = UpdateArm(outward, upward, ref shoulder, ref elbow);
                _state.ShoulderJoint = shoulder;
                _state.ElbowJoint = elbow;

                // Outward and Upward are only stored when the solver found angles, as in Replace.
                if(updated)
                {
                    _state.Outward = outward;
                    _state.Upward = upward;
                }

				// Update the sequence number, if it's valid
				if(msgMove.Body.InSequenceNumber > 0)
				{
					_state.InSequenceNumber = msgMove.Body.InSequenceNumber; 
				}

				_state.OutSequenceNumber++;

				// Send notification
				SendNotification<Replace>(_submgrPort, _state);

			}

			// Let the requestor know that the replace has completed
            msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);
			yield break;
		}

        /// <summary>
        /// Performs an absolute movement of the arm's 4th DOF gripper.
        /// </summary>
        /// <param name="msgMove">Movement message.</param>
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public virtual void AbsoluteGripperMoveHandler(AbsoluteGripperMove msgMove)
		{
			// Change state
			if(msgMove.Body.InSequenceNumber > _state.InSequenceNumber 
					|| msgMove.Body.InSequenceNumber <= 0)
			{
                // Limit gripper width affector to acceptable values
                if(msgMove.Body.GripperWidth < 0.000 || msgMove.Body.GripperWidth > 0.03302)
                {
                    // An out-of-range width moves nothing and is answered with a fault.
                    msgMove.ResponsePort.Post(Fault.FromException(new ArgumentOutOfRangeException("GripperWidth")));
                    return;
                }
				_state.GripperWidth = msgMove.Body.GripperWidth;

				// Let the requestor know that the replace has completed
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);

				// Update arm
                double shoulder = _state.ShoulderJoint;
                double elbow = _state.ElbowJoint;
                UpdateArm(
                        _state.Outward, 
                        _state.Upward,
                        ref shoulder,
                        ref elbow);
                _state.ShoulderJoint = shoulder;
                _state.ElbowJoint = elbow;

				// Update the sequence number, if it's valid
				if(msgMove.Body.InSequenceNumber > 0)
				{
					_state.InSequenceNumber = msgMove.Body.InSequenceNumber; 
				}
			    
				_state.OutSequenceNumber++;

				// Send notification
				SendNotification<Replace>(_submgrPort, _state);

			}
			else
			{
				// A stale request moves nothing, but is answered as Replace answers it.
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);
			}

		}

        /// <summary>
        /// Performs an absolute movement of the arm's 3rd DOF wrist.
        /// </summary>
        /// <param name="msgMove">Movement message.</param>
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual void AbsoluteWristMoveHandler(AbsoluteWristMove msgMove)
		{
			// Change state
			if(msgMove.Body.InSequenceNumber > _state.InSequenceNumber 
					|| msgMove.Body.InSequenceNumber <= 0)
			{
				_state.WristRoll = msgMove.Body.WristRoll;

                // Limit wrist to reasonable values
                if(_state.WristRoll > Math.PI / 2.0) _state.WristRoll = Math.PI / 2.0;
                if(_state.WristRoll < -Math.PI / 2.0) _state.WristRoll = -Math.PI / 2.0;

				// Let the requestor know that the replace has completed
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);

				// Update arm
			    double shoulder = _state.ShoulderJoint;
				double elbow = _state.ElbowJoint;
				UpdateArm(
                        _state.Outward, 
                        _state.Upward,
                        ref shoulder,
                        ref elbow);
                _state.ShoulderJoint = shoulder;
                _state.ElbowJoint = elbow;

				// Update the sequence number, if it's valid
				if(msgMove.Body.InSequenceNumber > 0)
				{
					_state.InSequenceNumber = msgMove.Body.InSequenceNumber; 
				}

				_state.OutSequenceNumber++;

				// Send notification
				SendNotification<Replace>(_submgrPort, _state);

			}
			else
			{
				// A stale request moves nothing, but is answered as Replace answers it.
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);
			}

		}

        /// <summary>
        /// Performs an absolute movement of the arm's outwar position.
        /// </summary>
        /// <param name="msgMove">Movement message.</param>
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public virtual void AbsoluteOutwardMoveHandler(AbsoluteOutwardMove msgMove)
		{
			// Change state
			if(msgMove.Body.InSequenceNumber > _state.InSequenceNumber 
					|| msgMove.Body.InSequenceNumber <= 0)
			{
				// Let the requestor know that the replace has completed
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);

				// Update arm
                bool updated = false;

                // The check uses the stored Upward with the new Outward, because only the outward
                // coordinate changes in this handler.
                if(_state.Upward < 0 && msgMove.Body.Outward < 0.1016 || msgMove.Body.Outward < -0.1016)
                {
                    updated = false;
                }
                else
                {
                    double shoulder = _state.ShoulderJoint;
                    double elbow = _state.ElbowJoint;
                    updated = UpdateArm(
                            msgMove.Body.Outward, 
                            _state.Upward,
                            ref shoulder,
                            ref elbow);
                    _state.ShoulderJoint = shoulder;
                    _state.ElbowJoint = elbow;
                }

                if(updated)
                {
                    _state.Outward = msgMove.Body.Outward;
                }

				// Update the sequence number, if it's valid
				if(msgMove.Body.InSequenceNumber > 0)
				{
					_state.InSequenceNumber = msgMove.Body.InSequenceNumber; 
				}

				_state.OutSequenceNumber++;

				// Send notification
				SendNotification<Replace>(_submgrPort, _state);

			}
			else
			{
				// A stale request moves nothing, but is answered as Replace answers it.
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);
			}

		}

        /// <summary>
        /// Performs an absolute movement of the arm's upward position.
        /// </summary>
        /// <param name="msgMove">Movement message.</param>
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public virtual void AbsoluteUpwardMoveHandler(AbsoluteUpwardMove msgMove)
		{
			// Change state
			if(msgMove.Body.InSequenceNumber > _state.InSequenceNumber 
					|| msgMove.Body.InSequenceNumber <= 0)
			{
				// Let the requestor know that the replace has completed
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);

				// Update arm
                bool updated = false;

                // Mirror of the outward handler: the new Upward is tested against the stored
                // Outward.
                if(msgMove.Body.Upward < 0 && _state.Outward < 0.1016 || _state.Outward < -0.1016)
                {
                    updated = false;
                }
                else
                {
                    double shoulder = _state.ShoulderJoint;
                    double elbow = _state.ElbowJoint;
                    updated = UpdateArm(
                            _state.Outward, 
                            msgMove.Body.Upward,
                            ref shoulder,
                            ref elbow);
                    _state.ShoulderJoint = shoulder;
                    _state.ElbowJoint = elbow;
                }

                if(updated)
                {
                    _state.Upward = msgMove.Body.Upward;
                }

				// Update the sequence number, if it's valid
				if(msgMove.Body.InSequenceNumber > 0)
				{
					_state.InSequenceNumber = msgMove.Body.InSequenceNumber; 
				}

				_state.OutSequenceNumber++;

				// Send notification
				SendNotification<Replace>(_submgrPort, _state);

			}
			else
			{
				// A stale request moves nothing, but is answered as Replace answers it.
				msgMove.ResponsePort.Post(DefaultSubmitResponseType.Instance);
			}

		}

        /// <summary>
        /// Updates the arm to the new positions based on the position in meters
        /// </summary>
        /// <param name="metersOutward">Outward position in meters.</param>
        /// <param name="metersUpward">Upward position in meters.</param>
        /// <param name="radShoulderPitch">Current shoulder pitch in radians; receives the computed angle when a solution exists.</param>
        /// <param name="radElbowPitch">Current elbow pitch in radians; receives the computed angle when a solution exists.</param>
        /// <returns>"true" if the update was successfull, "false" if the position is not reachable or otherwise invalid.</returns>
		private bool UpdateArm(
				double metersOutward, 
				double metersUpward,
				ref double radShoulderPitch,
				ref double radElbowPitch)
		{
            // Move to a new position
			double shoulderDesired = 0;
			double elbowDesired = 0;
			bool bExistsSolution = false;
			// Starting the outputs at 0 does not matter, because they are read only when
			// bExistsSolution is true.
			doArmIK(
					metersOutward,
					metersUpward,
					ref shoulderDesired,
					ref elbowDesired,
					ref bExistsSolution);

			CoroBotArmProxy.Replace arm = new CoroBotArmProxy.Replace(); 
			if(bExistsSolution)
			{
				arm.Body.ShoulderPitch = shoulderDesired;
				arm.Body.ElbowPitch = elbowDesired;
				radShoulderPitch = arm.Body.ShoulderPitch;
				radElbowPitch = arm.Body.ElbowPitch;
			}
			else
			{
				// With no solution, the arm is sent the current joint angles again. Wrist roll and
				// gripper width are still posted, which is how the wrist and gripper handlers move
				// the arm without changing reach.
				arm.Body.ShoulderPitch = radShoulderPitch;
				arm.Body.ElbowPitch = radElbowPitch; 
			}
			// The wrist and gripper are taken from _state, so callers must update them before
			// calling this method. Otherwise the previous values are sent.
			arm.Body.WristRoll = _state.WristRoll; 
			arm.Body.GripperWidth = _state.GripperWidth;
			// Every call bumps the outgoing arm sequence number, even when no IK solution exists,
			// so the driver gets a strictly increasing number.
			arm.Body.InSequenceNumber = ++_state.m_armMoveSequenceNumber;
			_armPort.Post(arm);

			return bExistsSolution;
		}

        /// <summary>
        /// Computes the upward and outward motor positions to reach the 
        /// specified target.
        /// </summary>
        /// <param name="x">Destination outward position.</param>
        /// <param name="y">Destination upward position.</param>
        /// <param name="theta1">Computed shoulder pitch motor angle, in radians.</param>
        /// <param name="theta2">Computed elbow pitch motor angle, in radians.</param>
        /// <param name="bExistsSolution">'true' if there is a valid solution, 'false' if there is no solution.</param>
        protected void doArmIK(double x, double y, ref double theta1, ref double theta2, ref bool bExistsSolution)
        {
            // Law of cosines for the two-link arm: cos(elbow) = (x² + y² − L1² − L2²) / (2·L1·L2).
            // With the default links, a target at full reach (x = 0.359, y = 0) gives about 1.0,
            // and the origin gives about −1.03, so the origin is rejected below.
            double cos_t2 = (x*x + y*y - m_metersLowerLinkLength*m_metersLowerLinkLength - m_metersUpperLinkLength*m_metersUpperLinkLength)/(2*m_metersLowerLinkLength*m_metersUpperLinkLength);

            // note: the relation between x and y to cos_t2[3] is not one-to-one; this is occurs when the arm  
            // works at a point at which the arm is expanded completely, and the next position further on the workplane is 
            // out of its reach.
            if ((cos_t2 < -1.0) || (cos_t2 > 1.0))
            {
                bExistsSolution = false;
            }
            else
            {
                bExistsSolution = true;
                // Because |cos_t2| ≤ 1 here, the square root is never of a negative number, and
                // the two signs of sine give the elbow-up and elbow-down branches.
                double sin1 = Math.Sqrt(1 - cos_t2*cos_t2);

                double sin_t21, sin_t22;
                sin_t21 = sin1;
                sin_t22 = -sin1;
                double theta2_1, theta2_2;
                theta2_1 = Math.Atan2(sin_t21, cos_t2);
                theta2_2 = Math.Atan2(sin_t22, cos_t2);

                double theta1_1s, theta1_2s, theta1_1c, theta1_2c;
                // Sine and cosine of the shoulder angle for each branch, both divided by x² + y².
                // A target of exactly (0, 0) is already rejected by the cos_t2 range check with
                // the default links, so this division is not reached with zero there.
                theta1_1s = ((m_metersLowerLinkLength + m_metersUpperLinkLength * cos_t2)*y - m_metersUpperLinkLength*sin_t21*x) / (x*x+y*y);
                theta1_2s = ((m_metersLowerLinkLength + m_metersUpperLinkLength * cos_t2)*y - m_metersUpperLinkLength*sin_t22*x) / (x*x+y*y);
                theta1_1c = ((m_metersLowerLinkLength + m_metersUpperLinkLength * cos_t2)*x + m_metersUpperLinkLength*sin_t21*y) / (x*x+y*y);
                theta1_2c = ((m_metersLowerLinkLength + m_metersUpperLinkLength * cos_t2)*x + m_metersUpperLinkLength*sin_t22*y) / (x*x+y*y);

                double theta1_1, theta1_2;
                // Atan2 keeps the quadrant, so the shoulder angle covers the full circle. It is
                // then limited by the window checks below.
                theta1_1 = Math.Atan2(theta1_1s, theta1_1c);
                theta1_2 = Math.Atan2(theta1_2s, theta1_2c);

                // Take the first solution whose shoulder angle lies between
                // 0 and 3/4 PI and whose elbow angle is not positive.
                if (theta1_2 <= Math.PI*3/4.0 && theta1_2 >= 0 && theta2_2 <= 0)
                {
                    theta1 = theta1_2;
                    theta2 = theta2_2;
                }
                else if (theta1_1 <= Math.PI*3/4.0 && theta1_1 >= 0 && theta2_1 <= 0)
                {
                    theta1 = theta1_1;
                    theta2 = theta2_1;
                }
                else
                {
                    bExistsSolution = false;
                }
            }
        }

        /// <summary>
        /// HTTP post handler
        /// </summary>
        /// <param name="httpPost"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpPostHandler(HttpPost httpPost)
        {
			// Get the HTTP form values from them and fill in our
			// own cache, then update ourselves

            // Process the form
            bool error = false;
            ReadFormData formRead = new ReadFormData(httpPost.Body.Context);
			_httpUtilities.Post(formRead);
            NameValueCollection collection = null;
			yield return Arbiter.Choice(
					formRead.ResultPort,
					delegate(NameValueCollection items)
					{
						collection = items; 
					},
					delegate(Exception e)
					{
						LogError(e);
					}
			);

			if(collection != null)
			{
				// Do something with the fields
				string operation = collection["operation"];
				// Operations other than "pos" are ignored, and the current state page is still
				// returned.
				if(operation == "pos")
				{
					double outward = 0;
					double upward = 0;
					double gripper = 0;
					double wrist = 0;
					try
					{
						// double.Parse uses the server's current culture, and a missing field is
						// passed as null. Any failure here cancels all four moves.
						outward = double.Parse(collection["Outward"]);
						upward = double.Parse(collection["Upward"]);
						gripper = double.Parse(collection["Gripper"]);
						wrist = double.Parse(collection["Wrist"]);
					}
					catch(Exception e)
					{
						LogError(e);
						error = true;
					}
                    if(!error)
                    {
                        // -1 bypasses the sequence check so that each form post always applies.
                        // Gripper and wrist are set first, so the outward and upward moves that
                        // follow post the arm with the new values already in place.
                        AbsoluteGripperMovementMessage msgGripper = new AbsoluteGripperMovementMessage();
                        msgGripper.GripperWidth = gripper;
                        msgGripper.InSequenceNumber = -1;
                        // The handlers are called directly, not through the main port. This runs
                        // inside this exclusive handler and does not queue behind it.
                        AbsoluteGripperMoveHandler(new AbsoluteGripperMove(msgGripper));
			            
                        AbsoluteWristMovementMessage msgWrist = new AbsoluteWristMovementMessage();
                        msgWrist.WristRoll = wrist;
                        msgWrist.InSequenceNumber = -1;
                        AbsoluteWristMoveHandler(new AbsoluteWristMove(msgWrist));
			            
                        AbsoluteOutwardMovementMessage msgOutward = new AbsoluteOutwardMovementMessage();
                        msgOutward.Outward = outward;
                        msgOutward.InSequenceNumber = -1;
                        AbsoluteOutwardMoveHandler(new AbsoluteOutwardMove(msgOutward));
			            
                        AbsoluteUpwardMovementMessage msgUpward = new AbsoluteUpwardMovementMessage();
                        msgUpward.Upward = upward;
                        msgUpward.InSequenceNumber = -1;
                        AbsoluteUpwardMoveHandler(new AbsoluteUpwardMove(msgUpward));
                    }
                }
			}

			httpPost.ResponsePort.Post(
				new Microsoft.Dss.Core.DsspHttp.HttpResponseType(
					System.Net.HttpStatusCode.OK, 
					_state, 
					_transform));

            // We're done
            yield break;
        }

		private void LogError(Exception e)
		{
			base.LogError(e);
		}
	}
}
