using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Data;

public static class McpDuConverter
{
    /// <summary>
    /// The discriminator key used on the wire for union cases
    /// (<c>{"kind":"outline","file":"..."}</c>).
    /// </summary>
    public const string DefaultDiscriminator = "kind";

    /// <summary>
    /// Lowercases only the first character (PascalCase case names and
    /// property names become camelCase wire names). An already lower first
    /// character is left untouched.
    /// </summary>
    internal static string camelCase(string s)
    {
        // Null and empty names pass through unchanged, so callers never see an exception for a
        // missing name.
        if (string.IsNullOrEmpty(s)) return s;

        if (char.IsLower(s[0])) return s;

        // Only index 0 changes: "FileOutline" becomes "fileOutline", and "URL" becomes "uRL", not
        // "url".
        return char.ToLowerInvariant(s[0]).ToString() + s.Substring(1);
    }

    /// <summary>
    /// The wire name of a case/record field, honouring an explicit
    /// <see cref="JsonPropertyNameAttribute"/> and otherwise camelCasing.
    /// </summary>
    internal static string fieldWireName(PropertyInfo f)
    {
        var attrs = f.GetCustomAttributes(typeof(JsonPropertyNameAttribute), false);

        if (attrs.Length > 0)
        {
            var name = ((JsonPropertyNameAttribute)attrs[0]).Name;
            // An attribute with a null or empty name is ignored and the camelCased property name
            // is used instead.
            if (!string.IsNullOrEmpty(name)) return name;
        }

        return camelCase(f.Name);
    }

    /// <summary>
    /// Whether a property type is an F# <c>Option&lt;'T&gt;</c>/<c>ValueOption&lt;'T&gt;</c>.
    /// </summary>
    internal static bool isOption(Type t)
    {
        if (t.IsGenericType)
        {
            var d = t.GetGenericTypeDefinition();
            return d == typeof(FSharpOption<>) || d == typeof(FSharpValueOption<>);
        }

        return false;
    }

    /// <summary>The inner payload type of a concrete Option/ValueOption type.</summary>
    internal static Type optionInner(Type t) => t.GetGenericArguments()[0];

    /// <summary>The omittable-property "no value" instance (Option→None, ValueOption→ValueNone).</summary>
    internal static object noneOf(Type t)
    {
        // FSharpOption's None case is represented at runtime as null, so no union case has to be
        // built for it.
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(FSharpOption<>)) return null;

        var cases = FSharpType.GetUnionCases(t, null);

        // Only ValueOption types get past the check above, so the case to find is "ValueNone"; a
        // type without that case throws KeyNotFoundException.
        var none = FindValueNoneCase(cases, 0);

        return FSharpValue.MakeUnion(none, Array.Empty<object>(), null);
    }

    /// <summary>The omittable-property "has value" instance (Option→Some, ValueOption→ValueSome).</summary>
    internal static object someOf(Type t, object payload)
    {
        var cases = FSharpType.GetUnionCases(t, null);

        // Any type that is not FSharpOption is treated as ValueOption, so a non-generic or
        // unrelated type either throws here or fails to find the case.
        var isOption = t.GetGenericTypeDefinition() == typeof(FSharpOption<>);
        var someName = isOption ? "Some" : "ValueSome";

        var c = FindCaseNamed(someName, cases, 0);

        return FSharpValue.MakeUnion(c, new object[] { payload }, null);
    }

    /// <summary>Per-type union-case lookup, cached (F# reflection is not free).</summary>
    internal static FSharpFunc<Type, UnionCaseInfo[]> cachedCases => ConverterCaches.UnionCasesByType;

    /// <summary>
    /// Shared with ConverterCaches, so every caller reads from and writes to the same per-type case
    /// table.
    /// </summary>
    internal static ConcurrentDictionary<Type, UnionCaseInfo[]> CacheDictionary => ConverterCaches.UnionCasesCache;

    internal static UnionCaseInfo FindValueNoneCase(UnionCaseInfo[] array, int i)
    {
        // The search starts at index i and returns the first match, so a duplicate name later in
        // the array is never reached.
        for (; i < array.Length; i++)
        {
            if (string.Equals(array[i].Name, "ValueNone")) return array[i];
        }

        throw new KeyNotFoundException("An index satisfying the predicate was not found in the collection.");
    }

    internal static UnionCaseInfo FindCaseNamed(string someName, UnionCaseInfo[] array, int i)
    {
        for (; i < array.Length; i++)
        {
            if (string.Equals(array[i].Name, someName)) return array[i];
        }

        throw new KeyNotFoundException("An index satisfying the predicate was not found in the collection.");
    }

    internal sealed class UnionCasesProvider : FSharpFunc<Type, UnionCaseInfo[]>
    {
        internal static readonly UnionCasesProvider Instance = new UnionCasesProvider();

        internal UnionCasesProvider()
        {
        }

        /// <summary>
        /// GetOrAdd may run the reader more than once for one type under contention, but only one
        /// array is kept.
        /// </summary>
        public override UnionCaseInfo[] Invoke(Type ty) => CacheDictionary.GetOrAdd(ty, UnionCasesReader.Invoke);
    }

    internal static class UnionCasesReader
    {
        internal static UnionCaseInfo[] Invoke(Type ty)
        {
            // Non-public cases are included so that unions with private representations still
            // produce schema arms.
            return FSharpType.GetUnionCases(ty, FSharpOption<BindingFlags>.Some(BindingFlags.Public | BindingFlags.NonPublic));
        }
    }
}
