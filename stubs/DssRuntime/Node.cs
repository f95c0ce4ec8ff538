// Stand-in for the 2008 DSS runtime's node: loads the assemblies beside it, registers their transforms, creates
// services by contract (with partners by creation policy), forwards operations across proxy and service types,
// delivers notifications, serves the services over HTTP and answers directory and constructor requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Services.Constructor;
using Microsoft.Dss.Services.Directory;
using W3C.Soap;

namespace Microsoft.Dss.Hosting
{
    public partial class DssNode
    {
        private class ServiceRecord
        {
            public DsspServiceBase Service;
            public string Path;
            public string Contract;
            public IPortSet Port;
        }

        private static DssNode _instance;
        private static readonly object _logLock = new object();

        private readonly object _lock = new object();
        private readonly List<ServiceRecord> _records = new List<ServiceRecord>();
        private readonly Dictionary<string, Type> _serviceTypes = new Dictionary<string, Type>();
        private readonly Dictionary<string, IPort> _notificationPorts = new Dictionary<string, IPort>();
        private readonly Dictionary<string, KeyValuePair<Assembly, string>> _resources = new Dictionary<string, KeyValuePair<Assembly, string>>(StringComparer.OrdinalIgnoreCase);
        private HttpListener _listener;

        public int HttpPort { get; private set; }
        public ServiceEnvironment Environment { get; private set; }
        public ConstructorPort ConstructorPort { get; private set; }
        public DirectoryPort DirectoryPort { get; private set; }

        public static DssNode Instance
        {
            get { return _instance; }
        }

        public string BaseUri
        {
            get { return "http://localhost:" + HttpPort; }
        }

        /// <summary>Starts the node: loads the assemblies of the folder, registers transforms, serves HTTP.</summary>
        public static DssNode Start(int httpPort, string assemblyFolder)
        {
            if (_instance != null)
                return _instance;
            ThreadPool.SetMinThreads(64, 64);
            DssNode node = new DssNode();
            node.HttpPort = httpPort;
            node.Environment = new ServiceEnvironment();
            node.ConstructorPort = new ConstructorPort();
            node.DirectoryPort = new DirectoryPort();
            _instance = node;
            Arbiter.Receive<Create>(true, node.ConstructorPort, node.CreateHandler).Run(null);
            Arbiter.Receive<Query>(true, node.DirectoryPort, node.QueryHandler).Run(null);
            // The directory is a service of the node too, so that a forwarder to its URI reaches it.
            node._records.Add(new ServiceRecord { Path = "/directory", Contract = "http://schemas.microsoft.com/xw/2004/10/directory.html", Port = node.DirectoryPort });
            node.LoadAssemblies(assemblyFolder);
            node.StartHttp();
            return node;
        }

        public static void Log(string level, DsspServiceBase service, string message)
        {
            string source = service == null ? "node" : (service.ServiceInfo.Service ?? service.GetType().Name);
            lock (_logLock)
                Console.WriteLine("[{0:HH:mm:ss.fff}] {1} {2}: {3}", DateTime.Now, level, source, message);
        }

        private void LoadAssemblies(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")).OrderBy(f => f))
            {
                Assembly assembly;
                Type[] types;
                try
                {
                    assembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue;
                }
                int transforms = 0;
                foreach (Type type in types)
                {
                    if (type.IsSubclassOf(typeof(TransformBase)))
                    {
                        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                        transforms++;
                    }
                    else if (type.IsSubclassOf(typeof(DsspServiceBase)) && !type.IsAbstract)
                    {
                        ContractAttribute contract = (ContractAttribute)Attribute.GetCustomAttribute(type, typeof(ContractAttribute));
                        if (contract != null)
                            _serviceTypes[contract.Identifier] = type;
                    }
                }
                if (transforms > 0)
                    Log("INFO", null, "Registered the transforms of " + Path.GetFileName(file));
            }
        }

