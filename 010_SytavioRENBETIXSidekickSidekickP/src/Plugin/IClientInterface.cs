namespace IClientInterface
{
    /// <summary>
    /// Contract of the remote-control plug-ins kept in Program.plugin_registry. The registry only
    /// stores and enumerates them; later versions of the contract extend this one.
    /// </summary>
    public interface IClientInterface
    {
        /// <summary>
        /// Runs the command for the event, with the parameter value its database row gives, through
        /// the host's API.
        /// </summary>
        Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.TestResult Execute(Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.IHostInterface3 host, Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.EventType assemblyEvent, double parameterValue);
    }

    public interface IClientInterface2 : IClientInterface
    {
    }

    public interface IClientInterface3 : IClientInterface2
    {
    }
}
