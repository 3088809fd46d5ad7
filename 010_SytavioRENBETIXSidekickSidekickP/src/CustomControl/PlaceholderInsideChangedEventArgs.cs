/*
 * Carries the new boolean value for a change notification about whether a placeholder is shown
 * inside a control.
 */
using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl
{
    public class PlaceholderInsideChangedEventArgs : EventArgs
    {
        public PlaceholderInsideChangedEventArgs(bool newValue)
        {
            NewValue = newValue;
        }

        public bool NewValue { get; private set; }
    }
}
