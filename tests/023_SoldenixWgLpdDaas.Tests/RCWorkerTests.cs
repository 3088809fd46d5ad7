/*
 * Drives an RCWorker through its DAAS, virtual and MACS table processors and checks what it
 * reports through its NewValueAvailable, CurrentSequenceStep and ErrorOccured events. Item and
 * List build the read or write lists, and PumpUntil keeps the test thread processing posted
 * messages until the wanted events have arrived. The DAAS test shares the simulated board's memory
 * with the worker: it seeds bytes with DaasAPI before reading and reads them back after writing.
 * The console-mode tests use port 5 with the virtual processor, and the last test disposes workers
 * right after building them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Sytavio.RENBETIX.Daas;
using Xunit;

namespace Soldenix.Wg.Lpd.Daas.Tests
{
    // The DAAS tests run against the DaasComm.dll stand-in (stubs/native/DaasComm.c), one simulated board.
    public class RCWorkerTests
    {
        private static RemoteControlItem Item(string id, int address, int byteLen)
        {
            // Every item starts with a 33 ms delay; the looped-sequence test sets it to 0 itself.
            return new RemoteControlItem { Id = id, Address = address, ByteLen = byteLen, DeltaMS = 33 };
        }

        private static RciCollection List(string id, params RemoteControlItem[] items)
        {
            RciCollection c = new RciCollection(id);
            foreach (RemoteControlItem i in items) c.Add(i);
            return c;
        }

        // Pumps the UI thread, where the worker posts its events, until the condition holds.
        private static bool PumpUntil(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Gives up after 5 seconds, then checks once more so that a condition met at the
            // deadline still passes.
            while (!done() && sw.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            return done();
        }

        [Fact]
        public void DaasWorkerReadsItemsFromBoardMemoryAndWritesOne()
        {
            const short port = 11;
            DaasAPI.SetupCom(port, 9600, 1000);
            // Stored low byte first, so the 2-byte item at 0x4000 reads 0x34 + 0x12 * 256 =
            // 0x1234, and the 1-byte item at 0x4002 reads 0x7E.
            DaasAPI.SendWrite(port, 0x4000, 3, new byte[] { 0x34, 0x12, 0x7E });

            using (RCWorker worker = new RCWorker(port, new DaasTableProcessor()))
            {
                worker.CreateControl();
                // Reading Handle forces the control's window handle to be created on this thread
                // before any reading starts.
                IntPtr h = worker.Handle;
                var seen = new Dictionary<string, int>();
                var steps = new List<string>();
                // The dictionary is locked here and in the check after the write, because values
                // keep arriving while the test polls it.
                worker.NewValueAvailable += (s, e) => { lock (seen) seen[e.Rci.Id] = e.Rci.Value; };
                worker.CurrentSequenceStep += (s, e) => steps.Add(e.SequenceId + ":" + e.Rci.Id);

                RemoteControlItem word = Item("word", 0x4000, 2);
                RemoteControlItem flag = Item("flag", 0x4002, 1);
                worker.StartReading(List("poll", word, flag));
                Assert.True(PumpUntil(() => seen.Count == 2));
                Assert.Equal(0x1234, seen["word"]);
                Assert.Equal(0x7E, seen["flag"]);

                RemoteControlItem set = Item("set", 0x4002, 1);
                set.Value = 0x55;
                worker.StartWriting(List("seq", set));
                Assert.True(PumpUntil(() => steps.Contains("seq:set")));
                // The write targets the same address as "flag", so the polling still running must
                // next report 0x55 for it.
                Assert.True(PumpUntil(() => { lock (seen) return seen["flag"] == 0x55; }));

                byte[] mem = new byte[1];
                // Reads board memory directly, so the test proves the byte reached the board and
                // not just the reported value.
                DaasAPI.SendRead(port, 0x4002, 1, ref mem);
                Assert.Equal(0x55, mem[0]);

                // The board goes away: each poll fails and is reported, not thrown, and hands out no value.
                Exception error = null;
                int errors = 0, valuesAfterError = 0;
                // A second handler; it counts only values that arrive after the first error has
                // been seen.
                worker.NewValueAvailable += (s, e) => { if (errors > 0) valuesAfterError++; };
                worker.ErrorOccured += (s, e) => { error = e.Exception; errors++; };
                DaasAPI.ResetCom(port);
                // Waiting for two errors shows that polling goes on after a failed read instead of
                // stopping.
                Assert.True(PumpUntil(() => errors >= 2));
                Assert.IsType<ReadWriteException>(error);
                Assert.Equal(0, valuesAfterError);
            }
        }

        [Fact]
        public void VirtualWorkerReportsEachReadAndWriteStepInConsoleMode()
        {
            using (RCWorker worker = new RCWorker(5, new VirtualTableProcessor(), WorkerConfiguration.Console))
            {
                // Concurrent collections, as the handlers may run on another thread while the test
                // reads them.
                var read = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();
                var steps = new System.Collections.Concurrent.ConcurrentQueue<string>();
                worker.NewValueAvailable += (s, e) => read[e.Rci.Id] = e.Rci.Value;
                worker.CurrentSequenceStep += (s, e) => steps.Enqueue(e.SequenceId + ":" + e.Rci.Id);
                Assert.Equal(5, worker.ConnectionPort);

                RemoteControlItem a = Item("a", 0x10, 1);
                a.Value = 7;
                RemoteControlItem b = Item("b", 0x20, 2);
                worker.StartReading(List("poll", a, b));
                Assert.True(PumpUntil(() => read.Count == 2));
                // The virtual read hands back the value the item already holds, here 7.
                Assert.Equal(7, read["a"]);

                worker.StartWriting(List("seq", Item("w", 0x30, 1)));
                Assert.True(PumpUntil(() => steps.Contains("seq:w")));

                // A looped sequence of items without delay goes out once a tick, pass after pass.
                RemoteControlItem z1 = Item("z1", 0x40, 1), z2 = Item("z2", 0x41, 1);
                z1.DeltaMS = z2.DeltaMS = 0;
                worker.StartWriting(List("loop", z1, z2), true);
                // Seeing "loop:z2" at least twice shows that the sequence started over after its
                // last item.
                Assert.True(PumpUntil(() => steps.Count(s => s == "loop:z2") >= 2));
                worker.StopWriting();
            }
        }

        /// <summary>
        /// Linux libc call; a pid of 0 applies the mask to the calling thread.
        /// </summary>
        [DllImport("libc")]
        private static extern int sched_setaffinity(int pid, IntPtr size, ref ulong mask);

        [Fact]
        public void WorkerDisposedAsSoonAsItIsBuiltStopsItsThreads()
        {
            // The worker starts its threads as it is built, and disposing it at once waits for them to end. Kept on
            // one processor, the new threads begin only around the Stop that Dispose calls.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // Bit 0 set: only the first processor is allowed.
                ulong firstProcessor = 1;
                sched_setaffinity(0, (IntPtr)sizeof(ulong), ref firstProcessor);
                try
                {
                    // Twenty rounds give the disposal race several chances to show up.
                    for (int i = 0; i < 20; i++)
                        new RCWorker(5, new VirtualTableProcessor(), WorkerConfiguration.Console).Dispose();
                }
                catch (Exception e) { error = e; }
            });
            thread.Start();
            thread.Join();
            // The exception is caught on the worker-building thread and checked here, since one
            // left unhandled on that thread would never reach this assert.
            Assert.Null(error);
        }

        [Fact]
        public void MacsWorkerReportsAnItemWithoutBoardIdAsError()
        {
            // The item is rejected before the bus is asked, so the factory is never set up.
            var factory = new Sytavio.Sidekick.Diagnostics.Services.ObjectFactory();
            using (RCWorker worker = new RCWorker(new MacsTableProcessor(factory), WorkerConfiguration.Console))
            {
                Exception error = null;
                worker.ErrorOccured += (s, e) => error = e.Exception;
                worker.StartReading(List("poll", Item("noBoard", 0x10, 1)));
                Assert.True(PumpUntil(() => error != null));
                Assert.IsType<ReadWriteException>(error);
                // The error message names the rejected item.
                Assert.Contains("noBoard", error.Message);
            }
        }
    }
}
