// Stand-in for the 2008 DSS runtime's service base class (Microsoft.Dss.ServiceModel.DsspServiceBase) and its
// system services: subscription manager, constructor and directory. Only the members the project's code uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.Constructor;
using Microsoft.Dss.Services.Directory;
using Microsoft.Dss.Services.SubscriptionManager;
using W3C.Soap;

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    public abstract partial class DsspServiceBase
    {
        private Interleave _mainInterleave;

        protected DsspServiceBase(DsspServiceCreationPort creationPort)
        {
            ServiceInfo = new ServiceInfoType();
        }

        /// <summary>The service's record: its URI, contract and the partner list it was created with.</summary>
        public ServiceInfoType ServiceInfo { get; internal set; }

        public ServiceEnvironment Environment
        {
            get { return DssNode.Instance.Environment; }
        }

        public ConstructorPort ConstructorPort
        {
            get { return DssNode.Instance.ConstructorPort; }
        }

        public DirectoryPort DirectoryPort
        {
            get { return DssNode.Instance.DirectoryPort; }
        }

        protected Interleave MainPortInterleave
        {
            get { return _mainInterleave; }
        }

        /// <summary>Registers every [ServiceHandler] method on the main and alternate ports, and enters the directory.</summary>
        protected virtual void Start()
        {
            // Unlike the runtime's Start, which also inserts the service into the directory, this
            // stub only activates the handlers, so the directory gets no record from it.
            ActivateDsspOperationHandlers();
        }

        internal void StartService()
        {
            Start();
        }

        protected void ActivateDsspOperationHandlers()
        {
            if (_mainInterleave != null)
                return;
            List<ReceiverTask> teardown = new List<ReceiverTask>();
            List<ReceiverTask> exclusive = new List<ReceiverTask>();
            List<ReceiverTask> concurrent = new List<ReceiverTask>();
            List<IPortSet> ports = DssNode.Instance.PortsOf(this);
            Dictionary<IPort, bool> handled = new Dictionary<IPort, bool>();
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                ServiceHandlerAttribute attribute = (ServiceHandlerAttribute)Attribute.GetCustomAttribute(method, typeof(ServiceHandlerAttribute), true);
                ParameterInfo[] parameters = method.GetParameters();
                if (attribute == null || parameters.Length != 1)
                    continue;
                // A handler serves the first port (the main port, then the alternate ones) that takes its operation.
                IPort typed = ports.Select(port => FindPort(port, parameters[0].ParameterType)).FirstOrDefault(port => port != null);
                if (typed == null)
                    continue;
                ReceiverTask receiver = MakeReceiver(typed, parameters[0].ParameterType, method);
                if (attribute.Behavior == ServiceHandlerBehavior.Teardown)
                    teardown.Add(receiver);
                else if (attribute.Behavior == ServiceHandlerBehavior.Exclusive)
                    exclusive.Add(receiver);
                else
                    concurrent.Add(receiver);
                handled[typed] = true;
            }
            foreach (IPortSet port in ports)
            {
                IPort lookup = FindPort(port, typeof(DsspDefaultLookup));
                if (lookup != null && !handled.ContainsKey(lookup))
                    concurrent.Add(Arbiter.Receive<DsspDefaultLookup>(true, (Port<DsspDefaultLookup>)lookup, DefaultLookupHandler));
                IPort drop = FindPort(port, typeof(DsspDefaultDrop));
                if (drop != null && !handled.ContainsKey(drop))
                    teardown.Add(Arbiter.Receive<DsspDefaultDrop>(true, (Port<DsspDefaultDrop>)drop, DefaultDropHandler));
            }
            _mainInterleave = new Interleave(new TeardownReceiverGroup(teardown.ToArray()),
                new ExclusiveReceiverGroup(exclusive.ToArray()), new ConcurrentReceiverGroup(concurrent.ToArray()));
            _mainInterleave.Run(null);
        }

        private static IPort FindPort(IPortSet portSet, Type itemType)
        {
            foreach (IPort port in portSet.Ports)
            {
                if (port.GetType().GetGenericArguments()[0] == itemType)
                    return port;
            }
            return null;
        }

        private ReceiverTask MakeReceiver(IPort port, Type operation, MethodInfo method)
        {
            MethodInfo make = typeof(DsspServiceBase).GetMethod("MakeTypedReceiver", BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(operation);
            return (ReceiverTask)make.Invoke(this, new object[] { port, method });
        }

        private ReceiverTask MakeTypedReceiver<T>(Port<T> port, MethodInfo method)
        {
            if (typeof(IEnumerator<ITask>).IsAssignableFrom(method.ReturnType))
                return Arbiter.ReceiveWithIterator<T>(true, port, delegate(T message) { return (IEnumerator<ITask>)Invoke(method, message); });
            return Arbiter.Receive<T>(true, port, delegate(T message) { Invoke(method, message); });
        }

        /// <summary>Runs a handler; an exception it throws faults the operation, as the runtime does.</summary>
        private object Invoke(MethodInfo method, object message)
        {
            try
            {
                return method.Invoke(this, new object[] { message });
            }
            catch (TargetInvocationException e)
            {
                LogError("Handler " + method.Name + " failed: " + e.InnerException);
                DsspOperation operation = message as DsspOperation;
                if (operation != null && operation.GetResponsePort() != null)
                    operation.GetResponsePort().TryPostUnknownType(Fault.FromException(e.InnerException));
                return null;
            }
        }

        public void DefaultLookupHandler(DsspDefaultLookup lookup)
        {
            lookup.ResponsePort.Post(new LookupResponse { Service = ServiceInfo.Service, Contract = ServiceInfo.Contract });
        }

        public void DefaultDropHandler(DsspDefaultDrop drop)
        {
            DssNode.Instance.Remove(this);
            drop.ResponsePort.Post(DefaultDropResponseType.Instance);
        }

        protected void Activate(params ITask[] tasks)
        {
            foreach (ITask task in tasks)
                task.Run(null);
        }

        protected void Spawn(Handler handler)
        {
            TaskRunner.Queue(delegate { handler(); });
        }

        protected void Spawn<T0>(T0 parameter, Handler<T0> handler)
        {
            TaskRunner.Queue(delegate { handler(parameter); });
        }

        protected void SpawnIterator(IteratorHandler handler)
        {
            TaskRunner.Queue(delegate { TaskRunner.RunIterator(handler(), null); });
        }

        protected void SpawnIterator<T0>(T0 parameter, IteratorHandler<T0> handler)
        {
            TaskRunner.Queue(delegate { TaskRunner.RunIterator(handler(parameter), null); });
        }

        protected void SpawnIterator<T0, T1>(T0 parameter0, T1 parameter1, IteratorHandler<T0, T1> handler)
        {
            TaskRunner.Queue(delegate { TaskRunner.RunIterator(handler(parameter0, parameter1), null); });
        }

        protected void SpawnIterator<T0, T1, T2>(T0 parameter0, T1 parameter1, T2 parameter2, IteratorHandler<T0, T1, T2> handler)
        {
            TaskRunner.Queue(delegate { TaskRunner.RunIterator(handler(parameter0, parameter1, parameter2), null); });
        }

        /// <summary>A port that receives the current time once, after the given milliseconds.</summary>
        protected Port<DateTime> TimeoutPort(int milliseconds)
        {
            Port<DateTime> port = new Port<DateTime>();
            Timer timer = null;
            timer = new Timer(delegate
            {
                port.Post(DateTime.Now);
                timer.Dispose();
            }, null, Timeout.Infinite, Timeout.Infinite);
            // Started once timer is set: with 0 ms the callback may run before the constructor returns.
            timer.Change(Math.Max(0, milliseconds), Timeout.Infinite);
            return port;
        }

        /// <summary>A port set of type T whose posts reach the service at the given URI, converted to its types.</summary>
        protected T ServiceForwarder<T>(string uri) where T : IPortSet, new()
        {
            return DssNode.Instance.Forwarder<T>(uri);
        }

        protected T ServiceForwarder<T>(Uri uri) where T : IPortSet, new()
        {
            return DssNode.Instance.Forwarder<T>(uri.ToString());
        }

        /// <summary>Adds the subscriber to the subscription manager; replies to the subscriber, then signals success.</summary>
        protected SuccessFailurePort SubscribeHelper(SubscriptionManagerPort submgrPort, SubscribeRequestType request, IPortSet responsePort)
        {
            SuccessFailurePort result = new SuccessFailurePort();
            InsertSubscription insert = new InsertSubscription(new InsertSubscriptionMessageType(request));
            submgrPort.Post(insert);
            Activate(Arbiter.Choice(insert.ResponsePort,
                delegate(SubscribeResponseType response)
                {
                    responsePort.TryPostUnknownType(response);
                    result.Post(SuccessResult.Instance);
                },
                delegate(Fault fault)
                {
                    responsePort.TryPostUnknownType(fault);
                    result.Post(new Exception(fault.ToString()));
                }));
            return result;
        }

        protected void SendNotification<T>(SubscriptionManagerPort submgrPort, object body) where T : DsspOperation, new()
        {
            SendNotification<T>(submgrPort, null, body);
        }

        protected void SendNotification<T>(SubscriptionManagerPort submgrPort, string subscriber, object body) where T : DsspOperation, new()
        {
            submgrPort.Post(new Submit(new SubmitRequestType(subscriber, typeof(T).Name, body)));
        }

        protected void SendNotification(SubscriptionManagerPort submgrPort, DsspOperation operation)
        {
            submgrPort.Post(new Submit(new SubmitRequestType(null, operation.GetType().Name, operation.GetBody())));
        }

        /// <summary>Creates a service by contract (with partners) through the constructor.</summary>
        protected DsspResponsePort<CreateResponse> CreateService(string contract, params PartnerType[] partners)
        {
            ServiceInfoType info = new ServiceInfoType(contract);
            if (partners != null)
                info.PartnerList.AddRange(partners);
            Create create = new Create(info);
            ConstructorPort.Post(create);
            return create.ResponsePort;
        }

        protected void LogInfo(string message) { DssNode.Log("INFO", this, message); }
        protected void LogInfo(object category, string message) { DssNode.Log("INFO", this, message); }
        protected void LogWarning(string message) { DssNode.Log("WARNING", this, message); }
        protected void LogWarning(object category, string message) { DssNode.Log("WARNING", this, message); }
        protected void LogError(string message) { DssNode.Log("ERROR", this, message); }
        protected void LogError(object category, string message) { DssNode.Log("ERROR", this, message); }
        protected void LogError(Exception exception) { DssNode.Log("ERROR", this, exception == null ? "" : exception.ToString()); }
        protected void LogError(Fault fault) { DssNode.Log("ERROR", this, fault == null ? "" : fault.ToString()); }
        protected void LogError(string message, Exception exception) { DssNode.Log("ERROR", this, message + " " + exception); }
        protected void LogError(string message, Fault fault) { DssNode.Log("ERROR", this, message + " " + fault); }
    }
}

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    /// <summary>Log categories; the stand-in writes every category to the console.</summary>
    public enum LogGroups
    {
        Console,
        Activation
    }
}

