using Sytavio.Bridge.Algorithms;
using Sytavio.Bridge.Algorithms.Legacy;
using Sytavio.Bridge.Interfaces;
using Sytavio.Bridge.Interfaces.DishCare;
using Sytavio.Bridge.Interfaces.FoodPreservation;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Services;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;
using System;

namespace Sytavio.Bridge.Utilities
{
	public class AbstractAlgorithmFactory : IAbstractAlgorithmFactory
	{
		private ISDFFactory SDFFactory { get; set; }
		public ITypeInstantiatorFactory InstantiatorFactory { get; set; }

		#region Helper functions

		/// <summary>
		/// Dish care merging uses only the firmware and the machine configuration file; the third
		/// file is ignored.
		/// </summary>
		private static Func<ISRecord, ISRecord, ISRecord, ISRecord> CreateDishCareFileMergerDelegate()
		{
			return delegate(ISRecord fw, ISRecord mcf, ISRecord ccf)
			{
				var dcfm =  BridgeFactory.Instance.GetService<IDishCareFileMerger>();
				return dcfm.Merge(fw, mcf);
			};
		}

		private static FirmwareCompatibilityRulerDelegate CreateDishCareFirmwareCompatibilityRulerDelegate()
		{
			// The dish care rule compares only the two firmware codes; the board hardware ID and
			// firmware content are not used.
			return delegate (string fw1, string fw2, string boardHwId, string firmware)
			{
				var dccr = BridgeFactory.Instance.GetService<IDishCareCompatibilityRuler>();
				return dccr.IsCompatibleFirmware(fw1, fw2);
			};
		}

		private static RetrieveActualFirmwareCodeRulerDelegate CreateDishCareRetrieveActualFirmwareCodeRulerDelegate()
		{
			return delegate (string fwCode, string fwContent)
			{
				var dccr = BridgeFactory.Instance.GetService<IDishCareCompatibilityRuler>();
				return dccr.RetrieveActualFirmwareCode(fwCode, fwContent);
			};
		}

		private static Func<ISRecord, ISRecord, ISRecord, ISRecord> CreateFoodPreservationFileMergerDelegate()
		{
			return delegate (ISRecord fw, ISRecord mcf, ISRecord ccf)
			{
				var fppm = BridgeFactory.Instance.GetService<IFoodPreservationFileMerger>();
				return fppm.Merge(fw, mcf);
			};
		}

		private static FirmwareCompatibilityRulerDelegate CreateFoodPreservationFirmwareCompatibilityRulerDelegate()
		{
			// The food preservation rule also takes the board hardware ID and the firmware content
			// into account.
			return delegate (string fw1, string fw2, string boardHwId, string firmware)
			{
				var fpcr = BridgeFactory.Instance.GetService<IFoodPreservationCompatibilityRuler>();
				return fpcr.IsCompatibleFirmware(fw1, fw2, boardHwId, firmware);
			};
		}

		private static RetrieveActualFirmwareCodeRulerDelegate CreateFoodPreservationRetrieveActualFirmwareCodeRulerDelegate()
		{
			return delegate (string fwCode, string fwContent)
			{
				var fpcr = BridgeFactory.Instance.GetService<IFoodPreservationCompatibilityRuler>();
				return fpcr.RetrieveActualFirmwareCode(fwCode, fwContent);
			};
		}

		#endregion

		public AbstractAlgorithmFactory(ISDFFactory sdfFactory)
		{
			SDFFactory = sdfFactory;
		}

