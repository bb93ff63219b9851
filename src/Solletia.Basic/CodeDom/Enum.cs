/*
 * Turns enum members into lists or single lookups through reflection: names, values, positions,
 * field objects, or the text of their Description and Category attributes. Each method walks the
 * enum type's public fields. These are one static literal per member plus the special instance
 * field that holds the underlying value, which is dropped by the IsSpecialName or IsLiteral check
 * or because it has no Description attribute. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Solletia.Basic.CodeDom
{
    public class Enum
    {
        public enum EnumItemTypes
        {
            EnumName = 1,
            EnumValue = 2,
            EnumIndex = 3,
            EnumObject = 4,
            AttributeDescription = 5,
            AttributeCategory = 6
        }

        public Enum() { }

        /// <summary>
        /// Returns null instead of an empty list both when nothing was collected and when any step
        /// throws, a failed cast to T included. With u_IgnoreEmptyName false, a member without the
        /// requested attribute gives null, which cannot be cast to a value-type T and so also ends
        /// in null.
        /// </summary>
        public static List<T> EnumGetItems<T, Enm>(EnumItemTypes u_GetNameType, bool u_IgnoreEmptyName = true)
        {
            List<T> result = new List<T>();
            try
            {
                //Get Enum Type
                Type type = typeof(Enm);
                if (type == null) return null;
                //Get Enum Members
                FieldInfo[] Fields = type.GetFields();
                object o_item;
                foreach (FieldInfo fi in Fields)
                {
                    //Ignore Internal Class Members
                    if (!fi.IsSpecialName)
                    {
                        o_item = null;
                        switch (u_GetNameType)
                        {
                            case EnumItemTypes.AttributeDescription:
                                DescriptionAttribute[] lo_desc = fi.GetCustomAttributes(typeof(DescriptionAttribute), true) as DescriptionAttribute[];
                                if (lo_desc != null && lo_desc.Length > 0) { o_item = lo_desc[0].Description; }
                                break;
                            case EnumItemTypes.AttributeCategory:
                                CategoryAttribute[] lo_cat = fi.GetCustomAttributes(typeof(CategoryAttribute), true) as CategoryAttribute[];
                                if (lo_cat != null && lo_cat.Length > 0) { o_item = lo_cat[0].Category; }
                                break;
                            case EnumItemTypes.EnumName:
                                o_item = fi.Name;
                                break;
                            case EnumItemTypes.EnumObject:
                                o_item = fi;
                                break;
                            case EnumItemTypes.EnumValue:
                                // The field is static, so the object passed to GetValue is ignored
                                // and the boxed enum member comes back; T must then be Enm or
                                // object.
                                o_item = fi.GetValue(type);
                                break;
                            // Indices are never null, so every member is added and the numbers run
                            // 0, 1, 2 in the order GetFields returns the fields.
                            case EnumItemTypes.EnumIndex:
                                //každá položka sa pridá, poradie je teda počet doteraz pridaných
                                o_item = result.Count;
                                break;
                        }
                        if (!u_IgnoreEmptyName || o_item != null)
                        {
                            result.Add((T)o_item);
                        }
                    }
                }
                if (result != null && result.Count == 0) { return null; }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
            return result;
        }

        public class EnnumValues
        {
            public string Description { get; set; }
            public object Value { get; set; }
        }

        public static List<EnnumValues> GetEnumValues(Type enumType)
        {
            //Description Attribute, Value
            List<EnnumValues> Items = new List<EnnumValues>();
            foreach (FieldInfo fi in enumType.GetFields())
            {
                DescriptionAttribute attribute = fi.GetCustomAttribute<DescriptionAttribute>();
                // GetValue gives the boxed enum member, not its underlying integer.
                if (attribute != null)
                {
                    Items.Add(new EnnumValues { Description = attribute.Description, Value = fi.GetValue(enumType) });
                }
            }
            return Items;
        }

        public static List<string> GetDescriptions(Type enumType)
        {
            List<string> descriptions = new List<string>();
            foreach (FieldInfo fi in enumType.GetFields())
            {
                DescriptionAttribute attribute = fi.GetCustomAttribute<DescriptionAttribute>();
                if (attribute != null)
                {
                    descriptions.Add(attribute.Description);
                }
            }
            return descriptions;
        }

        public static string GetDescription(Type enumType, int value)
        {
            foreach (FieldInfo fi in enumType.GetFields())
            {
                // IsLiteral drops the instance value__ field, whose GetValue(null) would fail. If
                // several members share the value, the first one that has a Description wins: with
                // A = 1 undescribed and B = 1 described, B's text is returned.
                if (fi.IsLiteral && Convert.ToInt32(fi.GetValue(null)) == value)
                {
                    DescriptionAttribute attribute = fi.GetCustomAttribute<DescriptionAttribute>();
                    if (attribute != null)
                    {
                        return attribute.Description;
                    }
                }
            }
            return string.Empty;
        }

        public static object GetValueByDescription(Type enumType, string description)
        {
            foreach (FieldInfo fi in enumType.GetFields())
            {
                DescriptionAttribute attribute = fi.GetCustomAttribute<DescriptionAttribute>();
                // The two-argument string.Compare is case-sensitive and culture-aware, so "Open"
                // does not match "open".
                if (attribute != null && string.Compare(attribute.Description, description) == 0)
                {
                    return fi.GetValue(enumType);
                }
            }
            // With no match the result is an empty string rather than an enum value, so callers
            // must check the returned object's type before casting it.
            return string.Empty;
        }
    }
}
