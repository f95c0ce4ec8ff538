// Stand-in for the 2008 CCR runtime (Microsoft.Ccr.Core): the PortSet<T0..Tn> family, 2 to 14 types
// (the widest operations port in the code, the generic Drive contract's with its HTTP POST, has 14). Each class
// only types the ports of the PortSet base (Ccr.cs).
namespace Microsoft.Ccr.Core
{
    /// <summary>
    /// Thirteen generic port sets, with 2 to 14 type arguments, give typed access to the untyped
    /// port array held by their shared base class. Each constructor creates one new Port&lt;Ti&gt;
    /// per type argument and passes them to the base in argument order, so PortArray[i] always
    /// holds the port for Ti, and each Pi property relies on that order when it casts the element
    /// back. Each Post(Ti) overload picks its port by the item's compile-time type and forwards the
    /// item to Pi. Each implicit operator hands out that same Pi, so a set can be passed wherever a
    /// single Port&lt;Ti&gt; is expected. If two type arguments are the same type, calls to Post
    /// and those conversions become ambiguous and will not compile.
    /// </summary>
    public class PortSet<T0, T1> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1> portSet) { return portSet.P1; }
    }
    public class PortSet<T0, T1, T2> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2> portSet) { return portSet.P2; }
    }
    public class PortSet<T0, T1, T2, T3> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3> portSet) { return portSet.P3; }
    }
    public class PortSet<T0, T1, T2, T3, T4> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4> portSet) { return portSet.P4; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5> portSet) { return portSet.P5; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6> portSet) { return portSet.P6; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7> portSet) { return portSet.P7; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>(), new Port<T8>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P7; }
        public Port<T8> P8 { get { return (Port<T8>)PortArray[8]; } }
        public void Post(T8 item) { P8.Post(item); }
        public static implicit operator Port<T8>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8> portSet) { return portSet.P8; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>(), new Port<T8>(), new Port<T9>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P7; }
        public Port<T8> P8 { get { return (Port<T8>)PortArray[8]; } }
        public void Post(T8 item) { P8.Post(item); }
        public static implicit operator Port<T8>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P8; }
        public Port<T9> P9 { get { return (Port<T9>)PortArray[9]; } }
        public void Post(T9 item) { P9.Post(item); }
        public static implicit operator Port<T9>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> portSet) { return portSet.P9; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>(), new Port<T8>(), new Port<T9>(), new Port<T10>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P7; }
        public Port<T8> P8 { get { return (Port<T8>)PortArray[8]; } }
        public void Post(T8 item) { P8.Post(item); }
        public static implicit operator Port<T8>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P8; }
        public Port<T9> P9 { get { return (Port<T9>)PortArray[9]; } }
        public void Post(T9 item) { P9.Post(item); }
        public static implicit operator Port<T9>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P9; }
        public Port<T10> P10 { get { return (Port<T10>)PortArray[10]; } }
        public void Post(T10 item) { P10.Post(item); }
        public static implicit operator Port<T10>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> portSet) { return portSet.P10; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>(), new Port<T8>(), new Port<T9>(), new Port<T10>(), new Port<T11>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P7; }
        public Port<T8> P8 { get { return (Port<T8>)PortArray[8]; } }
        public void Post(T8 item) { P8.Post(item); }
        public static implicit operator Port<T8>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P8; }
        public Port<T9> P9 { get { return (Port<T9>)PortArray[9]; } }
        public void Post(T9 item) { P9.Post(item); }
        public static implicit operator Port<T9>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P9; }
        public Port<T10> P10 { get { return (Port<T10>)PortArray[10]; } }
        public void Post(T10 item) { P10.Post(item); }
        public static implicit operator Port<T10>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P10; }
        public Port<T11> P11 { get { return (Port<T11>)PortArray[11]; } }
        public void Post(T11 item) { P11.Post(item); }
        public static implicit operator Port<T11>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> portSet) { return portSet.P11; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>(), new Port<T8>(), new Port<T9>(), new Port<T10>(), new Port<T11>(), new Port<T12>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P7; }
        public Port<T8> P8 { get { return (Port<T8>)PortArray[8]; } }
        public void Post(T8 item) { P8.Post(item); }
        public static implicit operator Port<T8>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P8; }
        public Port<T9> P9 { get { return (Port<T9>)PortArray[9]; } }
        public void Post(T9 item) { P9.Post(item); }
        public static implicit operator Port<T9>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P9; }
        public Port<T10> P10 { get { return (Port<T10>)PortArray[10]; } }
        public void Post(T10 item) { P10.Post(item); }
        public static implicit operator Port<T10>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P10; }
        public Port<T11> P11 { get { return (Port<T11>)PortArray[11]; } }
        public void Post(T11 item) { P11.Post(item); }
        public static implicit operator Port<T11>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P11; }
        public Port<T12> P12 { get { return (Port<T12>)PortArray[12]; } }
        public void Post(T12 item) { P12.Post(item); }
        public static implicit operator Port<T12>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> portSet) { return portSet.P12; }
    }
    public class PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> : PortSet
    {
        public PortSet() : base(new Port<T0>(), new Port<T1>(), new Port<T2>(), new Port<T3>(), new Port<T4>(), new Port<T5>(), new Port<T6>(), new Port<T7>(), new Port<T8>(), new Port<T9>(), new Port<T10>(), new Port<T11>(), new Port<T12>(), new Port<T13>()) { }
        public Port<T0> P0 { get { return (Port<T0>)PortArray[0]; } }
        public void Post(T0 item) { P0.Post(item); }
        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P0; }
        public Port<T1> P1 { get { return (Port<T1>)PortArray[1]; } }
        public void Post(T1 item) { P1.Post(item); }
        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P1; }
        public Port<T2> P2 { get { return (Port<T2>)PortArray[2]; } }
        public void Post(T2 item) { P2.Post(item); }
        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P2; }
        public Port<T3> P3 { get { return (Port<T3>)PortArray[3]; } }
        public void Post(T3 item) { P3.Post(item); }
        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P3; }
        public Port<T4> P4 { get { return (Port<T4>)PortArray[4]; } }
        public void Post(T4 item) { P4.Post(item); }
        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P4; }
        public Port<T5> P5 { get { return (Port<T5>)PortArray[5]; } }
        public void Post(T5 item) { P5.Post(item); }
        public static implicit operator Port<T5>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P5; }
        public Port<T6> P6 { get { return (Port<T6>)PortArray[6]; } }
        public void Post(T6 item) { P6.Post(item); }
        public static implicit operator Port<T6>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P6; }
        public Port<T7> P7 { get { return (Port<T7>)PortArray[7]; } }
        public void Post(T7 item) { P7.Post(item); }
        public static implicit operator Port<T7>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P7; }
        public Port<T8> P8 { get { return (Port<T8>)PortArray[8]; } }
        public void Post(T8 item) { P8.Post(item); }
        public static implicit operator Port<T8>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P8; }
        public Port<T9> P9 { get { return (Port<T9>)PortArray[9]; } }
        public void Post(T9 item) { P9.Post(item); }
        public static implicit operator Port<T9>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P9; }
        public Port<T10> P10 { get { return (Port<T10>)PortArray[10]; } }
        public void Post(T10 item) { P10.Post(item); }
        public static implicit operator Port<T10>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P10; }
        public Port<T11> P11 { get { return (Port<T11>)PortArray[11]; } }
        public void Post(T11 item) { P11.Post(item); }
        public static implicit operator Port<T11>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P11; }
        public Port<T12> P12 { get { return (Port<T12>)PortArray[12]; } }
        public void Post(T12 item) { P12.Post(item); }
        public static implicit operator Port<T12>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P12; }
        public Port<T13> P13 { get { return (Port<T13>)PortArray[13]; } }
        public void Post(T13 item) { P13.Post(item); }
        public static implicit operator Port<T13>(PortSet<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> portSet) { return portSet.P13; }
    }
}
