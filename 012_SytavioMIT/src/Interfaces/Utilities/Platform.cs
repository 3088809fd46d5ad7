/*
 * Class attribute naming the platform a class targets, for example [Platform("Pelican")].
 */
using System;

namespace Sytavio.MIT.Interfaces.Utilities
{
    //
    // Platform attribute
    //
    //   (interface)

    [AttributeUsage(AttributeTargets.Class)]
    public class Platform : Attribute
    {
        public Platform(string platformName)
        {
            Name = platformName;
        }

        public string Name
        {
            get;
            private set;
        }
    }
}
