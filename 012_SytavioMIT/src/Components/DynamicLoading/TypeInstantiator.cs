/*
 * Creates objects by reflection: with arguments, Activator picks a matching constructor, and
 * without any it calls the parameterless one.
 */
using System;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.DynamicLoading
{
	public class TypeInstantiator : ITypeInstantiator
	{
		public object Instantiate(Type type, params object[] ctor_parameters)
		{
			if (ctor_parameters.Length > 0)
			{
				return Activator.CreateInstance(type, ctor_parameters);
			}

			return Activator.CreateInstance(type);
		}
	}
}
