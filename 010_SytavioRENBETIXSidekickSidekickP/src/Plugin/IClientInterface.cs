namespace IClientInterface
{
    /// <summary>
    /// Contract of the remote-control plug-ins kept in Program.plugin_registry. The registry only
    /// stores and enumerates them; later versions of the contract extend this one.
    /// </summary>
    public interface IClientInterface
    {
    }

    public interface IClientInterface2 : IClientInterface
    {
    }

    public interface IClientInterface3 : IClientInterface2
    {
    }
}
