/*
 * Assigns newValue through the ref only when the default equality comparer says it differs, and
 * returns whether a change was made.
 */
using System.Collections.Generic;

namespace Common._evbevelControl
{
    public static class SetPropertyUtility
    {
        public static bool SetProperty<T>(ref T currentValue, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
