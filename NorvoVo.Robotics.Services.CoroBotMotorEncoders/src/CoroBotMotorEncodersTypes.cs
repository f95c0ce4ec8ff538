using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Core.DsspHttp;
using System;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotMotorEncoders
{
	/// <summary>
	/// Encoder state kept in raw encoder ticks and shown to clients in a fixed scale of 3600 ticks
	/// per revolution.
	/// </summary>
	[DataContract()]
	public class CoroBotMotorEncodersState
	{
		private const int SERVICE_TICKS_PER_REV = 3600;

		private int _inSequenceNumber = 0;
		private int _outSequenceNumber = 0;

		public int _leftValue;        // number of encoder ticks seen by left sensor
		public int _rightValue;       // number of encoder ticks seen by right sensor
		public int _prevLeftValue;    // previous number of encoder ticks seen by left sensor
		public int _prevRightValue;   // previous number of encoder ticks seen by right sensor
		public int _prevPrevLeftValue;    // previous previous number of encoder ticks seen by left sensor
		public int _prevPrevRightValue;   // previous previous number of encoder ticks seen by right sensor
		public int _sampleDepth;   // number of samples taken since the last reset
		private int _updateInterval = 100;  // ms of delay between updates of the encoder data

		[DataMember()]
		public int InSequenceNumber
		{
			get { return _inSequenceNumber;}
			set { _inSequenceNumber = value;}
		}

		[DataMember()]
		public int OutSequenceNumber
		{
			get { return _outSequenceNumber;}
			set { _outSequenceNumber = value;}
		}
		
		[DataMember()]
		public int TicksPerRevolution
		{
			get { return SERVICE_TICKS_PER_REV;}
			// The setter does nothing so the value survives serialization but clients cannot
			// change the scale.
			set {/*NOP cannot change this*/}
		}

		/// <summary>
		/// Convert encoder ticks to service ticks
		/// </summary>
		private int encToServiceTicks(int encTickValue)
		{
			// Integer division truncates toward zero, so small or negative counts lose their
			// fraction. Multiplying before dividing keeps precision; the product is taken as a long,
			// so it does not overflow once the count passes int.MaxValue / 3600.
			return (int)((long)encTickValue * SERVICE_TICKS_PER_REV / CoroBotMotorEncodersService.ENC_TICKS_PER_REV);
		}

		/// <summary>
		/// Convert service ticks to encoder ticks
		/// </summary>
		private int serviceToEncTicks(int serviceTickValue)
		{
			// if not even use ceiling instead (not-exact encoders imply 3600 not evenly divisible by encoder ticks),
			// but we're parameterized, so cannot assume constants above.
			// A negative value's remainder is negative and its division already truncates upward,
			// so only a positive remainder rounds up (-1 stays 0, not +1).
			int rounding = serviceTickValue * CoroBotMotorEncodersService.ENC_TICKS_PER_REV % SERVICE_TICKS_PER_REV <= 0 ? 0 : 1;
			// Rounds up whenever the conversion has a remainder, so a value written and read back
			// is never below what was written. For example, if an encoder gave 1000 ticks per rev,
			// 1 service tick gives 0 with remainder and becomes 1 encoder tick.
			return serviceTickValue * CoroBotMotorEncodersService.ENC_TICKS_PER_REV / SERVICE_TICKS_PER_REV + rounding;
		}

		[DataMember()]
		public int LeftValue
		{
			get { return encToServiceTicks(_leftValue); }
			// Writing a value sets all three history slots to it and clears the sample depth, so
			// change and acceleration read zero until new samples arrive.
			set { _prevPrevLeftValue = _prevLeftValue = _leftValue = serviceToEncTicks(value); _sampleDepth = 0; }
		}

		[DataMember()]
		public int RightValue
		{
			get { return encToServiceTicks(_rightValue); }
			set { _prevPrevRightValue = _prevRightValue = _rightValue = serviceToEncTicks(value); _sampleDepth = 0; }
		}

		[DataMember()]
		public int LeftChange
		{
			// Needs two samples since the last reset; with fewer, the previous slot may still hold
			// the reset value, so zero is reported.
			get { return _sampleDepth < 2 ? 0 : encToServiceTicks(_leftValue - _prevLeftValue); }
			set { /*NOP read-only*/ }
		}

		[DataMember()]
		public int RightChange
		{
			get { return _sampleDepth < 2 ? 0 : encToServiceTicks(_rightValue - _prevRightValue); }
			set { /*NOP read-only*/ }
		}

		[DataMember()]
		public int LeftAcceleration
		{
			// Second difference of the last three samples, in service ticks per interval squared;
			// needs three samples, otherwise zero.
			get { return _sampleDepth < 3 ? 0 : encToServiceTicks(
							(_leftValue - _prevLeftValue) -
							(_prevLeftValue - _prevPrevLeftValue));
			}
			set { /*NOP read-only*/ }
		}

		[DataMember()]
		public int RightAcceleration
		{
			get { return _sampleDepth < 3 ? 0 : encToServiceTicks(
							(_rightValue - _prevRightValue) -
							(_prevRightValue - _prevPrevRightValue));
			}
			set { /*NOP read-only*/ }
		}

		[DataMember()]
		public double LeftDistance
		{
			// Uses raw encoder ticks, not service ticks, so the distance does not suffer the
			// integer rounding of the converted properties; the unit is whatever
			// WHEEL_CIRCUMFERENCE uses.
			get { return (double)_leftValue / (double)CoroBotMotorEncodersService.ENC_TICKS_PER_REV * CoroBotMotorEncodersService.WHEEL_CIRCUMFERENCE; }
			set { /*NOP read-only*/}
		}

		[DataMember()]
		public double RightDistance
		{
			get { return (double)_rightValue / (double)CoroBotMotorEncodersService.ENC_TICKS_PER_REV * CoroBotMotorEncodersService.WHEEL_CIRCUMFERENCE; }
			set { /*NOP read-only*/}
		}

		[DataMember()]
		public int UpdateInterval
		{
			get { return _updateInterval; }
			// Samples taken at the old interval are not comparable, so changing the interval
			// restarts the sample depth.
			set { _updateInterval = value; _sampleDepth = 0; }
		}

		[DataMember()]
		public int SampleDepth
		{
			get { return _sampleDepth; }
			set { /*NOP read-only*/}
		}
	}

	/// <summary>
	/// Operations this service accepts on its main port.
	/// </summary>
	public class CoroBotMotorEncodersOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe, ResetEncoders, SetInterval>
	{
	}

	public class Get : Get<GetRequestType, PortSet<CoroBotMotorEncodersState, Fault>>
	{
	}

	public class Replace : Replace<CoroBotMotorEncodersState, PortSet<DefaultReplaceResponseType, Fault>>
	{
	}

	public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
	{
	}

	[DataContract()]
	public class SetIntervalMessage
	{
		private int _inSequenceNumber = 0;
		private int _newInterval;

		[DataMember()]
		public int InSequenceNumber
		{
			get { return _inSequenceNumber; }
			set { _inSequenceNumber = value; }
		}

		[DataMember()]
		public int NewInterval
		{
			get { return _newInterval; }
			set { _newInterval = value; }
		}
	}

	[DataContract()]
	public class ResetEncodersMessage
	{
		private int _inSequenceNumber = 0;

		[DataMember()]
		public int InSequenceNumber
		{
			get { return _inSequenceNumber; }
			set { _inSequenceNumber = value; }
		}
	}

	public class SetInterval : Submit<SetIntervalMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{
		public SetInterval() { }
		public SetInterval(SetIntervalMessage msg)
		{ Body = msg; }
	}

	public class ResetEncoders : Submit<ResetEncodersMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{
		public ResetEncoders() { }
		public ResetEncoders(ResetEncodersMessage msg)
		{ Body = msg; }
	}
}
