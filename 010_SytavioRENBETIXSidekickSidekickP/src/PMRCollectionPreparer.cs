/*
 * Builds a bindable list of monitored variables for a set of connected boards. For each board it
 * loads the board's service-data tables from the database, turns its PMR rows into variables, and
 * stores symbol and MCU memory-map information on the board. Command, event and
 * troubleshooting-step tables are filled once into Program's tables. Per-board tables are filled
 * into fresh instances, read, then merged into the matching Program tables, so data from all
 * boards builds up there. Prepare is the only entry point, and any exception stops the remaining
 * boards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
using Sytavio.Bridge.ServiceData;
using Sytavio.MIT;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using SDFInterface = Sytavio.Bridge.Utilities;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	class PMRCollectionPreparer
	{
		/// <summary>
		/// Assigned a new instance on every Prepare call, so a list returned by an earlier call is
		/// not changed by a later one.
		/// </summary>
		private BindingList<MonitoredVariable> Collection { get; set; }

		/// <summary>
		/// Returns the collection even when preparation failed part way, holding whatever variables
		/// were added before the error.
		/// </summary>
		public BindingList<MonitoredVariable> Prepare(List<ConnectedBoard> boards)
		{
			PrepareRciCollection(boards);

			return Collection;
		}

		#region RCI 3.x

		/// <summary>
		/// Per-board scratch tables. Each is replaced with an empty instance at the start of every
		/// board's pass, so one board's rows never sit in the next board's tables before merging.
		/// </summary>
		private dsBitFieldReference.BitFieldReferenceDataTable dtBitFieldReference { get; set; }
		private dsEnumeration.EnumerationDataTable dtEnumeration { get; set; }
		private dsEnumerationItem.EnumerationItemDataTable dtEnumerationItem { get; set; }
		private dsEnumerationItemDisplay.EnumerationItemDisplayDataTable dtEnumerationItemDisplay { get; set; }
		private dsPhysicalMemoryReference.PhysicalMemoryReferenceDataTable dtPhysicalMemoryReference { get; set; }
		private dsPmrBr.PmrBrByServiceDataNameDataTable dtPmrBr { get; set; }
		private dsDiagnosticTest.DiagnosticTestDataTable dtDiagnosticTest { get; set; }
		private dsTroubleshootingProcedure.TroubleshootingProcedureDataTable dtTroubleshootingProcedure { get; set; }
		private dsDiagnosticTestCommand.DiagnosticTestCommandDataTable dtDiagnosticTestCommand { get; set; }
		private dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable dtTroubleshootingProcedureStep { get; set; }

		private void PrepareRciCollection(List<ConnectedBoard> detectedBoards)
		{
			try
			{
				Collection = new BindingList<MonitoredVariable>();

				// Commands, events, troubleshooting steps and step commands are filled once, not per
				// board, because these fills take no service-data filter.
				DataSetManager.commandTableAdapter.Fill(Program.dtCommand);
				DataSetManager.eventTableAdapter.Fill(Program.dtEvent);
				DataSetManager.troubleshootingStepTableAdapter.Fill(Program.dtTroubleshootingStep, ApplicationSettings.Program_LanguageID);
				DataSetManager.troubleshootingStepCommandTableAdapter.Fill(Program.dtTroubleshootingStepCommand);

				foreach (ConnectedBoard board in detectedBoards)
				{
					dtBitFieldReference = new dsBitFieldReference.BitFieldReferenceDataTable();
					dtEnumeration = new dsEnumeration.EnumerationDataTable();
					dtEnumerationItem = new dsEnumerationItem.EnumerationItemDataTable();
					dtEnumerationItemDisplay = new dsEnumerationItemDisplay.EnumerationItemDisplayDataTable();
					dtPhysicalMemoryReference = new dsPhysicalMemoryReference.PhysicalMemoryReferenceDataTable();
					dtPmrBr = new dsPmrBr.PmrBrByServiceDataNameDataTable();
					dtDiagnosticTest = new dsDiagnosticTest.DiagnosticTestDataTable();
					dtTroubleshootingProcedure = new dsTroubleshootingProcedure.TroubleshootingProcedureDataTable();
					dtDiagnosticTestCommand = new dsDiagnosticTestCommand.DiagnosticTestCommandDataTable();
					dtTroubleshootingProcedureStep = new dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable();

					DataSetManager.enumerationTableAdapter.Fill(dtEnumeration, board.SWIdentity.ServiceData);
					DataSetManager.enumerationItemTableAdapter.Fill(dtEnumerationItem, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.enumerationItemDisplayTableAdapter.Fill(dtEnumerationItemDisplay, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.pmrBrByServiceDataNameTableAdapter.Fill(dtPmrBr, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.physicalMemoryReferenceTableAdapter.Fill(dtPhysicalMemoryReference, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.bitFieldReferenceTableAdapter.Fill(dtBitFieldReference, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.diagnosticTestTableAdapter.Fill(dtDiagnosticTest, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.troubleshootingProcedureTableAdapter.Fill(dtTroubleshootingProcedure, board.SWIdentity.ServiceData, ApplicationSettings.Program_LanguageID);
					DataSetManager.diagnosticTestCommandTableAdapter.Fill(dtDiagnosticTestCommand, board.SWIdentity.ServiceData);
					DataSetManager.troubleshootingProcedureStepTableAdapter.Fill(dtTroubleshootingProcedureStep, board.SWIdentity.ServiceData);

					PMRService pmrSrv = new PMRService();
					// Clearing the row filter makes the default view expose every row filled for
					// this board before it is handed to the PMR service.
					dtPmrBr.DefaultView.RowFilter = string.Empty;
					// The variables returned for this board's id are appended in order, so the
					// collection groups variables by board in the order of detectedBoards.
					var rciPmrVariables = pmrSrv.GetPMRsVariables(dtPmrBr.DefaultView, board.Id);
					foreach (MonitoredVariable var in rciPmrVariables)
					{
						Collection.Add(var);
					}

					// DataTable.Merge adds these rows to the application-wide tables. Where those
					// tables define primary keys, rows with matching keys are updated rather than
					// added again.
					Program.dtBitFieldReference.Merge(dtBitFieldReference);
					Program.dtEnumeration.Merge(dtEnumeration);
					Program.dtEnumerationItem.Merge(dtEnumerationItem);
					Program.dtEnumerationItemDisplay.Merge(dtEnumerationItemDisplay);
					Program.dtPhysicalMemoryReference.Merge(dtPhysicalMemoryReference);
					Program.dtPmrBr.Merge(dtPmrBr);
					Program.dtDiagnosticTest.Merge(dtDiagnosticTest);
					Program.dtDiagnosticTestCommand.Merge(dtDiagnosticTestCommand);
					Program.dtTroubleshootingProcedure.Merge(dtTroubleshootingProcedure);
					Program.dtTroubleshootingProcedureStep.Merge(dtTroubleshootingProcedureStep);

					// Looked up by both firmware fields, platform, product line and service data;
					// the result replaces any earlier value on the board.
					board.SymbolVariables = Program.Diagnostic.GetSymbolsFromDataBase(board.SWIdentity.Firmware,
																					   board.SWIdentity.Firmware1,
																					   board.SWIdentity.Platform,
																					   board.ProductL,
																					   board.SWIdentity.ServiceData);

					// Get MCU memory information
					cDatabase db = new cDatabase();
					// MCUMemoryArea is set only when this SDF loads with MEM_MAP_OK; otherwise the
					// board keeps whatever value it already had.
					string pmrDB = db.GetSdfByFirmwareAndPlatform(board.SWIdentity.Firmware, board.SWIdentity.Platform);
					SDFManager sdfManager = new SDFManager();
					SDFReturnCodes retCode = sdfManager.LoadData(pmrDB, board.SWIdentity.Platform);
					if (retCode == SDFReturnCodes.MEM_MAP_OK)
					{
						// Only the first interface's algorithm is consulted. An empty Interfaces
						// list throws here, which the catch below reports, and the remaining
						// boards are skipped.
						string algorithmType = sdfManager.Interfaces[0].Algorithm;
						bool supportedType = SDFInterface.Info.IsSupportedAlgorithm(ProductLine.FoodPreparation, algorithmType);
						if (supportedType == true)
						{
							// The algorithm is mapped to a MIT platform name, whose settings
							// object supplies the firmware memory maps stored on the board.
							string Algo = SDFInterface.Info.GetMitPlatform(ProductLine.FoodPreparation, sdfManager.Interfaces[0].Algorithm);
							ISettings mitSettings = ObjectFactory.Instance().InstantiateSettings(Algo);
							board.MCUMemoryArea = mitSettings.Firmware_MemoryMaps;
						}
					}
					////end of MCU information retrieval
				}
			}
			catch (Exception ex)
			{
				// Stack trace is appended directly to the message, and the method then returns
				// normally without rethrowing.
				MessageBox.Show(ex.Message + ex.StackTrace);
			}
		}

		#endregion RCI 3.x

	}

}
