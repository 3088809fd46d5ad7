using System;
using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Hands out the program's shared services by interface: one instance of each per program,
    /// made on first request (the board detection view shows the one view model).
    /// </summary>
    public class SidekickFactory
    {
        public static readonly SidekickFactory Instance = new SidekickFactory();

        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly Dictionary<Type, Func<object>> creators;

        private SidekickFactory()
        {
            // Creators get their dependencies through GetService, so the view receives the very
            // view model the factory hands out. The cast assumes that type was registered as
            // BoardDetectionViewModel.
            creators = new Dictionary<Type, Func<object>>
            {
                { typeof(IHostInterface.IMacsAddressInterpreter), () => new IHostInterface.MacsAddressInterpreter() },
                { typeof(IBoardDetectionViewModel), () => new BoardDetectionViewModel(GetService<IHostInterface.IMacsAddressInterpreter>()) },
                { typeof(IBoardDetectionView), () => new BoardDetectionView((BoardDetectionViewModel)GetService<IBoardDetectionViewModel>()) },
            };
        }

        public T GetService<T>()
        {
            // C# lock is re-entrant on the same thread, so a creator that calls GetService while
            // this lock is held does not deadlock.
            lock (services)
            {
                object service;
                if (!services.TryGetValue(typeof(T), out service))
                {
                    Func<object> create;
                    if (!creators.TryGetValue(typeof(T), out create))
                        throw new InvalidOperationException("No service registered for " + typeof(T).Name);
                    // If a creator throws, nothing is cached and the next request tries again.
                    service = create();
                    services[typeof(T)] = service;
                }
                return (T)service;
            }
        }
    }
}
