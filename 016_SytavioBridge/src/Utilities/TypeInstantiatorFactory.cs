/*
 * Hands out one shared ITypeInstantiator per factory, created on the first GetInstance call.
 * SystemProgrammingEnabled picks the kind: the wrapper when true, otherwise a plain
 * TypeInstantiator.
 */
using System;
using Sytavio.MIT.Components.DynamicLoading;

namespace Sytavio.Bridge.Utilities
{
    public class TypeInstantiatorFactory : ITypeInstantiatorFactory
    {
        public TypeInstantiatorFactory()
        {
            this.SystemProgrammingEnabled = false;
        }

        private ITypeInstantiator Instantiator { get; set; }

        public ITypeInstantiator GetInstance()
        {

            // The flag is read only on the first call; changing it afterwards does not change the
            // cached instance.
            if (this.Instantiator == null)
            {
                if (this.SystemProgrammingEnabled)
                {
                    this.Instantiator = new TypeInstantiatorWrapper();
                }
                else
                {
                    this.Instantiator = new TypeInstantiator();
                }
            }
            return this.Instantiator;
        }

        public bool SystemProgrammingEnabled { get; set; }
    }


    // Special class to wrap TypeInstantiator for Security Permitions     
    internal class TypeInstantiatorWrapper : ITypeInstantiator
    {
        public object Instantiate(Type type, params object[] ctor_parameters)
        {
            // Creates a fresh TypeInstantiator on every call and forwards the type and constructor
            // arguments to it.
            return new TypeInstantiator().Instantiate(type, ctor_parameters);
        }
    }

}
