/*
 * Exposes one shared ISRecordFactory, created when the class is first initialized and returned
 * unchanged by every read of SRecordFactory.
 */
using Sytavio.RENBETIX.SRec;

namespace Sytavio.SRecord {
   public static class Factories {
      #region Public Static Properties
      public static ISRecordFactory SRecordFactory {
         get {
            return Factories.SingletonSRecordFactory;
         }
      }
      #endregion


      #region Private Static Fields
      private static readonly ISRecordFactory SingletonSRecordFactory = new SRecordFactory();
      #endregion

   }
}
