using System;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Type names as they read in code, for descriptors and logs.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class TypeNameHelper
{
    /// <summary>
    /// The type's name without the generic arity suffix and with its type arguments in angle
    /// brackets, e.g. Dictionary&lt;String, List&lt;Int32&gt;&gt; or Int32[].
    /// </summary>
    public static string prettyPrintType(Type type)
    {
        if (type.IsArray)
        {
            return prettyPrintType(type.GetElementType()) + "[]";
        }
        string name = type.Name;
        int tick = name.IndexOf('`');
        if (tick >= 0)
        {
            name = name.Substring(0, tick);
        }
        return type.IsGenericType
            ? name + "<" + string.Join(", ", type.GetGenericArguments().Select(prettyPrintType)) + ">"
            : name;
    }
}