        /// <summary>
        ///     This method instantiates an algorithm object according to the specified algorithm name.
        ///     It can be used by external tools to create and execute Programming Algorithms without
        ///     using the controller user interface.
        /// </summary>
        /// <param name="sdfManager"> The SDF Manager class instance already loaded with the PIF data. </param>
        /// <param name="_AlgorithmName"> The name of the desired algorithm i.e. "EWM", "EDW1", "DIVA2" or "EDW05". </param>
        /// <param name="_AbstractProt">
        ///     The communication protocol object instance to use for communication
        ///     with the appliance being programmed.
        /// </param>
        /// <param name="_bAlwaysReplaceFirmware">
        ///     Must be true to cause the firmware embedded into the appliances to be
        ///     replaced with the firmware in the programming job package.
        /// </param>
        /// <param name="_bSkipVerifyAfterProgramming">
        ///     No verify action will be performed if true, verify action will be always performed if false.
        /// </param>
        /// <param name="_bStoreIDData"> True to store the ID Data (PNC, ELC & Serial Number) within the board. </param>
        /// <param name="_bWriteFLASH">
        ///     True to write the FLASH memory prior the replacement of the firmware. This parameter makes sense only if the
        ///     _bAlwaysReplaceFirmware is true and is ignored otherwise.
        /// </param>
        /// <param name="_bLog">
        ///     True to allow logging, false to disable logging facility.
        /// </param>
        /// <param name="_LogFile">
        ///     Contains the full path of the log file including the filename.
        /// </param>
        /// <returns>
        ///     An abstract algorithm object instance.
        /// </returns>
        public IAbstractAlgorithm InstantiateAbstractAlgorithm(SDFManager sdfManager,
			BridgeDataSet.BridgeDataTableRow bridgeRecord,
			int extraVerifyPercentage, int mcu_index, int mcu_count,
			string _AlgorithmName, AbstractProtocol _AbstractProt,
			bool _bAlwaysReplaceFirmware, bool _bSkipVerifyAfterProgramming, bool _bStoreIDData,
			bool _bWriteFLASH, bool? _bEraseBeforeProgramming,
			bool _bLog, string _LogFile, bool hardwareTest)
		{
			// Parameters are copied to locals and then dispatched on the algorithm name; exact
			// legacy names are checked before the product-line lookups, so a legacy name always
			// wins.
			var AlgorithmName = _AlgorithmName;
			var AbstractProt = _AbstractProt;
			var nExtraVerifyPercentage = extraVerifyPercentage;
			var bAlwaysReplaceFirmware = _bAlwaysReplaceFirmware;
			var bSkipVerifyAfterProgramming = _bSkipVerifyAfterProgramming;
			var bStoreIDData = _bStoreIDData;
			var bWriteFLASH = _bWriteFLASH;
			var bEraseBeforeProgramming = _bEraseBeforeProgramming;
			var bLog = _bLog;
			var LogFile = _LogFile;
			var iMCU = mcu_index;
			var iMCUCount = mcu_count;
			var row = bridgeRecord;
			var sdf = sdfManager;

			var logger = BridgeFactory.Instance.GetService<IBridgeLogger>();

			IAbstractAlgorithm result = null;

			//Calling properly instantiated algorithm:
			// Legacy algorithms:
			if (AlgorithmName == "EWM06" ||
				AlgorithmName == "EWM06-2")
				result = new EWM06_2Algorithm(AbstractProt,
					nExtraVerifyPercentage,
					bAlwaysReplaceFirmware,
					bSkipVerifyAfterProgramming,
					bStoreIDData,
					SDFFactory);
			else if (AlgorithmName == "BRONTUS")
				result = new BrontusAlgorithm(AbstractProt,
									nExtraVerifyPercentage,
									bAlwaysReplaceFirmware,
									bSkipVerifyAfterProgramming,
									bStoreIDData,
									SDFFactory);
			else if (AlgorithmName == "EWM")
				result = new EWMAlgorithm(AbstractProt,
						nExtraVerifyPercentage,
						bWriteFLASH,
						bAlwaysReplaceFirmware,
						bSkipVerifyAfterProgramming,
						bStoreIDData,
						SDFFactory);
			else if (AlgorithmName == "EDW1" ||
				AlgorithmName == "DIVA2")
				result = new EDW1Algorithm(AbstractProt,
						nExtraVerifyPercentage,
						bWriteFLASH,
						bAlwaysReplaceFirmware,
						bSkipVerifyAfterProgramming,
						SDFFactory);
			else if (AlgorithmName == "EDW05")
				result = new EDW05Algorithm(AbstractProt,
					nExtraVerifyPercentage,
					bAlwaysReplaceFirmware,
					bSkipVerifyAfterProgramming,
					SDFFactory);
			else if (AlgorithmName == "ERF2500" ||
				AlgorithmName == "ERF2001")
				result = new ERF2500Algorithm(AbstractProt,
					nExtraVerifyPercentage,
					bAlwaysReplaceFirmware,
					bSkipVerifyAfterProgramming,
					false,
					SDFFactory);
			else if (AlgorithmName == "ERF500L")
				result = new ERF2500Algorithm(AbstractProt,
					nExtraVerifyPercentage,
					bAlwaysReplaceFirmware,
					bSkipVerifyAfterProgramming,
					true,
					SDFFactory);
			else if (AlgorithmName == "ERF2010")
				result = new ERF2010Algorithm(AbstractProt,
					nExtraVerifyPercentage,
					bSkipVerifyAfterProgramming,
					SDFFactory);
			else if (AlgorithmName == "PROMETEO_1")
				result = new Prometeo_1Algorithm(AbstractProt,
					nExtraVerifyPercentage,
					bSkipVerifyAfterProgramming,
					bStoreIDData,
					SDFFactory);
			// New macs algorithms:
			// PC3_algorithm
			else if (AlgorithmName == "PC3")
				result = new Sytavio.Bridge.Algorithms.FoodPreparation.BaseAlgorithmMacs(
						AbstractProt,
						SDFFactory);
			// cAlgorithm
			else if (Info.IsSupportedAlgorithm(ProductLine.FoodPreparation, AlgorithmName))
				result = new Sytavio.Bridge.Algorithms.FoodPreparation.BaseAlgorithm(
						AbstractProt,
						nExtraVerifyPercentage,
						bSkipVerifyAfterProgramming,
						bStoreIDData,
						bEraseBeforeProgramming,
						bLog, LogFile,
						AlgorithmName,
						iMCU,
						iMCUCount,
						SDFFactory);
			// befAlgorithm
			else if (Info.IsSupportedAlgorithm(ProductLine.FabricCare, AlgorithmName))
				result = new Sytavio.Bridge.Algorithms.FabricCare.BaseAlgorithm(
						AbstractProt,
						nExtraVerifyPercentage,
						bSkipVerifyAfterProgramming,
						bStoreIDData,
						bEraseBeforeProgramming,
						bLog, LogFile,
						AlgorithmName,
						SDFFactory);
			// aAlgorithm
			else if (Info.IsSupportedAlgorithm(ProductLine.DishCare, AlgorithmName))
				result = new Sytavio.Bridge.Algorithms.CommonAlgorithm(AbstractProt,
					nExtraVerifyPercentage,
					bSkipVerifyAfterProgramming,
					bStoreIDData,
					bEraseBeforeProgramming,
					AlgorithmName,
					SDFFactory,
					ProductLine.DishCare,
					CreateDishCareFileMergerDelegate(),
					CreateDishCareFirmwareCompatibilityRulerDelegate(),
					CreateDishCareRetrieveActualFirmwareCodeRulerDelegate(),
					logger,
					false,
					true);
			// fAlgorithm
			else if (Info.IsSupportedAlgorithm(ProductLine.FoodPreservation, AlgorithmName))
				result = new Sytavio.Bridge.Algorithms.CommonAlgorithm(AbstractProt,
					nExtraVerifyPercentage,
					bSkipVerifyAfterProgramming,
					bStoreIDData,
					bEraseBeforeProgramming,
					AlgorithmName,
					SDFFactory,
					ProductLine.FoodPreservation,
					CreateFoodPreservationFileMergerDelegate(),
					CreateFoodPreservationFirmwareCompatibilityRulerDelegate(),
					CreateFoodPreservationRetrieveActualFirmwareCodeRulerDelegate(),
					logger,
					false,
					true);

			else
				throw new BridgeException(row, "Unknown algorithm name: " + sdf.Interfaces[0].Algorithm + ".");

			// The instantiator factory and hardware test flag are set before Initialize, so
			// initialization can use them.
			result.InstantiatorFactory = InstantiatorFactory;

			result.HardwareTest = hardwareTest;

			result.Initialize();
			return result;
		}
	}
}