namespace Microsoft.Dss.Services.SubscriptionManager
{
    using Microsoft.Dss.ServiceModel.DsspServiceBase;

    public sealed class Contract
    {
        public const string Identifier = "http://schemas.microsoft.com/xw/2005/01/subscriptionmanager.html";
    }

    public class InsertSubscriptionMessageType
    {
        public InsertSubscriptionMessageType() { }
        public InsertSubscriptionMessageType(SubscribeRequestType request) { Request = request; }
        public SubscribeRequestType Request { get; set; }
    }

    public class InsertSubscription : Insert<InsertSubscriptionMessageType, DsspResponsePort<SubscribeResponseType>>
    {
        public InsertSubscription() { }
        public InsertSubscription(InsertSubscriptionMessageType body) : base(body) { }
    }

    public class DeleteSubscription : Delete<SubscribeRequestType, DsspResponsePort<DefaultDeleteResponseType>>
    {
        public DeleteSubscription() { }
        public DeleteSubscription(SubscribeRequestType body) : base(body) { }
    }

    /// <summary>A notification: the operation (by name) and its body, for every subscriber or for one.</summary>
    public class SubmitRequestType
    {
        public SubmitRequestType() { }

        public SubmitRequestType(string subscriber, string operationName, object body)
        {
            Subscriber = subscriber;
            OperationName = operationName;
            Body = body;
        }

