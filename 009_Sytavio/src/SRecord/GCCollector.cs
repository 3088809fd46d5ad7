/*
 * Disposable guard that, when disposed explicitly, forces a full garbage collection if the heap
 * size reported by GC.GetTotalMemory exceeds 350,000,000 bytes.
 */
using System;

namespace Sytavio.SRecord {
   internal class GCCollector : IDisposable {
      #region Private Constants
      private const long DEFAULT_THRESHOLD = 350000000L;
      #endregion

      public GCCollector()
         : this(GCCollector.DEFAULT_THRESHOLD) {
      }

      private GCCollector(long th) {
         this._th = th;
      }

      ~GCCollector() {
         this.Dispose(false);
      }

      #region Private Methods
      /// <summary>
      /// Only the explicit Dispose path may collect, because the finalizer path just marks the
      /// object disposed. A second Dispose does nothing, and the flag is set in finally so that a
      /// throwing check still counts as disposed.
      /// </summary>
      private void Dispose(bool isDisposing) {
         if (!this.isDisposed) {
            try {
               if (isDisposing && GC.GetTotalMemory(false) > this._th) {
                  GC.Collect();
               }
            }
            finally {
               this.isDisposed = true;
            }
         }
      }
      #endregion

      public void Dispose() {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }

      #region Private Fields
      private bool isDisposed = false;
      private long _th;
      #endregion

   }
}
