// Stand-in for the 2008 CCR runtime (Microsoft.Ccr.Core, Microsoft.Ccr.Core.Arbiters): ports, port sets,
// one-shot and persistent receivers, choices, iterator handlers and interleaves (teardown, exclusive and
// concurrent groups), run on the .NET thread pool. Only the members the project's code uses.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Ccr.Core
{
    public delegate void Handler();
    public delegate void Handler<T0>(T0 parameter0);
    public delegate void Handler<T0, T1>(T0 parameter0, T1 parameter1);
    public delegate IEnumerator<ITask> IteratorHandler();
    public delegate IEnumerator<ITask> IteratorHandler<T0>(T0 parameter0);
    public delegate IEnumerator<ITask> IteratorHandler<T0, T1>(T0 parameter0, T1 parameter1);
    public delegate IEnumerator<ITask> IteratorHandler<T0, T1, T2>(T0 parameter0, T1 parameter1, T2 parameter2);

    /// <summary>A unit of work; done is called once its handler (and any iterator it started) has finished.</summary>
    public interface ITask
    {
        void Run(Action done);
    }

    public interface IPort
    {
        void PostUnknownType(object item);
        bool TryPostUnknownType(object item);
    }

    public interface IPortSet : IPort
    {
        ICollection<IPort> Ports { get; }
    }

    /// <summary>Runs handlers and iterators on the thread pool.</summary>
    public static class TaskRunner
    {
        public static void Queue(Action work)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try { work(); }
                catch (Exception e) { Console.Error.WriteLine("Unhandled exception in a CCR handler: " + e); }
            });
        }

        /// <summary>Steps an iterator; each yielded task is run and the iterator resumes when that task is done.</summary>
        public static void RunIterator(IEnumerator<ITask> iterator, Action done)
        {
            while (true)
            {
                bool more;
                try { more = iterator != null && iterator.MoveNext(); }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Unhandled exception in a CCR iterator: " + e);
                    more = false;
                }
                if (!more)
                {
                    if (done != null) done();
                    return;
                }
                ITask task = iterator.Current;
                if (task == null)
                    continue;
                task.Run(delegate { Queue(delegate { RunIterator(iterator, done); }); });
                return;
            }
        }
    }

    /// <summary>Lets the node turn a port into a forwarder: every posted item goes to the given action.</summary>
    internal interface IForwardable
    {
        void SetForward(Action<object> forward);

        /// <summary>Whether a receiver (a handler) is registered on the port.</summary>
        bool Handled { get; }
    }

    public class Port<T> : IPort, IForwardable
    {
        private readonly object _lock = new object();
        private readonly Queue<T> _items = new Queue<T>();
        private readonly List<Receiver<T>> _receivers = new List<Receiver<T>>();

        /// <summary>Set by the node on a forwarder's ports: every posted item goes there instead.</summary>
        internal Action<object> Forward;

        void IForwardable.SetForward(Action<object> forward)
        {
            Forward = forward;
        }

        bool IForwardable.Handled
        {
            get { lock (_lock) return _receivers.Count > 0; }
        }

        public virtual void Post(T item)
        {
            if (Forward != null)
            {
                Forward(item);
                return;
            }
            Receiver<T> chosen = null;
            lock (_lock)
            {
                foreach (Receiver<T> receiver in _receivers)
                {
                    if (receiver.TryAccept(item))
                    {
                        chosen = receiver;
                        break;
                    }
                }
                if (chosen == null)
                    _items.Enqueue(item);
                else if (!chosen.Persistent)
                    _receivers.Remove(chosen);
            }
            if (chosen != null)
                chosen.Dispatch(item);
        }

        public void PostUnknownType(object item)
        {
            Post((T)item);
        }

        public bool TryPostUnknownType(object item)
        {
            if (!(item is T) && item != null)
                return false;
            Post((T)item);
            return true;
        }

        public int ItemCount
        {
            get { lock (_lock) return _items.Count; }
        }

        public bool Test(out T item)
        {
            lock (_lock)
            {
                if (_items.Count > 0)
                {
                    item = _items.Dequeue();
                    return true;
                }
            }
            item = default(T);
            return false;
        }

        public T Test()
        {
            T item;
            Test(out item);
            return item;
        }

        internal void Register(Receiver<T> receiver)
        {
            List<T> accepted = new List<T>();
            lock (_lock)
            {
                int count = _items.Count;
                bool active = true;
                for (int i = 0; i < count; i++)
                {
                    T item = _items.Dequeue();
                    if (active && receiver.TryAccept(item))
                    {
                        accepted.Add(item);
                        active = receiver.Persistent;
                    }
                    else
                    {
                        _items.Enqueue(item);
                    }
                }
                if (active)
                    _receivers.Add(receiver);
            }
            foreach (T item in accepted)
                receiver.Dispatch(item);
        }

        internal void Unregister(Receiver<T> receiver)
        {
            lock (_lock) _receivers.Remove(receiver);
        }
    }

    /// <summary>The untyped base of PortSet&lt;T0..Tn&gt;: posts an item to the first port whose type takes it.</summary>
    public class PortSet : IPortSet
    {
        private readonly IPort[] _ports;

        public PortSet(params IPort[] ports)
        {
            _ports = ports;
        }

        public ICollection<IPort> Ports
        {
            get { return _ports; }
        }

        protected IPort[] PortArray
        {
            get { return _ports; }
        }

        /// <summary>The item types of the ports, in order.</summary>
        public Type[] ItemTypes
        {
            get
            {
                Type[] types = new Type[_ports.Length];
                for (int i = 0; i < types.Length; i++)
                    types[i] = _ports[i].GetType().GetGenericArguments()[0];
                return types;
            }
        }

        public void PostUnknownType(object item)
        {
            if (!TryPostUnknownType(item))
                throw new PortNotFoundException("No port in " + GetType().Name + " takes " + (item == null ? "null" : item.GetType().FullName));
        }

        public bool TryPostUnknownType(object item)
        {
            Type[] types = ItemTypes;
            for (int i = 0; i < _ports.Length; i++)
            {
                if (types[i] == item.GetType())
                    return _ports[i].TryPostUnknownType(item);
            }
            for (int i = 0; i < _ports.Length; i++)
            {
                if (types[i].IsInstanceOfType(item))
                    return _ports[i].TryPostUnknownType(item);
            }
            return false;
        }
    }

    public class PortNotFoundException : Exception
    {
        public PortNotFoundException(string message) : base(message) { }
    }

    public class SuccessResult
    {
        public static readonly SuccessResult Instance = new SuccessResult();
    }

    public class EmptyValue
    {
        public static readonly EmptyValue SharedInstance = new EmptyValue();
    }

    public class Shutdown
    {
    }

    public class SuccessFailurePort : PortSet<SuccessResult, Exception>
    {
    }

    /// <summary>Lets the branches of a choice claim it once.</summary>
    internal class ChoiceGroup
    {
        private int _claimed;
        internal List<ReceiverTask> Branches = new List<ReceiverTask>();

        internal bool TryClaim()
        {
            return Interlocked.CompareExchange(ref _claimed, 1, 0) == 0;
        }
    }

    internal enum InterleaveKind
    {
        None,
        Teardown,
        Exclusive,
        Concurrent
    }

    public abstract class ReceiverTask : ITask
    {
        internal Interleave Owner;
        internal InterleaveKind Kind;
        internal ChoiceGroup Group;
        internal Action Done;

        public abstract void Run(Action done);
        internal abstract void Cancel();
    }

    public class Receiver<T> : ReceiverTask
    {
        private readonly Port<T> _port;
        private readonly Predicate<T> _predicate;
        private readonly Handler<T> _handler;
        private readonly IteratorHandler<T> _iteratorHandler;
        private int _claimed;
        private volatile bool _cancelled;

        internal readonly bool Persistent;

        internal Receiver(bool persist, Port<T> port, Predicate<T> predicate, Handler<T> handler, IteratorHandler<T> iteratorHandler)
        {
            Persistent = persist;
            _port = port;
            _predicate = predicate;
            _handler = handler;
            _iteratorHandler = iteratorHandler;
        }

        public override void Run(Action done)
        {
            Done = done;
            _cancelled = false;
            _port.Register(this);
        }

        internal override void Cancel()
        {
            _cancelled = true;
            _port.Unregister(this);
        }

        /// <summary>Called under the port's lock: takes the item, once for a one-shot receiver or a choice.</summary>
        internal bool TryAccept(T item)
        {
            if (_cancelled)
                return false;
            if (_predicate != null && !_predicate(item))
                return false;
            if (Persistent)
                return true;
            if (Group != null)
                return Group.TryClaim();
            return Interlocked.CompareExchange(ref _claimed, 1, 0) == 0;
        }

        internal void Dispatch(T item)
        {
            if (Group != null)
            {
                foreach (ReceiverTask branch in Group.Branches)
                {
                    if (branch != this)
                        branch.Cancel();
                }
            }
            Action<Action> work = delegate(Action complete)
            {
                if (_iteratorHandler != null)
                {
                    IEnumerator<ITask> iterator = null;
                    try { iterator = _iteratorHandler(item); }
                    catch (Exception e) { Console.Error.WriteLine("Unhandled exception in a CCR handler: " + e); }
                    TaskRunner.RunIterator(iterator, complete);
                }
                else
                {
                    try { _handler(item); }
                    catch (Exception e) { Console.Error.WriteLine("Unhandled exception in a CCR handler: " + e); }
                    complete();
                }
            };
            Action finished = delegate
            {
                if (!Persistent && Done != null)
                    Done();
            };
            if (Owner != null)
                Owner.Submit(Kind, work, finished);
            else
                TaskRunner.Queue(delegate { work(finished); });
        }
    }

    /// <summary>The first of its branches to receive a message runs; the others are cancelled.</summary>
    public class Choice : ReceiverTask
    {
        private readonly ChoiceGroup _group = new ChoiceGroup();

        public Choice(params ReceiverTask[] branches)
        {
            foreach (ReceiverTask branch in branches)
            {
                branch.Group = _group;
                _group.Branches.Add(branch);
            }
        }

        public override void Run(Action done)
        {
            foreach (ReceiverTask branch in _group.Branches.ToArray())
                branch.Run(done);
        }

        internal override void Cancel()
        {
            foreach (ReceiverTask branch in _group.Branches)
                branch.Cancel();
        }
    }

    public class ReceiverGroup
    {
        internal readonly ReceiverTask[] Branches;

        internal ReceiverGroup(ReceiverTask[] branches)
        {
            Branches = branches ?? new ReceiverTask[0];
        }
    }

    public class TeardownReceiverGroup : ReceiverGroup
    {
        public TeardownReceiverGroup(params ReceiverTask[] branches) : base(branches) { }
    }

    public class ExclusiveReceiverGroup : ReceiverGroup
    {
        public ExclusiveReceiverGroup(params ReceiverTask[] branches) : base(branches) { }
    }

    public class ConcurrentReceiverGroup : ReceiverGroup
    {
        public ConcurrentReceiverGroup(params ReceiverTask[] branches) : base(branches) { }
    }

    /// <summary>
    /// Exclusive and teardown handlers run alone, concurrent ones side by side but never beside an exclusive
    /// one; an iterator handler holds its place until it finishes. Work runs in arrival order.
    /// </summary>
    public class Interleave : ITask
    {
        private readonly object _lock = new object();
        private readonly List<ReceiverTask> _receivers = new List<ReceiverTask>();
        private readonly Queue<KeyValuePair<InterleaveKind, Action<Action>>> _pending = new Queue<KeyValuePair<InterleaveKind, Action<Action>>>();
        private bool _active;
        private bool _retired;
        private bool _exclusiveRunning;
        private int _concurrentRunning;

        public Interleave()
            : this(new TeardownReceiverGroup(), new ExclusiveReceiverGroup(), new ConcurrentReceiverGroup())
        {
        }

        public Interleave(ExclusiveReceiverGroup exclusive, ConcurrentReceiverGroup concurrent)
            : this(new TeardownReceiverGroup(), exclusive, concurrent)
        {
        }

        public Interleave(TeardownReceiverGroup teardown, ExclusiveReceiverGroup exclusive, ConcurrentReceiverGroup concurrent)
        {
            Add(teardown, InterleaveKind.Teardown);
            Add(exclusive, InterleaveKind.Exclusive);
            Add(concurrent, InterleaveKind.Concurrent);
        }

        private void Add(ReceiverGroup group, InterleaveKind kind)
        {
            if (group == null)
                return;
            List<ReceiverTask> added = new List<ReceiverTask>();
            foreach (ReceiverTask receiver in group.Branches)
            {
                receiver.Owner = this;
                receiver.Kind = kind;
                added.Add(receiver);
            }
            bool activate;
            lock (_lock)
            {
                _receivers.AddRange(added);
                activate = _active;
            }
            if (activate)
            {
                foreach (ReceiverTask receiver in added)
                    receiver.Run(null);
            }
        }

        public void CombineWith(Interleave other)
        {
            ReceiverTask[] receivers;
            lock (other._lock)
            {
                receivers = other._receivers.ToArray();
                other._receivers.Clear();
            }
            foreach (ReceiverTask receiver in receivers)
            {
                receiver.Cancel();
                Add(new ReceiverGroup(new ReceiverTask[] { receiver }), receiver.Kind);
            }
        }

        public void Run(Action done)
        {
            ReceiverTask[] receivers;
            lock (_lock)
            {
                _active = true;
                receivers = _receivers.ToArray();
            }
            foreach (ReceiverTask receiver in receivers)
                receiver.Run(null);
        }

        internal void Submit(InterleaveKind kind, Action<Action> work, Action finished)
        {
            lock (_lock)
            {
                if (_retired)
                    return;
                _pending.Enqueue(new KeyValuePair<InterleaveKind, Action<Action>>(kind, delegate(Action complete)
                {
                    work(delegate { finished(); complete(); });
                }));
            }
            Schedule();
        }

        private void Schedule()
        {
            List<KeyValuePair<InterleaveKind, Action<Action>>> start = new List<KeyValuePair<InterleaveKind, Action<Action>>>();
            lock (_lock)
            {
                while (_pending.Count > 0 && !_exclusiveRunning)
                {
                    KeyValuePair<InterleaveKind, Action<Action>> next = _pending.Peek();
                    if (next.Key == InterleaveKind.Concurrent)
                    {
                        _concurrentRunning++;
                    }
                    else
                    {
                        if (_concurrentRunning > 0)
                            break;
                        _exclusiveRunning = true;
                    }
                    start.Add(_pending.Dequeue());
                }
            }
            foreach (KeyValuePair<InterleaveKind, Action<Action>> item in start)
            {
                InterleaveKind kind = item.Key;
                Action<Action> work = item.Value;
                TaskRunner.Queue(delegate { work(delegate { Completed(kind); }); });
            }
        }

        private void Completed(InterleaveKind kind)
        {
            ReceiverTask[] retire = null;
            lock (_lock)
            {
                if (kind == InterleaveKind.Concurrent)
                    _concurrentRunning--;
                else
                    _exclusiveRunning = false;
                if (kind == InterleaveKind.Teardown)
                {
                    _retired = true;
                    _pending.Clear();
                    retire = _receivers.ToArray();
                }
            }
            if (retire != null)
            {
                foreach (ReceiverTask receiver in retire)
                    receiver.Cancel();
                return;
            }
            Schedule();
        }
    }

    public static class Arbiter
    {
        public static Receiver<T> Receive<T>(bool persist, Port<T> port, Handler<T> handler)
        {
            return new Receiver<T>(persist, port, null, handler, null);
        }

        public static Receiver<T> Receive<T>(bool persist, Port<T> port, Handler<T> handler, Predicate<T> predicate)
        {
            return new Receiver<T>(persist, port, predicate, handler, null);
        }

        public static Receiver<T> ReceiveWithIterator<T>(bool persist, Port<T> port, IteratorHandler<T> handler)
        {
            return new Receiver<T>(persist, port, null, null, handler);
        }

        public static Choice Choice<T0, T1>(PortSet<T0, T1> portSet, Handler<T0> handler0, Handler<T1> handler1)
        {
            return new Choice(Receive(false, portSet.P0, handler0), Receive(false, portSet.P1, handler1));
        }

        public static Choice Choice(params ReceiverTask[] receivers)
        {
            return new Choice(receivers);
        }

        public static Interleave Interleave(TeardownReceiverGroup teardown, ExclusiveReceiverGroup exclusive, ConcurrentReceiverGroup concurrent)
        {
            return new Interleave(teardown, exclusive, concurrent);
        }

        public static ITask FromHandler(Handler handler)
        {
            return new HandlerTask(delegate(Action done) { handler(); done(); });
        }

        public static ITask FromIteratorHandler(IteratorHandler handler)
        {
            return new HandlerTask(delegate(Action done) { TaskRunner.RunIterator(handler(), done); });
        }

        /// <summary>
        /// The queue argument is ignored, and each task is started at once on the caller's thread
        /// through Run(null). The CCR library's Activate schedules the tasks on the given queue's
        /// dispatcher instead.
        /// </summary>
        public static void Activate(DispatcherQueue queue, params ITask[] tasks)
        {
            foreach (ITask task in tasks)
                task.Run(null);
        }
    }

    /// <summary>A task that runs a plain or iterator handler on the thread pool.</summary>
    internal class HandlerTask : ITask
    {
        private readonly Action<Action> _work;

        internal HandlerTask(Action<Action> work)
        {
            _work = work;
        }

        public void Run(Action done)
        {
            TaskRunner.Queue(delegate { _work(done ?? delegate { }); });
        }
    }

    /// <summary>
    /// This queue holds no tasks and has no dispatcher. Enqueue runs the task right away, where the
    /// CCR library's queue keeps it for its dispatcher's threads.
    /// </summary>
    public class DispatcherQueue
    {
        public void Enqueue(ITask task)
        {
            task.Run(null);
        }
    }
}
