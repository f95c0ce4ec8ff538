/*
 * Builds a static simulated scene at service start and inserts a CoroBot robot into it. Start
 * first positions the camera, then PopulateWorld adds the sky and sun, a ground plane, the outer
 * walls and the furnished contents of two rooms. Every entity is posted to
 * SimulationEngine.GlobalInstancePort. The robot is requested from the CoroBotSim partner, and its
 * reply is handled asynchronously. The only handler the service exposes returns its state object
 * on Get; the scene-building code never reads or changes that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Ccr.Core;
using drive = Microsoft.Robotics.Services.Drive.Proxy;
using W3C.Soap;
using corobotsim = NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy;

using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Engine.Proxy;
using Microsoft.Robotics.Simulation.Physics;

namespace Robotics.ClassPackEnvironment
{

    /// <summary>
    /// A DSS service that has no scene of its own at run time: all its work happens once, in Start,
    /// before any message arrives other than Get.
    /// </summary>
    [DisplayName("CoroBot ClassPack Environment")]
    [Description("The ClassPackEnvironment Service")]
    [Contract(Contract.Identifier)]
    public class ClassPackEnvironmentService : DsspServiceBase
    {
        /// <summary>
        /// RGBA colours with components in 0..1 and alpha 1, so the boxes that use them are opaque;
        /// only AddBox applies them, as a diffuse colour.
        /// </summary>
        private static Vector4 RedColor = new Vector4(0.8f, 0.25f, 0.25f, 1);
        private static Vector4 BlueColor = new Vector4(0.25f, 0.25f, 0.8f, 1);
        private static Vector4 GreenColor = new Vector4(0.25f, 0.8f, 0.25f, 1);
        private static Vector4 GreyColor = new Vector4(0.25f, 0.25f, 0.25f, 1);
        private static Vector4 YellowColor = new Vector4(0.8f, 0.8f, 0.25f, 1);
        private static Vector4 CyanColor = new Vector4(0.25f, 0.8f, 0.8f, 1);
        private static Vector4 MagentaColor = new Vector4(0.8f, 0.25f, 0.8f, 1);
        private static Vector4 WhiteColor = new Vector4(0.8f, 0.8f, 0.8f, 1);



        /// <summary>
        /// _state
        /// </summary>
        private ClassPackEnvironmentState _state = new ClassPackEnvironmentState();

        /// <summary>
        /// _main Port
        /// </summary>
        [ServicePort("/classpackenvironment", AllowMultipleInstances = false)]
        private ClassPackEnvironmentOperations _mainPort = new ClassPackEnvironmentOperations();

        /// <summary>
        /// Not optional and UseExistingOrCreate, so DSS connects to a running CoroBotSim service or
        /// starts one; this port is where the InsertRobot request in AddFirstRoom is posted.
        /// </summary>
        [Partner("CoroBotSim", Contract = corobotsim.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate, Optional = false)]
        private corobotsim.CoroBotSimOperations _coroBotPort = new corobotsim.CoroBotSimOperations();
        /// <summary>
        /// CreateAlways makes DSS start a simulation engine service as a partner; the scene itself
        /// is inserted through the static SimulationEngine.GlobalInstancePort, not through this
        /// port.
        /// </summary>
        [Partner("Engine", Contract = Microsoft.Robotics.Simulation.Engine.Proxy.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private SimulationEnginePort _engineServicePort = new SimulationEnginePort();

        /// <summary>
        /// Counter behind the "box N" names from AddBox; it is increased before use, so the first
        /// box is "box 1", then "box 2", and so on.
        /// </summary>
        private int Nboxes = 0;
        /// <summary>
        /// Not assigned anywhere in this class, so each mesh entity and chair that receives it gets
        /// null as its shape argument.
        /// </summary>
        private Shape cShape = null;

        public ClassPackEnvironmentService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
        }

        /// <summary>
        /// base.Start runs the standard DSS startup, which activates the handlers, before the
        /// camera and world are set up.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            SetupCamera();

            PopulateWorld();
        }

        /// <summary>
        /// Concurrent because it only posts the current state and never changes it.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
            yield break;
        }

        #region building environment

        /// <summary>
        /// The camera sits about 1 m up and looks down toward the point (-0.41, 0.7, 0.32), a view
        /// near the robot's insertion point at the origin.
        /// </summary>
        void SetupCamera() 
        {
            CameraView view = new CameraView();
            view.EyePosition = new Vector3(-1.17f, 1.05f, 1.07f);
            view.LookAtPoint = new Vector3(-0.41f, 0.7f, 0.32f);
            SimulationEngine.GlobalInstancePort.Update(view);
        }

        /// <summary>
        /// Sky and ground go in first, then the outer walls, then the contents of each room;
        /// AddFirstRoom also requests the robot, and AddSecondRoom builds the arena with AddArena.
        /// </summary>
        private void PopulateWorld()
        {
            AddSky();
            AddGround();
            AddWalls();
            AddFirstRoom();
            AddSecondRoom();
        }

        /// <summary>
        /// Adds a sky dome built from two texture files, plus one light for the scene.
        /// </summary>
        private void AddSky()
        {
            Microsoft.Robotics.Simulation.Engine.SkyEntity skyDome = new Microsoft.Robotics.Simulation.Engine.SkyEntity("sky.dds", "sky_diff.dds");
            SimulationEngine.GlobalInstancePort.Insert(skyDome);

            Microsoft.Robotics.Simulation.Engine.LightSourceEntity sun = new Microsoft.Robotics.Simulation.Engine.LightSourceEntity();
            sun.State.Name = "Sun";

            // A directional light has only a direction and no position, so it lights every object
            // from the same angle.
            sun.Type = Microsoft.Robotics.Simulation.Engine.LightSourceEntityType.Directional;
            sun.Color = new Microsoft.Robotics.PhysicalModel.Vector4(0.8f, 0.8f, 0.8f, 1.0F);
            // The direction is the way the light travels: a negative y component makes it point
            // downward, as from a sun overhead.
            sun.Direction = new Microsoft.Robotics.PhysicalModel.Vector3(-1, -10, 0.5f);

            SimulationEngine.GlobalInstancePort.Insert(sun);
        }

        private void AddGround()
        {

            // Arguments follow name, restitution, dynamic friction and static friction, so the
            // ground bounces little and grips moderately.
            MaterialProperties material = new MaterialProperties("ground", 0.2f, 0.5f, 0.5f);

            // A height field with no height data given acts as a flat, infinite ground at y = 0,
            // with the named texture.
            SimulationEngine.GlobalInstancePort.Insert(new Microsoft.Robotics.Simulation.Engine.HeightFieldEntity("simple ground", "03RamieSc.dds", material));

        }

        private void AddWalls()
        {
            // Mass 0 keeps the wall static. The pose raises the box by half its 3 m height, so the
            // entity origin sits on the floor and the wall spans y 0 to 3.
            BoxShape wall1 = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0,1.5f , 0)), new Vector3(10,3,0.48f)));

            SingleShapeEntity WallA1 = new SingleShapeEntity(wall1,
                new Vector3(-0.5f, 0.0f, -14.0f));
            WallA1.State.Assets.Mesh = "WallA.obj";
            WallA1.State.Name = "WallA1";
            SimulationEngine.GlobalInstancePort.Insert(WallA1);

            BoxShape wall2 = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 1.5f, 0)), new Vector3(10, 3, 0.48f)));

            SingleShapeEntity WallA2 = new SingleShapeEntity(wall2,
                new Vector3(-0.5f, 0.0f, 6f));
            WallA2.State.Assets.Mesh = "WallA.obj";
            WallA2.State.Name = "WallA2";
            SimulationEngine.GlobalInstancePort.Insert(WallA2);

            // Each of the 20 m walls is turned 90 degrees about Y, so it runs along z; at x = -5.5
            // and 4.5, centred on z = -4, they span z -14 to 6. That matches WallA1 at z -14 and
            // WallA2 at z 6, whose 10 m length centred on x = -0.5 spans x -5.5 to 4.5. Together
            // the four walls close the rectangle.
            BoxShape wall3 = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 1.5f, 0)), new Vector3(20, 3, 0.48f)));

            SingleShapeEntity WallB1 = new SingleShapeEntity(wall3,
                new Vector3(-5.5f, 0.0f, -4.0f));
            WallB1.RotationAngles = new Vector3(0, 90, 0);
            WallB1.State.Assets.Mesh = "WallB.obj";
            WallB1.State.Name = "WallB1";
            SimulationEngine.GlobalInstancePort.Insert(WallB1);

            BoxShape wall4 = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 1.5f, 0)), new Vector3(20, 3, 0.48f)));

            SingleShapeEntity WallB2 = new SingleShapeEntity(wall4,
                new Vector3(4.5f, 0.0f, -4.0f));
            WallB2.RotationAngles = new Vector3(0, 90, 0);
            WallB2.State.Assets.Mesh = "WallB.obj";
            WallB2.State.Name = "WallB2";
            SimulationEngine.GlobalInstancePort.Insert(WallB2);

            // Inner walls use a triangle mesh from the .obj file, so collision follows the model's
            // real shape; mass 0 keeps them fixed.
            TriangleMeshEnvironmentEntity WallOne = 
                new TriangleMeshEnvironmentEntity(new Vector3(-0.5f, -0.1f, -4.0f),
                "WallOne", cShape);
            WallOne.State.MassDensity.Mass = 0;
            WallOne.State.Assets.Mesh = "WallOne.obj";
            WallOne.State.Name = "WallOne";
            SimulationEngine.GlobalInstancePort.Insert(WallOne);

        }

        private void AddFirstRoom()
        {
            
            // AddBox centres each box on its position, so y = 0.04, half of the 0.08 height, puts
            // the box bottom on the floor. These three are light 0.05 kg blocks spaced 0.25 m
            // apart along x.
            AddBox(new Vector3( 0.0f, 0.04f, -1.0f), new Vector3(0.02f, 0.08f, 0.08f), 0.05f, RedColor);
            AddBox(new Vector3(-0.25f, 0.04f, -1.0f), new Vector3(0.02f, 0.08f, 0.08f), 0.05f, BlueColor);
            AddBox(new Vector3(-0.5f, 0.04f, -1.0f), new Vector3(0.02f, 0.08f, 0.08f), 0.05f, GreenColor);
        

            // The 0.2 m cubes use y = 0.1 to rest on the floor; at 1 kg they are heavier than the
            // blocks above.
            AddBox(new Vector3( 2.0f, 0.1f, 0.0f), new Vector3(0.2f, 0.2f, 0.2f),1.00f,GreyColor);
            AddBox(new Vector3(2.0f, 0.1f, 0.5f), new Vector3(0.2f, 0.2f, 0.2f), 1.00f, YellowColor);
            AddBox(new Vector3(2.0f, 0.1f, 1.0f), new Vector3(0.2f, 0.2f, 0.2f), 1.00f, CyanColor);

            // The pose raises this box by 0.6, half its 1.2 height, as with the walls; the 105
            // degree turn sets the cabinet at an angle near the room's corner.
            BoxShape cabShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.6f, 0)), new Vector3(1.5f, 1.2f, 0.26f)));

            SingleShapeEntity cab = new SingleShapeEntity(cabShape,
                new Vector3(-4.8f, 0, 4.5f));
            cab.RotationAngles = new Vector3(0, 105, 0);
            cab.State.Assets.Mesh = "Cabinet.obj";
            cab.State.Name = "CabinetWithBooks";
            SimulationEngine.GlobalInstancePort.Insert(cab);

            BoxShape smallCabShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.395f, 0)), new Vector3(0.52f, 0.79f, 0.42f)));
            SingleShapeEntity smallCab = new SingleShapeEntity(
                smallCabShape,
                new Vector3(-4, 0, -3.5f));
            smallCab.State.Assets.Mesh = "CabinetA.obj";
            smallCab.State.Name = "FilingCabinet";
            SimulationEngine.GlobalInstancePort.Insert(smallCab);

            // The chair is placed at z -1.9 in front of the green table at z -3.3 and turned 45
            // degrees.
            AddChair(new Vector3(-1.5f, 0, -1.9f), new Vector3(0,45,0));
            // Static triangle-mesh furniture, like the inner walls: mass 0, with the .obj model
            // serving both for drawing and for collision.
            TriangleMeshEnvironmentEntity greenTable = 
                new TriangleMeshEnvironmentEntity(new Vector3(-1.5f, 0, -3.3f),
                "GreenTable", cShape);
            greenTable.State.MassDensity.Mass = 0;
            greenTable.RotationAngles = new Vector3(0,0,0);
            greenTable.State.Assets.Mesh = "GreenTable.obj";
            greenTable.State.Name = "greenTable";
            SimulationEngine.GlobalInstancePort.Insert(greenTable);



            TriangleMeshEnvironmentEntity crazyTable =
                new TriangleMeshEnvironmentEntity(new Vector3(2.2f, 0, 5.5f),
                "CrazyTable", cShape);
            crazyTable.State.MassDensity.Mass = 0;
            crazyTable.RotationAngles = new Vector3(0, 45, 0);
            crazyTable.State.Assets.Mesh = "CrazyTable.obj";
            crazyTable.State.Name = "crazyTable";
            SimulationEngine.GlobalInstancePort.Insert(crazyTable);

            AddChair(new Vector3(2.2f, 0, 4.8f), new Vector3(0, 45, 0));


            BoxShape endShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.475f, 0)), new Vector3(1.04f, 0.95f, 0.57f)));

            SingleShapeEntity endTable = new SingleShapeEntity(endShape,
                new Vector3(3.8f, 0, -3.1f));
            endTable.RotationAngles = new Vector3(0, -45, 0);
            endTable.State.Assets.Mesh = "EndTable.obj";
            endTable.State.Name = "endTable";
            SimulationEngine.GlobalInstancePort.Insert(endTable);

            BoxShape inlineShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.215f, 0)), new Vector3(1.26f, 0.43f, 0.26f)));

            // Placed 1.4 m up and given mass 0, so it stays there as a wall-mounted cabinet rather
            // than falling.
            SingleShapeEntity inlineCabinet = new SingleShapeEntity(inlineShape,
                new Vector3(3.2f, 1.4f, 5.8f));
            inlineCabinet.RotationAngles = new Vector3(0, 180, 0);
            inlineCabinet.State.Assets.Mesh = "InlineCabinet.obj";
            inlineCabinet.State.Name = "InlineCabinet";
            SimulationEngine.GlobalInstancePort.Insert(inlineCabinet);

            BoxShape coroPosterShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.3f, 0)), new Vector3(1.85f, 0.6f, 0.02f)));

            // A thin 0.02 m static panel at y 1.5, standing just in front of the inner wall line
            // at z -4.
            SingleShapeEntity norvovoPoster = new SingleShapeEntity(coroPosterShape,
                new Vector3(-1.0f, 1.5f, -3.8f));
            norvovoPoster.RotationAngles = new Vector3(0, 0, 0);
            norvovoPoster.State.Assets.Mesh = "NorvoVoPoster.obj";
            norvovoPoster.State.Name = "norvovoPoster";
            SimulationEngine.GlobalInstancePort.Insert(norvovoPoster);



            ////And add CoroBot-SIM at the selected position
            corobotsim.InsertRobotRequest InsRob = new corobotsim.InsertRobotRequest(
                new Microsoft.Robotics.PhysicalModel.Proxy.Vector3(0, 0, 00), "My CoroBot");

            // The request is asynchronous: Choice runs exactly one of the two delegates when the
            // reply arrives. A fault is only logged, and the rest of the scene stays in place
            // without the robot.
            Activate(Arbiter.Choice(
                _coroBotPort.InsertRobot(InsRob),
                delegate(DefaultUpdateResponseType success) { LogInfo("My CoroBot insterted successfully"); },
                delegate(Fault f) { LogError(f); }
            ));
        }

        private void AddSecondRoom()
        {
            // The arena walls and cones are added first; the order of insertion does not affect
            // placement, because each position is absolute.
            AddArena();
            BoxShape cabSetShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.58f, 0)),new Vector3(1.61f,1.16f,0.31f)));

            SingleShapeEntity cabSet = new SingleShapeEntity(cabSetShape, new Vector3(3.0f, 0.0f, -13.7f));
            cabSet.State.Assets.Mesh = "CabinetSet.obj";
            cabSet.State.Name = "CabinetSet";
            SimulationEngine.GlobalInstancePort.Insert(cabSet);

            // A mass of 20 makes the crate dynamic. With y = 0.4 plus the 0.495 pose offset, it
            // starts 0.4 m above the floor and drops to rest.
            BoxShape cubeShape = new BoxShape(new BoxShapeProperties(20, new Pose(new Vector3(0, 0.495f, 0)), new Vector3(0.99f, 0.99f, 0.99f)));

            SingleShapeEntity crateLarge = new SingleShapeEntity(cubeShape,
                new Vector3(-4.0f, 0.4f, -5.5f));
            crateLarge.RotationAngles = new Vector3(0, 45, 0);
            crateLarge.State.Assets.Mesh = "CrateLarge.obj";
            crateLarge.State.Name = "CrateLarge";
            SimulationEngine.GlobalInstancePort.Insert(crateLarge);

            // A lighter 5 kg dynamic crate; it starts 0.1 m up and settles, so the robot can push
            // it.
            BoxShape smallCubeShape = new BoxShape(new BoxShapeProperties(5, new Pose(new Vector3(0, 0.255f, 0)), new Vector3(0.51f, 0.51f, 0.51f)));

            SingleShapeEntity crateSmall = new SingleShapeEntity(smallCubeShape, new Vector3(-2.9f, 0.1f, -5.5f));
            crateSmall.RotationAngles = new Vector3(0, 0, 0);
            crateSmall.State.Assets.Mesh = "CrateSmall.obj";
            crateSmall.State.Name = "CrateSmall";
            SimulationEngine.GlobalInstancePort.Insert(crateSmall);

            // Three chairs face the round table at (2, -10): at 1.7 m on each side in z and 0.9 m
            // toward -x, each turned toward the table.
            AddChair(new Vector3(2, 0, -11.7f), new Vector3(0, 0, 0));
            AddChair(new Vector3(2, 0, -8.7f), new Vector3(0, 170, 0));
            AddChair(new Vector3(1.1f, 0, -10.2f), new Vector3(0, 90, 0));

            TriangleMeshEnvironmentEntity roundTable =
                new TriangleMeshEnvironmentEntity(new Vector3(2, 0, -10),
                "roundTable", cShape);
            roundTable.State.MassDensity.Mass = 0;
            roundTable.RotationAngles = new Vector3(0, 0, 0);
            roundTable.State.Assets.Mesh = "RoundTable.obj";
            roundTable.State.Name = "roundTable";
            SimulationEngine.GlobalInstancePort.Insert(roundTable);

            // A static box 2.11 m long, turned -90 degrees so that its length runs along z against
            // the x = 4.5 wall.
            BoxShape drawShape = new BoxShape(new BoxShapeProperties(0, new Pose(new Vector3(0, 0.555f, 0)), new Vector3(2.11f, 1.11f, 0.35f)));

            SingleShapeEntity drawers = new SingleShapeEntity(drawShape,
                new Vector3(4.2f, 0, -9));
            drawers.RotationAngles = new Vector3(0, -90, 0);
            drawers.State.Assets.Mesh = "DrawersBig.obj";
            drawers.State.Name = "drawersBig";
            SimulationEngine.GlobalInstancePort.Insert(drawers);
           
        }

        /// <summary>
        /// Four 4.05 m walls centred 2 m from (-2.7, -10.2) form a roughly 4 m square pen, with one
        /// cone placed in each quadrant inside it.
        /// </summary>
        private void AddArena()
        {
            AddArenaWall(new Vector3(-2.7f, 0.0f, -8.2f), new Vector3(0, 180, 0));
            AddArenaWall(new Vector3(-2.7f, 0.0f, -12.2f), new Vector3(0, 0, 0));
            AddArenaWall(new Vector3(-0.7f, 0.0f, -10.2f), new Vector3(0, 90, 0));
            AddArenaWall(new Vector3(-4.7f, 0.0f, -10.2f), new Vector3(0, 90, 0));
            AddCone(new Vector3(-2.0f, 0.0f, -9.0f));
            AddCone(new Vector3(-2.0f, 0.0f, -11.0f));
            AddCone(new Vector3(-3.5f, 0.0f, -9.0f));
            AddCone(new Vector3(-3.5f, 0.0f, -11.0f));
        }

        /// <summary>
        /// Chairs are the only dynamic convex-mesh objects: 6.8 kg with low friction, so the robot
        /// can slide them. RotationAngles are in degrees about each axis.
        /// </summary>
        private void AddChair(Vector3 initialPos, Vector3 rotationAngle)
        {
            // The constructor's name is replaced below by one built from a second new Guid, so the
            // name that remains is that later one; the Guid gives each of the five chairs a
            // distinct name.
            SimplifiedConvexMeshEnvironmentEntity chair =
                new SimplifiedConvexMeshEnvironmentEntity(initialPos, "ComputerChair" + Guid.NewGuid().ToString(), cShape);
            chair.State.MassDensity.Mass = 6.8f;
            chair.RotationAngles = rotationAngle;
            chair.Material = new MaterialProperties("low friction", 0.1f, 0.1f, 0.1f);
            chair.State.Assets.Mesh = "ComputerChair.obj";
            chair.State.Name = "ComputerChair" + Guid.NewGuid().ToString();
            SimulationEngine.GlobalInstancePort.Insert(chair);
        }

        private void AddArenaWall(Vector3 initialPos, Vector3 rotationAngle)
        {
            // Low, thin, static walls 0.34 m high, raised by half that height so they sit on the
            // floor.
            BoxShape arenaWall = new BoxShape(new BoxShapeProperties(0,new Pose(new Vector3(0, 0.17f, 0)),  new Vector3(4.05f, 0.34f, 0.06f)));
            SingleShapeEntity arenaWallEntity = new SingleShapeEntity(arenaWall, initialPos);
            arenaWallEntity.RotationAngles = rotationAngle;
            arenaWallEntity.State.Assets.Mesh = "ArenaWall.obj";
            arenaWallEntity.State.Name = "ArenaWall:" + Guid.NewGuid().ToString();
            SimulationEngine.GlobalInstancePort.Insert(arenaWallEntity);
        }

        private void AddCone(Vector3 initialPos)
        {
            // Cones have a small non-zero mass, so they are dynamic and can be knocked over. The
            // pose lifts the box by half its height of 0.7, so it rests on the ground.
            BoxShape coneShape = new BoxShape(new BoxShapeProperties(0.5f, new Pose(new Vector3(0, 0.35f, 0)), new Vector3(0.45f, 0.7f, 0.45f)));
            SingleShapeEntity cone = new SingleShapeEntity(coneShape, initialPos);
            cone.State.Assets.Mesh = "street_cone.obj";
            cone.State.Name = "StreetCone:" + Guid.NewGuid().ToString();
            SimulationEngine.GlobalInstancePort.Insert(cone);
        }

        /// <summary>
        /// Creates a dynamic, coloured box whose centre is exactly at the given position, so the
        /// caller must set y to half the height for the box to rest on the ground.
        /// </summary>
        private void AddBox(Vector3 position, Vector3 size, float mass, Vector4 color)
        {
            BoxShape box = new BoxShape(new BoxShapeProperties(mass, new Pose(), size));
            SingleShapeEntity boxEntity = new SingleShapeEntity(box, position);
            // Increased before the name is built, so names start at "box 1" and follow the order
            // of the calls.
            Nboxes++;
            boxEntity.State.Name = "box " + Nboxes;
            boxEntity.BoxShape.State.DiffuseColor = color;
            // Low restitution and high friction (0.9), so the boxes grip the floor and the gripper
            // instead of sliding.
            boxEntity.BoxShape.State.Material = new MaterialProperties("high friction", 0.1f, 0.9f, 0.9f);
            SimulationEngine.GlobalInstancePort.Insert(boxEntity);
        }

        #endregion
    }
}
