/*
 * Adds an inclusive range test for ints. For example, 5.IsBetween(1, 5) is true because both
 * bounds count.
 */
using System.Collections.Generic;

namespace PellaTix.Utilities
{
    static class ComparerExtension
    {
        public static bool IsBetween(this int value, int start, int end)
        {
            return Comparer<int>.Default.Compare(value, start) >= 0 && Comparer<int>.Default.Compare(value, end) <= 0;
        }      
    }
}
