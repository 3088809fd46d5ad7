/*
 * Builds an in-memory S-record for a single bank from a data buffer and a parallel fill buffer,
 * using SimpleSRecord, with an empty OriginalFileName to show there is no source file.
 */
#region Using

using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.SRecord;
using ISRecordFactory = Sytavio.MIT.Interfaces.Advanced.ISRecordFactory;

#endregion


namespace Sytavio.MIT.Components.SRecordManagement
{
    public class SRecordFactory : ISRecordFactory
    {
        public ISRecord InstantiateSRecord(byte bank, 
                                           uint minAddress, 
                                           VirtualByteArray dataBuffer, 
                                           VirtualByteArray fillBuffer)
        {
            SimpleSRecord record = new SimpleSRecord();
            record.LoadData(bank, minAddress, dataBuffer, fillBuffer);
            record.OriginalFileName = string.Empty;
            return record; 
        }
    }
}
