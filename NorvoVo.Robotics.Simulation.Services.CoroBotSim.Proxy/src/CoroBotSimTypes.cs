/*
 * Defines the data types a simulation service proxy exchanges: a state holding a name, and a
 * request carrying a position and a robot name. Each type can copy itself into an existing
 * instance, clone itself, and write or read itself with a BinaryWriter/BinaryReader. Reading must
 * consume the fields in the same order writing produced them, and each string is preceded by a
 * presence byte.
 */
using Microsoft.Dss.Core.DsspHttp;
using System;
using System.Xml.Serialization;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using W3C.Soap;
using System.IO;
using System.ComponentModel;

using Microsoft.Robotics.PhysicalModel.Proxy;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy
{
    /// <summary>
    /// CoroBotSim state
    /// </summary>
	[DataContract()]
    [XmlRoot("CoroBotSimState", Namespace = "http://www.norvovo.com/2007/09/corobotsim.html")]
	public class CoroBotSimState : ICloneable, IDssSerializable
	{
        private string _name;

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual void CopyTo(IDssSerializable target) {
            CoroBotSimState copyTarget = target as CoroBotSimState;
			// The cast yields null both for a null target and for a target of another type, so
			// both cases raise ArgumentException; the message names this object's type in both
			// placeholders.
			if (copyTarget == null) throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName));
			copyTarget.Name = Name;
		}

        public virtual  object Clone() {
			CoroBotSimState copyTarget = new CoroBotSimState();
			copyTarget.Name = Name;
			return copyTarget;
		}

		public virtual void Serialize(System.IO.BinaryWriter writer) {
			// A leading byte marks whether a string follows: 0 for a null Name, or 1 followed by
			// the string, so a null Name survives a round trip.
			if (Name ==  null) writer.Write((byte)0); else {
				writer.Write((byte)1);
				writer.Write(Name);
			}
		}

        public virtual object Deserialize(System.IO.BinaryReader reader) {
			// On a 0 flag nothing more is read and Name keeps whatever value it already held, so
			// reading into a fresh instance gives null.
			if (reader.ReadByte() == 0) {
            } else {
                Name = reader.ReadString();
            }
			// Returns this same instance rather than a new one, so the caller gets back the object
			// it read into.
			return this;
			}
		}

        /// <summary>
    /// InsertRobotRequest body
    /// </summary>
    [Description("body for InsertRobot operation to add a CoroBot to the simulation environment")]
    [DataContract()]
    [XmlRoot("InsertRobotRequest", Namespace = "http://www.norvovo.com/2007/09/corobotsim.html")]
    [DataMemberConstructor]
    public  class InsertRobotRequest : ICloneable, IDssSerializable
    {
        private Vector3 _position;
        private string _name;

        public InsertRobotRequest()
        {
        }

        public InsertRobotRequest(Vector3 position, string name)
        {
            _position = position;
            _name = name;
        }

        /// <summary>
        /// Position
        /// </summary>
        [Description("Where to insert robot (units in meters)")]
        [DataMember]
        public Vector3 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Robot Name
        /// </summary>
        [DataMember]
        [Description("Name of the robot to insert")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual void CopyTo(IDssSerializable target) {
            InsertRobotRequest copyTarget = target as InsertRobotRequest;
			if (copyTarget == null) throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName));
			copyTarget.Position = Position;
			copyTarget.Name = Name;

		}

        public virtual object Clone() {
			InsertRobotRequest copyTarget = new InsertRobotRequest();
			copyTarget.Position = Position;
			copyTarget.Name = Name;
			return copyTarget;
		}

        public virtual void Serialize(BinaryWriter writer) {
			((IDssSerializable)Position).Serialize(writer);
			if (Name ==  null) writer.Write((byte)0); else {
				writer.Write((byte)1);
				writer.Write(Name);
			}
		}

		public virtual object Deserialize(BinaryReader reader) {
            // Reads the position through a new Vector3's Deserialize and casts the returned object
            // back, mirroring the write order above.
            Position = (Vector3)((IDssSerializable)new Vector3()).Deserialize(reader);
			if (reader.ReadByte() == 0) {
            } else {
                Name = reader.ReadString();
            }
			return this;
		}
	}
}
