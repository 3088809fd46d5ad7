/*
 * Creates AdvancedSRecord objects and loads S-record text into them. Each load uses a fresh
 * instance whose LoadData reports a ReturnCodes value for one bank. The multi-bank Load repeats
 * this for the default bank and banks 1 to 3, keeping successful records in that order.
 */
using System.Collections.Generic;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.SRec;

namespace Sytavio.SRecord {
   internal class SRecordFactory : ISRecordFactory {
      public ISRecord Instantiate() {
         return new AdvancedSRecord();
      }

      /// <summary>
      /// The record is returned whatever the code, so callers must check code before using its
      /// data.
      /// </summary>
      public ISRecord Load(string dataBuffer, BankInfo whichBank, out ReturnCodes code) {
         var instantiation = this.InstantiateSRecord(dataBuffer, whichBank);

         code = instantiation.ReturnCode;
         return instantiation.SRecord;
      }

      public IEnumerable<ISRecord> Load(string dataBuffer) {
         var result = new List<ISRecord>();

         // The same text is loaded up to four times, once per bank, each time into a new record.
         foreach (var bank in new[] { default(BankInfo), BankInfo.BANK_1, BankInfo.BANK_2, BankInfo.BANK_3 }) {
            var instantiation = this.InstantiateSRecord(dataBuffer, bank);

            // A bank whose load returns anything other than READ_DATA_OK is left out of the result
            // without any error.
            if (instantiation.ReturnCode != ReturnCodes.READ_DATA_OK) continue;
            else result.Add(instantiation.SRecord);
         }

         // This is thrown only when none of the four banks loaded successfully; otherwise one to
         // four records are returned.
         if (result.Count == 0) throw new SRecordException(string.Format("The method Load(string dataBuffer) failed no instantiation succeeded..."));

         return result;
      }

      private SRecordInstantiation InstantiateSRecord(string dataBuffer, BankInfo whichBank) {
         var record = this.Instantiate();
         var retCode = record.LoadData(dataBuffer, whichBank);
         return new SRecordInstantiation { SRecord = record, ReturnCode = retCode };
      }

      private class SRecordInstantiation {
         public ISRecord SRecord { get; set; }
         public ReturnCodes ReturnCode { get; set; }
      }
   }
}
