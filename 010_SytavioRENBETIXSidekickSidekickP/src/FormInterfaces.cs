namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>Marks a diagnostic screen (a session on a connected board).</summary>
    public interface IDiagnostic { }

    /// <summary>Marks a screen that works on the database alone, with no board connected.</summary>
    public interface IOffLine { }

    /// <summary>Tells the diagnostic screens that the alarm state of a variable was checked.</summary>
    public delegate void ReceivedAlarmHandler(Alarm alarm);
}
