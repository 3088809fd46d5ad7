/*
 * Collects text written through this single shared TextWriter into messages. Characters pile up in
 * a buffer until it ends with a newline. The line is then split on '|' into fields, stored in the
 * messages list under a lock and passed to every Update handler. Update handlers are added and
 * removed with a lock-free compare-and-swap loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class ListViewStreamWriter : System.IO.TextWriter
    {
        #region WriteViewUpdater
        public delegate void UpdateViewCallback(string text);

        public delegate void UpdateHandler(string[] m);
        private UpdateHandler hf;

        public event UpdateHandler Update
        {
            add
            {
                UpdateHandler hfInitial = this.hf;

                UpdateHandler hfPrima;

                // CompareExchange stores the combined delegate only if hf still equals the value
                // read; otherwise another thread changed it, and the loop retries with the newer
                // value.
                do
                {
                    hfPrima = hfInitial;
                    UpdateHandler hfDopo = (UpdateHandler)Delegate.Combine(hfPrima, value);

                    hfInitial = System.Threading.Interlocked.CompareExchange(ref this.hf, hfDopo, hfPrima);
                } while (hfInitial != hfPrima);

            }

            remove
            {
                UpdateHandler hfInitial = this.hf;

                UpdateHandler hfPrima;

                do
                {
                    hfPrima = hfInitial;
                    UpdateHandler hfDopo = (UpdateHandler)Delegate.Remove(hfPrima, value);
                    hfInitial = System.Threading.Interlocked.CompareExchange(ref this.hf, hfDopo, hfPrima);
                } while (hfInitial != hfPrima);

            }
        }

        #endregion

        public List<String[]> messages = new List<String[]>();

        // Singleton implementation
        class Nested
        {
            static Nested()
            {
            }

            /// <summary>
            /// Built by the runtime's one-time type initialization of Nested, which happens on the
            /// first read of Instance.
            /// </summary>
            internal static readonly ListViewStreamWriter instance = new ListViewStreamWriter();
        }

        private ListViewStreamWriter()
        {
        }

        public static ListViewStreamWriter Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        public override void Write(char value)
        {
            UpdateText(value.ToString());
        }

        public override System.Text.Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }

        private string Text = string.Empty;

        private void UpdateText(string value)
        {
            Text += value;
            if (Text.EndsWith("\n") || Text == string.Empty)
            {
                // The newline stays inside the last field, so "A|B\n" yields the fields "A" and
                // "B\n".
                string[] splitMessages = Text.Split('|');
                
                /* Mutex */
                lock(((System.Collections.ICollection)messages).SyncRoot) {

                    /* Inserisco il messaggio */
                    messages.Add(splitMessages);
                }
                
                /* Inoltro il messaggio (tramite i delegate) */
                if (hf != null)
                    hf(splitMessages);

                Text = string.Empty;
            }
        }
    }
}
