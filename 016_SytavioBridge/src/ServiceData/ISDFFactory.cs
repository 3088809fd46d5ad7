/*
 * Declares loading a list of SDFManager objects from one bridge data table row.
 */
using System.Collections.Generic;

namespace Sytavio.Bridge.ServiceData
{
    public interface ISDFFactory
	{
        List<SDFManager> LoadPIFFiles(BridgeDataSet.BridgeDataTableRow DBRecord);
	}
}
