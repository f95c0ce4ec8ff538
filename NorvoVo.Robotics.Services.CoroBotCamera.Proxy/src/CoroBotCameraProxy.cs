/*
 * Defines the client-side contract for a camera service on the DSS runtime. It holds a contract
 * identifier, data types for camera state, device listing and camera configuration, and a port set
 * whose helper methods each wrap a body in an operation, post it and hand back that operation's
 * response port. Callers either create the service through a constructor port with
 * Contract.CreateService, or post operations to a CoroBotCameraOperations port. Replies arrive
 * asynchronously on the returned port, as either the typed result or a Fault. Each data type's
 * Serialize and Deserialize must keep the same field order, because the binary stream has no field
 * tags and is read by position alone.
 */
namespace NorvoVo.Robotics.Services.CoroBotCamera.Proxy
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    using Microsoft.Dss.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.ServiceModel.Dssp;
    using W3C.Soap;
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Services.Constructor;
    using Microsoft.Dss.Core.DsspHttp;


    /// <summary>
    /// Static entry point for the contract: its identifier names the contract when a service
    /// instance is requested, and ServiceModel exposes the summaries built from this assembly.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// CreateService passes this string as the contract of the new instance, and every XmlRoot
        /// namespace in this file repeats the same text, so changing one without the others would
        /// make them disagree.
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotcamera.html";
    
        /// <summary>
        /// this method is available to look up the latest copy of the service's manifest.
        /// </summary>
        /// <returns></returns>
        public static global::System.Collections.Generic.List<global::Microsoft.Dss.Services.ContractModel.ServiceSummary> ServiceModel()
        {
             // The loader is handed this assembly, so the summaries describe only the types
             // compiled alongside Contract.
             Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader loader = new Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader();
             return loader.GetServiceSummaries(typeof(Contract).Assembly);
        }
        
        /// <summary>
        /// contractservice which allows for the user to create a service instance of1 of these types...
        /// </summary>
        /// <param name="contructorServicePort"></param>
        /// <param name="partners"></param>
        /// <returns></returns>
        public static global::Microsoft.Dss.ServiceModel.Dssp.DsspResponsePort<CreateResponse> CreateService(global::Microsoft.Dss.Services.Constructor.ConstructorPort contructorServicePort, params global::Microsoft.Dss.ServiceModel.Dssp.PartnerType[] partners) 
        {
            // The port is created before posting so the caller can attach receivers to it; the
            // constructor service replies here with a CreateResponse or a Fault.
            DsspResponsePort<CreateResponse> resultResponse = new  DsspResponsePort<CreateResponse>();
            
            // Only the contract identifier is set here; partners are the only thing added after
            // this.
            ServiceInfoType  serviceInfo = new ServiceInfoType (Contract.Identifier, null);
            // A null array leaves PartnerList at whatever ServiceInfoType gives by default, while
            // a params call with no arguments passes an empty, non-null array and so sets an empty
            // list.
            if (partners != null)
            {
                // The List constructor copies the elements, so later changes to the caller's array
                // do not reach the request.
                serviceInfo.PartnerList = new List<global::Microsoft.Dss.ServiceModel.Dssp.PartnerType>(partners);
            }
            Create create = new Create(serviceInfo, resultResponse);
            // Post returns at once: the service may not exist yet when resultResponse is handed
            // back, and success or failure shows up only as a message on that port.
            contructorServicePort.Post(create);
            
            return resultResponse;
        }
        
        public static global::Microsoft.Dss.ServiceModel.Dssp.DsspResponsePort<CreateResponse> CreateService(global::Microsoft.Dss.Services.Constructor.ConstructorPort contructorServicePort) 
        {
            // Passing null takes the null branch above, so the request carries no partner list.
            return CreateService(contructorServicePort,  null);
        }
    }
    
    
    /// <summary>
    /// The service state: device settings plus a raw image buffer, returned by Get and sent as the
    /// body of Replace.
    /// </summary>
    [XmlRoot("CoroBotCameraState", Namespace = "http://www.norvovo.com/2007/05/corobotcamera.html")]
	[DataContract()]
	public class CoroBotCameraState : global::System.ICloneable, IDssSerializable
	{
		string _deviceName;
		int _deviceNumber;
		int _deviceWidth;
		int _deviceHeight;
		short _deviceBPP;
		/// <summary>
		/// Clone and CopyTo give each copy its own new array, so a copy never shares this buffer
		/// with the source.
		/// </summary>
		byte[] _imageData;

		public CoroBotCameraState()
		{
		}

		[DataMember()]
		public string DeviceName
		{
			get { return this._deviceName; }
			set { this._deviceName = value; }
		}

		[DataMember()]
		public int DeviceNumber
		{
			get { return this._deviceNumber; }
			set { this._deviceNumber = value; }
		}

		[DataMember()]
		public int DeviceWidth
		{
			get { return this._deviceWidth; }
			set { this._deviceWidth = value; }
		}

		[DataMember()]
		public int DeviceHeight
		{
			get { return this._deviceHeight; }
			set { this._deviceHeight = value; }
		}

		[DataMember()]
		public short DeviceBPP
		{
			get { return this._deviceBPP; }
			set { this._deviceBPP = value; }
		}

		[DataMember()]
		public byte[] imageData
		{
			get { return this._imageData; }
			set { this._imageData = value; }
		}

		/// <summary>
		/// `as` yields null for both a null target and a target of another type, so either case
		/// raises ArgumentException before any field is written.
		/// </summary>
		public virtual void CopyTo(IDssSerializable target)
		{
			CoroBotCameraState targetTyped = target as CoroBotCameraState;
			if (targetTyped == null)
				throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
			
			targetTyped.DeviceName = DeviceName;
			targetTyped.DeviceNumber = DeviceNumber;
			targetTyped.DeviceWidth = DeviceWidth;
			targetTyped.DeviceHeight = DeviceHeight;
			targetTyped.DeviceBPP = DeviceBPP;

			// When the source buffer is null, the target's imageData is not assigned and keeps
			// whatever it held before.
			if (this.imageData != null)
			{
				// Buffer.BlockCopy counts bytes, which equal elements for a byte array; a 3-byte
				// source gives a new 3-byte array with the same contents.
				targetTyped.imageData = new byte[this.imageData.GetLength(0)];
				Buffer.BlockCopy(this.imageData, 0, targetTyped.imageData, 0, this.imageData.GetLength(0));
			}
		}

		/// <summary>
		/// Strings are shared between the copies, which is harmless because they are immutable;
		/// only the byte array is duplicated.
		/// </summary>
		public virtual object Clone()
		{
			CoroBotCameraState target = new CoroBotCameraState();
			
			target.DeviceName = DeviceName;
			target.DeviceNumber = DeviceNumber;
			target.DeviceWidth = DeviceWidth;
			target.DeviceHeight = DeviceHeight;
			target.DeviceBPP = DeviceBPP;

			if (this.imageData != null)
			{
				target.imageData = new byte[this.imageData.GetLength(0)];
				Buffer.BlockCopy(this.imageData, 0, target.imageData, 0, this.imageData.GetLength(0));
			}
			return target;
		}

		/// <summary>
		/// Layout: a presence byte, then DeviceName if present; three Int32 and one Int16 (14
		/// bytes); then a presence byte, an Int32 length and the raw bytes. For example, a null
		/// name with a 4-byte image writes 1 + 14 + 1 + 4 + 4 = 24 bytes.
		/// </summary>
		public virtual void Serialize(BinaryWriter writer)
		{
			if(this.DeviceName != null)
			{
				writer.Write((byte)1);
				// BinaryWriter.Write(string) writes a length prefix before the characters, which
				// is the form ReadString in Deserialize expects.
				writer.Write(this.DeviceName);
			}
			else
			{
				writer.Write((byte)0);
			}
			writer.Write(this.DeviceNumber);
			writer.Write(this.DeviceWidth);
			writer.Write(this.DeviceHeight);
			writer.Write(this.DeviceBPP);

			if(this.imageData != null)
			{
				writer.Write((byte)1);
				writer.Write(this.imageData.Length);
				writer.Write(this.imageData);
			}
			else
			{
				writer.Write((byte)0);
			}
		}

		/// <summary>
		/// Reads fields in the exact order Serialize writes them and returns this same instance. A
		/// field whose presence byte is 0 is not assigned and keeps its prior value.
		/// </summary>
		public virtual object Deserialize(BinaryReader reader)
		{
			int imageDataLength;
			if(reader.ReadByte() == (byte)1)
			{
				this.DeviceName = reader.ReadString();
			}
			this.DeviceNumber = reader.ReadInt32();
			this.DeviceWidth = reader.ReadInt32();
			this.DeviceHeight = reader.ReadInt32();
			this.DeviceBPP = reader.ReadInt16();
			if(reader.ReadByte() == (byte)1)
			{
				imageDataLength = reader.ReadInt32();
				// BinaryReader.ReadBytes returns fewer bytes than asked for if the stream ends
				// first, so the array length then matches what was actually read.
				this.imageData = reader.ReadBytes(imageDataLength);

			}

			return this;
		}

	}
    
    
    /// <summary>
    /// Body of a DeviceRequest; it carries no fields, so Serialize writes nothing and Deserialize
    /// reads nothing.
    /// </summary>
    [XmlRoot("DeviceRequestMessage", Namespace = "http://www.norvovo.com/2007/05/corobotcamera.html")]
	[DataContract()]
	public class DeviceRequestMessage : global::System.ICloneable, IDssSerializable
	{
		/// <summary>
		/// Only the type check does anything here; with no fields there is nothing to copy.
		/// </summary>
		public virtual void CopyTo(IDssSerializable target)
		{
			DeviceRequestMessage targetTyped = target as DeviceRequestMessage;
			if (targetTyped == null)
				throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
			
		}

		public virtual object Clone()
		{
			DeviceRequestMessage target = this ;
			

			return target;
		}

		public virtual void Serialize(BinaryWriter writer)
		{
		}

		public virtual object Deserialize(BinaryReader reader)
		{

			return this;
		}

	}
    
    
    /// <summary>
    /// Reply to a DeviceRequest: the name of the current device and a list of device names.
    /// </summary>
    [XmlRoot("DeviceResponseMessage", Namespace = "http://www.norvovo.com/2007/05/corobotcamera.html")]
	[DataContract()]
	public class DeviceResponseMessage : global::System.ICloneable, IDssSerializable
	{
		string _currentDevice;
		string[] _devices;

		public DeviceResponseMessage()
		{
		}

		[DataMember()]
		public string CurrentDevice
		{
			get { return this._currentDevice; }
			set { this._currentDevice = value; }
		}

		[DataMember()]
		public string[] Devices
		{
			get { return this._devices; }
			set { this._devices = value; }
		}

		public virtual void CopyTo(IDssSerializable target)
		{
			DeviceResponseMessage targetTyped = target as DeviceResponseMessage;
			if (targetTyped == null)
				throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
			
			targetTyped.CurrentDevice = CurrentDevice;

			// A null source list leaves the target's Devices untouched; otherwise the target gets
			// a new array of the same length holding the same string references.
			if (this.Devices != null)
			{
				targetTyped.Devices = new string[this.Devices.GetLength(0)];
				Devices.CopyTo(targetTyped.Devices, 0);
			}
		}

		public virtual object Clone()
		{
			DeviceResponseMessage target = new DeviceResponseMessage();
			
			target.CurrentDevice = CurrentDevice;

			if (this.Devices != null)
			{
				target.Devices = new string[this.Devices.GetLength(0)];
				Devices.CopyTo(target.Devices, 0);
			}
			return target;
		}

		/// <summary>
		/// Layout: a presence byte and CurrentDevice, then a presence byte for the array, followed
		/// by a dimension count, one length per dimension, and one presence byte per element, each
		/// followed by its string when non-null.
		/// </summary>
		public virtual void Serialize(BinaryWriter writer)
		{
			if(this.CurrentDevice != null)
			{
				writer.Write((byte)1);
				writer.Write(this.CurrentDevice);
			}
			else
			{
				writer.Write((byte)0);
			}
			if(this.Devices != null)
			{
				// The 1 written next is a dimension count, not an element count; Deserialize reads
				// this many length values before it reads any elements.
				int tempBaseType = 1;
				writer.Write((byte)1);
				writer.Write((Int32)tempBaseType);
				writer.Write(this.Devices.GetLength(0));

				// Example: Devices = {"a", null} writes 1, Int32 1, Int32 2, then 1 plus the
				// length-prefixed "a" (3 bytes), then 0, which is 13 bytes after the CurrentDevice
				// part.
				for(int i = 0 ; i < this.Devices.GetLength(0) ; i++)
				{
					if(this.Devices[i] != null)
					{
						writer.Write((byte)1);
						writer.Write(this.Devices[i]);
					}
					else
					{
						writer.Write((byte)0);
					}
				}

			}
			else
			{
				writer.Write((byte)0);
			}

		}

		public virtual object Deserialize(BinaryReader reader)
		{
			int arrayLen__devices;
			int[] tempDims__devices;
			int i__devices;
			if(reader.ReadByte() == (byte)1)
			{
				this.CurrentDevice = reader.ReadString();
			}
			if(reader.ReadByte() == (byte)1)
			{
				// This reads the dimension count written by Serialize (1), and the loop below then
				// reads that many lengths.
				arrayLen__devices = reader.ReadInt32();
				tempDims__devices = new int[arrayLen__devices];

				for(int i = 0 ; i < tempDims__devices.GetLength(0); i++)
				{
					tempDims__devices[i] = reader.ReadInt32();
				}
				// Only the first length sizes the array: a header of 1, 2 gives a new two-element
				// array.
				this.Devices = new string[tempDims__devices[0]];

				for(i__devices = 0 ; i__devices < this.Devices.GetLength(0); i__devices++)
				{
					// Elements written with presence byte 0 are skipped, so they stay null in the
					// freshly allocated array.
					if(reader.ReadByte() == (byte)1)
					{
						this.Devices[i__devices] = reader.ReadString();
					}
				}

			}

			return this;
		}
	}
    
    
    /// <summary>
    /// Body of a ConfigureCamera submit. All its fields are value types, so there are no presence
    /// bytes, and the binary form is always 14 bytes: three Int32 and one Int16.
    /// </summary>
    [XmlRoot("ConfigureCameraMessage", Namespace = "http://www.norvovo.com/2007/05/corobotcamera.html")]
	[DataContract()]
	public class ConfigureCameraMessage : global::System.ICloneable, IDssSerializable
	{
		int _deviceNumber;
		int _deviceWidth;
		int _deviceHeight;
		short _deviceBitsPerPixel;

		[DataMember()]
		public int DeviceNumber
		{
			get { return this._deviceNumber; }
			set { this._deviceNumber = value; }
		}

		[DataMember()]
		public int DeviceWidth
		{
			get { return this._deviceWidth; }
			set { this._deviceWidth = value; }
		}

		[DataMember()]
		public int DeviceHeight
		{
			get { return this._deviceHeight; }
			set { this._deviceHeight = value; }
		}

		[DataMember()]
		public short DeviceBitsPerPixel
		{
			get { return this._deviceBitsPerPixel; }
			set { this._deviceBitsPerPixel = value; }
		}

		public virtual void CopyTo(IDssSerializable target)
		{
			ConfigureCameraMessage targetTyped = target as ConfigureCameraMessage;
			if (targetTyped == null)
				throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
			
			targetTyped.DeviceNumber = DeviceNumber;
			targetTyped.DeviceWidth = DeviceWidth;
			targetTyped.DeviceHeight = DeviceHeight;
			targetTyped.DeviceBitsPerPixel = DeviceBitsPerPixel;
		}

		public virtual object Clone()
		{
			ConfigureCameraMessage target = new ConfigureCameraMessage();
			
			target.DeviceNumber = DeviceNumber;
			target.DeviceWidth = DeviceWidth;
			target.DeviceHeight = DeviceHeight;
			target.DeviceBitsPerPixel = DeviceBitsPerPixel;

			return target;
		}

		/// <summary>
		/// The order here (number, width, height, bits per pixel) must match Deserialize, since the
		/// reader has no other way to tell the fields apart.
		/// </summary>
		public virtual void Serialize(BinaryWriter writer)
		{
			writer.Write(this.DeviceNumber);
			writer.Write(this.DeviceWidth);
			writer.Write(this.DeviceHeight);
			writer.Write(this.DeviceBitsPerPixel);
		}

		public virtual object Deserialize(BinaryReader reader)
		{
			this.DeviceNumber = reader.ReadInt32();
			this.DeviceWidth = reader.ReadInt32();
			this.DeviceHeight = reader.ReadInt32();
			this.DeviceBitsPerPixel = reader.ReadInt16();

			return this;
		}
	}


    /// <summary>
    /// Port set that accepts the eight operation types in its generic list. For each operation
    /// there is a pair of helpers: the parameterless one posts a default body, and the body
    /// overload substitutes a default when it is given null. Both return the operation's own
    /// response port for the caller to wait on.
    /// </summary>
    [ServicePort()]
    [XmlType(IncludeInSchema = false)]
    public class CoroBotCameraOperations : global::Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup, global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop, Get, global::Microsoft.Dss.Core.DsspHttp.HttpGet, Replace, Subscribe, DeviceRequest, ConfigureCamera>
    {
        /// <summary>
        /// Builds a default lookup request; the reply is a LookupResponse or a Fault.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.LookupResponse, Fault> DsspDefaultLookup()
        {
            global::Microsoft.Dss.ServiceModel.Dssp.LookupRequestType body = new global::Microsoft.Dss.ServiceModel.Dssp.LookupRequestType();
            global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup op = new global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup(body);
            base.Post(op);
            return op.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.LookupResponse, global::W3C.Soap.Fault> DsspDefaultLookup(global::Microsoft.Dss.ServiceModel.Dssp.LookupRequestType body)
        {   
            global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup op = new global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultLookup();
            op.Body = body ?? new global::Microsoft.Dss.ServiceModel.Dssp.LookupRequestType();
            base.Post(op);
            return op.ResponsePort;
        }
          
        /// <summary>
        /// Posts a drop request; the reply is a DefaultDropResponseType or a Fault.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            Microsoft.Dss.ServiceModel.Dssp.DropRequestType body = new global::Microsoft.Dss.ServiceModel.Dssp.DropRequestType();
            Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop dropClient = new global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop(body);
            this.Post(dropClient);

            return dropClient.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultDropResponseType, Fault> DsspDefaultDrop( global::Microsoft.Dss.ServiceModel.Dssp.DropRequestType body)
        {
            global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop dropClient = new global::Microsoft.Dss.ServiceModel.Dssp.DsspDefaultDrop();
            dropClient.Body = body ?? new Microsoft.Dss.ServiceModel.Dssp.DropRequestType();
            this.Post(dropClient);
            return dropClient.ResponsePort;
        }

        /// <summary>
        /// The reply is a CoroBotCameraState or a Fault, on a port typed by the Get class below.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState, Fault> Get()
        {
            global::Microsoft.Dss.ServiceModel.Dssp.GetRequestType body = new global::Microsoft.Dss.ServiceModel.Dssp.GetRequestType();
            Get getOp = new Get(body);
            this.Post(getOp);

            return getOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState, Fault> Get( global::Microsoft.Dss.ServiceModel.Dssp.GetRequestType body)
        {
            Get getOp = new Get();
            getOp.Body = body ?? new global::Microsoft.Dss.ServiceModel.Dssp.GetRequestType();
            this.Post(getOp);
            return getOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.Core.DsspHttp.HttpResponseType, Fault> HttpGet()
        {
            global::Microsoft.Dss.Core.DsspHttp.HttpGetRequestType body = new  global::Microsoft.Dss.Core.DsspHttp.HttpGetRequestType();
            global::Microsoft.Dss.Core.DsspHttp.HttpGet httpGetOp = new  global::Microsoft.Dss.Core.DsspHttp.HttpGet(body);
            this.Post(httpGetOp);

            return httpGetOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.Core.DsspHttp.HttpResponseType, Fault> HttpGet( global::Microsoft.Dss.Core.DsspHttp.HttpGetRequestType body)
        {
            global::Microsoft.Dss.Core.DsspHttp.HttpGet httpGetOp = new  global::Microsoft.Dss.Core.DsspHttp.HttpGet();
            httpGetOp.Body = body ?? new  global::Microsoft.Dss.Core.DsspHttp.HttpGetRequestType();
            this.Post(httpGetOp);
            return httpGetOp.ResponsePort;
        }

        /// <summary>
        /// With no argument, the body is a new state with a null name, no image and zero for every
        /// number.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultReplaceResponseType, Fault> Replace()
        {
            global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState body = new global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState();
            Replace replaceOp = new Replace(body);
            this.Post(replaceOp);

            return replaceOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultReplaceResponseType, Fault> Replace( global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState body)
        {
            global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.Replace replaceOp = new Replace();
            replaceOp.Body = body ?? new global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState();
            this.Post(replaceOp);
            return replaceOp.ResponsePort;
        }

        /// <summary>
        /// The notification port is stored as given, with no null substitution; only the request
        /// body is created here.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.SubscribeResponseType, Fault> Subscribe(Microsoft.Ccr.Core.IPort notificationPort)
        {
            Subscribe subscribeOp = new Subscribe();
            subscribeOp.Body = new Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType();
            subscribeOp.NotificationPort = notificationPort;
            
            this.Post(subscribeOp);

            return subscribeOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.SubscribeResponseType, Fault> Subscribe( global::Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType body, Microsoft.Ccr.Core.IPort notificationPort)
        {
            Subscribe subscribeOp = new Subscribe();
            subscribeOp.Body = body ?? new Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType();
            subscribeOp.NotificationPort = notificationPort;
            
            this.Post(subscribeOp);
            return subscribeOp.ResponsePort;
        }

        /// <summary>
        /// Sends an empty DeviceRequestMessage; the answer comes back as a DeviceResponseMessage
        /// rather than a default submit response.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage, Fault> DeviceRequest()
        {
            global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage body = new global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage();
            DeviceRequest submitOp = new DeviceRequest(body);
            this.Post(submitOp);

            return submitOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage, Fault> DeviceRequest( global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage body)
        {
            global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequest submitOp = new DeviceRequest();
            submitOp.Body = body ?? new global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage();
            this.Post(submitOp);
            return submitOp.ResponsePort;
        }

        /// <summary>
        /// The message sent here is freshly constructed, so device number, width, height and bits
        /// per pixel are all 0.
        /// </summary>
        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultSubmitResponseType, Fault> ConfigureCamera()
        {
            global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage body = new global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage();
            ConfigureCamera submitOp = new ConfigureCamera(body);
            this.Post(submitOp);

            return submitOp.ResponsePort;
        }

        public virtual Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultSubmitResponseType, Fault> ConfigureCamera( global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage body)
        {
            global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCamera submitOp = new ConfigureCamera();
            submitOp.Body = body ?? new global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage();
            this.Post(submitOp);
            return submitOp.ResponsePort;
        }
    }

   /// <summary>
   /// Binds the DSS Get operation to this contract's state type, so its response port carries a
   /// CoroBotCameraState or a Fault.
   /// </summary>
   [XmlType(IncludeInSchema = false)]
    public class Get : global::Microsoft.Dss.ServiceModel.Dssp.Get<Microsoft.Dss.ServiceModel.Dssp.GetRequestType, Microsoft.Ccr.Core.PortSet<CoroBotCameraState, Fault>>
   {
        public Get()
        {
        }
        public Get(global::Microsoft.Dss.ServiceModel.Dssp.GetRequestType body) : base(body)
        {
        }
        public Get(global::Microsoft.Dss.ServiceModel.Dssp.GetRequestType body, Microsoft.Ccr.Core.PortSet<CoroBotCameraState, Fault> responsePort) : base(body, responsePort)
        {
        }
   }
    /// <summary>
    /// Binds the DSS Replace operation to CoroBotCameraState as its body; the reply is a
    /// DefaultReplaceResponseType or a Fault.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Replace : global::Microsoft.Dss.ServiceModel.Dssp.Replace<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState, Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultReplaceResponseType, Fault>>
    {
        public Replace()
        {
        }
        public Replace(global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState body) : base(body)
        {
        }
        public Replace(global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState body, Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultReplaceResponseType, Fault> responsePort) : base(body, responsePort)
        {
        }
    }
    /// <summary>
    /// Uses the standard subscribe request and response types; the notification target is set on
    /// the operation, not passed through these constructors.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Subscribe : global::Microsoft.Dss.ServiceModel.Dssp.Subscribe<Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType, Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.SubscribeResponseType, Fault>>
    {
        public Subscribe()
        {
        }
        public Subscribe(global::Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType body) : base(body)
        {
        }
        public Subscribe(global::Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType body, Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.SubscribeResponseType, Fault> responsePort) : base(body, responsePort)
        {
        }
    }
    /// <summary>
    /// A Submit whose response port carries a DeviceResponseMessage instead of the default submit
    /// response.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class DeviceRequest : global::Microsoft.Dss.ServiceModel.Dssp.Submit<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage, Microsoft.Ccr.Core.PortSet<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage, Fault>>
    {
        public DeviceRequest()
        {
        }

        public DeviceRequest(global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage body) : base(body)
        {
        }

        public DeviceRequest(global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage body, Microsoft.Ccr.Core.PortSet<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage, Fault> responsePort) : base(body, responsePort)
        {
        }
    }

    /// <summary>
    /// Sent as a Submit: the camera reopens with the given settings (-1 keeps one) and replies with the default
    /// submit response, or a fault.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class ConfigureCamera : global::Microsoft.Dss.ServiceModel.Dssp.Submit<global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage, Microsoft.Ccr.Core.PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// Unlike the other operation classes, this one has no constructor that takes a response
        /// port, only the parameterless one and the body one.
        /// </summary>
        public ConfigureCamera()
        {
        }

        public ConfigureCamera(global::NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage body) : base(body)
        {
        }
    }
}
