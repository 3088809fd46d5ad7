/*
 * Turns hob and oven configuration reports into a set of factory load tests, each a pair of
 * messages that switches one load on and then off on a given board. Retrieve first gathers load
 * configurations per report, choosing the induction, radiant or oven path by report type; each
 * path maps a load to an index into a shared table of bit setters. It then adds one setup and one
 * teardown message for every distinct board that has a load, and last recomputes the CRC of every
 * induction message. Board addresses are decoded and encoded through the injected address
 * interpreter, and radiant property names are split into zone and type by the injected parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    /// <summary>
    /// Holds no state apart from the two injected dependencies, which Unity sets through property
    /// injection; both must be set before Retrieve is called, since every path decodes or encodes
    /// addresses.
    /// </summary>
    class LoadConfigurationRetriever : ILoadConfigurationRetriever
    {
        #region Test Association

        /// <summary>
        /// Maps a load index from 0 to 55 to the setter of the matching LOAD bit, grouped eight per
        /// LOADS field. The list position is the index, so entries must stay in order, and an index
        /// of 56 or more makes the list indexer throw. All three load paths compute an index into
        /// this table.
        /// </summary>
        private static readonly List<Action<FACTORY_TEST_LOAD_set, bool>>
            Associations =
                new List<Action<FACTORY_TEST_LOAD_set, bool>>
                    {
                        /* 0*/(m, v) => m.LOADS__0__7.LOAD__0 = v,
                        /* 1*/(m, v) => m.LOADS__0__7.LOAD__1 = v,
                        /* 2*/(m, v) => m.LOADS__0__7.LOAD__2 = v,
                        /* 3*/(m, v) => m.LOADS__0__7.LOAD__3 = v,
                        /* 4*/(m, v) => m.LOADS__0__7.LOAD__4 = v,
                        /* 5*/(m, v) => m.LOADS__0__7.LOAD__5 = v,
                        /* 6*/(m, v) => m.LOADS__0__7.LOAD__6 = v,
                        /* 7*/(m, v) => m.LOADS__0__7.LOAD__7 = v,
                        /* 8*/(m, v) => m.LOADS__8_15.LOAD__8 = v,
                        /* 9*/(m, v) => m.LOADS__8_15.LOAD__9 = v,
                        /*10*/(m, v) => m.LOADS__8_15.LOAD_10 = v,
                        /*11*/(m, v) => m.LOADS__8_15.LOAD_11 = v,
                        /*12*/(m, v) => m.LOADS__8_15.LOAD_12 = v,
                        /*13*/(m, v) => m.LOADS__8_15.LOAD_13 = v,
                        /*14*/(m, v) => m.LOADS__8_15.LOAD_14 = v,
                        /*15*/(m, v) => m.LOADS__8_15.LOAD_15 = v,
                        /*16*/(m, v) => m.LOADS_16_23.LOAD_16 = v,
                        /*17*/(m, v) => m.LOADS_16_23.LOAD_17 = v,
                        /*18*/(m, v) => m.LOADS_16_23.LOAD_18 = v,
                        /*19*/(m, v) => m.LOADS_16_23.LOAD_19 = v,
                        /*20*/(m, v) => m.LOADS_16_23.LOAD_20 = v,
                        /*21*/(m, v) => m.LOADS_16_23.LOAD_21 = v,
                        /*22*/(m, v) => m.LOADS_16_23.LOAD_22 = v,
                        /*23*/(m, v) => m.LOADS_16_23.LOAD_23 = v,
                        /*24*/(m, v) => m.LOADS_24_31.LOAD_24 = v,
                        /*25*/(m, v) => m.LOADS_24_31.LOAD_25 = v,
                        /*26*/(m, v) => m.LOADS_24_31.LOAD_26 = v,
                        /*27*/(m, v) => m.LOADS_24_31.LOAD_27 = v,
                        /*28*/(m, v) => m.LOADS_24_31.LOAD_28 = v,
                        /*29*/(m, v) => m.LOADS_24_31.LOAD_29 = v,
                        /*30*/(m, v) => m.LOADS_24_31.LOAD_30 = v,
                        /*31*/(m, v) => m.LOADS_24_31.LOAD_31 = v,
                        /*32*/(m, v) => m.LOADS_32_39.LOAD_32 = v,
                        /*33*/(m, v) => m.LOADS_32_39.LOAD_33 = v,
                        /*34*/(m, v) => m.LOADS_32_39.LOAD_34 = v,
                        /*35*/(m, v) => m.LOADS_32_39.LOAD_35 = v,
                        /*36*/(m, v) => m.LOADS_32_39.LOAD_36 = v,
                        /*37*/(m, v) => m.LOADS_32_39.LOAD_37 = v,
                        /*38*/(m, v) => m.LOADS_32_39.LOAD_38 = v,
                        /*39*/(m, v) => m.LOADS_32_39.LOAD_39 = v,
                        /*40*/(m, v) => m.LOADS_40_47.LOAD_40 = v,
                        /*41*/(m, v) => m.LOADS_40_47.LOAD_41 = v,
                        /*42*/(m, v) => m.LOADS_40_47.LOAD_42 = v,
                        /*43*/(m, v) => m.LOADS_40_47.LOAD_43 = v,
                        /*44*/(m, v) => m.LOADS_40_47.LOAD_44 = v,
                        /*45*/(m, v) => m.LOADS_40_47.LOAD_45 = v,
                        /*46*/(m, v) => m.LOADS_40_47.LOAD_46 = v,
                        /*47*/(m, v) => m.LOADS_40_47.LOAD_47 = v,
                        /*48*/(m, v) => m.LOADS_48_55.LOAD_48 = v,
                        /*49*/(m, v) => m.LOADS_48_55.LOAD_49 = v,
                        /*50*/(m, v) => m.LOADS_48_55.LOAD_50 = v,
                        /*51*/(m, v) => m.LOADS_48_55.LOAD_51 = v,
                        /*52*/(m, v) => m.LOADS_48_55.LOAD_52 = v,
                        /*53*/(m, v) => m.LOADS_48_55.LOAD_53 = v,
                        /*54*/(m, v) => m.LOADS_48_55.LOAD_54 = v,
                        /*55*/(m, v) => m.LOADS_48_55.LOAD_55 = v
                    };

        #endregion

        /// <summary>
        /// Decodes report destinations into board addresses and encodes the tool and board
        /// addresses into outgoing messages.
        /// </summary>
        [Dependency]
        public IMacsAddressInterpreter AddressInterpreter { get; set; }

        /// <summary>
        /// Splits a radiant property name into the zone and zone type used to compute its load
        /// index.
        /// </summary>
        [Dependency]
        public IRadiantZoneNameParser Parser { get; set; }

        #region ILoadConfigurationRetriever Members

        /// <summary>
        /// A null input returns the new descriptor without filling it. The steps run in a fixed
        /// order. Loads come first, because setup messages are built only for boards that have at
        /// least one load. CRCs come last, so they cover the final content of every message.
        /// </summary>
        public LoadTestsDescriptor Retrieve(
            ConfigurationReport[] input)
        {
            var result = new LoadTestsDescriptor();
            if (input == null)
                return result;

            result.LoadConfigurations = RetrieveLoads(input);
            SetInitialAndFinalMessages(result, input);

            RefreshCrcMessages(result);

            return result;
        }

        #endregion

        /// <summary>
        /// Only induction messages get a CRC refresh; other message types in the list are passed
        /// over. Setup, teardown and each load's on and off messages are all included, so no
        /// induction message keeps a CRC computed before its bits were set.
        /// </summary>
        private void RefreshCrcMessages(LoadTestsDescriptor result)
        {
            var messageDescriptors = new List<MacsMessage>();
            messageDescriptors.AddRange(result.SetupMessages.Values.ToArray());
            messageDescriptors.AddRange(result.TeardownMessages.Values.ToArray());
            foreach (LoadConfiguration config in result.LoadConfigurations)
            {
                messageDescriptors.Add(config.MessageSwitchOn);
                messageDescriptors.Add(config.MessageSwitchOff);
            }

            foreach (var message in messageDescriptors)
            {
                var m = message as Protocols.Macs.FoodPreparation.FACTORY_TEST_LOAD_set_induction;
                if (m != null)
                    m.RefreshCrc();
            }
        }

        /// <summary>
        /// Builds, per board, a setup message with factory test mode on and a teardown message with
        /// it off; this method sets no load bit in either. Induction message types are used only
        /// when every report is an induction report, so a mix of induction and other reports gives
        /// plain messages here even for induction boards. Distinct keeps one pair per board, and
        /// the indexer assignment would replace any earlier entry for the same board.
        /// </summary>
        private void SetInitialAndFinalMessages(
            LoadTestsDescriptor result,
            ConfigurationReport[] input)
        {
            var boards = result.LoadConfigurations
                .Cast<LoadConfiguration>()
                .Select(i => i.BoardId);

            // All is true for an empty array, but empty input produces no loads and therefore no
            // boards, so nothing is built in that case.
            bool isInduction = input.All(r => r is ConfigurationReportHobInduction);

            foreach (BoardId id in boards.Distinct())
            {
                var message = isInduction
                                  ? (FACTORY_TEST_LOAD_set)
                                    GetFactoryTestMessage<
                                        FACTORY_TEST_LOAD_set_induction>(id)
                                  : GetFactoryTestMessage<FACTORY_TEST_LOAD_set>(
                                        id);

                result.SetupMessages[id] = (FACTORY_TEST_LOAD_set)message;

                var message2 = isInduction
                                   ? (FACTORY_TEST_LOAD_set)
                                     GetFactoryTestMessage<
                                         FACTORY_TEST_LOAD_set_induction>(id)
                                   : GetFactoryTestMessage<FACTORY_TEST_LOAD_set>(
                                         id);
                // The teardown message differs from the setup one only in this flag, which
                // switches factory test mode off at the end.
                message2.GEN_DATA.FACTORY_TEST_ENABLED = false;
                result.TeardownMessages[id] = (FACTORY_TEST_LOAD_set)message2;
            }
        }

        /// <summary>
        /// Concatenates the loads of each report in input order. A report of an unsupported type
        /// stops the whole retrieval with the exception raised by CollectLoads.
        /// </summary>
        private LoadConfigurationCollection RetrieveLoads(
            ConfigurationReport[] configurationReports)
        {
            var result = new LoadConfigurationCollection();
            foreach (var report in configurationReports)
            {
                result.AddCollection(CollectLoads(report));
            }

            return result;
        }

        /// <summary>
        /// Any report type other than the three checked here raises DiagnosticsException naming
        /// that type.
        /// </summary>
        private IEnumerable<LoadConfiguration> CollectLoads(
            ConfigurationReport report)
        {
            if (report is ConfigurationReportHobInduction)
                return CollectLoadsInduction(
                    ((ConfigurationReportHobInduction)report));
            if (report is ConfigurationReportHobRadiant)
                return CollectLoadsRadiant(((ConfigurationReportHobRadiant)report));
            if (report is ConfigurationReportOven)
                return CollectLoadsOven(((ConfigurationReportOven)report));

            throw new DiagnosticsException(
                "Configuration report of type {0} is not supported",
                report.GetType());
        }

        #region Oven

        /// <summary>
        /// Checks thirteen load slots, eight in Part1 and five in Part2, and skips any slot whose
        /// cavity is NOT_USED. Each slot passes its own part as the message whose destination
        /// decides the board, along with its load code and its cavity name for the description.
        /// </summary>
        private IEnumerable<LoadConfiguration> CollectLoadsOven(
            ConfigurationReportOven config)
        {
            var result = new List<LoadConfiguration>();

            var part1 = config.Part1;
            AddLoadOven(part1.Load1.CAVITY != Oven_Configuration_reply_P1.Load1_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load1.LOAD_CODE, part1.Load1.CAVITY.ToString(), result);
            AddLoadOven(part1.Load2.CAVITY != Oven_Configuration_reply_P1.Load2_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load2.LOAD_CODE, part1.Load2.CAVITY.ToString(), result);
            AddLoadOven(part1.Load3.CAVITY != Oven_Configuration_reply_P1.Load3_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load3.LOAD_CODE, part1.Load3.CAVITY.ToString(), result);
            AddLoadOven(part1.Load4.CAVITY != Oven_Configuration_reply_P1.Load4_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load4.LOAD_CODE, part1.Load4.CAVITY.ToString(), result);
            AddLoadOven(part1.Load5.CAVITY != Oven_Configuration_reply_P1.Load5_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load5.LOAD_CODE, part1.Load5.CAVITY.ToString(), result);
            AddLoadOven(part1.Load6.CAVITY != Oven_Configuration_reply_P1.Load6_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load6.LOAD_CODE, part1.Load6.CAVITY.ToString(), result);
            AddLoadOven(part1.Load7.CAVITY != Oven_Configuration_reply_P1.Load7_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load7.LOAD_CODE, part1.Load7.CAVITY.ToString(), result);
            AddLoadOven(part1.Load8.CAVITY != Oven_Configuration_reply_P1.Load8_Mask.CAVITY_Enum.NOT_USED, part1, part1.Load8.LOAD_CODE, part1.Load8.CAVITY.ToString(), result);

            var part2 = config.Part2;
            AddLoadOven(part2.Load9.CAVITY != Oven_Configuration_reply_P2.Load9_Mask.CAVITY_Enum.NOT_USED, part2, part2.Load9.LOAD_CODE, part2.Load9.CAVITY.ToString(), result);
            AddLoadOven(part2.Load10.CAVITY != Oven_Configuration_reply_P2.Load10_Mask.CAVITY_Enum.NOT_USED, part2, part2.Load10.LOAD_CODE, part2.Load10.CAVITY.ToString(), result);
            AddLoadOven(part2.Load11.CAVITY != Oven_Configuration_reply_P2.Load11_Mask.CAVITY_Enum.NOT_USED, part2, part2.Load11.LOAD_CODE, part2.Load11.CAVITY.ToString(), result);
            AddLoadOven(part2.Load12.CAVITY != Oven_Configuration_reply_P2.Load12_Mask.CAVITY_Enum.NOT_USED, part2, part2.Load12.LOAD_CODE, part2.Load12.CAVITY.ToString(), result);
            AddLoadOven(part2.Load13.CAVITY != Oven_Configuration_reply_P2.Load13_Mask.CAVITY_Enum.NOT_USED, part2, part2.Load13.LOAD_CODE, part2.Load13.CAVITY.ToString(), result);
            return result;
        }

        /// <summary>
        /// The load code's numeric value picks an association index from the table below. Codes
        /// missing from the table add nothing, and so does code 15, which maps to -1. For example,
        /// load code 3 maps to 11, so the on message sets LOADS__8_15.LOAD_11. Oven loads run with
        /// a 25 second period. The Contains check skips a configuration already in the list, as
        /// judged by LoadConfiguration's equality.
        /// </summary>
        private void AddLoadOven<E>(bool toInsert, MacsMessage message, E loadCode, string cavity, List<LoadConfiguration> result)
        {
            if (!toInsert)
                return;

            var loadTypesPerIndex = new Dictionary<byte, int>
            {
                { 0, 8 },
                { 1, 9 },
                { 2, 10 },
                { 3, 11 },
                { 4, 12 },
                { 5, 13 },
                { 6, 14 },
                { 7, 15 },
                { 8, 0 },
                { 9, 1 },
                { 10, 2 },
                { 11, 3 },
                { 12, 4 },
                { 13, 5 },
                { 14, 6 },
                { 15, -1 },
                { 16, 24 },
                { 17, 25 },
                { 18, 26 },
                { 19, 27 },
                { 20, 28 }
            };

            // Convert.ToByte takes the enum's underlying numeric value for the lookup, while the
            // description below still formats the code by its name.
            var loadCodeValue = Convert.ToByte(loadCode);
            if (!loadTypesPerIndex.ContainsKey(loadCodeValue) || loadTypesPerIndex[loadCodeValue] < 0)
                return;

            var cfg = CreateLoadConfiguration<FACTORY_TEST_LOAD_set>(message, string.Format("{0} {1}", cavity, loadCode), Convert.ToByte(loadTypesPerIndex[loadCodeValue]));
            cfg.Period = TimeSpan.FromSeconds(25);
            if (!result.Contains(cfg))
                result.Add(cfg);
        }

        #endregion

        #region Radiant

        /// <summary>
        /// Tries eighteen relay properties, three per zone across six zones, each read from the
        /// part passed with it. A null part is skipped inside AddLoadRadiant, so a report without
        /// that part yields fewer loads rather than failing.
        /// </summary>
        private IEnumerable<LoadConfiguration> CollectLoadsRadiant(
            ConfigurationReportHobRadiant config)
        {
            var result = new List<LoadConfiguration>();
            AddLoadRadiant(result, config.Part1, "REL_Z1_S");
            AddLoadRadiant(result, config.Part1, "REL_Z1_D");
            AddLoadRadiant(result, config.Part1, "REL_Z1_T");
            AddLoadRadiant(result, config.Part2, "REL_Z2_S");
            AddLoadRadiant(result, config.Part2, "REL_Z2_D");
            AddLoadRadiant(result, config.Part2, "REL_Z2_T");
            AddLoadRadiant(result, config.Part2, "REL_Z3_S");
            AddLoadRadiant(result, config.Part3, "REL_Z3_D");
            AddLoadRadiant(result, config.Part3, "REL_Z3_T");
            AddLoadRadiant(result, config.Part3, "REL_Z4_S");
            AddLoadRadiant(result, config.Part3, "REL_Z4_D");
            AddLoadRadiant(result, config.Part4, "REL_Z4_T");
            AddLoadRadiant(result, config.Part4, "REL_Z5_S");
            AddLoadRadiant(result, config.Part4, "REL_Z5_D");
            AddLoadRadiant(result, config.Part4, "REL_Z5_T");
            AddLoadRadiant(result, config.Part5, "REL_Z6_S");
            AddLoadRadiant(result, config.Part5, "REL_Z6_D");
            AddLoadRadiant(result, config.Part5, "REL_Z6_T");

            return result;
        }

        #endregion

        #region Induction

        /// <summary>
        /// Each index is the board's base plus a zone offset: the base is 0 for HC1, 8 for HC2 and
        /// 16 for HC3. The front single zone depends on Part1 nominal power and the rear single
        /// zone on Part2 nominal power. The double zone is added only when there is no rear single
        /// zone and the PAEL_PWR_TYP option is set. For example, an HC2 board with a rear zone
        /// gives 8 + 4 = 12, which sets LOADS__8_15.LOAD_12; an HC3 double zone gives 16 + 1 = 17.
        /// </summary>
        private IEnumerable<LoadConfiguration> CollectLoadsInduction(
            ConfigurationReportHobInduction config)
        {
            var result = new List<LoadConfiguration>();

            Dictionary<BoardId, byte> boardIndexes =
                new Dictionary<BoardId, byte>
                    {
                        { BoardId.HC1, 0x00 },
                        { BoardId.HC2, 0x01 },
                        { BoardId.HC3, 0x02 },
                    };

            Dictionary<string, byte> indexes =
                new Dictionary<string, byte>
                    {
                        { "Single Zone Front", 0x00 },
                        { "Double Zone", 0x01 },
                        { "Single Zone Rear", 0x04 },
                    };

            // The board comes from Part1's destination. Any board other than HC1 to HC3 is not a
            // key in boardIndexes, and the lookup throws.
            var destId = GetDestinationId(config.Part1);
            var i = (byte)(boardIndexes[destId]*8);
            if (config.Part1.Z0_NOM_PWR > 0)
                result.Add(CreateInductionLoad(config, (byte)(i + indexes["Single Zone Front"]), "Zone 0 (Single)"));
            if (config.Part2.Z1_NOM_PWR > 0)
                result.Add(CreateInductionLoad(config, (byte)(i + indexes["Single Zone Rear"]), "Zone 1 (Single)"));
            else if (config.Part3.TGR_OPTIONS.PAEL_PWR_TYP)
                result.Add(CreateInductionLoad(config, (byte)(i + indexes["Double Zone"]), "Double Zone"));

            return result;
        }

        /// <summary>
        /// Induction loads use the induction message type, whose CRC Retrieve refreshes later, and
        /// run with an 8 second period.
        /// </summary>
        private LoadConfiguration CreateInductionLoad(ConfigurationReportHobInduction config, byte index, string zoneType)
        {
            LoadConfiguration cfg = CreateLoadConfiguration<FACTORY_TEST_LOAD_set_induction>(config.Part1, zoneType, index);
            cfg.Period = TimeSpan.FromSeconds(8);
            return cfg;
        }

        #endregion

        /// <summary>
        /// Reads the named property by reflection, and the unboxing cast requires it to be a byte.
        /// Only intensities from 1 to 10 inclusive add a load, so 0 or anything above 10 is
        /// skipped. The index is the zone number times four plus the type number. For example, if
        /// the parser yields Zone3 and Double, the index is 2*4+1 = 9, which sets
        /// LOADS__8_15.LOAD__9; the highest, Zone6 Triple, gives 22. A zone or type missing from
        /// the tables raises DiagnosticsException.
        /// </summary>
        private void AddLoadRadiant(
            List<LoadConfiguration> result,
            HC_CONFIG_reply_RADIANT config,
            string property)
        {
            if (config == null)
                return;

            var zone = this.Parser.Parse(property);
            var intensity = (byte) config.GetType().GetProperty(property).GetValue(
                config, null);
            if (!(1 <= intensity && intensity <= 10))
                return;

            var zoneIndex = new Dictionary<RadiantZone, byte>
                                {
                                    { RadiantZone.Zone1,0},
                                    { RadiantZone.Zone2,1},
                                    { RadiantZone.Zone3,2},
                                    { RadiantZone.Zone4,3},
                                    { RadiantZone.Zone5,4},
                                    { RadiantZone.Zone6,5},
                                };
            var typeIndex = new Dictionary<RadiantZoneType, byte>
                                {
                                    { RadiantZoneType.Single,0 },
                                    { RadiantZoneType.Double,1 },
                                    { RadiantZoneType.Triple,2 }
                                };
            if (!zoneIndex.ContainsKey(zone.Zone))
                throw new DiagnosticsException(
                    "{0} is a not supported zone for a radiant hob", zone.Zone);
            if (!typeIndex.ContainsKey(zone.Type))
                throw new DiagnosticsException(
                    "{0} is a not supported zone type for a radiant hob", zone.Type);

            var index = (byte) (zoneIndex[zone.Zone]*4 + typeIndex[zone.Type]);
            result.Add(CreateLoadConfiguration<FACTORY_TEST_LOAD_set>(config, property, index));
        }

        /// <summary>
        /// val indexes Associations directly, so it must be below 56. The on and off messages are
        /// separate instances from GetFactoryTestMessage, both with factory test mode enabled. They
        /// differ only in the one load bit, set true in the first and false in the second. The
        /// board comes from the report message's destination, and the description joins that board
        /// and the name with " - ".
        /// </summary>
        private LoadConfiguration CreateLoadConfiguration<T>(
            MacsMessage config,
            string name,
            byte val)
            where T : FACTORY_TEST_LOAD_set, new()
        {
            int intval = val;
            var factoryTypeAssociation = Associations[(int) intval];
            var destination = GetDestinationId(config);

            var msg = GetFactoryTestMessage<T>(
                destination);
            factoryTypeAssociation(msg, true);

            var msg2 = GetFactoryTestMessage<T>(
                destination);
            factoryTypeAssociation(msg2, false);

            var description = string.Format("{0} - {1}",
                destination,
                name);

            return new LoadConfiguration
                       {
                           Description = description,
                           BoardId = destination,
                           MessageSwitchOn = msg,
                           MessageSwitchOff = msg2
                       };
        }

        /// <summary>
        /// Decodes the report's destination address and looks it up among food preparation boards.
        /// An address not found there raises DiagnosticsException quoting the raw destination.
        /// </summary>
        private BoardId GetDestinationId(MacsMessage config)
        {
            var destIdNullable = Boards.RetrieveId(
                this.AddressInterpreter.Decode(config.Destination),
                ProductLine.FoodPreparation);
            if (destIdNullable.HasValue)
                return destIdNullable.Value;

            throw new DiagnosticsException(
                "{0} MACS address cannot be recognized as one of the supported boards",
                config.Destination);
        }

        /// <summary>
        /// Each call creates a new message, so no two callers share an instance. Later edits, such
        /// as setting a load bit or clearing the enable flag, therefore affect only that one
        /// message.
        /// </summary>
        private T GetFactoryTestMessage<T>(BoardId destination)
            where T : FACTORY_TEST_LOAD_set, new()
        {
            // Every factory test message is sent from the TS1 board (the tool) to the target board, with
            // factory test mode enabled by default.
            var message = new T
                              {
                                  Source = AddressInterpreter.Encode(
                                      Boards.Info[BoardId.TS1].Address),
                                  Destination =
                                      AddressInterpreter.Encode(
                                          Boards.Info[destination].
                                              Address),
                              };

            message.GEN_DATA.FACTORY_TEST_ENABLED = true;
            return message;
        }
    }
}
