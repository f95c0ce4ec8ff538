/*
 * Runs the CoroBot's timed arm and drive control, in three timer handlers that each re-arm
 * themselves with a one-shot timeout receiver. DemoTimerHandler steps through a tokenized script
 * in _strParsedScript from _iScriptReadPointer and collects commands up to the next DELAY. It then
 * posts absolute arm moves and a drive Replace, and schedules its next tick after that DELAY. A
 * SMOOTHARM command fills the shared origin, target and _msecSmoothArmTime fields, which
 * DemoArmTimerHandler reads as it walks the arm toward the target in 50 ms steps. TimerHandler
 * instead sends small relative arm moves every 25 ms while any manual motion flag in _state is
 * set.
 */
namespace NorvoVo.Robotics.Services.CoroBotUI {
    using System;
    using System.Xml.Serialization;
    using W3C.Soap;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core;
    using Microsoft.Dss.Core.DsspHttp;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Core.Constants;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.ServiceModel.DsspServiceBase;
    using NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
    using NorvoVo.Robotics.Services.CoroBotIR.Proxy;
    using NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
    using NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
    using NorvoVo.Robotics.Services.QuaveZa.Proxy;
    using NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;
    using NorvoVo.Robotics.Services.CoroBotArm.Proxy;
    
    public partial class CoroBotUIService : DsspServiceBase {
        /// <summary>
        /// Advances a SMOOTHARM motion by one step. It moves all three axes part way from the
        /// stored origin toward the stored target, posts the new absolute positions, and re-arms
        /// itself until _msecSmoothArmTime runs out. Because the origin is moved to the point just
        /// sent, each step covers the same distance: with 1000 ms and a 0.1 m gap, every one of the
        /// 20 ticks moves 0.005 m.
        /// </summary>
        private void DemoArmTimerHandler(DateTime signal) {
            double diffUpward = _metersDemoSmoothArmTargetUpward - _metersDemoSmoothArmOriginUpward;
            double diffOutward = _metersDemoSmoothArmTargetOutward - _metersDemoSmoothArmOriginOutward;
            double diffWrist = _radDemoSmoothArmTargetWrist - _radDemoSmoothArmOriginWrist;

            // Each tick moves a fixed fraction of the remaining distance, 50 / remaining ms, and
            // the origin is then advanced to the new point. With 1000 ms and a 0.1 m gap the first
            // tick moves 0.005 m, and the last tick (50 ms or less left) lands on the target.
            int msecStep = Math.Min(50, _msecSmoothArmTime);
            double newUpward = _metersDemoSmoothArmOriginUpward + diffUpward*msecStep/_msecSmoothArmTime;
            double newOutward = _metersDemoSmoothArmOriginOutward + diffOutward*msecStep/_msecSmoothArmTime;
            double newWrist = _radDemoSmoothArmOriginWrist + diffWrist * msecStep / _msecSmoothArmTime;

            // The new positions are computed before this test but only applied while time remains;
            // at 0 ms the step works out to 0/0 and the values are dropped here. With 70 ms the
            // first tick steps 50/70 of the gap and the second steps the last 20/20, landing on
            // the target and leaving -30. The call after that fails this test and stops the chain.
            if ((_state.DemoOperating) && (_msecSmoothArmTime > 0))
            {
                _metersDemoSmoothArmOriginUpward = newUpward;
                _metersDemoSmoothArmOriginOutward = newOutward;
                _radDemoSmoothArmOriginWrist = newWrist;
                _msecSmoothArmTime -= 50;

                // Without an arm port, the origin and remaining time still advance, so the motion
                // plays out without sending anything.
                if (_ikarmPort != null)
                {
                    // The three absolute moves go out in the order outward, upward, wrist, each
                    // with InSequenceNumber 0.
                    AbsoluteOutwardMovementMessage absArmMoveMessageOutward = new AbsoluteOutwardMovementMessage();
                    absArmMoveMessageOutward.Outward = newOutward;
                    absArmMoveMessageOutward.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteOutwardMove(absArmMoveMessageOutward));

                    AbsoluteUpwardMovementMessage absArmMoveMessageUpward = new AbsoluteUpwardMovementMessage();
                    absArmMoveMessageUpward.Upward = newUpward;
                    absArmMoveMessageUpward.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteUpwardMove(absArmMoveMessageUpward));

                    AbsoluteWristMovementMessage absArmMoveMessageWrist = new AbsoluteWristMovementMessage();
                    absArmMoveMessageWrist.WristRoll = newWrist;
                    absArmMoveMessageWrist.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteWristMove(absArmMoveMessageWrist));
                }

