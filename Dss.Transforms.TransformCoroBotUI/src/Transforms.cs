/*
 * Converts CoroBotUI state objects in both directions between the service's own CoroBotUIState
 * type and its proxy counterpart. Each conversion method takes a plain object and casts it to the
 * expected source type. It then creates a fresh target object and copies the same twenty members
 * across one by one. Register hands both methods to the DSS transform base: one as a proxy
 * transform keyed on the proxy type, and one as a source transform keyed on the service type. The
 * static constructor runs that registration before any member of the class is first used.
 */
using System;
using NorvoVo.Robotics.Services.CoroBotUI.Proxy;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using NorvoVo.Robotics.Services.CoroBotUI;

namespace Dss.Transforms.TransformCoroBotUI
{
    /// <summary>
    /// Inherits AddProxyTransform and AddSourceTransform from TransformBase. This class only
    /// supplies the two copy routines and the calls that register them.
    /// </summary>
    public class Transforms : Microsoft.Dss.Core.Transforms.TransformBase
    {
#region Proxy to Src
        /// <summary>
        /// Transform_NorvoVo_Robotics_Services_CoroBotUI_Proxy_CoroBotUIState_TO_NorvoVo_Robotics_Services_CoroBotUI_CoroBotUIState
        /// </summary>
        /// <param name="transformFrom"></param>
        /// <returns></returns>
        public static Object Transform_NorvoVo_Robotics_Services_CoroBotUI_Proxy_CoroBotUIState_TO_NorvoVo_Robotics_Services_CoroBotUI_CoroBotUIState(Object transformFrom)
        {
            // Instantiate result
            NorvoVo.Robotics.Services.CoroBotUI.CoroBotUIState transformTo = new NorvoVo.Robotics.Services.CoroBotUI.CoroBotUIState();

            // Cast incoming to proper type
            NorvoVo.Robotics.Services.CoroBotUI.Proxy.CoroBotUIState transformFromType = transformFrom as NorvoVo.Robotics.Services.CoroBotUI.Proxy.CoroBotUIState;

                         // The input must be a proxy CoroBotUIState. The as-cast yields null for
                         // any other object or for a null argument, so such input ends in a
                         // NullReferenceException on this first member read.
                         transformTo.LastIRSequenceNumber = transformFromType.LastIRSequenceNumber; 
                         transformTo.LastGripperForceSequenceNumber = transformFromType.LastGripperForceSequenceNumber; 
                         transformTo.LastSetMotorSequenceNumber = transformFromType.LastSetMotorSequenceNumber; 
                         transformTo.LastArmSequenceNumber = transformFromType.LastArmSequenceNumber; 
                         transformTo.LastIKArmMoveSequenceNumber = transformFromType.LastIKArmMoveSequenceNumber; 
                         transformTo.LastBattSequenceNumber = transformFromType.LastBattSequenceNumber; 
                         // The six sequence-number members come first. They are followed by the
                         // demo, drive and timer flags, the two joystick readings, the arm, wrist
                         // and gripper motion flags, and finally the gripper width.
                         transformTo.DemoOperating = transformFromType.DemoOperating; 
                         transformTo.DriveEnable = transformFromType.DriveEnable; 
                         transformTo.LastJoystickX = transformFromType.LastJoystickX; 
                         transformTo.LastJoystickY = transformFromType.LastJoystickY; 
                         transformTo.TimerActive = transformFromType.TimerActive; 
                         transformTo.ArmMovingOut = transformFromType.ArmMovingOut; 
                         transformTo.ArmMovingIn = transformFromType.ArmMovingIn; 
                         transformTo.ArmMovingUp = transformFromType.ArmMovingUp; 
                         transformTo.ArmMovingDown = transformFromType.ArmMovingDown; 
                         transformTo.WristTurningLeft = transformFromType.WristTurningLeft; 
                         transformTo.WristTurningRight = transformFromType.WristTurningRight; 
                         transformTo.GripperOpening = transformFromType.GripperOpening; 
                         transformTo.GripperClosing = transformFromType.GripperClosing; 
                         // Only the members listed here cross over. Any target member left
                         // unassigned keeps whatever the new object's constructor gave it. A
                         // member added to the state must therefore be added both to this list and
                         // to the matching list in the reverse method, or its value is lost on
                         // conversion.
                         transformTo.GripperWidth = transformFromType.GripperWidth; 
              

            // return result
            return transformTo;
        }
#endregion

#region Src to Proxy
        /// <summary>
        /// Transform_NorvoVo_Robotics_Services_CoroBotUI_CoroBotUIState_TO_NorvoVo_Robotics_Services_CoroBotUI_Proxy_CoroBotUIState
        /// </summary>
        /// <param name="transformFrom"></param>
        /// <returns></returns>
        public static Object Transform_NorvoVo_Robotics_Services_CoroBotUI_CoroBotUIState_TO_NorvoVo_Robotics_Services_CoroBotUI_Proxy_CoroBotUIState(Object transformFrom)
        {
            // Instantiate result
            NorvoVo.Robotics.Services.CoroBotUI.Proxy.CoroBotUIState transformTo = new NorvoVo.Robotics.Services.CoroBotUI.Proxy.CoroBotUIState();

            // Cast incoming to proper type
            NorvoVo.Robotics.Services.CoroBotUI.CoroBotUIState transformFromType = transformFrom as NorvoVo.Robotics.Services.CoroBotUI.CoroBotUIState;

                         // Mirrors the proxy-to-source copy: the same twenty members in the same
                         // order. Here the as-cast expects the service's own CoroBotUIState, so
                         // any other input type leads to a NullReferenceException on this line.
                         transformTo.LastIRSequenceNumber = transformFromType.LastIRSequenceNumber; 
                         transformTo.LastGripperForceSequenceNumber = transformFromType.LastGripperForceSequenceNumber; 
                         transformTo.LastSetMotorSequenceNumber = transformFromType.LastSetMotorSequenceNumber; 
                         transformTo.LastArmSequenceNumber = transformFromType.LastArmSequenceNumber; 
                         transformTo.LastIKArmMoveSequenceNumber = transformFromType.LastIKArmMoveSequenceNumber; 
                         transformTo.LastBattSequenceNumber = transformFromType.LastBattSequenceNumber; 
                         transformTo.DemoOperating = transformFromType.DemoOperating; 
                         transformTo.DriveEnable = transformFromType.DriveEnable; 
                         transformTo.LastJoystickX = transformFromType.LastJoystickX; 
                         transformTo.LastJoystickY = transformFromType.LastJoystickY; 
                         transformTo.TimerActive = transformFromType.TimerActive; 
                         transformTo.ArmMovingOut = transformFromType.ArmMovingOut; 
                         transformTo.ArmMovingIn = transformFromType.ArmMovingIn; 
                         transformTo.ArmMovingUp = transformFromType.ArmMovingUp; 
                         transformTo.ArmMovingDown = transformFromType.ArmMovingDown; 
                         transformTo.WristTurningLeft = transformFromType.WristTurningLeft; 
                         transformTo.WristTurningRight = transformFromType.WristTurningRight; 
                         transformTo.GripperOpening = transformFromType.GripperOpening; 
                         transformTo.GripperClosing = transformFromType.GripperClosing; 
                         // Gripper width is the last member copied. The new proxy object is
                         // returned without any further checks or adjustments.
                         transformTo.GripperWidth = transformFromType.GripperWidth; 
               
            // return result
            return transformTo;
        }
#endregion

