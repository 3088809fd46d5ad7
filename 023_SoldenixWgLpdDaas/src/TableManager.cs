/*
 * Moves queued items between the shared TransmittedData and the table processor. Each Execute
 * waits for the ready flag or the stop flag, then, holding the TransmittedData lock, writes and
 * drains the pending write items, reads and drains the pending read items, and records both delays
 * on the parent RCWorker. Results and failures go out as events raised from Execute.
 */
using System;
using System.Threading;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Utils;


namespace Soldenix.Wg.Lpd.Daas
{
internal class TableManager : InternalThread
{
// Table processor
private ITableProcessor _tableProcessor;

public event RciEventHandler NewValueAvailable;
public event RciEventHandler CurrentSequenceStep;
public event ExceptionEventHandler ErrorOccured;

public TableManager(RCWorker parent, ITableProcessor processor)
	: base(parent)
{
_tableProcessor = processor;
}

/// <summary>
/// Processor start and stop failures are reported through ErrorOccured rather than thrown.
/// </summary>
protected override void OnStart()
{

	try
	{
		if (_tableProcessor != null)
		{
			_tableProcessor.Start();
		}
	}
	catch (Exception ex)
	{
		if (ErrorOccured != null)
		{
			ErrorOccured(this, new ExceptionEventArgs(ex));
		}
	}
}
	
protected override void OnStop()
{
	try
	{
		if (_tableProcessor != null)
		{
			_tableProcessor.Stop();
		}
	}
	catch (Exception ex)
	{
		if (ErrorOccured != null)
		{
			ErrorOccured(this, new ExceptionEventArgs(ex));
		}
	}
}

protected override void Execute()
{
	if (TransmittedData == null)
	{
		throw new NullReferenceException("bind table processor with transmited data");
	}
	
	// If both flags are set, stop wins and nothing is processed.
	WaitHandle.WaitAny(new WaitHandle[] { TransmittedData.ReadyFlag, stopFlag });
	if (stopFlag.WaitOne(0, false))
	{
		return;
	}

	if (TransmittedData.ReadyFlag.WaitOne(0, false))
	{
		lock (TransmittedData)
		{
			TransmittedData.ReadyFlag.Reset();
			
			RciCollection wrc = new RciCollection();
			wrc.Id = (TransmittedData.DataToWrite.Id);

			foreach (RemoteControlItem item in TransmittedData.DataToWrite)
			{
				if (_tableProcessor != null)
				{
					wrc.Add(item);
				}
			}
			// The shared queue is emptied after copying, so each item is written at most once per
			// ready signal.
			TransmittedData.DataToWrite.Clear();
			
			if (wrc.Count > 0)
			{
				try
				{
					if (_tableProcessor != null)
					{
						_tableProcessor.Write(wrc);
					}
				}
				catch (Exception ee)
				{
					if (ErrorOccured != null)
					{
						ErrorOccured(this, new ExceptionEventArgs(ee));
					}
				}
				
				// Sequence-step events fire for every copied item even when Write threw.
				foreach (RemoteControlItem item in wrc)
				{
					RciEventArgs e = new RciEventArgs();
					e._rci = item;
					e._sequenceId = wrc.Id;

					if (CurrentSequenceStep != null)
					{
						CurrentSequenceStep(this, e);
					}
				}
				wrc.Clear();
			}
			
			
			// Both delays are measured from the same PoolTime, so the read delay also includes the
			// write time.
			long pTime = (long)HighResClock.CalcTimeSpan(TransmittedData.PoolTime).TotalMilliseconds;
			parent._writeDelay = pTime;
			
			
			RciCollection rrc = new RciCollection();
			rrc.Id = (TransmittedData.DataToRead.Id);

			foreach (RemoteControlItem item in TransmittedData.DataToRead)
			{
				if (_tableProcessor != null)
				{
					rrc.Add(item);
				}
			}
			TransmittedData.DataToRead.Clear();
			
			if (rrc.Count > 0)
			{
				try
				{
					if (_tableProcessor != null)
					{
						_tableProcessor.Read(rrc);
					}
				}
				catch (Exception ee)
				{
					// A failed read clears the batch, so no NewValueAvailable events are raised
					// for it.
					rrc.Clear();
					if (ErrorOccured != null)
					{
						ErrorOccured(this, new ExceptionEventArgs(ee));
					}
				}
				
				foreach (RemoteControlItem item in rrc)
				{
					RciEventArgs e = new RciEventArgs();
					e._rci = item;
					e._sequenceId = rrc.Id;

					if (NewValueAvailable != null)
					{
						NewValueAvailable(this, e);
					}
				}
				rrc.Clear();
			}
			pTime = (long)HighResClock.CalcTimeSpan(TransmittedData.PoolTime).TotalMilliseconds;
			parent._readDelay = pTime;
		}
	}
}
}
}