        public string Subscriber { get; set; }
        public string OperationName { get; set; }
        public object Body { get; set; }
    }

    /// <summary>Sends a notification: the subscribers get the operation of their port named after the action.</summary>
    public class Submit : Submit<SubmitRequestType, DsspResponsePort<DefaultSubmitResponseType>>
    {
        public Submit() { }
        public Submit(SubmitRequestType body) : base(body) { }
        public Submit(object body, DsspActions action) : this(null, action, body, null) { }

        public Submit(string subscriber, DsspActions action, object body, string[] typeFilter)
            : base(new SubmitRequestType(subscriber, action.ToString().Replace("Request", ""), body))
        {
        }
    }

    public class SubscriptionManagerPort : PortSet<DsspDefaultLookup, DsspDefaultDrop, InsertSubscription, DeleteSubscription, Submit>
    {
    }

    /// <summary>Keeps one service's subscribers and sends them its notifications, converted to their port's types.</summary>
    [Contract(Contract.Identifier)]
    public class SubscriptionManagerService : DsspServiceBase
    {
        private readonly List<SubscribeRequestType> _subscribers = new List<SubscribeRequestType>();

        [ServicePort("/subscriptionmanager", AllowMultipleInstances = true)]
        private SubscriptionManagerPort _mainPort = new SubscriptionManagerPort();

