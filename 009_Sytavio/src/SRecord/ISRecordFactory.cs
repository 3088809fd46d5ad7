/*
 * Factory contract for ISRecord objects: an empty instance, one loaded into a bank with a result
 * code, or several from one text.
 */
using System;
using System.Collections.Generic;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Motorola;


namespace Sytavio.SRecord
{
    public interface ISRecordFactory
    {
        ISRecord Instantiate();

        ISRecord Load(String dataBuffer,
                      BankInfo whichBank, out ReturnCodes code);

        IEnumerable<ISRecord> Load(string dataBuffer);
    }
}
