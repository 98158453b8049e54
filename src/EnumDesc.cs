/*
 * Reads a text description attached to an enum value through the EnumDesc attribute. An empty
 * string is returned when the value has no such field or no attribute.
 */
using System;
using System.Reflection;

public class EnumDesc : Attribute
{
    public EnumDesc(string desc)
    {
        m_Desc = desc;
    }

    public string m_Desc { get; set; }

    public static string GetEnumDesc(Enum enu)
    {
        Type type = enu.GetType();
        FieldInfo fieldInfo = type.GetField(enu.ToString());
        // A value that matches no declared member, such as an undefined or combined number, has no
        // field, so it yields an empty string.
        if (fieldInfo == null) return string.Empty;
        object[] array = fieldInfo.GetCustomAttributes(typeof(EnumDesc), false) as EnumDesc[];
        string strValue = string.Empty;
        // If several attributes were found, the last one wins.
        for (int i = 0; i < array.Length; i++)
        {
            strValue = ((EnumDesc) array[i]).m_Desc;
        }
        return strValue;
    }
}
