using System;
using System.ComponentModel;
using System.Reflection;

namespace Common.Functions
{
    /// <summary>
    /// General helpers for enums and exceptions.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Text of the value's [Description] attribute, or the value's name when it has none.
        /// </summary>
        public static string DescriptionAttr(this Enum value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var field = value.GetType().GetField(value.ToString());
            var attr = field?.GetCustomAttribute<DescriptionAttribute>();
            return attr != null ? attr.Description : value.ToString();
        }

        /// <summary>
        /// The innermost exception of the chain.
        /// </summary>
        public static Exception GetRootException(this Exception ex)
        {
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return ex;
        }
    }
}
