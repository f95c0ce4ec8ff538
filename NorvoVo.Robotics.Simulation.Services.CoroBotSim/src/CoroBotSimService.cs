/*
 * Builds a simulated robot inside the simulation engine: a motor base with a camera, two IR
 * sensors and a battery, plus an arm joined to the base. Startup is gated on a license check. The
 * constructor may ask for a GUID or a trial licence, ends the process if neither succeeds, and may
 * then show a trial-days reminder. An InsertRobot message runs AddCoroBot through
 * InsertRobotHelper; after inserting the base, AddCoroBot runs AddArm through InsertArmHelper.
 * Each step reports its result as a bool on a port that its caller waits on, and the Get handler
 * returns the shared state whose name InsertRobot sets.
 */
#pragma warning disable 1591 // xml comments

using W3C.Soap;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Ccr.Core;
using Microsoft.Ccr.Adapters.WinForms;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using dssp = Microsoft.Dss.ServiceModel.Dssp;
using simengine = Microsoft.Robotics.Simulation.Engine;
using NorvoVo.Robotics.Simulation.Services.CoroBotSim.LicenseManager;
using RoboticsCommon = Microsoft.Robotics.Common;
using pxcommon = Microsoft.Robotics.PhysicalModel;
using physics = Microsoft.Robotics.Simulation.Physics;
using pxphysics = Microsoft.Robotics.Simulation.Physics;
using corobot = NorvoVo.Robotics.Simulation.Entities;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotSim
{
    #region Service Class

    [Contract("http://www.norvovo.com/2007/09/corobotsim.html")]
    [DisplayName("CoroBot Sim")]
    [Description("Sets up the simulation environment with a CoroBot")]
    public class CoroBotSimService : DsspServiceBase
    {
        #region Members

        /// <summary>
        /// Only one instance of this service may run; it receives the Get and InsertRobot messages
        /// handled below.
        /// </summary>
        [ServicePort("/CoroBotSim", AllowMultipleInstances=false)]
        private CoroBotSimOperations _mainPort = new CoroBotSimOperations();
        /// <summary>
        /// Shared state returned by Get; InsertRobotHandler writes its Name.
        /// </summary>
        CoroBotSimState _state = new CoroBotSimState();

        /// <summary>
        /// The entity fields stay null until AddCoroBot and AddArm assign them. AddArm and
        /// AddConnectionJoints read MobileBase, so the base must be created first.
        /// </summary>
        public corobot.CoroBotMotorBase MobileBase = null;
        public corobot.CoroBotArmEntity Arm = null;
        public corobot.SharpIREntity FrontIR = null;
        public corobot.SharpIREntity BackIR = null;
        public corobot.BatteryEntity Battery = null;
        public simengine.CameraEntity WebCam = null;
       
        #endregion

        #region Constructor

        public CoroBotSimService(DsspServiceCreationPort creationPort) : 
                base(creationPort)
        {
            // Holds the console colour so it can be restored after the red failure text.
            ConsoleColor cc;
            if (!NorvoVo.ClassPack.LicenseChecker.Check())
            {
                // PromptForGUID returns true only when a permanent or trial licence was written.
                // Otherwise the process ends with code -1 after the user presses Enter, so the
                // service never finishes constructing.
                if (!PromptForGUID())
                {
					cc = Console.ForegroundColor;
                    Console.ForegroundColor = System.ConsoleColor.Red;
                    Console.WriteLine("*** ClassPack License Manager: License not validated");
                    Console.WriteLine("    Press enter to exit.");
					Console.ForegroundColor = cc;
                    Console.ReadLine();
                    System.Environment.Exit(-1);
                }
            }

            // check for key in initial run
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\MSRS");
            // The reminder is considered only when this registry key exists, and a DaysLeft result
            // of -1 suppresses it. Spawn runs NagScreen as a separate task instead of inside the
            // constructor.
            if (key != null)
            {
                int daysLeft = NorvoVo.ClassPack.LicenseChecker.DaysLeft();
                if (daysLeft != -1)
                    base.Spawn<int>(daysLeft, NagScreen);
            }
        }

        /// <summary>
        /// Static, so the reminder appears at most once per process, even if several service
        /// objects are built.
        /// </summary>
        private static bool shown = false;

        private void NagScreen(int daysLeft)
        {
            if (!shown)
            {
                shown = true;
                string steps = string.Empty;
                // Chooses singular or plural; for example, 1 gives "You have 1 day" and 5 gives
                // "You have 5 days".
                if (daysLeft == 1)
                    steps += "You have " + daysLeft + " day";
                else
                    steps += "You have " + daysLeft + " days";
                steps += " remaining in your CoroBot ClassPack trial license.";
                steps += "\r\n";
                steps += "Would you like to install a permanent license using a GUID?";

                // More than three days left is logged as info; three or fewer is logged as a
                // warning. The dialog below is shown either way.
                if (daysLeft > 3)
                    base.LogInfo(LogGroups.Console, steps);
                else
                    base.LogWarning(LogGroups.Console, steps);

                DialogResult result = MessageBox.Show(steps, "License Information", MessageBoxButtons.YesNo);

                // Only a Yes answer opens the GUID prompt; its result is ignored here, so a failed
                // prompt does not stop the service.
                if (result == DialogResult.Yes)
                {
                    //pop up GUID input box
                    PromptForGUID();
                }
            }
        }

        /// <summary>
        /// Returns true only when a licence (permanent or trial) was written to the registry. Error
        /// dialogs can lead to one recursive retry or a trial install, but promptCount limits this
        /// to the first error dialog.
        /// </summary>
        private bool PromptForGUID()
        {
            string stepone = "Please enter the GUID that was sent to you via email when you purchased ClassPack.\nNOTE: YOU WILL NEED TO HAVE AN ACTIVE INTERNET CONNECTION IN ORDER TO GET A LICENSE. \nALSO, MAKE SURE YOU ARE SIGNED IN AS AN ADMINISTRATOR.";
            InputBoxResult result = InputBox.Show(stepone, "Enter GUID");

            // Input is read before the return code is checked, because both branches below use it.
            string cdKeyResult = result.Text.ToString();
            string sMsg = string.Empty;
            bool bErr = false;
            bool bTryAgain = false;
            bool bSuccess = false;
            // A Yes return code from the input box installs the trial licence directly and skips
            // validating the entered text.
            if (result.ReturnCode == DialogResult.Yes)
            {
                if (!NorvoVo.ClassPack.LicenseChecker.CreateTrialLicense())
                {
                    sMsg = "Error writing to the registry. the trial license was not loaded sucessfully";
                }
                else
                {
                    bSuccess = true;
                }
            }
            else
            {
                // Empty input is an error without retry, so its Yes answer below installs a trial.
                // Wrong-length input sets bTryAgain, so Yes asks again.
                if (cdKeyResult != string.Empty)
                {
                    // Lower-casing and trimming happen before the length check. A GUID in
                    // 8-4-4-4-12 form, with its dashes, is 36 characters, so surrounding spaces do
                    // not count against it.
                    cdKeyResult = cdKeyResult.ToLower().Trim();

                    //check the length of the key
                    if (cdKeyResult.Length != 36)
                    {
                        //try again           
                        sMsg = "The GUID you entered is not the correct length. It should be 36 characters long, including dashes. Would you like to try again?";
                        bErr = true;
                        bTryAgain = true;
                    }
                }
                else
                {
                    sMsg = "You must enter a valid GUID before requesting a license. Would you like to install a 15-day trial version instead?";
                    bErr = true;
                }

                // Only input that passed both checks reaches the remote validation.
                if (!bErr)
                {
                    LicenseService ls = new LicenseService();

                    DateTime time = new DateTime();
                    string errMsg = string.Empty;
                    try
                    {
                        // On success, time carries the value that WriteToRegistry stores. A false
                        // result or a thrown exception both become a trial offer.
                        bool bValid = ls.ValidateLicense(cdKeyResult, out time, out errMsg);

                        if (bValid) //registry key is good
                        {
                            bool bWrote = NorvoVo.ClassPack.LicenseChecker.WriteToRegistry(time);
                            if (!bWrote)
                            {
                                sMsg = "Error writing to the registry. the license was not downloaded sucessfully";
                            }
                            else
                            {
                                bSuccess = true;
                            }
                        }
                        else
                        {
                            sMsg = "The following error was encountered while validating the GUID:" + errMsg + "\r\n Would you like to install a 15-day trial version instead?";
                            bErr = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        sMsg = "The following error was encountered while validating the GUID:" + ex.Message + "\r\n Would you like to install a 15-day trial version instead?";
                        bErr = true;
                    }
                }
            }

            // An empty sMsg means success with nothing to report, and bSuccess is returned as
            // already set.
            if (sMsg != String.Empty)
            {
                if (bErr)
                {
                    DialogResult dres = DialogResult.None;
                    dres = MessageBox.Show(sMsg, "License Information", MessageBoxButtons.YesNo);
                    // promptCount is an instance field and is never reset. Only the dialog that
                    // makes it 1 can trigger a retry or a trial install. For example, a
                    // wrong-length GUID, then Yes, then another wrong-length GUID gives count 2,
                    // and the call returns false.
                    this.promptCount += 1;
                    //stop the ping-pong effect when the user botches twice.
                    if (promptCount == 1 && dres == DialogResult.Yes && bTryAgain)
                    {
                        bSuccess = PromptForGUID();
                    }
                    else
                    {
                        // Yes here means the trial offer, or a retry request when bTryAgain is set
                        // but the count is past 1. Only count 1 acts on it. A failed trial write
                        // sets sMsg, which is then logged but not shown.
                        if (promptCount == 1 && dres == DialogResult.Yes)
                        {
                            if (!NorvoVo.ClassPack.LicenseChecker.CreateTrialLicense())
                            {
                                sMsg = "Error writing to the registry. the trial license was not loaded sucessfully";
                            }
                            else
                            {
                                bSuccess = true;
                            }
                        }
                    }
                }
                else //err msg message box
                {
                    // Errors that ask no question, such as a failed registry write, get an OK-only
                    // box.
                    MessageBox.Show(sMsg, "License Information");
                }
                // Every non-empty message is also written to the console log, including ones that
                // were already shown.
                base.LogWarning(LogGroups.Console, sMsg);
            }
            return bSuccess;
        }

        #endregion
      
        #region CCR Startup/ Handlers

        /// <summary>
        /// Inital Start handler 
        /// </summary>
        protected override void Start()
        {
            //Lets increase this so that we don't have bouncy robots falling down and stuff.
            base.Start();
            // Runs as its own task, so Start returns before the physics engine necessarily exists.
            SpawnIterator(SetBounceThreshold);
        }

        /// <summary>
        /// Counts error dialogs across all PromptForGUID calls, including recursive ones.
        /// </summary>
        private int promptCount = 0;

        /// <summary>
        /// Apparently we have to wait until the physics Engine is Global before we can change its properties. *sigh*
        /// </summary>
        /// <returns></returns>
        IEnumerator<ITask> SetBounceThreshold()
        {
            // Polls every 100 ms until the global physics engine exists, because there is nothing
            // to configure before then.
            while (pxphysics.PhysicsEngine.GlobalInstance == null)
                yield return Arbiter.Receive<DateTime>(false, TimeoutPort(100), delegate(DateTime now) { });
            pxphysics.PhysicsEngine.GlobalInstance.BounceThreshold = -0.25f;
        }

        #region Get Handler

        /// <summary>
        /// Implements the HTTP Get and Query handlers
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            // Posts the state object itself, so a reader sees later changes made by InsertRobot.
            get.ResponsePort.Post(_state);
            yield break;
        }

        #endregion

        #region Insert Robot Handler

        /// <summary>
        /// Implements the InsertRobot handler
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> InsertRobotHandler(InsertRobot msg)
        {
            // The name is stored before construction and is kept even if insertion fails.
            _state.Name = msg.Body.Name;
            // Lifts the robot 0.06 above the requested position so it starts above the ground; for
            // example, (1, 0, 2) becomes (1, 0.06, 2).
            pxcommon.Vector3 pos = msg.Body.Position + new pxcommon.Vector3(0, 0.06f, 0);

            // The exclusive handler waits for AddCoroBot's single bool, then maps it to a success
            // response or a fault.
            yield return Arbiter.Receive<bool>(false, InsertRobotHelper(pos, msg.Body.Name), delegate(bool success)
                                                {
                                                    if (success)
                                                        msg.ResponsePort.Post(DefaultUpdateResponseType.Instance);
                                                    else
                                                        msg.ResponsePort.Post(Fault.FromException(new Exception("Error constructing simulated robot")));
                                                });
        }

        /// <summary>
        /// Starts AddCoroBot as a separate iterator and hands back the port it will post its one
        /// result to.
        /// </summary>
        Port<bool> InsertRobotHelper(pxcommon.Vector3 initalpos, string name)
        {
            Port<bool> done = new Port<bool>();

            SpawnIterator<Port<bool>, pxcommon.Vector3, string>(done, initalpos, name, AddCoroBot);

            return done;
        }

        /// <summary>
        /// Same pattern as InsertRobotHelper, but for AddArm.
        /// </summary>
        Port<bool> InsertArmHelper(pxcommon.Vector3 initalpos, string robotName)
        {
            Port<bool> done = new Port<bool>();

            SpawnIterator<Port<bool>, pxcommon.Vector3, string>(done, initalpos, robotName, AddArm);

            return done;
        }

        /// <summary>
        /// Adds a CoroBot to the scene. .
        /// </summary>
        /// <param name="done"></param>
        /// <param name="position"></param>
        /// <param name="robotName"></param>
        /// <returns></returns>
        IEnumerator<ITask> AddCoroBot(Port<bool> done, pxcommon.Vector3 position, string robotName)
        {
            // Faults while creating services or inserting entities are recorded here, but
            // construction still continues, so later steps run even after an earlier failure,
            // except the arm, which is joined to the base and so needs the base inserted.
            bool bodyResult = true;
            // Set only when the engine confirms the base insert; the arm step depends on it.
            bool baseInserted = false;

            #region CoroBot Body

            // Creates the base first, because the camera, IR sensors and battery are inserted as
            // its children.
            MobileBase = CreateCoroBotMotorBase(position, 0, robotName + ":MobileBase");

            WebCam = CreateCamera(robotName + ":Camera");
            MobileBase.InsertEntity(WebCam);

            // The front and back sensors sit 0.127 ahead of and behind the base centre at height
            // 0.038. The back one is turned 180 degrees about the vertical axis so it faces
            // backward.
            FrontIR = CreateIRSensor(new pxcommon.Vector3(0f, 0.038f, -0.127f), new pxcommon.Vector3(0f, 0f, 0f), robotName + ":IRSensor:Front");
            MobileBase.InsertEntity(FrontIR);

            BackIR = CreateIRSensor(new pxcommon.Vector3(0f, 0.038f, 0.127f), new pxcommon.Vector3(0f, 180f, 0f), robotName + ":IRSensor:Back");
            MobileBase.InsertEntity(BackIR);

            // The IR service is partnered to this robot's two IR entities, so it reads their sensors.
            yield return Arbiter.Choice(
                this.CreateService("http://www.norvovo.com/2007/12/corobotsimulatedir.html", new dssp.PartnerType[] { 
                    Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + FrontIR.State.Name),
                    Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + BackIR.State.Name)
                }),
                delegate(CreateResponse rsp) { LogInfo("CoroBotSimulatedIR service started OK"); },
                delegate(W3C.Soap.Fault fault) { LogError(fault); bodyResult = false; });

            // The battery is added after the IR service starts, and before the base is inserted,
            // so it is part of the single insert below.
            Battery = CreateBattery(robotName + ":Battery");
            MobileBase.InsertEntity(Battery);

            // Inserting the base also brings its child entities into the simulation.
            var insert = new simengine.InsertSimulationEntity(MobileBase);
            simengine.SimulationEngine.GlobalInstancePort.Post(insert);

            yield return Arbiter.Choice(
                insert.ResponsePort,
                delegate(DefaultInsertResponseType success)
                {
                    LogInfo("CoroBot mobile base inserted into simulation environment OK.");
                    baseInserted = true;
                },
                delegate(W3C.Soap.Fault fault) { LogError(fault); bodyResult = false; });

            #endregion

            bool armResult = true;
            // The arm is added only once the base is inserted, because the joints need the base.
            if (!baseInserted)
            {
                // Without the base there is nothing to join the arm to, so false is reported and
                // the arm step is skipped.
                done.Post(false);
                yield break;
            }
            // The arm is given the same raised position as the base; AddArm adds its own offset.
            yield return Arbiter.Receive<bool>(false, InsertArmHelper(position, robotName), delegate(bool result)
            {
                armResult = result;
            });
            
            // Reports true only if every body step and every arm step succeeded.
            done.Post(armResult && bodyResult);

        }

        /// <summary>
        /// Adds a CoroBot Arm to the simulation scene.  This code is essentially a paste copy from the BasicArmExample.cs file along with a few minor changes
        /// to have the Arm inserted next to the CoroBot Mobile Base entity.
        /// </summary>
        /// <returns></returns>
        IEnumerator<ITask> AddArm(Port<bool> done, pxcommon.Vector3 position, string robotName)
        {
            // Records any fault in the steps below; only a failed arm insert stops the method
            // early.
            bool armResult = true;

            #region CoroBot Arm
            // Arm offset from the base origin. It is used both to place the arm and as the joint
            // point on the base. For example, a base at (1, 0.06, 2) puts the arm at (1, 0.238,
            // 1.94).
            pxcommon.Vector3 RelArmPosition = new pxcommon.Vector3(0.0f, 0.178f, -0.060f);
            Arm = new corobot.CoroBotArmEntity(position + RelArmPosition);
            Arm.State.Name = robotName + ":Arm";

            simengine.InsertSimulationEntity insert = new simengine.InsertSimulationEntity(Arm);
            simengine.SimulationEngine.GlobalInstancePort.Post(insert);
            yield return Arbiter.Choice(
                insert.ResponsePort,
                delegate(DefaultInsertResponseType success)
                {
                    LogInfo("CoroBot arm inserted into simulation environment OK.");
                },
                delegate(W3C.Soap.Fault fault) { LogError(fault); armResult = false; });
            // The joints to the base below need the arm inserted.
            if (!armResult)
            {
                // Posts false and stops, because no services or joints are created for an arm that
                // is not in the scene.
                done.Post(false);
                yield break;
            }


            // create arm service to handle joint udpates from sim engine
            dssp.DsspResponsePort<dssp.CreateResponse> responsePort =
                CreateService("http://www.norvovo.com/2008/01/corobotsimulatedarm.html", new dssp.PartnerType[] { 
                    Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + Arm.State.Name)
                });
            yield return Arbiter.Choice(
                    responsePort,
                    delegate(dssp.CreateResponse rsp) { LogInfo("Arm service created OK."); },
                    delegate(Fault fault) { LogError(fault); armResult = false; });


            // add connection joints for Mobile Base <==> CoroBot Arm
            AddConnectionJoints(MobileBase, Arm.BaseLink,
                new pxcommon.Vector3[] { RelArmPosition },
                new pxcommon.Vector3[] { new pxcommon.Vector3() },
                new pxcommon.Vector3(1, 0, 0),
                new pxcommon.Vector3(0, 0, 1),
                new pxcommon.Vector3(0, 1, 0),
                new pxcommon.Vector3(0, 1, 0)
            );
            // Marks the arm as a child of the base.
            Arm.Parent = MobileBase;
            MobileBase.State.Flags = pxphysics.EntitySimulationModifiers.None; // flag off that this is kinematic

            //create another service to control the gripper and check the grasp stuff
            responsePort =
                CreateService("http://www.norvovo.com/2008/01/corobotsimulatedgrippersensor.html");
            yield return Arbiter.Choice(
                responsePort,
                delegate(dssp.CreateResponse rsp) { LogInfo("CoroBotSimulatedGripperSensor service started OK"); },
                delegate(Fault fault) { LogError(fault); armResult = false; });
            #endregion

            yield return Arbiter.Choice(
                this.CreateService("http://www.norvovo.com/2007/05/quaveza.html"),
                delegate(CreateResponse rsp) { LogInfo("IK arm service created OK."); },
                delegate(W3C.Soap.Fault fault) { LogError(fault); armResult = false; });

            // True only if the arm insert and all three service creations succeeded.
            done.Post(armResult);

        }

        #endregion
                
        #region Helper methods
        /// <summary>
        /// Class to add joint connectors between two disparate entities in the sim engine.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="child"></param>
        /// <param name="pointsOnParent"></param>
        /// <param name="pointsOnChild"></param>
        void AddConnectionJoints(
            simengine.VisualEntity parent,
            simengine.VisualEntity child,
            pxcommon.Vector3[] pointsOnParent,
            pxcommon.Vector3[] pointsOnChild,
            pxcommon.Vector3 normalParent,
            pxcommon.Vector3 normalChild,
            pxcommon.Vector3 axisParent,
            pxcommon.Vector3 axisChild
            )
        {
		// Both holders are recreated on every attempt in the loop below.
		pxcommon.JointProperties properties = null;
            pxphysics.PhysicsJoint joint = null;

            // workaround: both entities needs to be initialized before we can add their joints
            while (!parent.HasBeenInitialized || !child.HasBeenInitialized)
                System.Threading.Thread.Sleep(500);

            // don't move parent when creating these joints
            parent.PhysicsEntity.IsKinematic = true;
            // Holds the parent still while joints are attached; it is released after the loop.
            parent.State.Flags = pxphysics.EntitySimulationModifiers.Kinematic; // kinematic = true;

            // Creates one joint for each index, so pointsOnChild must have at least as many
            // entries as pointsOnParent.
            for (int i = 0; i < pointsOnParent.GetLength(0); i++)
            {
                bool done = false;
                // Repeats the whole joint build until InsertJoint returns without throwing. There
                // is no retry limit, so one pair that keeps failing keeps this loop running.
                while (!done)
                {
                    try
                    {
                        child.PhysicsEntity.IsKinematic = false;
                        properties = new pxcommon.JointProperties();
                        joint = pxphysics.PhysicsJoint.Create(properties);

                        // A new GUID on every attempt gives each joint a unique name.
                        joint.State.Name = "ScrewJoint" + Guid.NewGuid().ToString();
                        joint.State.Connectors[0] = new pxcommon.EntityJointConnector(parent, normalParent, axisParent, pointsOnParent[i]);
                        joint.State.Connectors[1] = new pxcommon.EntityJointConnector(child, normalChild, axisChild, pointsOnChild[i]);

                        joint.State.Projection = new pxcommon.JointProjectionProperties();
                        joint.State.Projection.ProjectionMode = pxcommon.JointProjectionMode.Linear;
                        // Linear projection with 0.001 thresholds pulls the connected bodies back
                        // together once they drift apart by more than that.
                        joint.State.Projection.ProjectionDistanceThreshold = 0.001f;
                        joint.State.Projection.ProjectionAngleThreshold = 0.001f;

                        pxphysics.PhysicsEngine.GlobalInstance.InsertJoint(joint);
                        done = true;
                    }
                    catch (Exception)
                    {
                        done = false;
                    }
                }
            }
            parent.PhysicsEntity.IsKinematic = false;
            parent.State.Flags = pxphysics.EntitySimulationModifiers.None; // kinematic = false;
        }
        #endregion

        #region CoroBot Entity Constructors
        corobot.CoroBotMotorBase CreateCoroBotMotorBase(pxcommon.Vector3 position, float rotation, string name)
        {
            // Starts the drive service partnered with this entity by name. The creation response
            // is not waited on, so a failed start does not change the value returned.
            corobot.CoroBotMotorBase entity = new corobot.CoroBotMotorBase(position, rotation, name);
            this.CreateService("http://www.norvovo.com/2007/09/corobotsimulateddrive.html", new dssp.PartnerType[] { Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + entity.State.Name) });
            return entity;
        }

        simengine.CameraEntity CreateCamera(string name)
        {
            // Camera entity at 640 by 480, mounted at the front of the base, 0.051 up and 0.127
            // forward. The near clip is set to 0.005 so close objects are still drawn.
            simengine.CameraEntity camera = new simengine.CameraEntity(640, 480, 44.0f);
            camera.State.Name = name;
            camera.State.Pose.Position = new pxcommon.Vector3(0.0f, 0.051f, -0.127f);
            camera.Near = 0.005f;
            camera.IsRealTimeCamera = true;
            // As with the other Create helpers, the service is started without waiting for its
            // response.
            this.CreateService("http://www.norvovo.com/2006/09/corobotsimulatedcamera.html", new dssp.PartnerType[] { Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + camera.State.Name) });
            return camera;
        }

        corobot.SharpIREntity CreateIRSensor(pxcommon.Vector3 position, pxcommon.Vector3 rotation, string name)
        {
            // Converts the Euler angles in degrees to a quaternion; for example, (0, 180, 0) turns
            // the entity to face the other way.
            pxcommon.Quaternion orientation = Microsoft.Robotics.Simulation.Physics.UIMath.EulerToQuaternion(Microsoft.Robotics.Simulation.Engine.TypeConversion.ToXNA(rotation));
            corobot.SharpIREntity entity = new corobot.SharpIREntity(new pxcommon.Pose(position, orientation), name);
            // The sensor box is tinted blue.
            entity.IRBox.BoxState.DiffuseColor = new pxcommon.Vector4(0.25f, 0.25f, 0.8f, 1);

            this.CreateService("http://www.norvovo.com/2007/09/simulatedir.html", new dssp.PartnerType[] { Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + entity.State.Name) });
            return entity;
        }

        corobot.BatteryEntity CreateBattery(string name)
        {
            corobot.BatteryEntity entity = new corobot.BatteryEntity();
            entity.State.Name = name;

            // The partner address is built from the entity name, so the name must be set before
            // this call.
            this.CreateService("http://www.norvovo.com/2007/12/corobotsimulatedbattery.html", new dssp.PartnerType[] { Microsoft.Robotics.Simulation.Partners.CreateEntityPartner("http://localhost/" + entity.State.Name) });
            return entity;
        }
        #endregion
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
