/*
 * Class-only, single-use, non-inherited marker carrying an Activated flag, which stays false with
 * the parameterless constructor.
 */
using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    sealed class ViewModelAttribute : Attribute
    {

        public ViewModelAttribute() { }
        public ViewModelAttribute(bool Activated)
        {
            this.Activated = Activated;
        }
        public bool Activated { get; set; }
    }
}
