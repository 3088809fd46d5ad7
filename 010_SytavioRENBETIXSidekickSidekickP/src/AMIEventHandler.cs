namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>Raised by AMIListener when the Appliance Mini Interface is unplugged.</summary>
    public delegate void AMIEventHandler();
}