        public SubscriptionManagerService(DsspServiceCreationPort creationPort) : base(creationPort) { }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public void InsertHandler(InsertSubscription insert)
        {
            SubscribeRequestType request = insert.Body.Request;
            _subscribers.RemoveAll(delegate(SubscribeRequestType s) { return s.Subscriber == request.Subscriber; });
            _subscribers.Add(request);
            insert.ResponsePort.Post(new SubscribeResponseType { Subscriber = request.Subscriber, SubscriptionManager = ServiceInfo.Service });
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public void DeleteHandler(DeleteSubscription delete)
        {
            _subscribers.RemoveAll(delegate(SubscribeRequestType s) { return s.Subscriber == delete.Body.Subscriber; });
            delete.ResponsePort.Post(DefaultDeleteResponseType.Instance);
        }

        // Exclusive: a subscriber gets the notifications in the order they were sent.
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public void SubmitHandler(Submit submit)
        {
            SubmitRequestType message = submit.Body;
            foreach (SubscribeRequestType subscriber in _subscribers.ToArray())
            {
                if (message.Subscriber != null && message.Subscriber != subscriber.Subscriber)
                    continue;
                if (subscriber.TypeFilter != null && subscriber.TypeFilter.Count > 0 && !subscriber.TypeFilter.Contains(message.OperationName))
                    continue;
                if (!DssNode.Instance.Notify(subscriber.Subscriber, message.OperationName, message.Body))
                    _subscribers.Remove(subscriber);
            }
            submit.ResponsePort.Post(DefaultSubmitResponseType.Instance);
        }
    }
}

namespace Microsoft.Dss.Services.Constructor
{
    public class Create : DsspOperation<ServiceInfoType, DsspResponsePort<CreateResponse>>
    {
        public Create() { }
        public Create(ServiceInfoType body) : base(body) { }
        public Create(ServiceInfoType body, DsspResponsePort<CreateResponse> responsePort) : base(body, responsePort) { }
    }

    /// <summary>Creates services by contract, with a partner list.</summary>
    public class ConstructorPort : PortSet<DsspDefaultLookup, Create>
    {
    }
}

namespace Microsoft.Dss.Services.Directory
{
    [DataContract]
    public class QueryRequestType
    {
        public QueryRequestType() { }
        public QueryRequestType(ServiceInfoType service) { Service = service; }

        [DataMember]
        public ServiceInfoType Service { get; set; }
    }

    [DataContract]
    public class QueryResponseType
    {
        [DataMember]
        public ServiceInfoType[] RecordList { get; set; }
    }

    public class Query : Query<QueryRequestType, DsspResponsePort<QueryResponseType>>
    {
        public Query() { }
        public Query(QueryRequestType body) : base(body) { }
        public Query(QueryRequestType body, DsspResponsePort<QueryResponseType> responsePort) : base(body, responsePort) { }
    }

    /// <summary>Finds services by contract (or by URI) among those the node runs.</summary>
    public class DirectoryPort : PortSet<DsspDefaultLookup, Query>
    {
    }
}
