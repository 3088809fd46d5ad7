/*
 * Extension method that is true only for Nullable<T> types, for example typeof(int?) returns true
 * while typeof(int) returns false.
 */
using System;

namespace Sytavio.MIT.Utilities
{
    public static class TypeUtilities {
    
        public static bool IsNullableType(this Type theType) {
            return (theType.IsGenericType && theType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)));
        }
    }
}
