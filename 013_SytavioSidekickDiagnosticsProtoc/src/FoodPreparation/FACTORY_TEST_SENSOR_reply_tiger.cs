/*
 * Extends the sensor reply with two bytes placed right after its five data bytes; inherited fields
 * keep their offsets because the parent's accessors bind the parent's static DataIndex.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
	using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
	
	
	public class FACTORY_TEST_SENSOR_reply_tiger : FACTORY_TEST_SENSOR_reply
	{		
		public FACTORY_TEST_SENSOR_reply_tiger(byte[] body) : base(body) {}

		/// <summary>
		/// The buffer is FACTORY_TEST_SENSOR_reply.DataIndex + 7 bytes; the codes are repeated
		/// because this chain skips the parent's parameterless constructor.
		/// </summary>
		public FACTORY_TEST_SENSOR_reply_tiger(): this (new byte[DataIndex + DataLength])
		{
			OperatingCode = 0x44;
			Control = 0x03;
		}	

		[MessageField(typeof(FACTORY_TEST_SENSOR_reply_tiger),0)]
		public virtual byte ZERO_CROSSING_EXTRA_1
		{
			get { return Body[DataIndex + 0]; }
			set { Body[DataIndex + 0] = value; }
		}

		[MessageField(typeof(FACTORY_TEST_SENSOR_reply_tiger),1)]
		public virtual byte ZERO_CROSSING_EXTRA_2
		{
			get { return Body[DataIndex + 1]; }
			set { Body[DataIndex + 1] = value; }
		}


		public static new int DataIndex 
		{ 
			get { return FACTORY_TEST_SENSOR_reply.DataIndex + FACTORY_TEST_SENSOR_reply.DataLength; } 
		}

		public static new int DataLength 
		{ 
			get { return 0x02; }
		}

		public override bool CorrectBodyLength
		{
			get { return (this.Length == DataIndex + DataLength); } 
		}

	}
}
