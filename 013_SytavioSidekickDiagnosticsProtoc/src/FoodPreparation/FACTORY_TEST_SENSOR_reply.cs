/*
 * Maps five bytes after the MacsMessage data onto a sensor reply: four plain byte fields, then a
 * status byte read through a nested bit view. The view is built over Body in the byte[]
 * constructor, which the parameterless constructor also reaches, so FAN_STATUS is set on either
 * path.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using System;
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs.Utilities;
	using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

	public class FACTORY_TEST_SENSOR_reply : MacsMessage
	{
		private FAN_STATUS_Mask m_FAN_STATUS; 	
		public FACTORY_TEST_SENSOR_reply(byte[] body) : base(body) 
		{ 
			m_FAN_STATUS = new FAN_STATUS_Mask(this.Body);
		}

		/// <summary>
		/// Sizes the buffer to DataIndex + 5 so every field, the fan byte included, is in range.
		/// </summary>
		public FACTORY_TEST_SENSOR_reply(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x44;
			Control = 0x03;
		}	

		[MessageField(typeof(FACTORY_TEST_SENSOR_reply),0)]
		public virtual byte COUNTER
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(FACTORY_TEST_SENSOR_reply),1)]
		public virtual byte ZONE_SENSOR_FRONT
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}

		[MessageField(typeof(FACTORY_TEST_SENSOR_reply),2)]
		public virtual byte ZONE_SENSOR_REAR
		{
			get { return Body[DataIndex + 2]; }
			set { Body[DataIndex + 2] = value; }
		}

		[MessageField(typeof(FACTORY_TEST_SENSOR_reply),3)]
		public virtual byte IGBT_SENSOR
		{
			get { return Body[DataIndex + 3]; }
			set { Body[DataIndex + 3] = value; }
		}

		/// <summary>
		/// Read-only; the mask object is fixed at construction and its own properties address the
		/// fifth data byte.
		/// </summary>
		[MessageField(typeof(FACTORY_TEST_SENSOR_reply),4)]
		public virtual FAN_STATUS_Mask FAN_STATUS
		{
			get {return this.m_FAN_STATUS;}
		}


		/// <summary>
		/// Data starts right after the MacsMessage data, so offsets 0 to 4 map to DataIndex through
		/// DataIndex + 4.
		/// </summary>
		public static new int DataIndex 
		{ 
			get { return MacsMessage.DataIndex + MacsMessage.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x05; }
		}

		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

		public class FAN_STATUS_Mask: BitInterpretation
		{
			public FAN_STATUS_Mask(Byte[] contents): base(contents) {}
 			
			[MessageField(0)]
			public virtual byte FAN_SPEED 
			{
				// Names FACTORY_TEST_SENSOR_reply.DataIndex explicitly, so in a subclass that
				// hides DataIndex the fan byte stays at offset 4 of this class's data.
				get { return this.Contents.GetMultiBit(FACTORY_TEST_SENSOR_reply.DataIndex + 4, 0, 6); }
				set { this.Contents.SetMultiBit(FACTORY_TEST_SENSOR_reply.DataIndex + 4, 0, 6, value); }
			}

			[MessageField(7)]
			public virtual bool FAN_ERROR 
			{
				// Reads the same byte as FAN_SPEED; the MessageField values 0 and 7 match the bit
				// arguments given to the helpers.
				get { return this.Contents.GetBit(FACTORY_TEST_SENSOR_reply.DataIndex + 4, 7); }
				set { this.Contents.SetBit(FACTORY_TEST_SENSOR_reply.DataIndex + 4, 7, value); }
			}
		}

	}
}
