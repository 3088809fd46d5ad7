/*
 * Keeps one plugin object per Hash in a dictionary and hands them back by hash or as a sequence of
 * IClientInterface values. AddPlugin must run before GetPlugin for the same hash, or GetPlugin
 * throws RetrievingNullPluginException. A second AddPlugin with a hash already present throws
 * MultiplePluginCreationException and leaves the stored plugin in place. Clear empties the
 * registry, after which any hash can be added again.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Plugin
{
	using System;
	using System.Collections.Generic;

	using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

	// Exception thrown if a plugin has already been instantiated and new state or data have been written.
    class MultiplePluginCreationException : Exception
    {
        public MultiplePluginCreationException()
        { }
    }

	// Exception thrown when trying to retrieve an non-instantiated plugin.
    class RetrievingNullPluginException : Exception
    {
        public RetrievingNullPluginException(string message)
            : base(message)
        { }
    }

	// This class represents the registry of loaded and instantiated plugins.
    class PluginRegistry : IEnumerable<IClientInterface.IClientInterface>
    {
        Dictionary<Hash, IClientInterface.IClientInterface> registry = new Dictionary<Hash, IClientInterface.IClientInterface>();

        public IEnumerator<IClientInterface.IClientInterface> GetEnumerator()
        {
            foreach (IClientInterface.IClientInterface plugin in this.registry.Values)
            {
                yield return plugin;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public bool HasPlugin(Hash pluginhash)
        {
            return this.registry.ContainsKey(pluginhash);
        }

        public void AddPlugin(Hash pluginhash, IClientInterface.IClientInterface plugin)
        {
            // A duplicate hash is rejected by throwing, not by replacing, so the first plugin
            // stored under a hash stays until Clear is called.
            if (this.registry.ContainsKey(pluginhash))
            {
                throw new MultiplePluginCreationException();
            }
            else
            {
                this.registry.Add(pluginhash, plugin);
            }
        }

        public T GetPlugin<T>(Hash pluginhash)
        {
            if (this.HasPlugin(pluginhash))
            {
                // The cast goes through object so T can be any type; if the stored plugin is not a
                // T, the cast throws InvalidCastException instead of returning null.
                return (T)(object)this.registry[pluginhash];
            }
            else
            {
                throw new RetrievingNullPluginException(
                    "Trying to get a plugin that haven't been instantiated and stored in an object of class " + this.GetType().ToString());
            }
        }

        public void Clear()
        {
            this.registry.Clear();
        }
    }
}
