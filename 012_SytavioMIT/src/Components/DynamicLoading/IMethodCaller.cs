namespace Sytavio.MIT.Components.DynamicLoading
{
    using System;

    public interface IMethodCaller
    {
        /// <summary>
        /// The method is found by name at run time, so a misspelt name only fails when called.
        /// </summary>
        object Call(object target, string method, IParameters parameters);
        object Call(object target, string method);

        /// <summary>
        /// Hook
        /// </summary>
        /// <param name="target">On which instance the event will be hooked</param>
        /// <param name="event_name">The event's name</param>
        /// <param name="event_handler">The observer, (the method which will be called when the event will be fired)</param>
        void HookEvent(object target, string event_name, Delegate event_handler);

        /// <summary>
        /// Property access is also by name and resolved at run time.
        /// </summary>
        void SetProperty(object target, string property, object val);
        object GetProperty(object target, string property);
    }
}
