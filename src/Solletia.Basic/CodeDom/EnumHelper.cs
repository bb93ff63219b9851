/*
 * Extension method that returns the Description text of an enum value's member, or null when T is
 * not an enum, no Description exists, or reflection throws.
 */
using System;
using System.ComponentModel;

namespace Solletia.Basic.CodeDom
{
    public static class EnumHelper
    {
        public static string GetDescription<T>(this T enumValue)
        where T : struct, IConvertible
        {
            try
            {
                if (!typeof(T).IsEnum)
                    return null;
                string description = null;
                // ToString gives the member name; an undefined number or a flags combination gives
                // text that names no field, so GetField returns null.
                var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
                if (fieldInfo != null)
                {
                    var attributes = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (attributes != null && attributes.Length > 0)
                    {
                        description = ((DescriptionAttribute)attributes[0]).Description;
                    }
                }
                return description;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
