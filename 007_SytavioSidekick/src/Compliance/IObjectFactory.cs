/*
 * Wraps a Unity container with setup, type registration and typed instance lookup.
 */
using Unity;

namespace Sytavio.Sidekick.Compliance
{
	public interface IObjectFactory
	{
        void Setup();
        void RegisterTypes(UnityContainer container);
        T GetInstance<T>();
	}
}
