/*
 * Runs actions periodically on System.Threading.Timer callbacks, tracking each in two dictionaries
 * keyed by the TimerRegistration that DoEvery returns; Unregister disposes that timer and drops
 * both entries.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.Sidekick.Diagnostics.Services
{
  internal class ActionRepeater : IActionRepeater
  {
    public ActionRepeater()
    {
      Registrations = new Dictionary<TimerRegistration, Action>();
      Timers = new Dictionary<TimerRegistration, Timer>();
    }

    public Dictionary<TimerRegistration, Action> Registrations { get; set; }

    public Dictionary<TimerRegistration, Timer> Timers { get; set; }

    public void  Unregister(TimerRegistration registration)
    {
	  // The registration must still be present, or the indexer throws KeyNotFoundException before
	  // anything is removed.
	  Timers[registration].Dispose();
	  Timers.Remove(registration);
	  Registrations.Remove(registration);
    }

    public TimerRegistration DoEvery(Action action, TimeSpan period)
    {
      var reg = new TimerRegistration();
	  Registrations[reg] = action;
  
	  // A zero due time runs the action at once on a thread-pool thread, then once per period.
	  Timers[reg] = new Timer(o => { action(); }, null,  TimeSpan.Zero, period);

	  return reg;
    }



  }
}
