/*
 * Execute takes one ISRecord to program and returns nothing.
 */
using Sytavio.RENBETIX.SRec;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface INormalProgram {

        void Execute (ISRecord contents_to_program);
    }
}
