/*
 * Inspect takes an ISRecord and a ProductLine and returns its results as a string-keyed dictionary
 * of untyped values.
 */
using System.Collections.Generic;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.SRecordManagement {

    public interface ISRecordHeaderInspector {
        Dictionary<string, object> Inspect(ISRecord file, ProductLine productLine);
    }
}
