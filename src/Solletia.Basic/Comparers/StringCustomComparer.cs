/*
 * Compares strings for equality ignoring case with ordinal rules; two nulls are equal, null never
 * equals a non-null string, and null hashes to 0.
 */
using System;
using System.Collections.Generic;

namespace Solletia.Basic.Comparers
{
    public class StringCustomComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            if (x == null || y == null) return x == y;
            return x.Equals(y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            if (obj == null) return 0;
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }
    }
}
