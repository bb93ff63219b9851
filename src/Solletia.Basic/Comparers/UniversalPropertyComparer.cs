/*
 * Orders objects by one public property read through reflection, for sorts that take an
 * IComparer<T>. The property is looked up on each object's runtime type on every call. Descending
 * order comes from swapping the two values read, not from negating the result. Dates, numbers and
 * other values follow separate rules picked by the first value's type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Solletia.Basic.Comparers
{
    public class UniversalPropertyComparer<T> : IComparer<T>
    {
        private string lc_SortByPropertyName;
        private ListSortDirection lc_ListSortDirection;
        public UniversalPropertyComparer(string u_SortByPropertyName, ListSortDirection u_ListSortDirection = ListSortDirection.Ascending)
        {
            lc_SortByPropertyName = u_SortByPropertyName;
            lc_ListSortDirection = u_ListSortDirection;
        }

        public int Compare(T x, T y)
        {
            try
            {
                // Null objects sort first when ascending and last when descending.
                if (x == null)
                {
                    if (y == null)
                    {
                        return 0;
                    }
                    if (this.lc_ListSortDirection == ListSortDirection.Ascending)
                    {
                        return -1;
                    }
                    return 1;
                }
                if (y == null)
                {
                    if (this.lc_ListSortDirection == ListSortDirection.Ascending)
                    {
                        return 1;
                    }
                    return -1;
                }
                // An unknown property name leaves this null, and GetValue below throws
                // NullReferenceException, which the catch rethrows.
                PropertyInfo lo_xPropertyInfo = x.GetType().GetProperty(this.lc_SortByPropertyName);
                PropertyInfo lo_yPropertyInfo = y.GetType().GetProperty(this.lc_SortByPropertyName);
                object lc_xvalue;
                object lc_yvalue;
                if (this.lc_ListSortDirection == ListSortDirection.Ascending)
                {
                    lc_xvalue = lo_xPropertyInfo.GetValue(x, null);
                    lc_yvalue = lo_yPropertyInfo.GetValue(y, null);
                }
                else
                {
                    lc_xvalue = lo_yPropertyInfo.GetValue(y, null);
                    lc_yvalue = lo_xPropertyInfo.GetValue(x, null);
                }
                // Because the swap has already happened, an empty date counts as the smallest in
                // both directions; a non-null other value that is not a DateTime makes the cast
                // throw.
                if (lc_xvalue is DateTime)
                {
                    //prázdny dátum je menší, rovnako ako prázdny reťazec nižšie
                    if (lc_yvalue == null)
                    {
                        return 1;
                    }
                    if ((DateTime)lc_xvalue > (DateTime)lc_yvalue)
                    {
                        return 1;
                    }
                    if ((DateTime)lc_xvalue < (DateTime)lc_yvalue)
                    {
                        return -1;
                    }
                    return 0;
                }
                else if (lc_xvalue is byte || lc_xvalue is short || lc_xvalue is ushort || lc_xvalue is int || lc_xvalue is uint
                    || lc_xvalue is float || lc_xvalue is decimal || lc_xvalue is double || lc_xvalue is long || lc_xvalue is ulong)
                {
                    if (Convert.ToDouble(lc_xvalue) > Convert.ToDouble(lc_yvalue))
                    {
                        return 1;
                    }
                    if (Convert.ToDouble(lc_xvalue) < Convert.ToDouble(lc_yvalue))
                    {
                        return -1;
                    }
                    return 0;
                }
                else
                {
                    // Other types, and a null first value, fall back to culture-aware text
                    // comparison, where null becomes an empty string.
                    return string.Compare(Convert.ToString(lc_xvalue), Convert.ToString(lc_yvalue));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
