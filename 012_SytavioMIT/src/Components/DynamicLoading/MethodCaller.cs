/*
 * Calls methods, hooks events and reads or writes properties on an object by name through
 * reflection on its runtime type. A name matching nothing raises MethodCallerException, naming the
 * member kind and the type. Exceptions thrown inside the member are taken out of
 * TargetInvocationException and rethrown.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Components.DynamicLoading {
	public class MethodCaller : IMethodCaller {

		public object Call (object target, string method, IParameters parameters) {
			var method_info = GetType (target).GetMethod (method);
			if (method_info != null) {
				object result = null;
				try {
					// Null parameters become an empty argument list, which matches only
					// parameterless methods.
					object[] array = null;
					if (parameters != null) {
						array = parameters.Unpack ();
					} else {
						array = new object[0];
					}
					result = method_info.Invoke (target, array);
				} catch (TargetInvocationException e) {
					throw e.InnerException;
				}
				return result;
			} else {
				throw GetCallerException (target, method, "a method"); 
			}
		}

		/// <summary>
		/// Same as calling with null parameters.
		/// </summary>
		public object Call (object target, string method) {
			return Call (target, method, null);
		}
			
		public void HookEvent (object target, string event_name, Delegate event_handler) {
			var event_info = GetType (target).GetEvent (event_name);
			if (event_info != null) {
				event_info.AddEventHandler (target, event_handler);
			} else {
				throw GetCallerException (target, event_name, "an event"); 
			}
		}
			
		public void SetProperty (object target, string property, object val) {
			var property_info = GetPropertyInfo (target, property);
			object val_converted = null;
			// Values are converted to the property's type first. Nullable types go through
			// NullableConverter and others through Convert.ChangeType, so the string "5" becomes 5
			// for an int property.
			if (property_info.PropertyType.IsNullableType()) {
				var converter = new NullableConverter(property_info.PropertyType);
				val_converted = converter.ConvertFrom (val);
			}
			else {
				val_converted = Convert.ChangeType (val, property_info.PropertyType);
			}
			try {
				property_info.SetValue (target, val_converted, null);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}
			
		public object GetProperty (object target, string property) {
			var property_info = GetPropertyInfo (target, property);
			try {
				return property_info.GetValue (target, null);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}
			
		private Type GetType (object target) {
			return target.GetType ();
		}
		
		private PropertyInfo GetPropertyInfo (object target, string property) {
			var property_info = GetType (target).GetProperty (property);
			if (property_info == null) {
				throw GetCallerException (target, property, "a property"); 
			}
			return property_info;
		}
			
		/// <summary>
		/// The message names the missing item, its kind and the target's runtime type.
		/// </summary>
		private MethodCallerException GetCallerException (object target, string missing_item, string missing_item_type){
			return new MethodCallerException(String.Format("Failure: {0} is not the name of {1} for an object of type {2}.", missing_item, missing_item_type, target.GetType ()));
		}
	}
}
