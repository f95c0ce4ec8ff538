/*
 * Converts six state and message types between a service-side form and a proxy-side form, with one
 * method for each direction. The static constructor calls Register, which hands each converter to
 * TransformBase keyed by the type it accepts: proxy types through AddProxyTransform and service
 * types through AddSourceTransform. Every converter creates a new target object, casts its untyped
 * input with as, copies a fixed set of properties onto the target and returns the target typed as
 * object. No state is kept between calls, and the input is only read.
 */
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;

namespace Dss.Transforms.TransformQuaveZa {
	/// <summary>
	/// Has only static members; TransformBase supplies the AddProxyTransform and AddSourceTransform
	/// calls that Register uses.
	/// </summary>
	public class Transforms: TransformBase {
		/// <summary>
		/// Calling Register from the static constructor puts all twelve converters in place the
		/// first time the type is touched, so no separate start-up call is needed.
		/// </summary>
		static Transforms () {
			Register ();
		}

		/// <summary>
		/// The twelve calls come in pairs, one pair for each of the six types. The proxy type is
		/// keyed to the converter that yields the service type, and the service type to the
		/// converter that yields the proxy type. A new property on a type needs changes in both
		/// converters of its pair, not here.
		/// </summary>
		public static void Register () {
			// The key type must match the type the converter casts to. If the two methods of a
			// pair were swapped, each as cast would yield null and the first property read would
			// throw.
			AddProxyTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_QuaveZaState_TO_NorvoVo_Robotics_Services_QuaveZa_QuaveZaState));
			AddSourceTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.QuaveZaState), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_QuaveZaState_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_QuaveZaState));
			AddProxyTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.Proxy.RelativeMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_RelativeMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_RelativeMovementMessage));
			AddSourceTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.RelativeMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_RelativeMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_RelativeMovementMessage));
			AddProxyTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteGripperMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteGripperMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteGripperMovementMessage));
			AddSourceTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.AbsoluteGripperMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteGripperMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteGripperMovementMessage));
			AddProxyTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteWristMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteWristMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteWristMovementMessage));
			AddSourceTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.AbsoluteWristMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteWristMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteWristMovementMessage));
			AddProxyTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteOutwardMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteOutwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteOutwardMovementMessage));
			AddSourceTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.AbsoluteOutwardMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteOutwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteOutwardMovementMessage));
			AddProxyTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteUpwardMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteUpwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteUpwardMovementMessage));
			AddSourceTransform (typeof (NorvoVo.Robotics.Services.QuaveZa.AbsoluteUpwardMovementMessage), new Transform (Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteUpwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteUpwardMovementMessage));
		}
		
		#region Transform Methods
		/// <summary>
		/// Turns the proxy form of the full state into the service form, carrying over both
		/// sequence numbers and all four position values. If transformFrom is null or of another
		/// type, the as cast gives null and the first property read throws NullReferenceException,
		/// so no null is ever returned.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_QuaveZaState_TO_NorvoVo_Robotics_Services_QuaveZa_QuaveZaState (object transformFrom) {
			// The target is built before the cast, so any member not assigned below keeps the
			// value its constructor gives it.
			NorvoVo.Robotics.Services.QuaveZa.QuaveZaState transformTo = new NorvoVo.Robotics.Services.QuaveZa.QuaveZaState ();
			NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState proxyClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState;
			// InSequenceNumber is the one property that every converter in this file copies.
			transformTo.InSequenceNumber = proxyClass.InSequenceNumber;
			transformTo.OutSequenceNumber = proxyClass.OutSequenceNumber;
			transformTo.Outward = proxyClass.Outward;
			transformTo.Upward = proxyClass.Upward;
			transformTo.WristRoll = proxyClass.WristRoll;
			transformTo.GripperWidth = proxyClass.GripperWidth;
			return transformTo;
		}
		/// <summary>
		/// Does the reverse of the method above and copies the same six properties in the same
		/// order. A state passed through both directions therefore comes back with the same six
		/// values.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_QuaveZaState_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_QuaveZaState (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState transformTo = new NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState ();
			NorvoVo.Robotics.Services.QuaveZa.QuaveZaState serviceClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.QuaveZaState;
			transformTo.InSequenceNumber = serviceClass.InSequenceNumber;
			transformTo.OutSequenceNumber = serviceClass.OutSequenceNumber;
			transformTo.Outward = serviceClass.Outward;
			transformTo.Upward = serviceClass.Upward;
			transformTo.WristRoll = serviceClass.WristRoll;
			transformTo.GripperWidth = serviceClass.GripperWidth;
			return transformTo;
		}
		/// <summary>
		/// Copies InSequenceNumber and the four movement values Outward, Upward, WristRoll and
		/// GripperWidth. Unlike the state converters, it does not touch OutSequenceNumber.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_RelativeMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_RelativeMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.RelativeMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.RelativeMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.Proxy.RelativeMovementMessage proxyClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.Proxy.RelativeMovementMessage;
			transformTo.InSequenceNumber = proxyClass.InSequenceNumber;
			transformTo.Outward = proxyClass.Outward;
			transformTo.Upward = proxyClass.Upward;
			transformTo.WristRoll = proxyClass.WristRoll;
			transformTo.GripperWidth = proxyClass.GripperWidth;
			return transformTo;
		}
		/// <summary>
		/// Reverse of the relative movement conversion, copying the same five properties from the
		/// service object onto a new proxy object.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_RelativeMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_RelativeMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.Proxy.RelativeMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.Proxy.RelativeMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.RelativeMovementMessage serviceClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.RelativeMovementMessage;
			transformTo.InSequenceNumber = serviceClass.InSequenceNumber;
			transformTo.Outward = serviceClass.Outward;
			transformTo.Upward = serviceClass.Upward;
			transformTo.WristRoll = serviceClass.WristRoll;
			transformTo.GripperWidth = serviceClass.GripperWidth;
			return transformTo;
		}
		/// <summary>
		/// Each absolute movement message carries exactly one target value besides
		/// InSequenceNumber, and here it is GripperWidth. For example, a proxy message with
		/// InSequenceNumber 7 comes out as a service message with InSequenceNumber 7 and the same
		/// GripperWidth, with nothing else assigned.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteGripperMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteGripperMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteGripperMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.AbsoluteGripperMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteGripperMovementMessage proxyClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteGripperMovementMessage;
			transformTo.InSequenceNumber = proxyClass.InSequenceNumber;
			transformTo.GripperWidth = proxyClass.GripperWidth;
			return transformTo;
		}
		/// <summary>
		/// Copies the same two properties in the service-to-proxy direction. As with every
		/// converter here, an input of the wrong type fails at the first property read.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteGripperMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteGripperMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteGripperMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteGripperMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteGripperMovementMessage serviceClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.AbsoluteGripperMovementMessage;
			transformTo.InSequenceNumber = serviceClass.InSequenceNumber;
			transformTo.GripperWidth = serviceClass.GripperWidth;
			return transformTo;
		}
		/// <summary>
		/// Handles the wrist case by copying only InSequenceNumber and WristRoll; every other
		/// member of the target is left as its constructor set it.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteWristMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteWristMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteWristMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.AbsoluteWristMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteWristMovementMessage proxyClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteWristMovementMessage;
			transformTo.InSequenceNumber = proxyClass.InSequenceNumber;
			transformTo.WristRoll = proxyClass.WristRoll;
			return transformTo;
		}
		/// <summary>
		/// Reverse of the wrist conversion, carrying InSequenceNumber and WristRoll from the
		/// service object onto a fresh proxy object.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteWristMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteWristMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteWristMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteWristMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteWristMovementMessage serviceClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.AbsoluteWristMovementMessage;
			transformTo.InSequenceNumber = serviceClass.InSequenceNumber;
			transformTo.WristRoll = serviceClass.WristRoll;
			return transformTo;
		}
		/// <summary>
		/// Handles the outward case, where Outward is the one value carried with the sequence
		/// number; a proxy message with InSequenceNumber 3 gives a service message with
		/// InSequenceNumber 3 and the same Outward.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteOutwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteOutwardMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteOutwardMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.AbsoluteOutwardMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteOutwardMovementMessage proxyClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteOutwardMovementMessage;
			transformTo.InSequenceNumber = proxyClass.InSequenceNumber;
			transformTo.Outward = proxyClass.Outward;
			return transformTo;
		}
		/// <summary>
		/// Reverse of the outward conversion, copying InSequenceNumber and Outward and nothing
		/// more.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteOutwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteOutwardMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteOutwardMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteOutwardMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteOutwardMovementMessage serviceClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.AbsoluteOutwardMovementMessage;
			transformTo.InSequenceNumber = serviceClass.InSequenceNumber;
			transformTo.Outward = serviceClass.Outward;
			return transformTo;
		}
		/// <summary>
		/// Handles the upward case, where Upward is the single value copied alongside
		/// InSequenceNumber.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteUpwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_AbsoluteUpwardMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteUpwardMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.AbsoluteUpwardMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteUpwardMovementMessage proxyClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteUpwardMovementMessage;
			transformTo.InSequenceNumber = proxyClass.InSequenceNumber;
			transformTo.Upward = proxyClass.Upward;
			return transformTo;
		}
		/// <summary>
		/// Reverse of the upward conversion. Like every converter in the file, it builds a new
		/// proxy object rather than reusing the input, so a caller that changes the result does not
		/// change the service object it came from.
		/// </summary>
		public static object Transform_NorvoVo_Robotics_Services_QuaveZa_AbsoluteUpwardMovementMessage_TO_NorvoVo_Robotics_Services_QuaveZa_Proxy_AbsoluteUpwardMovementMessage (object transformFrom) {
			NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteUpwardMovementMessage transformTo = new NorvoVo.Robotics.Services.QuaveZa.Proxy.AbsoluteUpwardMovementMessage ();
			NorvoVo.Robotics.Services.QuaveZa.AbsoluteUpwardMovementMessage serviceClass = transformFrom as NorvoVo.Robotics.Services.QuaveZa.AbsoluteUpwardMovementMessage;
			transformTo.InSequenceNumber = serviceClass.InSequenceNumber;
			transformTo.Upward = serviceClass.Upward;
			return transformTo;
		}
		#endregion
	}
}
