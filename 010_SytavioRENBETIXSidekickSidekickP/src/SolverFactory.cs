/*
 * Maps an RCI 2.0 reference type to its solver, SymbolSolver for symbols or PointerSolver for
 * pointers, and throws NotSupportedException naming any other reference type.
 */
using System;


namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class SolverFactory
    {
        public static ISolver getSolver(IHostInterface.ReferenceType rType)
        {
            switch (rType)
            {
                case IHostInterface.ReferenceType.RCI_2_0_SYMBOL:
                    return new SymbolSolver();
                case IHostInterface.ReferenceType.RCI_2_0_POINTER:
                    return new PointerSolver();
                default:
                    throw new NotSupportedException("The reference type "+rType.ToString()+" is not recognized.");
            }
        }
    }
}
