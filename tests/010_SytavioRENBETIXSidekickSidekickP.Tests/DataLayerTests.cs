using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Sytavio.Bridge;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
using Xunit;

namespace SidekickPC.Tests
{
    // The database is not here: the rows a query or stored procedure returns are built by the test
    // and handed to each TableAdapter's own SqlDataAdapter, which maps them as its Fill does.
    public class DataLayerTests
    {
        /// <summary>
        /// Fill(DataTable, IDataReader) is protected, so it is reached by reflection; it applies
        /// the adapter's table and column mappings to a reader the test builds, with no connection.
        /// </summary>
        static readonly MethodInfo FillFromReader = typeof(DataAdapter).GetMethod("Fill", BindingFlags.Instance | BindingFlags.NonPublic,
            null, new[] { typeof(DataTable), typeof(IDataReader) }, null);

        /// <summary>
        /// The value depends only on the type and the row index, so the value of row i can be
        /// recomputed after the fill. Any other type gets a one-byte array. The DateTime day is i +
        /// 1, so i must stay below the month's length.
        /// </summary>
        static object Sample(Type t, int i)
        {
            if (t == typeof(string)) return "v" + i;
            if (t == typeof(int)) return i;
            if (t == typeof(short)) return (short)i;
            if (t == typeof(long)) return (long)i;
            if (t == typeof(double)) return i + 0.5;
            if (t == typeof(bool)) return i % 2 == 0;
            if (t == typeof(DateTime)) return new DateTime(2020, 1, i + 1);
            return new byte[] { (byte)i };
        }

        // Result set as the server returns it: the adapter's source column names, in its order.
        static DataTable ResultSet(DataTableMapping mapping, DataTable typed, int rows)
        {
            var src = new DataTable("Table");
            // Source columns take the mapping's source names in mapping order, so values reach the
            // typed columns only through the mappings; a DataSetColumn missing from the typed
            // table makes the DataType read throw.
            foreach (DataColumnMapping m in mapping.ColumnMappings)
                src.Columns.Add(m.SourceColumn, typed.Columns[m.DataSetColumn].DataType);
            for (int i = 0; i < rows; i++)
                src.Rows.Add(src.Columns.Cast<DataColumn>().Select(c => Sample(c.DataType, i)).ToArray());
            return src;
        }