                // The next tick comes 50 ms later, matching the 50 ms subtracted above. The
                // receiver is one-shot, so each call arms exactly one further tick, and the chain
                // ends the first time the test above fails.
                Activate(Arbiter.Receive(false, this.TimeoutPort(50), delegate(DateTime time) {
                        _demoArmControllerTimerPort.Post(time);
                    }));
            }
        }
        
        /// <summary>
        /// Runs one step of the demo script, gathering commands into the locals below and sending
        /// them once after the loop. _iScriptReadPointer keeps its value between ticks, so each
        /// tick resumes just after the DELAY that ended the previous one.
        /// </summary>
        private void DemoTimerHandler(DateTime signal) {
            // A tick still pending when the demo is turned off runs nothing.
            if (!_state.DemoOperating)
                return;
            bool commandProcessed = false;
            // Milliseconds until the next tick; this stays at 1000 if the DELAY parameter does not
            // parse.
            int iDelayForNextTimerTicks = 1000;
            double newRotationTarget = 0.0;
            // Each keyword sets its flag before parsing its parameter, so a bad parameter still
            // sends the command with these defaults; for example, "UPWARD x" sends an upward
            // target of 0.200.
            bool bNewOutwardTargetReceived = false;
            double metersNewOutwardTarget = 0.200;
            bool bNewUpwardTargetReceived = false;
            double metersNewUpwardTarget = 0.200;
            bool bSmoothArmInstructionReceived = false;
            int msecSmoothArmMovement = 1000;
            double metersNewSmoothArmUpwardTarget = 0.200;
            double metersNewSmoothArmOutwardTarget = 0.200;
            double metersOriginSmoothArmUpward = 0.200;
            double metersOriginSmoothArmOutward = 0.200;
            double radOriginSmoothArmWrist = 0.0;
            double radNewSmoothArmWrist = 0.0;
            bool bNewGripperWidthReceived = false;
            double metersNewGripperWidth = 30.0;
            bool bNewWristRollReceived = false;
            double radNewWristRoll = 0.0;
            bool bNewForwardTargetReceived = false;
            double metersNewForwardTarget = 0.0;


            // Several keyword checks can match in one pass because each is a separate if on the
            // updated pointer. A keyword with a bad parameter is passed over with its parameter,
            // and a token that matches none of them is reported and passed over.
            while (!commandProcessed) // Loop until a DELAY instruction is found
            {
                // Matching is a case-insensitive prefix test, so a token such as "delay5" also
                // counts as DELAY. The loop ends only at a DELAY, so the script must reach one
                // before its last token, and a REPEAT must lead back into a stretch that contains
                // one.
                if (_strParsedScript[_iScriptReadPointer].StartsWith("DELAY", StringComparison.CurrentCultureIgnoreCase))
                {
                    commandProcessed = true;
                    try
                    {
                        // The token after DELAY is consumed with it whether or not it parses.
                        iDelayForNextTimerTicks = int.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                        _iScriptReadPointer += 2;
                    }
                    catch
                    {
                        Console.WriteLine("Illegal character in DELAY parameter ({0}) at token {1} ",_strParsedScript[_iScriptReadPointer + 1],_iScriptReadPointer+1 );
                        _iScriptReadPointer += 2;
                    }
                }
                else
                {
                    // Remembers where this pass began. If no keyword moves the pointer, the token
                    // is reported below and skipped, which keeps the loop from stalling on it.
                    int iPassStart = _iScriptReadPointer;
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("FORWARD", StringComparison.CurrentCultureIgnoreCase))
                    {
                        bNewForwardTargetReceived = true;
                        try
                        {
                            metersNewForwardTarget = double.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                            _iScriptReadPointer += 2;
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in FORWARD parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                            _iScriptReadPointer += 2;
                        }
                    }
                    // DRIVESTOP reuses the drive flag with zero translation and rotation, so the
                    // stop goes out as an ordinary drive Replace. A FORWARD or ROTATE later in the
                    // same batch overwrites those zeros.
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("DRIVESTOP", StringComparison.CurrentCultureIgnoreCase))
                    {
                        bNewForwardTargetReceived = true;
                        metersNewForwardTarget = 0; // Forward command set to zero
                        newRotationTarget = 0; // Rotate command set to zero
                        _iScriptReadPointer+=1;
                    }                    
                    // REPEAT jumps to token 0 without consuming itself, and the checks below then
                    // read token 0 in the same pass. A REPEAT that is itself token 0 leaves the
                    // pointer where the pass began, so it is reported as unknown and skipped.
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("REPEAT", StringComparison.CurrentCultureIgnoreCase))
                    {
                        _iScriptReadPointer = 0; // Start program from the beginning
                    }
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("NOOP", StringComparison.CurrentCultureIgnoreCase))
                    {
                        _iScriptReadPointer += 1;
                    }
                    // ROTATE also sets the drive flag, so rotation and translation travel in one
                    // Replace. With "FORWARD 0.3 ROTATE 0.5 DELAY 500", a single message carries
                    // translation 0.3 and rotation 0.5, while a ROTATE with no FORWARD sends
                    // translation 0.0.
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("ROTATE", StringComparison.CurrentCultureIgnoreCase))
                    {
                        try
                        {
                            bNewForwardTargetReceived = true; // Uses the same integrated drive command as forward
                            newRotationTarget = double.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                            _iScriptReadPointer += 2;
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in ROTATE parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                            _iScriptReadPointer += 2;
                        }
                    }
                    // GRIPPER, WRIST, OUTWARD and UPWARD only record a target here. If one of them
                    // appears twice before a DELAY, the later value wins, because each axis gets
                    // at most one message after the loop.
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("GRIPPER", StringComparison.CurrentCultureIgnoreCase))
                    {
                        try
                        {
                            bNewGripperWidthReceived = true;
                            metersNewGripperWidth = double.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                            _iScriptReadPointer += 2;
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in GRIPPER parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                            _iScriptReadPointer += 2;
                        }
                    }
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("WRIST", StringComparison.CurrentCultureIgnoreCase))
                    {
                        try
                        {
                            bNewWristRollReceived = true;
                            radNewWristRoll = double.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                            _iScriptReadPointer += 2;
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in WRIST parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                            _iScriptReadPointer += 2;
                        }
                    }
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("OUTWARD", StringComparison.CurrentCultureIgnoreCase))
                    {
                        try
                        {
                            bNewOutwardTargetReceived = true;
                            metersNewOutwardTarget = double.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                            _iScriptReadPointer += 2;
                            Console.WriteLine("Outward Parsed. {0}",metersNewOutwardTarget);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in OUTWARD parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                            _iScriptReadPointer += 2;
                        }
                    }
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("UPWARD", StringComparison.CurrentCultureIgnoreCase))
                    {
                        try
                        {
                            bNewUpwardTargetReceived = true;
                            metersNewUpwardTarget = double.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                            _iScriptReadPointer += 2;
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in UPWARD parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                            _iScriptReadPointer += 2;
                        }
                    }
                    // SMOOTHARM takes seven parameters in this order: duration in ms, origin
                    // upward, origin outward, origin wrist, target upward, target outward and
                    // target wrist. Each one is parsed on its own, so a bad value falls back to
                    // its default while the others still apply.
                    if (_strParsedScript[_iScriptReadPointer].StartsWith("SMOOTHARM", StringComparison.CurrentCultureIgnoreCase))
                    {
                        bSmoothArmInstructionReceived = true;
                        // Parse the SMOOTHARM parameters
                        try
                        {
                            msecSmoothArmMovement = int.Parse(_strParsedScript[_iScriptReadPointer + 1]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 1], _iScriptReadPointer + 1);
                        }
                        try
                        {
                            metersOriginSmoothArmUpward = double.Parse(_strParsedScript[_iScriptReadPointer + 2]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 2], _iScriptReadPointer + 2);
                        }
                        try
                        {
                            metersOriginSmoothArmOutward = double.Parse(_strParsedScript[_iScriptReadPointer + 3]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 3], _iScriptReadPointer + 3);
                        }
                        try
                        {
                            radOriginSmoothArmWrist = double.Parse(_strParsedScript[_iScriptReadPointer + 4]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 4], _iScriptReadPointer + 4);
                        }
                        try
                        {
                            metersNewSmoothArmUpwardTarget = double.Parse(_strParsedScript[_iScriptReadPointer + 5]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 5], _iScriptReadPointer + 5);
                        }
                        try
                        {
                            metersNewSmoothArmOutwardTarget = double.Parse(_strParsedScript[_iScriptReadPointer + 6]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 6], _iScriptReadPointer + 6);
                        }
                        try
                        {
                            radNewSmoothArmWrist = double.Parse(_strParsedScript[_iScriptReadPointer + 7]);
                        }
                        catch
                        {
                            Console.WriteLine("Illegal character in SMOOTHARM parameter ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer + 7], _iScriptReadPointer + 7);
                        }
                        
                        // Skips the keyword and all seven of its parameters, whether or not they
                        // parsed.
                        _iScriptReadPointer += 8;

                        // These fields are shared with DemoArmTimerHandler, which reads them on
                        // every step, so all of them are written before its first tick is
                        // scheduled below. The starting point comes from the script, not from the
                        // arm's current position.
                        _msecSmoothArmTime = msecSmoothArmMovement;
                        _metersDemoSmoothArmTargetUpward = metersNewSmoothArmUpwardTarget;
                        _metersDemoSmoothArmTargetOutward = metersNewSmoothArmOutwardTarget;

                        _metersDemoSmoothArmOriginUpward = metersOriginSmoothArmUpward;
                        _metersDemoSmoothArmOriginOutward = metersOriginSmoothArmOutward;

                        _radDemoSmoothArmOriginWrist = radOriginSmoothArmWrist;
                        _radDemoSmoothArmTargetWrist = radNewSmoothArmWrist;

                        // A zero timeout starts the stepping at once instead of waiting 50 ms.
                        // From then on, the arm steps run on their own 50 ms chain, separate from
                        // this script's ticks.
                        Activate(Arbiter.Receive(false, this.TimeoutPort(0), delegate(DateTime time) {
                                _demoArmControllerTimerPort.Post(time);
                            }));
                    }
                    // Reached only when none of the keyword checks in this pass moved the pointer.
                    if (_iScriptReadPointer == iPassStart)
                    {
                        Console.WriteLine("Unknown instruction ({0}) at token {1} ", _strParsedScript[_iScriptReadPointer], _iScriptReadPointer);
                        _iScriptReadPointer += 1;
                    }
                }
            }

            // Commands are sent only once the DELAY has been reached, in the order gripper,
            // upward, outward, wrist, then drive, and each at most once per tick.
            if (bNewGripperWidthReceived)
            {
            
                if (_ikarmPort != null)
                {
                    AbsoluteGripperMovementMessage absArmMoveMessageGripper = new AbsoluteGripperMovementMessage();
                    absArmMoveMessageGripper.GripperWidth = metersNewGripperWidth;
                    absArmMoveMessageGripper.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteGripperMove(absArmMoveMessageGripper));
                }
            }
            

            if (bNewUpwardTargetReceived)
            {
                if (_ikarmPort != null)
                {
                    AbsoluteUpwardMovementMessage absArmMoveMessageUpward = new AbsoluteUpwardMovementMessage();
                    absArmMoveMessageUpward.Upward = metersNewUpwardTarget;
                    absArmMoveMessageUpward.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteUpwardMove(absArmMoveMessageUpward));
                }
            }

            if (bNewOutwardTargetReceived)
            {
                if (_ikarmPort != null)
                {
                    AbsoluteOutwardMovementMessage absArmMoveMessageOutward = new AbsoluteOutwardMovementMessage();
                    absArmMoveMessageOutward.Outward = metersNewOutwardTarget;
                    absArmMoveMessageOutward.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteOutwardMove(absArmMoveMessageOutward));
                }
            }

            if (bNewWristRollReceived)
            {
                if (_ikarmPort != null)
                {
                    AbsoluteWristMovementMessage absArmMoveMessageWrist = new AbsoluteWristMovementMessage();
                    absArmMoveMessageWrist.WristRoll = radNewWristRoll;
                    absArmMoveMessageWrist.InSequenceNumber = 0;
                    _ikarmPort.Post(new AbsoluteWristMove(absArmMoveMessageWrist));
                }
            }

            // FORWARD, ROTATE and DRIVESTOP all lead here. A Replace sets translation, rotation
            // and DriveEnable together, so any drive command in the batch restates all three.
            if (bNewForwardTargetReceived)
            { // Drive forward
                if (_drivePort != null)
                {
                    // Now, reassign the drive states based on the values stored in local variables
                    NorvoVo.Robotics.Services.CoroBotDrive.Proxy.Replace driveReplaceMessageDemo = new NorvoVo.Robotics.Services.CoroBotDrive.Proxy.Replace();
                    driveReplaceMessageDemo.Body.Rotation = newRotationTarget;
                    driveReplaceMessageDemo.Body.Translation = metersNewForwardTarget;
                    driveReplaceMessageDemo.Body.DriveEnable = true;
                    // Just to be extra safe, use a different InSequenceNumber for each new Drive command
                    driveReplaceMessageDemo.Body.InSequenceNumber = ++_state.LastSetMotorSequenceNumber;

                    _drivePort.Post(driveReplaceMessageDemo);
                }
            }

            // Checked again so that no further tick is armed once DemoOperating is false.
            // Otherwise the one-shot receiver waits the DELAY's milliseconds, so "DELAY 500"
            // resumes the script 500 ms later.
            if (_state.DemoOperating)
            {
                Activate(Arbiter.Receive(false, this.TimeoutPort(iDelayForNextTimerTicks), delegate(DateTime time) {
                        _demoControllerTimerPort.Post(time);
                    }));
            }
        }
        
        /// <summary>
        /// Sends one small relative arm move for whichever manual motion flags are set in _state,
        /// then re-arms itself every 25 ms while any of them stays set. At about 40 ticks per
        /// second, 0.002 m per tick gives roughly 0.08 m/s upward or outward. Likewise, 0.0005 m
        /// gives 0.02 m/s on the gripper, and one degree per tick gives 40 degrees per second on
        /// the wrist.
        /// </summary>
        private void TimerHandler(DateTime signal) {
            RelativeMovementMessage reqMessage = new RelativeMovementMessage();

            //  Wrist rolling left and right
            reqMessage.WristRoll = 0;
            // The step is one degree in radians, 2π/360 ≈ 0.01745; with both wrist flags set, the
            // two terms cancel to zero.
            if (_state.WristTurningLeft) reqMessage.WristRoll += (1.0*2.0*Math.PI/360.0);
            if (_state.WristTurningRight) reqMessage.WristRoll += (-1.0*2.0*Math.PI / 360.0);

            // Closing takes precedence when both gripper flags are set.
            if (_state.GripperClosing) { reqMessage.GripperWidth = -0.0005; }
            else if (_state.GripperOpening) { reqMessage.GripperWidth = +0.0005; }
            else reqMessage.GripperWidth = 0;

            if (_state.ArmMovingUp)
            {
                reqMessage.Upward = 0.002;
            }
            // These are separate ifs, so when up and down are both set the later one, down, wins;
            // out wins over in the same way. With neither flag of a pair set, Upward or Outward
            // keeps the message's initial value.
            if (_state.ArmMovingDown)
            {
                reqMessage.Upward = -0.002;
            }
            if (_state.ArmMovingIn)
            {
                reqMessage.Outward = -0.002;
            }
            if (_state.ArmMovingOut)
            {
                reqMessage.Outward = 0.002;
            }

            RelativeMove relativePosition = new RelativeMove(reqMessage);

            // The sequence number is raised only when a message is actually posted, so it counts
            // the moves that were sent.
            if (_ikarmPort != null)
            {
                // Now, modulo the sequence number
                relativePosition.Body.InSequenceNumber = ++_state.LastIKArmMoveSequenceNumber;
            _ikarmPort.Post(relativePosition);
            }

            // Even with no flag set, the message above has already been posted once before the
            // chain stops here.
            if (_state.WristTurningLeft || _state.WristTurningRight
                || _state.ArmMovingUp || _state.ArmMovingDown || _state.ArmMovingIn || _state.ArmMovingOut
                || _state.GripperOpening || _state.GripperClosing)
            {
                Activate(Arbiter.Receive(false, this.TimeoutPort(25), delegate(DateTime time) {
                        _armControltimerPort.Post(time);
                    }));
            }
            else
            {
                // Marks the timer chain as stopped; nothing is scheduled from this branch.
                _state.TimerActive = false;
            }
        }
    }
}
