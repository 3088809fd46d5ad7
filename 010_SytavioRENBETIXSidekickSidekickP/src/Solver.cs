/*
 * Resolves each monitored variable with an RCI 2.0 symbol or pointer reference through a solver
 * picked by its reference type, then stores the result under the variable's name on the last
 * connected board that matches it.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using System;
using System.Linq;
using Sytavio.RENBETIX.Symbol;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Properties;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class Solver
    {
        public void Execute()
        {
            foreach (var var in  Program.VariablesToMonitored .Where(var => var.RefType == IHostInterface.ReferenceType.RCI_2_0_SYMBOL
                                                                || var.RefType == IHostInterface.ReferenceType.RCI_2_0_POINTER))
            {
                try
                {
                    var variable = SolverFactory.getSolver(var.RefType).Prepare(var);
                    // Boards match by Id on the BCM product line and by service data otherwise; if
                    // several match, the last one wins.
                    var board = Program.protocol.ConnectedBoards.Where(
                        b => (Program.productLine == IHostInterface.ProductLine.BCM ? 
                               b.Id == var.Id : 
                               b.SWIdentity.ServiceData == var.ServiceData)
                        )
                      .LastOrDefault();

                    // With no matching board, the prepared variable is dropped.
                    if (board != null)
                        board.SymbolVariables.Variables.Add(var.Name, variable);

                }
                catch (Exception ex)
                {
                    // A failure shows its message, and the loop then moves on to the next
                    // variable.
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
