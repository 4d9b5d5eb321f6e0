using System;
using System.Reflection;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis
{
    public static partial class Reflection
    {
        /// <summary>The first TAttr on the enum member that is the value; none for a value that names no member.</summary>
        public static FSharpOption<TAttr> tryGetEnumMemberAttribute<TAttr>(Enum enumValue) where TAttr : Attribute
        {
            var name = Enum.GetName(enumValue.GetType(), enumValue);
            var field = name is null ? null : enumValue.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
            var attribute = field?.GetCustomAttribute<TAttr>();
            return attribute is null ? null : FSharpOption<TAttr>.Some(attribute);
        }
    }
}