        /// <summary>
        /// Static constructor
        /// </summary>
        static Transforms()
        {
            // register transforms present in this assembly
            Register();
        }

        /// <summary>
        /// Register
        /// </summary>
        public static void Register()
        {
            // Keyed on the proxy type, this entry gives the base class the method that turns a
            // proxy state into the service's own state.
            AddProxyTransform(
                    typeof(NorvoVo.Robotics.Services.CoroBotUI.Proxy.CoroBotUIState),      
                    new Transform(Transform_NorvoVo_Robotics_Services_CoroBotUI_Proxy_CoroBotUIState_TO_NorvoVo_Robotics_Services_CoroBotUI_CoroBotUIState));
            // Keyed on the service type, this entry registers the reverse method, which produces a
            // proxy state from the service state. Together with the entry above, this lets state
            // convert in either direction.
            AddSourceTransform(
                    typeof(NorvoVo.Robotics.Services.CoroBotUI.CoroBotUIState),      
                    new Transform(Transform_NorvoVo_Robotics_Services_CoroBotUI_CoroBotUIState_TO_NorvoVo_Robotics_Services_CoroBotUI_Proxy_CoroBotUIState));
        }

    #region Class Plumbing
        /// <summary>
        /// Default constructor
        /// </summary>
        public Transforms() : base() { }
    #endregion
    }
}
