// Stand-in for the runtime library's joystick service (Microsoft.Robotics.Services.GameController) and its contract
// (Microsoft.Robotics.Services.GameController.Proxy): one controller whose inputs come from the device-state file
// (stubs/Phidgets/DeviceState.cs): the axes "joystick.x", ".y", ".z", ".rz" (-1000..1000), the buttons
// "joystick.button.0" .. ".7" (0 or 1), the POV hat "joystick.pov.0" (hundredths of a degree, -1 when centred) and
// the slider "joystick.slider.0" (-1000..1000). The service reads them every 50 ms and sends its subscribers the
// parts that changed (UpdateAxes, UpdateButtons, UpdatePovHats, UpdateSliders); a new subscriber gets the whole
// state (Replace). Only the members the project's code uses.
using System;
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Robotics.Services.GameController.Proxy;
using W3C.Soap;
using submgr = Microsoft.Dss.Services.SubscriptionManager;

namespace Microsoft.Robotics.Services.GameController.Proxy
{
    public sealed class Contract
    {
        public const string Identifier = "http://schemas.microsoft.com/robotics/2006/09/gamecontroller.html";
    }

    [DataContract]
    public class Controller
    {
        [DataMember]
        public string Name { get; set; }
    }

    [DataContract]
    public class Axes
    {
        [DataMember] public int X { get; set; }
        [DataMember] public int Y { get; set; }
        [DataMember] public int Z { get; set; }
        [DataMember] public int Rz { get; set; }
    }

    [DataContract]
    public class Buttons
    {
        [DataMember]
        public List<bool> Pressed { get; set; } = new List<bool>();
    }

    [DataContract]
    public class PovHats
    {
        [DataMember]
        public List<int> Direction { get; set; } = new List<int>();
    }

    [DataContract]
    public class Sliders
    {
        [DataMember]
        public List<int> Position { get; set; } = new List<int>();
    }

    [DataContract]
    public class GameControllerState
    {
        /// <summary>
        /// The name is a fixed value here, unlike the runtime's service, whose state names the
        /// joystick device it has found.
        /// </summary>
        [DataMember] public Controller Controller { get; set; } = new Controller { Name = "Stand-in joystick" };
        [DataMember] public Axes Axes { get; set; } = new Axes();
        [DataMember] public Buttons Buttons { get; set; } = new Buttons();
        [DataMember] public PovHats PovHats { get; set; } = new PovHats();
        [DataMember] public Sliders Sliders { get; set; } = new Sliders();
    }

    public class GameControllerOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, Replace, UpdateAxes, UpdateButtons, UpdatePovHats, UpdateSliders, Subscribe, ChangeController>
    {
        public virtual PortSet<SubscribeResponseType, Fault> Subscribe(IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            op.NotificationPort = notificationPort;
            Post(op);
            return op.ResponsePort;
        }

        public virtual PortSet<DefaultUpdateResponseType, Fault> ChangeController(Controller controller)
        {
            ChangeController op = new ChangeController(controller);
            Post(op);
            return op.ResponsePort;
        }
    }

    public class Get : Get<GetRequestType, PortSet<GameControllerState, Fault>>
    {
    }

    public class Replace : Replace<GameControllerState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

    public class UpdateAxes : Update<Axes, PortSet<DefaultUpdateResponseType, Fault>>
    {
    }

    public class UpdateButtons : Update<Buttons, PortSet<DefaultUpdateResponseType, Fault>>
    {
    }

    public class UpdatePovHats : Update<PovHats, PortSet<DefaultUpdateResponseType, Fault>>
    {
    }

    public class UpdateSliders : Update<Sliders, PortSet<DefaultUpdateResponseType, Fault>>
    {
    }

    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
    }

    public class ChangeController : Update<Controller, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public ChangeController() { }
        public ChangeController(Controller body) : base(body) { }
    }
}

namespace Microsoft.Robotics.Services.GameController
{
    [Contract(Proxy.Contract.Identifier)]
    public class GameControllerService : DsspServiceBase
    {
        private const int BUTTON_COUNT = 8;

        private GameControllerState _state = new GameControllerState();

        [ServicePort("/gamecontroller", AllowMultipleInstances = true)]
        private GameControllerOperations _mainPort = new GameControllerOperations();

        [Partner("SubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

        public GameControllerService(DsspServiceCreationPort creationPort) : base(creationPort)
        {
        }

        protected override void Start()
        {
            base.Start();
            Read(DateTime.Now);
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public void GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            yield return Arbiter.Choice(SubscribeHelper(_submgrPort, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success) { SendNotification<Replace>(_submgrPort, subscribe.Body.Subscriber, _state); },
                delegate(Exception e) { LogError(e); });
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public void ChangeControllerHandler(ChangeController change)
        {
            // Only the state's controller entry changes: this stub keeps reading the same
            // "joystick." entries of the device-state file whatever controller the body names,
            // unlike the runtime's service, which switches to the device named.
            if (change.Body != null)
                _state.Controller = change.Body;
            change.ResponsePort.Post(DefaultUpdateResponseType.Instance);
        }

        /// <summary>Reads the joystick from the device-state file and notifies what changed; again 50 ms later.</summary>
        private void Read(DateTime time)
        {
            Axes axes = new Axes { X = Input("x"), Y = Input("y"), Z = Input("z"), Rz = Input("rz") };
            if (axes.X != _state.Axes.X || axes.Y != _state.Axes.Y || axes.Z != _state.Axes.Z || axes.Rz != _state.Axes.Rz)
            {
                _state.Axes = axes;
                SendNotification<UpdateAxes>(_submgrPort, axes);
            }
            Buttons buttons = new Buttons();
            for (int i = 0; i < BUTTON_COUNT; i++)
                buttons.Pressed.Add(Input("button." + i) != 0);
            if (Changed(buttons.Pressed, _state.Buttons.Pressed))
            {
                _state.Buttons = buttons;
                SendNotification<UpdateButtons>(_submgrPort, buttons);
            }
            PovHats hats = new PovHats();
            hats.Direction.Add((int)Phidgets.DeviceState.Get("joystick.pov.0", -1));
            if (Changed(hats.Direction, _state.PovHats.Direction))
            {
                _state.PovHats = hats;
                SendNotification<UpdatePovHats>(_submgrPort, hats);
            }
            Sliders sliders = new Sliders();
            sliders.Position.Add(Input("slider.0"));
            if (Changed(sliders.Position, _state.Sliders.Position))
            {
                _state.Sliders = sliders;
                SendNotification<UpdateSliders>(_submgrPort, sliders);
            }
            Activate(Arbiter.Receive(false, TimeoutPort(50), Read));
        }

        private static int Input(string name)
        {
            return (int)Phidgets.DeviceState.Get("joystick." + name, 0);
        }

        private static bool Changed<T>(List<T> now, List<T> before)
        {
            if (now.Count != before.Count)
                return true;
            for (int i = 0; i < now.Count; i++)
            {
                if (!now[i].Equals(before[i]))
                    return true;
            }
            return false;
        }
    }
}
