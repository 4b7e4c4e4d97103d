/*
 * Turns an enum value into display text, using the DescriptionAttribute on its named field when
 * present and falling back to the value's own name.
 */
using System;
using System.ComponentModel;

namespace QuasaNex.Core.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum enumValue)
        {
            var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : enumValue.ToString();
        }
    }
}
