/*
 * Decides whether two plugin descriptors describe the same plugin. Descriptors of different
 * runtime types are never equal. Otherwise each one's entry point, name and executable are read in
 * that order, and a read that throws leaves null for that value and every value after it. Entry
 * points and names must be both null or equal, and the executables are then compared by the
 * S-record inspector.
 */
using System;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components.Plugins
{
    internal class PluginDescriptorComparer : IPluginDescriptorComparer
    {
        public PluginDescriptorComparer(ISRecordInspector srecInspector)
        {
            SrecInspector = srecInspector;
        }

        private ISRecordInspector SrecInspector { get; set; }

        public bool ArePluginsEqual(IPluginDescriptor d1, IPluginDescriptor d2)
        {
            if (d1.GetType() != d2.GetType())
            {
                return false;
            }

            uint? entryA = null;
            uint? entryB = null;

            string nameA = null;
            string nameB = null;

            ISRecord exeA = null;
            ISRecord exeB = null;

            // All three reads share one try block, so a throw from EntryPoint also leaves Name and
            // Executable unread.
            try
            {
                entryA = d1.EntryPoint;

                nameA = d1.Name;

                exeA = d1.Executable;
            }
            catch (Exception)
            {
                // it's some kind of "Null-object" plugin descriptor,
                // which throws when trying to give infos.
            }

            try
            {
                entryB = d2.EntryPoint;

                nameB = d2.Name;

                exeB = d2.Executable;
            }
            catch (Exception)
            {
                // same as above.
            }

            if (false == IsEquivalent(entryA, entryB, (e1, e2) => e1 == e2))
                return false;

            if (false == IsEquivalent(nameA, nameB, (s1, s2) => s1 == s2))
                return false;

            // Both executables can reach the inspector as null, for example when both descriptors
            // threw on every read.
            return SrecInspector.CheckContentsAreEqual(exeA, exeB);
        }

        /// <summary>
        /// Two nulls give true and a single null gives false, so lastComparison only ever sees two
        /// non-null values. For example, entry points null and null match, null and 0x04A8 do not.
        /// </summary>
        private bool IsEquivalent<T>(T o1, T o2, Func<T, T, bool> lastComparison)
        {
            // they're both null, then are equivalent.
            if (o1 == null && o2 == null)
                return true;

            // they're not equivalent for sure.
            if (o1 == null || o2 == null)
                return false;

            return lastComparison(o1, o2);
        }
    }
}
