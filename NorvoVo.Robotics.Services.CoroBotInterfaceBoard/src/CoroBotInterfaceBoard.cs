using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;
using submgr = Microsoft.Dss.Services.SubscriptionManager;

namespace NorvoVo.Robotics.Services.CoroBotInterfaceBoard
{
    public sealed class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotinterfaceboard.html";
    }

    /// <summary>
    /// The interface kit's inputs and outputs: analog sensor values (0 to 1000, 1000 = 5 V), digital inputs and
    /// digital outputs.
    /// </summary>
    [DataContract]
    public class CoroBotInterfaceBoardState
    {
        [DataMember]
        public int[] AnalogInputs { get; set; } = new int[Phidgets.InterfaceKit.Count];

        [DataMember]
        public bool[] DigitalInputs { get; set; } = new bool[Phidgets.InterfaceKit.Count];

        [DataMember]
        public bool[] DigitalOutputs { get; set; } = new bool[Phidgets.InterfaceKit.Count];
    }

    [DataContract]
    public class SensorChangeMessage
    {
        [DataMember]
        public int SensorPort { get; set; }

        [DataMember]
        public int SensorValue { get; set; }
    }

    [DataContract]
    public class InputChangeMessage
    {
        [DataMember]
        public int InputPort { get; set; }

        [DataMember]
        public bool InputValue { get; set; }
    }

    [DataContract]
    public class OutputChangeMessage
    {
        [DataMember]
        public int OutputPort { get; set; }

        [DataMember]
        public bool OutputValue { get; set; }
    }

    [DataContract]
    public class SetOutputMessage
    {
        [DataMember]
        public int OutputPort { get; set; }

        [DataMember]
        public bool OutputValue { get; set; }
    }

    public class CoroBotInterfaceBoardOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe, SensorChange, InputChange, OutputChange, SetOutput>
    {
    }

    public class Get : Get<GetRequestType, PortSet<CoroBotInterfaceBoardState, Fault>>
    {
    }

    public class Replace : Replace<CoroBotInterfaceBoardState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
    }

    /// <summary>An analog input changed (posted by the board itself and sent to subscribers).</summary>
    public class SensorChange : Replace<SensorChangeMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
    }

    /// <summary>A digital input changed (posted by the board itself and sent to subscribers).</summary>
    public class InputChange : Replace<InputChangeMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
    }

    /// <summary>A digital output changed (posted by the board itself and sent to subscribers).</summary>
    public class OutputChange : Replace<OutputChangeMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
    }

    /// <summary>Sets a digital output.</summary>
    public class SetOutput : Replace<SetOutputMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
    }

    /// <summary>
    /// Reads a Phidgets interface kit: its input changes update the state and go to the subscribers (the
    /// battery, IR and gripper sensor services read their analog inputs from here).
    /// </summary>
    [DisplayName("CoroBot Interface Board")]
    [Description("Reads the analog and digital inputs of the CoroBot's interface board and sets its digital outputs.")]
    [Contract(Contract.Identifier)]
    public class CoroBotInterfaceBoardService : DsspServiceBase
    {
        private CoroBotInterfaceBoardState _state = new CoroBotInterfaceBoardState();

        [ServicePort("/corobotinterfaceboard", AllowMultipleInstances = false)]
        private CoroBotInterfaceBoardOperations _mainPort = new CoroBotInterfaceBoardOperations();

        [Partner("SubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

        private Phidgets.InterfaceKit _kit = new Phidgets.InterfaceKit();

        public CoroBotInterfaceBoardService(DsspServiceCreationPort creationPort) : base(creationPort)
        {
        }

        protected override void Start()
        {
            base.Start();
            // The kit's events come on its own thread; they are posted here so that the exclusive
            // handlers below change the state one at a time.
            _kit.SensorChange += delegate(object sender, Phidgets.Events.SensorChangeEventArgs e)
            {
                _mainPort.Post(new SensorChange { Body = new SensorChangeMessage { SensorPort = e.Index, SensorValue = e.Value } });
            };
            _kit.InputChange += delegate(object sender, Phidgets.Events.InputChangeEventArgs e)
            {
                _mainPort.Post(new InputChange { Body = new InputChangeMessage { InputPort = e.Index, InputValue = e.Value } });
            };
            _kit.OutputChange += delegate(object sender, Phidgets.Events.OutputChangeEventArgs e)
            {
                _mainPort.Post(new OutputChange { Body = new OutputChangeMessage { OutputPort = e.Index, OutputValue = e.Value } });
            };
            _kit.open(-1);
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            httpGet.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _state));
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ReplaceHandler(Replace replace)
        {
            // The state mirrors the board; a Replace is acknowledged without changing it.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;
            yield return Arbiter.Choice(
                SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    // A new subscriber gets all the inputs at once, and each analog input as its change, so
                    // that a subscriber reading only sensor changes starts from the current values.
                    SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
                    for (int i = 0; i < _state.AnalogInputs.Length; i++)
                        SendNotification<SensorChange>(_submgrPort, request.Subscriber, new SensorChangeMessage { SensorPort = i, SensorValue = _state.AnalogInputs[i] });
                },
                delegate(Exception e)
                {
                    LogError(e);
                });
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> SensorChangeHandler(SensorChange change)
        {
            _state.AnalogInputs[change.Body.SensorPort] = change.Body.SensorValue;
            SendNotification<SensorChange>(_submgrPort, change.Body);
            change.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> InputChangeHandler(InputChange change)
        {
            _state.DigitalInputs[change.Body.InputPort] = change.Body.InputValue;
            SendNotification<InputChange>(_submgrPort, change.Body);
            change.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> OutputChangeHandler(OutputChange change)
        {
            _state.DigitalOutputs[change.Body.OutputPort] = change.Body.OutputValue;
            SendNotification<OutputChange>(_submgrPort, change.Body);
            change.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> SetOutputHandler(SetOutput setOutput)
        {
            // The kit reports the change back as an OutputChange.
            _kit.SetOutput(setOutput.Body.OutputPort, setOutput.Body.OutputValue);
            setOutput.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }
    }
}