        /// <summary>Creates the services a manifest lists, with their partner lists.</summary>
        public void LoadManifest(string path)
        {
            XmlDocument document = new XmlDocument();
            document.Load(path);
            foreach (XmlElement record in document.GetElementsByTagName("ServiceRecordType", "*"))
            {
                ServiceInfoType info = new ServiceInfoType(Child(record, "Contract"), Child(record, "Service"));
                foreach (XmlElement partner in record.GetElementsByTagName("Partner", "*"))
                {
                    string name = Child(partner, "Name") ?? "";
                    info.PartnerList.Add(new PartnerType(Child(partner, "Service"), Child(partner, "Contract"),
                        new XmlQualifiedName(name.Substring(name.LastIndexOf(':') + 1))));
                }
                try
                {
                    CreateService(info);
                }
                catch (Exception e)
                {
                    Log("ERROR", null, "Could not create " + info.Contract + ": " + e.Message);
                }
            }
        }

        private static string Child(XmlElement element, string localName)
        {
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement && child.LocalName == localName)
                    return child.InnerText.Trim();
            }
            return null;
        }

        #region Services

        /// <summary>Creates a service by contract: partners first, then its ports and resources, then Start.</summary>
        public string CreateService(ServiceInfoType info)
        {
            Type type;
            lock (_lock)
            {
                if (!_serviceTypes.TryGetValue(info.Contract ?? "", out type))
                    throw new InvalidOperationException("No service implements the contract " + info.Contract);
            }
            Monitor.Enter(_createLock);
            try
            {
                DsspServiceBase service = (DsspServiceBase)Activator.CreateInstance(type, new DsspServiceCreationPort());
                FieldInfo mainField;
                ServicePortAttribute mainAttribute = MainPort(type, out mainField);
                string path = FreePath(info.Service != null ? new Uri(new Uri(BaseUri), info.Service).AbsolutePath : mainAttribute.Path ?? "/" + type.Name.ToLowerInvariant(), mainAttribute.AllowMultipleInstances);
                service.ServiceInfo = new ServiceInfoType(info.Contract, BaseUri + path);
                if (info.PartnerList != null)
                    service.ServiceInfo.PartnerList.AddRange(info.PartnerList);
                foreach (FieldInfo field in Fields(type))
                {
                    PartnerAttribute partner = (PartnerAttribute)Attribute.GetCustomAttribute(field, typeof(PartnerAttribute));
                    if (partner != null)
                        SetPartner(service, field, partner, info.PartnerList);
                    EmbeddedResourceAttribute resource = (EmbeddedResourceAttribute)Attribute.GetCustomAttribute(field, typeof(EmbeddedResourceAttribute));
                    if (resource != null)
                        field.SetValue(service, ResourcePath(type.Assembly, resource.Name, service));
                }
                List<ServiceRecord> records = new List<ServiceRecord>();
                records.Add(new ServiceRecord { Service = service, Path = path, Contract = info.Contract, Port = (IPortSet)mainField.GetValue(service) });
                foreach (FieldInfo field in Fields(type))
                {
                    AlternateServicePortAttribute alternate = (AlternateServicePortAttribute)Attribute.GetCustomAttribute(field, typeof(AlternateServicePortAttribute));
                    if (alternate != null)
                        records.Add(new ServiceRecord { Service = service, Path = FreePath(alternate.Path, true), Contract = alternate.AlternateContract, Port = (IPortSet)field.GetValue(service) });
                }
                // A contract the class names as alternate, with no port of its own, is served by the main port.
                foreach (AlternateContractAttribute alternate in Attribute.GetCustomAttributes(type, typeof(AlternateContractAttribute)))
                {
                    if (!records.Any(r => r.Contract == alternate.Identifier))
                        records.Add(new ServiceRecord { Service = service, Path = path, Contract = alternate.Identifier, Port = records[0].Port });
                }
                lock (_lock)
                    _records.AddRange(records);
                try
                {
                    service.StartService();
                }
                catch (Exception e)
                {
                    Log("ERROR", service, "Start failed: " + e);
                }
                Log("INFO", service, "Service started (" + info.Contract + ")");
                return service.ServiceInfo.Service;
            }
            finally
            {
                Monitor.Exit(_createLock);
            }
        }

        private readonly object _createLock = new object();

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(DsspServiceBase); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
            }
        }

        private static ServicePortAttribute MainPort(Type type, out FieldInfo mainField)
        {
            foreach (FieldInfo field in Fields(type))
            {
                ServicePortAttribute attribute = (ServicePortAttribute)Attribute.GetCustomAttribute(field, typeof(ServicePortAttribute));
                if (attribute != null)
                {
                    mainField = field;
                    return attribute;
                }
            }
            throw new InvalidOperationException(type.FullName + " has no [ServicePort] field");
        }

        private string FreePath(string path, bool allowMultipleInstances)
        {
            if (!path.StartsWith("/"))
                path = "/" + path;
            lock (_lock)
            {
                if (Find(path) == null)
                    return path;
                if (!allowMultipleInstances)
                    throw new InvalidOperationException("A service already runs at " + path + " and allows one instance only");
                for (int i = 1; ; i++)
                {
                    if (Find(path + "/" + i) == null)
                        return path + "/" + i;
                }
            }
        }

        private ServiceRecord Find(string path)
        {
            lock (_lock)
                return _records.FirstOrDefault(r => string.Equals(r.Path, path.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
        }

        private ServiceRecord Resolve(string uri)
        {
            Uri parsed;
            if (!Uri.TryCreate(new Uri(BaseUri), uri, out parsed))
                return null;
            // Only URIs that point at this node's own localhost port resolve. Any other host or
            // port gives null, so in this stub an operation sent to a service on another node
            // fails with UnknownEntry, whereas the DSS runtime sends it across the network to that
            // node.
            if (parsed.IsLoopback || parsed.Host == "localhost")
            {
                if (parsed.Port == HttpPort)
                    return Find(parsed.AbsolutePath);
            }
            return null;
        }

        private string FindByContract(string contract)
        {
            lock (_lock)
            {
                ServiceRecord record = _records.FirstOrDefault(r => r.Contract == contract);
                return record == null ? null : BaseUri + record.Path;
            }
        }

        private void SetPartner(DsspServiceBase service, FieldInfo field, PartnerAttribute partner, List<PartnerType> partnerList)
        {
            PartnerType entry = partnerList == null ? null : partnerList.FirstOrDefault(p => p.Name != null && string.Equals(p.Name.Name, partner.Name, StringComparison.OrdinalIgnoreCase));
            string contract = entry != null && entry.Contract != null ? entry.Contract : partner.Contract;
            string uri = null;
            try
            {
                if (entry != null && entry.Service != null && Resolve(entry.Service) != null)
                    uri = entry.Service;
                else if (partner.CreationPolicy == PartnerCreationPolicy.UseExisting)
                    uri = FindByContract(contract);
                else if (partner.CreationPolicy == PartnerCreationPolicy.UseExistingOrCreate)
                    uri = FindByContract(contract) ?? CreateService(new ServiceInfoType(contract, entry == null ? null : entry.Service));
                else
                    uri = CreateService(new ServiceInfoType(contract, entry == null ? null : entry.Service));
            }
            catch (Exception e)
            {
                Log("ERROR", service, "Partner " + partner.Name + " (" + contract + "): " + e.Message);
            }
            if (uri == null)
            {
                if (!partner.Optional)
                    Log("ERROR", service, "Partner " + partner.Name + " (" + contract + ") not found");
                return;
            }
            if (entry != null)
                service.ServiceInfo.PartnerList.Remove(entry);
            service.ServiceInfo.PartnerList.Add(new PartnerType(uri, contract, new XmlQualifiedName(partner.Name)));
            if (typeof(IPortSet).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                field.SetValue(service, Forwarder(field.FieldType, uri));
        }

        private string ResourcePath(Assembly assembly, string name, DsspServiceBase service)
        {
            if (assembly.GetManifestResourceInfo(name) == null)
            {
                Log("ERROR", service, "Embedded resource not found: " + name);
                return null;
            }
            string path = "/resources/" + assembly.GetName().Name + "/" + name;
            lock (_lock)
                _resources[path] = new KeyValuePair<Assembly, string>(assembly, name);
            return path;
        }

        /// <summary>The main and alternate ports of a running service.</summary>
        public List<IPortSet> PortsOf(DsspServiceBase service)
        {
            List<IPortSet> ports = new List<IPortSet>();
            foreach (FieldInfo field in Fields(service.GetType()))
            {
                if (Attribute.IsDefined(field, typeof(ServicePortAttribute)) || Attribute.IsDefined(field, typeof(AlternateServicePortAttribute)))
                    ports.Add((IPortSet)field.GetValue(service));
            }
            return ports;
        }

        public void Remove(DsspServiceBase service)
        {
            lock (_lock)
                _records.RemoveAll(r => r.Service == service);
            Log("INFO", service, "Service dropped");
        }

        private void CreateHandler(Create create)
        {
            try
            {
                create.ResponsePort.Post(new CreateResponse(CreateService(create.Body)));
            }
            catch (Exception e)
            {
                create.ResponsePort.Post(Fault.FromCodeSubcodeReason(FaultCodes.Receiver, DsspFaultCodes.OperationFailed, e.Message));
            }
        }

        private void QueryHandler(Query query)
        {
            ServiceInfoType wanted = query.Body == null ? null : query.Body.Service;
            List<ServiceInfoType> found = new List<ServiceInfoType>();
            lock (_lock)
            {
                foreach (ServiceRecord record in _records)
                {
                    if (record.Service != null && !record.Service.InDirectory)
                        continue;
                    if (wanted != null && wanted.Contract != null && wanted.Contract != record.Contract)
                        continue;
                    if (wanted != null && wanted.Service != null && Resolve(wanted.Service) != record)
                        continue;
                    found.Add(new ServiceInfoType(record.Contract, BaseUri + record.Path));
                }
            }
            query.ResponsePort.Post(new QueryResponseType { RecordList = found.ToArray() });
        }

        #endregion

        #region Forwarding and conversion

        /// <summary>A port set whose posts go to the service at the URI, converted to that service's types.</summary>
        public T Forwarder<T>(string uri) where T : IPortSet, new()
        {
            return (T)Forwarder(typeof(T), uri);
        }

        private IPortSet Forwarder(Type type, string uri)
        {
            IPortSet forwarder = (IPortSet)Activator.CreateInstance(type);
            foreach (IPort port in forwarder.Ports)
                ((IForwardable)port).SetForward(delegate(object item) { Send(uri, item); });
            return forwarder;
        }

        private void Send(string uri, object item)
        {
            DsspOperation operation = item as DsspOperation;
            ISubscribe subscribe = item as ISubscribe;
            if (subscribe != null && subscribe.NotificationPort != null)
            {
                SubscribeRequestType request = operation.GetBody() as SubscribeRequestType;
                if (request != null && request.Subscriber == null)
                {
                    request.Subscriber = BaseUri + "/notifications/" + Guid.NewGuid().ToString("N");
                    lock (_lock)
                        _notificationPorts[request.Subscriber] = subscribe.NotificationPort;
                    string subscriber = request.Subscriber;
                    if (subscribe.NotificationShutdownPort != null)
                        Arbiter.Receive<Shutdown>(false, subscribe.NotificationShutdownPort, delegate { lock (_lock) _notificationPorts.Remove(subscriber); }).Run(null);
                }
            }
            ServiceRecord record = Resolve(uri);
            if (record == null)
            {
                if (operation != null)
                    Fail(operation, DsspFaultCodes.UnknownEntry, "No service at " + uri);
                return;
            }
            Deliver(record.Port, item);
        }

        /// <summary>Sends a notification (its port's operation of that name) to a subscriber; false when it is gone.</summary>
        public bool Notify(string subscriber, string operationName, object body)
        {
            IPort port;
            lock (_lock)
            {
                if (!_notificationPorts.TryGetValue(subscriber ?? "", out port))
                {
                    ServiceRecord record = Resolve(subscriber ?? "");
                    if (record == null)
                        return false;
                    port = record.Port;
                }
            }
            DeliverAs(port, operationName, body, null, null);
            return true;
        }

        private static Type[] ItemTypes(IPort port)
        {
            PortSet portSet = port as PortSet;
            if (portSet != null)
                return portSet.ItemTypes;
            return new Type[] { port.GetType().GetGenericArguments()[0] };
        }

        /// <summary>
        /// Posts an item to a port of other types: an operation becomes the port's operation of the same name,
        /// its body converted through the registered transforms and its responses converted back.
        /// </summary>
        public static void Deliver(IPort target, object item)
        {
            Type[] types = ItemTypes(target);
            DsspOperation operation = item as DsspOperation;
            if (item == null || types.Any(t => t.IsInstanceOfType(item)))
            {
                target.PostUnknownType(item);
                return;
            }
            if (operation == null)
            {
                foreach (Type type in types)
                {
                    object converted = Convert(item, type);
                    if (converted != null)
                    {
                        target.PostUnknownType(converted);
                        return;
                    }
                }
                Log("ERROR", null, "Cannot deliver a " + item.GetType().FullName + " to a port of " + string.Join(", ", types.Select(t => t.Name)));
                return;
            }
            DsspOperation copy = DeliverAs(target, item.GetType().Name, operation.GetBody(), operation.GetResponsePort(), item as ISubscribe);
            if (copy == null)
                Fail(operation, DsspFaultCodes.ActionNotSupported, "The service has no operation " + item.GetType().Name + " for this body");
        }

        /// <summary>
        /// Posts the target port's operation of the given name with the body converted to its type; its responses
        /// go on to the original response port, converted back. Null when the port has no such operation.
        /// </summary>
        private static DsspOperation DeliverAs(IPort target, string name, object body, IPortSet original, ISubscribe subscribe)
        {
            foreach (Type type in ItemTypes(target).Where(t => t.Name == name && typeof(DsspOperation).IsAssignableFrom(t)))
            {
                DsspOperation copy = (DsspOperation)Activator.CreateInstance(type);
                object convertedBody = Convert(body, copy.BodyType);
                if (body != null && convertedBody == null)
                    continue;
                copy.SetBody(convertedBody);
                if (copy is ISubscribe && subscribe != null)
                    ((ISubscribe)copy).NotificationPort = subscribe.NotificationPort;
                if (original != null && copy.GetResponsePort() != null)
                {
                    foreach (IPort port in copy.GetResponsePort().Ports)
                        ((IForwardable)port).SetForward(delegate(object response) { Deliver(original, response); });
                }
                target.PostUnknownType(copy);
                return copy;
            }
            return null;
        }

        /// <summary>The value as the target type: itself, or what the transform registered for its type gives.</summary>
        public static object Convert(object value, Type target)
        {
            if (value == null)
                return null;
            if (target.IsInstanceOfType(value))
                return value;
            Transform transform = TransformBase.Find(value.GetType());
            if (transform == null)
                return null;
            object converted = transform(value);
            return converted != null && target.IsInstanceOfType(converted) ? converted : null;
        }

        private static void Fail(DsspOperation operation, XmlQualifiedName code, string reason)
        {
            Log("ERROR", null, reason);
            if (operation.GetResponsePort() != null)
                operation.GetResponsePort().TryPostUnknownType(Fault.FromCodeSubcodeReason(FaultCodes.Receiver, code, reason));
        }

        #endregion

        #region HTTP

        private void StartHttp()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://localhost:" + HttpPort + "/");
            _listener.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            _listener.Start();
            Log("INFO", null, "Serving http://127.0.0.1:" + HttpPort + "/");
            Thread thread = new Thread(delegate()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(delegate { Serve(context); });
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void Serve(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                KeyValuePair<Assembly, string> resource;
                bool isResource;
                lock (_lock)
                    isResource = _resources.TryGetValue(path, out resource);
                if (isResource)
                {
                    using (Stream stream = resource.Key.GetManifestResourceStream(resource.Value))
                        Write(context, HttpStatusCode.OK, "text/xml", new StreamReader(stream).ReadToEnd());
                    return;
                }
                if (path == "/" || path.Equals("/directory", StringComparison.OrdinalIgnoreCase))
                {
                    StringBuilder list = new StringBuilder("<ServiceDirectory>");
                    lock (_lock)
                    {
                        foreach (ServiceRecord r in _records)
                            list.AppendFormat("<Service><Uri>{0}</Uri><Contract>{1}</Contract></Service>", SecurityElementEscape(BaseUri + r.Path), SecurityElementEscape(r.Contract));
                    }
                    Write(context, HttpStatusCode.OK, "text/xml", list.Append("</ServiceDirectory>").ToString());
                    return;
                }
                ServiceRecord record = Find(path);
                if (record == null)
                {
                    Write(context, HttpStatusCode.NotFound, "text/plain", "No service at " + path);
                    return;
                }
                DsspOperation operation;
                if (context.Request.HttpMethod == "POST")
                    operation = new HttpPost(new HttpPostRequestType(context));
                else
                    operation = new HttpGet(new HttpGetRequestType(context));
                Func<int, object> wait = Expect(operation.GetResponsePort());
                IForwardable port = record.Port.Ports.OfType<IForwardable>().FirstOrDefault(p => p.GetType().GetGenericArguments()[0] == operation.GetType());
                if (port == null || !port.Handled || !record.Port.TryPostUnknownType(operation))
                {
                    Write(context, HttpStatusCode.MethodNotAllowed, "text/plain", "The service does not take " + operation.GetType().Name);
                    return;
                }
                object response = null;
                // A service may answer the request itself (writing and closing the response).
                for (int waited = 0; response == null && waited < 60000 && !Closed(context.Response); waited += 20)
                    response = wait(20);
                if (response == null && Closed(context.Response))
                    return;
                HttpResponseType http = response as HttpResponseType;
                if (http != null)
                    WriteState(context, http);
                else
                    Write(context, HttpStatusCode.InternalServerError, "text/plain", response == null ? "No response" : response.ToString());
            }
            catch (Exception e)
            {
                Log("ERROR", null, "HTTP " + context.Request.Url + ": " + e.Message);
                try { Write(context, HttpStatusCode.InternalServerError, "text/plain", e.Message); }
                catch (Exception) { }
            }
        }

        private static readonly FieldInfo _disposed = typeof(HttpListenerResponse).GetField("disposed", BindingFlags.NonPublic | BindingFlags.Instance);

        private static bool Closed(HttpListenerResponse response)
        {
            return _disposed != null && (bool)_disposed.GetValue(response);
        }

        private static string SecurityElementEscape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }

        /// <summary>Catches the first item posted to any port of a response port set; the function waits for it.</summary>
        public static Func<int, object> Expect(IPortSet responsePort)
        {
            object result = null;
            ManualResetEvent posted = new ManualResetEvent(false);
            foreach (IPort port in responsePort.Ports)
                ((IForwardable)port).SetForward(delegate(object item) { if (result == null) result = item; posted.Set(); });
            return delegate(int milliseconds)
            {
                posted.WaitOne(milliseconds);
                return result;
            };
        }

        private void WriteState(HttpListenerContext context, HttpResponseType http)
        {
            if (http.Body == null)
            {
                Write(context, http.StatusCode, "text/plain", "");
                return;
            }
            StringWriter xml = new Utf8Writer();
            new XmlSerializer(http.Body.GetType()).Serialize(xml, http.Body);
            KeyValuePair<Assembly, string> resource = default(KeyValuePair<Assembly, string>);
            bool hasTransform;
            lock (_lock)
                hasTransform = http.MediaResource != null && _resources.TryGetValue(http.MediaResource, out resource);
            if (!hasTransform)
            {
                Write(context, http.StatusCode, "text/xml", xml.ToString());
                return;
            }
            XslCompiledTransform transform = new XslCompiledTransform();
            using (Stream stream = resource.Key.GetManifestResourceStream(resource.Value))
                transform.Load(XmlReader.Create(stream));
            StringWriter html = new Utf8Writer();
            transform.Transform(XmlReader.Create(new StringReader(xml.ToString())), null, html);
            Write(context, http.StatusCode, "text/html", html.ToString());
        }

        private class Utf8Writer : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        private static void Write(HttpListenerContext context, HttpStatusCode status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        #endregion
    }
}
