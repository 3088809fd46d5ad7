/*
 * Holds a fixed table of known boards, keyed by BoardId, giving each its bus address, description,
 * appliance, product line and three capability flags, and converts addresses to and from their
 * one-byte wire form. The static constructor of Boards fills Info once, before any static member
 * of Boards is first used, so RetrieveId and every other reader see the complete table. RetrieveId
 * searches the same table in reverse, from a unit, distinctive and product line back to a BoardId.
 * MacsAddressInterpreter packs an address into a byte with the unit in the low five bits and the
 * distinctive in the high three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
	#region Boards

    /// <summary>
    /// Members take consecutive values from zero in declaration order, so UNKNOWN is
    /// default(BoardId) and inserting a member shifts the numeric value of every member after it.
    /// </summary>
    public enum BoardId
    {
        UNKNOWN,
        TS1,
        /// <summary>
        /// ALL is stored at unit 0 and distinctive 0, the address Decode gives for the byte 0.
        /// </summary>
        ALL,
        HC1,
        HC2,
        HC3,
        OC1,
        OC2,
        OC3,
        PD1,
        PD2,
        SC1,
        SC2,
        ZIC,
        MINOTIA,
        HUI1,
        HUI2,
        HUI3,
        OUI1,
        OUI2,
        // Boards of the cooking-product line that the host looks for or hides; none of them has
        // an entry in Boards.Info.
        PowerLoadBoard,
        FryPanController,
        ConvectionOptions,
        GeneratorOptions,
        ControllerBoard,
        ControllerBoardPLB,
        InductionController,
        GasRangeBoard,
        GasRangeBoardV2,
        GasRangeOptions,
        GasRangeOptionsV2,
        PyCdsp,
        PyCdspOsx04,
        ANCAndHw
    }

	/// <summary>
	/// Null marks the two table entries tied to no appliance, TS1 and ALL.
	/// </summary>
	public enum Appliance
	{
		Null,
		Oven,
		Hob
	}

	/// <summary>
	/// Information of each board.
	/// </summary>
	public struct Boards
	{
		/// <summary>
		/// Boards is a struct, so a value read from Info is a copy: changing its properties does
		/// not alter the table, and assigning a property through Info[id] directly does not
		/// compile.
		/// </summary>
		public MacsAddress Address { get; set; }
		public string Descr { get; set; }
		public Appliance Appl { get; set; }
		public ProductLine ProductLine { get; set; }
		/// <summary>
		/// False for TS1, ALL, SC1 and SC2; true for every other entry.
		/// </summary>
		public bool SidekickEnabled { get; set; }
        /// <summary>
        /// True only for HC1–HC3 and OC1–OC3.
        /// </summary>
        public bool LoadConfigurationToRetrieve { get; set; }
        /// <summary>
        /// True only for HUI1 and OUI1.
        /// </summary>
        public bool ContainsAlarmHistory { get; set; }

		/// <summary>
		/// Every BoardId except UNKNOWN, ZIC and MINOTIA has an entry, so looking up those three by key
		/// throws.
		/// </summary>
		public static Dictionary<BoardId, Boards> Info;
		/// <summary>
		/// Builds the table in a local dictionary and assigns Info only once it is full.
		/// Dictionary.Add throws on a repeated key, so a second entry for one BoardId makes the
		/// type initializer fail, and every later use of Boards then throws
		/// TypeInitializationException.
		/// </summary>
		static Boards()
		{
            Dictionary<BoardId, Boards> boards = new Dictionary<BoardId, Boards>();
            boards.Add(BoardId.TS1, new Boards()
            {
                Address = new MacsAddress() { Unit = 2, Distinctive = 1 },
                Appl = Appliance.Null,
                Descr = "Test Station 1",
                ProductLine = ProductLine.Null,
                SidekickEnabled = false,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false

            });
            boards.Add(BoardId.ALL, new Boards()
            {
                Address = new MacsAddress() { Unit = 0, Distinctive = 0 },
                Appl = Appliance.Null,
                Descr = "All boards (broadcast)",
                ProductLine = ProductLine.Null,
                SidekickEnabled = false,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            // The three hob controllers share unit 4 and differ only by distinctive; the same
            // pattern holds for ovens at unit 5, pot detection at 7, smart controllers at 11 and
            // the user-interface groups at 12 and 13.
            boards.Add(BoardId.HC1, new Boards()
            {
                Address = new MacsAddress() { Unit = 4, Distinctive = 1 },
                Appl = Appliance.Hob,
                Descr = "Hob Controller 1",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = true,
                ContainsAlarmHistory = false
            });
            boards.Add(BoardId.HC2, new Boards()
            {
                Address = new MacsAddress() { Unit = 4, Distinctive = 2 },
                Appl = Appliance.Hob,
                Descr = "Hob Controller 2",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = true,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.HC3, new Boards()
            {
                Address = new MacsAddress() { Unit = 4, Distinctive = 3 },
                Appl = Appliance.Hob,
                Descr = "Hob Controller 3",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = true,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.OC1, new Boards()
            {
                Address = new MacsAddress() { Unit = 5, Distinctive = 1 },
                Appl = Appliance.Oven,
                Descr = "Oven Controller 1",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = true,
                ContainsAlarmHistory = false
            });
            boards.Add(BoardId.OC2, new Boards()
            {
                Address = new MacsAddress() { Unit = 5, Distinctive = 2 },
                Appl = Appliance.Oven,
                Descr = "Oven Controller 2",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = true,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.OC3, new Boards()
            {
                Address = new MacsAddress() { Unit = 5, Distinctive = 3 },
                Appl = Appliance.Oven,
                Descr = "Oven Controller 3",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = true,
                ContainsAlarmHistory = false,
            });
            // Pot-detection boards are Sidekick-enabled hob boards with no load configuration to
            // retrieve.
            boards.Add(BoardId.PD1, new Boards()
            {
                Address = new MacsAddress() { Unit = 7, Distinctive = 1 },
                Appl = Appliance.Hob,
                Descr = "Pot Detection 1",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.PD2, new Boards()
            {
                Address = new MacsAddress() { Unit = 7, Distinctive = 2 },
                Appl = Appliance.Hob,
                Descr = "Pot Detection 2",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.SC1, new Boards()
            {
                Address = new MacsAddress() { Unit = 11, Distinctive = 1 },
                Appl = Appliance.Oven,
                Descr = "Smart Controller 1",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = false,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.SC2, new Boards()
            {
                Address = new MacsAddress() { Unit = 11, Distinctive = 2 },
                Appl = Appliance.Oven,
                Descr = "Smart Controller 2",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = false,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.HUI1, new Boards()
            {
                Address = new MacsAddress() { Unit = 12, Distinctive = 1 },
                Appl = Appliance.Hob,
                Descr = "Hob User Interface 1",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = true,
            });
            boards.Add(BoardId.HUI2, new Boards()
            {
                Address = new MacsAddress() { Unit = 12, Distinctive = 2 },
                Appl = Appliance.Hob,
                Descr = "Hob user Interface 2",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.HUI3, new Boards()
            {
                Address = new MacsAddress() { Unit = 12, Distinctive = 3 },
                Appl = Appliance.Hob,
                Descr = "Hob User Interface 3",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            boards.Add(BoardId.OUI1, new Boards()
            {
                Address = new MacsAddress() { Unit = 13, Distinctive = 1 },
                Appl = Appliance.Oven,
                Descr = "Oven User Interface 1",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = true,
            });
            boards.Add(BoardId.OUI2, new Boards()
            {
                Address = new MacsAddress() { Unit = 13, Distinctive = 2 },
                Appl = Appliance.Oven,
                Descr = "Oven User Interface 2",
                ProductLine = ProductLine.FoodPreparation,
                SidekickEnabled = true,
                LoadConfigurationToRetrieve = false,
                ContainsAlarmHistory = false,
            });
            Boards.Info = boards;
		}

		/// <summary>
		/// Returns the key of the entry whose unit, distinctive and product line all equal the
		/// arguments, or null when none does. For example, unit 5 and distinctive 2 with
		/// FoodPreparation give OC2, the same address with ProductLine.Null gives null, and unit 0,
		/// distinctive 0 with ProductLine.Null give ALL.
		/// </summary>
		public static BoardId? RetrieveId(MacsAddress address, ProductLine line)
		{
			var boards = from kv in Info
						 where kv.Value.Address.Unit == address.Unit &&
								kv.Value.Address.Distinctive == address.Distinctive &&
								kv.Value.ProductLine == line
						 select kv.Key;

			// The query is deferred, so each Count() and the First() run it over Info again. The
			// assertion holds for the table as built, because no two entries share a unit and
			// distinctive.
			System.Diagnostics.Trace.Assert(boards.Count() <= 1);
			if (boards.Count() == 0)
				return null;

			return boards.First();
		}
	}

	/// <summary>
	/// Default "software" implementation of the MacsAddressInterpreter
	/// </summary>
	public class MacsAddressInterpreter : IMacsAddressInterpreter
	{
		#region IMacsAddressInterpreter Members

		/// <summary>
		/// For 0x45 (0100 0101) this gives unit 5 and distinctive 2, which is OC2 in the table;
		/// every byte decodes, as the two masks cover all eight bits.
		/// </summary>
		public MacsAddress Decode(byte encodedAddress)
		{
			// see page 12 of "MACS Interface Server Software Design Specification" document pdf; Module Address Specification

			byte unitOriginal = (byte)(encodedAddress & 0x1F);
			// 0xE0 keeps bits 5–7 and the shift by 5 moves them down, so Distinctive ranges 0–7,
			// while Unit, from bits 0–4, ranges 0–31.
			byte distinctiveOriginal = (byte)((encodedAddress & 0xE0) >> DistinctiveDisplacement);

			return new MacsAddress
			{
				Unit = (byte)unitOriginal,
				Distinctive = (byte)distinctiveOriginal
			};
		}

		/// <summary>
		/// Shared by Decode and Encode; both must use the same shift for an address to survive a
		/// round trip.
		/// </summary>
		private static int DistinctiveDisplacement = 5;

		/// <summary>
		/// Reverses Decode: unit 5 and distinctive 2 give 5 | (2 &lt;&lt; 5) = 5 | 64 = 69, which
		/// is 0x45. Values are not masked, so the round trip holds only for Unit 0–31 and
		/// Distinctive 0–7; a larger Unit sets distinctive bits, and distinctive bits shifted past
		/// bit 7 are dropped by the byte cast.
		/// </summary>
		public byte Encode(MacsAddress macsAddress)
		{
			return (byte)(macsAddress.Unit | ((byte)macsAddress.Distinctive << DistinctiveDisplacement));
		}

		#endregion
	}

	#endregion
}