        [Fact]
        public void EachAdapterFillsItsTypedTableAndTheRowsReadBackThroughTheGeneratedMembers()
        {
            // The count of 17 fails when an adapter is added or removed, so the loop never covers
            // a different set unnoticed.
            var adapters = typeof(dsCommand).Assembly.GetTypes().Where(t => t.Name.EndsWith("TableAdapter")).ToList();
            Assert.Equal(17, adapters.Count);
            foreach (Type adapterType in adapters)
            {
                var adapter = Activator.CreateInstance(adapterType);
                // The generated TableAdapters keep their SqlDataAdapter behind a non-public
                // Adapter property.
                var sql = (DbDataAdapter)adapterType.GetProperty("Adapter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(adapter);
                // GetData returns the typed table; the type it is nested in is its typed DataSet.
                Type tableType = adapterType.GetMethod("GetData").ReturnType;
                var dsType = tableType.DeclaringType;
                // Tables[0] assumes the DataSet holds the one table its adapter fills; the next
                // assert checks that.
                var typed = ((DataSet)Activator.CreateInstance(dsType)).Tables[0];
                Assert.Equal(tableType, typed.GetType());
                var mapping = sql.TableMappings["Table"];
                Assert.Equal(typed.TableName, mapping.DataSetTable);
                // Names and order must both match, since ResultSet builds the source columns in
                // mapping order.
                Assert.Equal(typed.Columns.Cast<DataColumn>().Select(c => c.ColumnName), mapping.ColumnMappings.Cast<DataColumnMapping>().Select(m => m.DataSetColumn));

                // Two rows so that row 1 differs from row 0 (numbers differ, bool alternates) and
                // the key lookup has to pick the right one.
                Assert.Equal(2, (int)FillFromReader.Invoke(sql, new object[] { typed, ResultSet(mapping, typed, 2).CreateDataReader() }));
                Assert.Equal(2, typed.Rows.Count);
                DataRow row = typed.Rows[1];
                // Only the generated <Table>Row class has the typed properties read below.
                Assert.Equal(dsType.GetNestedType(typed.TableName + "Row"), row.GetType());
                foreach (DataColumn c in typed.Columns)
                {
                    // Reading through the generated property also checks its cast from the stored
                    // value.
                    object back = row.GetType().GetProperty(c.ColumnName).GetValue(row);
                    Assert.Equal(Sample(c.DataType, 1), back);
                }
                if (typed.PrimaryKey.Length > 0)
                {
                    // The FindBy name joins the key column names in key order; its arguments come
                    // from row in the same order.
                    var find = tableType.GetMethod("FindBy" + string.Concat(typed.PrimaryKey.Select(k => k.ColumnName)));
                    Assert.Same(row, find.Invoke(typed, typed.PrimaryKey.Select(k => row[k]).ToArray()));
                }
            }
        }

        [Fact]
        public void TablesTheAdaptersDoNotFillCarryTheKeysTheCallersFindBy()
        {
            // These typed tables are filled by callers, not by an adapter, so their keys are
            // checked here directly.
            var display = new dsEnumerationItemDisplay().EnumerationItemDisplay;
            var blank = display.NewEnumerationItemDisplayRow();
            // Empty ItemCode and ItemDisplayName are accepted; -1 is an ordinary ItemValue in the
            // key.
            blank.EnumerationName = "Alarm-Enum"; blank.ItemCode = ""; blank.ItemDisplayName = ""; blank.Description = "none";
            blank.ItemValue = -1; blank.ServiceDataName = "SD1";
            display.Rows.Add(blank);
            Assert.Equal("none", display.FindByEnumerationNameItemValueServiceDataName("Alarm-Enum", -1, "SD1").Description);

            // 020's SidekickPCEnumerations reads the EnumerationItem columns by position.
            var item = new dsEnumerationItem().EnumerationItem;
            // A caller reads these by position, so reordering the first seven columns breaks it;
            // Take(7) lets columns be added after them.
            Assert.Equal(new[] { "ServiceDataName", "EnumerationName", "ItemName", "ItemCode", "ItemValue", "ItemDisplayName", "Description" },
                item.Columns.Cast<DataColumn>().Take(7).Select(c => c.ColumnName));
            // Column 4, ItemValue, has to be int for that positional read.
            Assert.Equal(typeof(int), item.Columns[4].DataType);

            var spare = new dsSpareBoard().SpareBoard;
            // Values by position: SparePartCode, then Image.
            spare.Rows.Add("SP1", new byte[] { 7 });
            Assert.Equal(new byte[] { 7 }, spare.FindBySparePartCode("SP1").Image);
        }

        [Fact]
        public void CallerPathsOverTheTypedTables()
        {
            // frmOffLineTestsAndAlarms: the "no test" row is added once, found by its key.
            var tests = new dsDiagnosticTest().DiagnosticTest;
            var none = tests.NewDiagnosticTestRow();
            none.ServiceDataName = "SD1"; none.TestName = "No test"; none.Description = "No test"; none.OrderNumber = 0;
            none.InsertBy = ""; none.InsertDate = DateTime.Now; none.ModifiedBy = ""; none.ModifiedDate = DateTime.Now;
            // Null before the add shows the lookup finds the row only once it is in the table.
            Assert.Null(tests.FindByServiceDataNameTestName("SD1", "No test"));
            tests.Rows.Add(none);
            Assert.Equal("No test", tests.FindByServiceDataNameTestName("SD1", "No test").Description);
            // Same key (ServiceDataName, TestName) a second time violates the primary key.
            Assert.Throws<ConstraintException>(() => tests.AddDiagnosticTestRow("SD1", "No test", null, "x", 1, "", DateTime.Now, "", DateTime.Now));

            // PMRCollectionPreparer merges each board's fill into the shared table: a second board
            // with the same service data adds no duplicate.
            var shared = new dsDiagnosticTest().DiagnosticTest;
            // Merge matches rows by primary key, so merging the same rows twice leaves one row.
            shared.Merge(tests); shared.Merge(tests.Copy());
            Assert.Equal(1, shared.Count);

            // HostImplementation.AddDiagnosticTest adds OnEntry and OnExit rows in column order.
            var cmds = new dsDiagnosticTestCommand().DiagnosticTestCommand;
            // Arguments follow column order, ParameterValue last.
            cmds.AddDiagnosticTestCommandRow("T1", "SD1", "Cmd", "OnEntry", "me", DateTime.Now, "me", DateTime.Now, 2.5);
            cmds.AddDiagnosticTestCommandRow("T1", "SD1", "Cmd", "OnExit", "me", DateTime.Now, "me", DateTime.Now, 2.5);
            Assert.Equal(2.5, cmds.FindByTestNameServiceDataNameCommandNameEventName("T1", "SD1", "Cmd", "OnExit").ParameterValue);

            // cTroubleshooting: a step command without a parameter reads as null, not as 0.
            var stepCmds = new dsTroubleshootingStepCommand().TroubleshootingStepCommand;
            var r = stepCmds.NewTroubleshootingStepCommandRow();
            r.CommandName = "Cmd"; r.StepName = "S1"; r.EventName = "OpenTroubleShootingStep";
            stepCmds.Rows.Add(r);
            // ParameterValue is never set and stays DBNull; IsParameterValueNull has to be checked
            // before the property is read.
            Assert.True(stepCmds.FindByCommandNameStepNameEventName("Cmd", "S1", "OpenTroubleShootingStep").IsParameterValueNull());

            // TroubleshootingProcedureStepForm: a step without images gives null, and the copy of
            // the step table is still the typed table whose first step is found by filter and key.
            var steps = new dsTroubleshootingStep().TroubleshootingStep;
            // DBNull for both image columns; the assert below requires Image to read back as null.
            steps.Rows.Add("S1", "Title", "Do this", DBNull.Value, DBNull.Value);
            Assert.Null(steps.FindByStepName("S1").Image);
            var procSteps = new dsTroubleshootingProcedureStep().TroubleshootingProcedureStep;
            procSteps.AddTroubleshootingProcedureStepRow("SD1", "P1", "S1", true, "S2", "S3");
            procSteps.AddTroubleshootingProcedureStepRow("SD1", "P1", "S2", false, "", "");
            // The cast fails unless Copy() keeps the typed table class.
            var copy = (dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable)procSteps.Copy();
            // FirstStep = 1 selects the rows added with true.
            copy.DefaultView.RowFilter = "ProcedureName = 'P1' and FirstStep = 1";
            Assert.Equal("S1", copy.DefaultView[0]["StepName"]);
            // S1's NextStepNo is the last argument given to its row, "S3".
            Assert.Equal("S3", copy.FindByServiceDataNameProcedureNameStepName("SD1", "P1", "S1").NextStepNo);

            // frmOffLineTestsAndAlarms casts PMRValue to double after filtering on the alarm value.
            var procs = new dsTroubleshootingProcedure().TroubleshootingProcedure;
            procs.AddTroubleshootingProcedureRow("SD1", "P1", "Door", "d", "Alarm", 12);
            var view = procs.Copy().DefaultView; view.RowFilter = "PMRValue = 12";
            // The boxed value must be a double for this cast; with an int column, unboxing to
            // double would throw.
            Assert.Equal(12.0, (double)view[0]["PMRValue"]);

            var command = new dsCommand().Command;
            command.AddCommandRow("Cmd", "Cmd.dll", new byte[] { 1 }, new byte[] { 2 });
            Assert.Equal(new byte[] { 2 }, command.FindByCommandName("Cmd").Hash);
        }

        [Fact]
        public void BridgeProceduresResultFillsTheBridgeDataSet()
        {
            // The columns GetBridgeDataSetFromSkc / GetBridgeDataSetFromDrawingCode return
            // (Database.sql), filled the way DBHelper.BridgeDataAdapter fills them.
            var result = new DataTable("Table");
            // Prog is the only int column; all the others are strings.
            foreach (var n in new[] { "PNC", "ELC", "Prog", "Platform", "FirmwareCode", "BoardCode", "Firmware", "Sdf", "ExtraInfo", "PncParData", "BmParData", "FirmwareRev" })
                result.Columns.Add(n, n == "Prog" ? typeof(int) : typeof(string));
            // The three nulls become DBNull and are not read below.
            result.Rows.Add("911000001", "00", 3, "PF2", "FW1", "B1", "FW1", "sdf", null, null, null, "01");
            BridgeDataSet ds = Programmer.GetEmptyDataSet();
            // This overload fills the named table of a DataSet; startRecord 0 and maxRecords 0
            // take every row.
            var fill = typeof(DataAdapter).GetMethod("Fill", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(DataSet), typeof(string), typeof(IDataReader), typeof(int), typeof(int) }, null);
            // A new SqlDataAdapter has no table mappings, so the columns land in BridgeDataTable
            // by name alone.
            fill.Invoke(new System.Data.SqlClient.SqlDataAdapter(), new object[] { ds, "BridgeDataTable", result.CreateDataReader(), 0, 0 });
            var row = ds.BridgeDataTable[0];
            Assert.Equal(new object[] { "911000001", "00", 3, "PF2", "FW1", "B1", "FW1", "sdf" },
                new object[] { row.PNC, row.ELC, row.Prog, row.Platform, row.FirmwareCode, row.BoardCode, row.Firmware, row.Sdf });
            // One row also shows that GetEmptyDataSet starts with no rows.
            Assert.Equal(1, ds.BridgeDataTable.Count);
        }
    }
}
