namespace Vallavan.Services;

using Basis;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

/// <summary>
/// Key-value pair that models resource keys and their respective values.
/// </summary>
/// <param name="key">Key of the resource.</param>
/// <param name="value">Value of the resource.</param>
/// <remarks>
/// Model of the keys and values of application resources.
/// </remarks>
[NoComparison]
[NoEquality]
[Serializable]
public sealed class SiteResourceKeyValuePair {
    /// <summary>
    /// Fields are set once by the constructor and never reassigned in the shown code.
    /// </summary>
    internal string key;
    /// <summary>
    /// Holds any object; the shown code places no restriction on type or null.
    /// </summary>
    internal object value;

    /// <summary>
    /// Key of the resource.
    /// </summary>
    [DebuggerNonUserCode]
    public string Key {
        get {
            return key;
        }
    }
    /// <summary>
    /// Value of the resource.
    /// </summary>
    [DebuggerNonUserCode]
    public object Value {
        get {
            return value;
        }
    }
    // Implementation.
    /// <summary>
    /// Key-value pair that models resource keys and their respective values.
    /// </summary>
    /// <remarks>
    /// Model of the keys and values of application resources.
    /// </remarks>
    public SiteResourceKeyValuePair(string key, object value) {
        // Neither argument is checked, so a null key or value is kept as given.
        this.key = key;
        this.value = value;
    }
    /// <inheritdoc />
    public override string ToString() => $"SiteResourceKeyValuePair {{ Key = {this.Key}, Value = {this.Value} }}";
}
