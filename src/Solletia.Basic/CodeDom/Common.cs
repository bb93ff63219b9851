using System;

namespace Solletia.Basic.CodeDom
{
    /// <summary>
    /// A null arr throws before any copy, and a negative length throws when the new array is
    /// allocated.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Resize an existing array while preserving the elements within it.
        /// </summary>
        public static void ReDimPreserve<T>(ref T[] arr, int length)
        {
            // Create the new array we are copying into...
            T[] temp = new T[length];

            // If the new array length is larger than the existing array...
            if (length > arr.Length)
            {
                // Copy all the existing array data (producing an array with unchanged data but larger, new length)
                Array.Copy(arr, 0, temp, 0, arr.Length);
                // Now we use the new array.
                arr = temp;
                // Extra slots keep default(T). An equal length falls through to the copy below and
                // still yields a new array.
                return;
            }
            // Copy all the existing array data an produce a SMALLER, truncated array.
            Array.Copy(arr, 0, temp, 0, length);
            // Now we use the truncated array.
            arr = temp;
        }
    }
}
