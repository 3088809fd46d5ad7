/*
 * Runs board table traffic from a Windows Forms control: Initialize connects an ITableProcessor,
 * builds a TableManager and a TimeManager sharing one TransmittedData, and starts both. Callers
 * hand item collections to the TimeManager for reading or writing. TableManager events are
 * re-raised here, posted with BeginInvoke in WindowsForms configuration or called synchronously in
 * Console configuration. Disposal stops both managers and disconnects.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Utils;

namespace Soldenix.Wg.Lpd.Daas
{
public class RCWorker : Control
{
	/// <summary>
	/// Set by the looped StartWriting overloads and cleared by StopWriting; StopWriting(true)
	/// clears only this flag and leaves the write collection in place.
	/// </summary>
	internal bool _looped;
	
	private TableManager _tableManager;
	private TimeManager _timeManager;
	private ITableProcessor _tableProcessor;
	private TransmittedData _transmittedData;
	
	internal long _writeDelay;
	internal long _readDelay;
	
	private WorkerConfiguration Configuration { get; set; }
	
	/// <summary>
	/// Values below 20 are raised to 20, so setting 5 stores 20; the default is 33.
	/// </summary>
	public int TimeResolution
	{
	get { return _timeResolution; }
	set
	{
	_timeResolution = value;
	
	if (_timeResolution < 20)
	{
	_timeResolution = 20;
	}
	}
	}
	public int ConnectionPort
	{
	get { return _tableProcessor.ConnectionPort; }
	}
	public long ReadDelay
	{
	get { return _readDelay; }
	}
	public long WriteDelay
	{
	get { return _writeDelay; }
	}
	public string CommunicationString
	{
	get { return _tableProcessor.ConnectionID; }
	}
	public BaudRate BaudRate
	{
	get { return _tableProcessor.ConnectionSpeed; }
	// A ConnectionException while changing speed disconnects the processor before it is rethrown,
	// so Reconnect is needed afterwards.
	set
	{
	try
	{
	_tableProcessor.SetConnectionSpeed(value);
	}
	catch (ConnectionException e)
	{
	_tableProcessor.Disconnect();
	throw e;
	}
	}
	}
	
	public event RciEventHandler NewValueAvailable;
	public event RciEventHandler CurrentSequenceStep;
	public event ExceptionEventHandler ErrorOccured;
	
	private SequenceCollection _sequenceCollection = new SequenceCollection();
	
	private int _timeResolution = 33;
	
	public RCWorker(int connectionPort, WorkerConfiguration configuration = WorkerConfiguration.WindowsForms)
	{
	Initialize(connectionPort, new DaasTableProcessor(), configuration);
	}
	
	public RCWorker(ITableProcessor processor, WorkerConfiguration configuration = WorkerConfiguration.WindowsForms)
	{
	if (processor == null)
	{
	processor = new DaasTableProcessor();
	}
	Initialize(0, processor, configuration);
	}
	
	public RCWorker(int connectionPort, ITableProcessor processor, WorkerConfiguration configuration = WorkerConfiguration.WindowsForms)
	{
	if (processor == null)
	{
	processor = new DaasTableProcessor();
	}
	
	
	Initialize(connectionPort, processor, configuration);
	}
	
	/// <summary>
	/// Connects first; on ConnectionException the processor is disconnected and the exception
	/// rethrown before any manager exists. Both managers get the same TransmittedData before Start,
	/// since TableManager.Execute throws when it is null.
	/// </summary>
	internal void Initialize(int connectionPort, ITableProcessor processor, WorkerConfiguration configuration)
	{
	_tableProcessor = processor;
	Configuration = configuration;
	
	try
	{
	_tableProcessor.Connect(connectionPort);
	}
	catch (ConnectionException)
	{
	_tableProcessor.Disconnect();
	throw;
	}
	
	_tableManager = new TableManager(this, processor);
	_tableManager.NewValueAvailable += NewValueAvailableLocal;
	_tableManager.CurrentSequenceStep += CurrentSequenceStepLocal;
	_tableManager.ErrorOccured += ErrorOccuredLocal;
	
	_timeManager = new TimeManager(this);
	
	_transmittedData = new TransmittedData();
	
	_tableManager.TransmittedData = _transmittedData;
	_timeManager.TransmittedData = _transmittedData;
	
	Start();
	}
	
	
	/// <summary>
	/// Stops work before disconnecting; a disconnect failure goes to ErrorOccured instead of being
	/// thrown, so the managers and shared data are still disposed.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
	if (disposing)
	{
	Stop();
	
	try
	{
	_tableProcessor.Disconnect();
	}
	catch (ConnectionException e)
	{
	ErrorOccuredLocal(this, new ExceptionEventArgs(e));
	}
	
	_timeManager.Dispose();
	_tableManager.Dispose();
	
	_transmittedData.Dispose();
	}
	
	
	base.Dispose(disposing);
	}
	
	/// <summary>
	/// Connects again on the processor's current port; only ConnectionException yields false, other
	/// exceptions propagate.
	/// </summary>
	public bool Reconnect()
	{
	try
	{
	_tableProcessor.Connect(_tableProcessor.ConnectionPort);
	}
	catch (ConnectionException)
	{
	return false;
	}
	
	return true;
	}
	
	
	public void StartReading(RciCollection rciCollection)
	{
	StopReading();
	_timeManager.FillReadCollection(rciCollection);
	}
	
	public void StopReading()
	{
	_timeManager.ClearReadCollection();
	}
	
	/// <summary>
	/// Replaces the cache with the items of the given collection; null leaves the cache empty.
	/// </summary>
	public void CacheSequences(SequenceCollection sequenceCollection)
	{
	_sequenceCollection.Clear();
	
	if (sequenceCollection == null)
	{
	return;
	}
	
	foreach (RciCollection rc in sequenceCollection)
	{
	_sequenceCollection.Add(rc);
	}
	}
	
	/// <summary>
	/// Every cached sequence with a matching Id is started in turn; each start stops writing first,
	/// so with duplicate ids the last match keeps running.
	/// </summary>
	public void StartWriting(string sequenceId)
	{
	foreach (RciCollection sequence in _sequenceCollection)
	{
	if (String.Equals(sequence.Id, sequenceId))
	{
	StartWriting(sequence);
	}
	}
	}
	
	public void StartWriting(string sequenceId, bool looped)
	{
	foreach (RciCollection sequence in _sequenceCollection)
	{
	if (String.Equals(sequence.Id, sequenceId))
	{
	StartWriting(sequence, looped);
	}
	}
	}
	
	public void StartWriting(RciCollection rciCollection)
	{
	StartWriting(rciCollection, false);
	}
	
	public void StartWriting(RciCollection rciCollection, bool looped)
	{
	StopWriting();
	
	
	_looped = looped;
	_timeManager.FillWriteCollection(rciCollection);
	}
	
	public void StopWriting()
	{
	_looped = false;
	_timeManager.ClearWriteCollection();
	}
	
	/// <summary>
	/// On a looped run with waitEndOfLoop, only the loop flag is cleared and the current write
	/// collection stays; otherwise writing stops at once.
	/// </summary>
	public void StopWriting(bool waitEndOfLoop)
	{
	if (waitEndOfLoop)
	{
	if (_looped)
	{
	_looped = false;
	}
	else
	{
	StopWriting();
	}
	}
	else
	{
	StopWriting();
	}
	}
	
	public void ResumeWriting()
	{
	_timeManager.ResumeWriting();
	}
	
	public void SendCommand(CommandCode command)
	{
	_tableProcessor.SendCommand(command);
	}
	
	internal void Start()
	{
	_tableManager.Start();
	_timeManager.Start();
	}
	
	/// <summary>
	/// Clears both collections before stopping the TimeManager and then the TableManager, the
	/// reverse of Start.
	/// </summary>
	internal void Stop()
	{
	StopWriting();
	StopReading();
	_timeManager.Stop();
	_tableManager.Stop();
	}
	
	/// <summary>
	/// In WindowsForms mode the value event is dropped until the control handle exists;
	/// InvalidOperationException from the dispatch is swallowed.
	/// </summary>
	internal void NewValueAvailableLocal(object sender, RciEventArgs e)
	{
	if (NoCrossThreadIssues() && (NewValueAvailable != null))
	{
	try
	{
	SafeInvokeHandler(NewValueAvailable, sender, e);
	}
	catch (InvalidOperationException) { }
	}
	}
	private bool NoCrossThreadIssues()
	{
	bool result = true;
	
	switch (Configuration)
	{
	case WorkerConfiguration.WindowsForms:
	result = IsHandleCreated;
	break;
	case WorkerConfiguration.Console:
	result = true;
	break;
	default:
	throw new ArgumentOutOfRangeException();
	}
	
	return result;
	}
	
	/// <summary>
	/// No handle check here: an InvalidOperationException from BeginInvoke without a handle is
	/// swallowed and the event is lost.
	/// </summary>
	internal void CurrentSequenceStepLocal(object sender, RciEventArgs e)
	{
	if (CurrentSequenceStep != null)
	{
	try
	{
	SafeInvokeHandler(CurrentSequenceStep, sender, e);
	}
	catch (InvalidOperationException) { }
	}
	}
	/// <summary>
	/// WindowsForms posts the handler to the control's thread without waiting; Console calls it on
	/// the current thread; any other configuration throws ArgumentOutOfRangeException.
	/// </summary>
	private void SafeInvokeHandler(RciEventHandler handler, object sender, RciEventArgs e)
	{
	switch (Configuration)
	{
	case WorkerConfiguration.WindowsForms:
	BeginInvoke(handler, sender, e);
	break;
	case WorkerConfiguration.Console:
	handler(sender, e);
	break;
	default:
	throw new ArgumentOutOfRangeException();
	}
	}
	
	internal void ErrorOccuredLocal(object sender, ExceptionEventArgs e)
	{
	if (ErrorOccured != null)
	{
	try
	{
	SafeInvokeHandler(ErrorOccured, sender, e);
	}
	catch (InvalidOperationException) { }
	}
	}
	private void SafeInvokeHandler(ExceptionEventHandler handler, object sender, ExceptionEventArgs e)
	{
	switch (Configuration)
	{
	case WorkerConfiguration.WindowsForms:
	BeginInvoke(handler, sender, e);
	break;
	case WorkerConfiguration.Console:
	handler(sender, e);
	break;
	default:
	throw new ArgumentOutOfRangeException();
	}
	}
	
}
}
