namespace Vallavan.Services;

using Basis;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

/// <summary>
/// Defines environments where the Prism application runs.
/// </summary>
/// <remarks>
/// Because the application can run between more than just two environments, this allows for more than two.
/// </remarks>
[RequireQualifiedAccess]
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class SiteEnvironment: IEquatable<SiteEnvironment>, System.Collections.IStructuralEquatable, IComparable<SiteEnvironment>, IComparable, System.Collections.IStructuralComparable {

    /// <summary>
    /// While unsure, development for DevOps.
    /// </summary>
    public static SiteEnvironment Development {
        get {
            return _unique_Development;
        }
    }
    /// <summary>
    /// Is this Development?
    /// </summary>
    public bool IsDevelopment {
        get => Tag == 0;
    }
    /// <summary>
    /// While nearly ready, test the newly retooled application.
    /// </summary>
    public static SiteEnvironment Staging {
        get {
            return _unique_Staging;
        }
    }
    /// <summary>
    /// Is this Staging?
    /// </summary>
    public bool IsStaging {
        get => Tag == 1;
    }
    /// <summary>
    /// What will likely be deployed.
    /// </summary>
    public static SiteEnvironment Production {
        get {
            return _unique_Production;
        }
    }
    /// <summary>
    /// Is this Production?
    /// </summary>
    public bool IsProduction {
        get => Tag == 2;
    }
    /// <summary>
    /// Tag of the environment.
    /// </summary>
    [DebuggerNonUserCode]
    public int Tag {
        get => _tag;
    }
    // Tag fields for the predefined constructs.
    internal readonly int _tag;
    // Singletons for the predefined constructs.
    internal static readonly SiteEnvironment _unique_Development = new SiteEnvironment(0);
    /// <summary>
    /// The three instances are created once; equality is by tag, so reference identity is not
    /// required but holds for values built only through these properties.
    /// </summary>
    internal static readonly SiteEnvironment _unique_Staging = new SiteEnvironment(1);
    internal static readonly SiteEnvironment _unique_Production = new SiteEnvironment(2);

    /// <summary>
    /// Defines environments where the Prism application runs.
    /// </summary>
    /// <remarks>
    /// Because the application can run between more than just two environments, this allows for more than two.
    /// </remarks>
    [DebuggerNonUserCode]
    internal SiteEnvironment(int Tag) {
        // The constructor is internal, so outside code can only use the three tags 0 to 2.
        _tag = Tag;
    }

    /// <summary>
    /// Root of the website of the environment.
    /// </summary>
    public Uri Root([OptionalArgument] FSharpOption<bool> isIntegrationService) {
        // Only tags 1 and 2 get fixed hosts; any other tag, including 0, falls through to the
        // localhost roots.
        switch (Tag) {
            case 1: { // Staging
                return new($"https://staging.site.example/");
            }
            case 2: { // Production
                return new($"https://www.site.example/");
            }
            case 0: // Development
            default: {
                // A null option and Some(false) both select the plain development root; only
                // Some(true) selects the integration service on port 6001.
                if (isIntegrationService != null && isIntegrationService.Value) {
                    return new($"http://localhost:6001/");
                } else {
                    return new($"http://localhost:8000/");
                }
            }
        }
    }

    /// <summary>
    /// Website of the environment.
    /// </summary>
    public Uri Home {
        get {
            var self = this;
            // Passing null means "no integration service", so Home is always the main site root,
            // and in development that is port 8000.
            return self.Root(null);
        }
    }

    /// <summary>
    /// Resolve a local address for the environment.
    /// </summary>
    public Uri Resolve(Uri local, [OptionalArgument] FSharpOption<bool> isIntegrationService) {
        var self = this;
        // The local part is resolved against Root by standard URI rules, so a leading slash
        // replaces the root's path and an absolute address replaces the root entirely.
        return new(self.Root(isIntegrationService), local);
    }

    /// <summary>
    /// Resolve a local address for the environment.
    /// </summary>
    public Uri Resolve(string local, [OptionalArgument] FSharpOption<bool> isIntegrationService) {
        var self = this;
        // Same resolution as the Uri overload; a string that is not a valid relative or absolute
        // address throws from the Uri constructor.
        return new(self.Root(isIntegrationService), local);
    }

    /// <summary>
    /// Requires developer license.
    /// </summary>
    public bool RequiresDeveloperLicense {
        // Constant in every environment; the tag is not consulted.
        get => false;
    }

    /// <summary>
    /// Selects between environments, where the application is deployed.
    /// </summary>
    /// <remarks>
    /// Which environment to use at runtime when starting the Prism application.
    /// </remarks>
    public static SiteEnvironment PrismEnv {
        get {
            // Fixed to Production regardless of build or configuration.
            return Production;
        }
    }
    /// <inheritdoc />
    public int CompareTo(SiteEnvironment? obj) {
        // Ordering follows the tag, Development(0) < Staging(1) < Production(2); a null argument
        // sorts below any instance.
        if (this is null) {
            return obj is null ? 0 : -1;
        } else { 
            var tag1 = _tag;
            return obj is null ? 1 : System.Collections.Generic.Comparer<int>.Default.Compare(tag1, obj._tag);
        }
    }
    /// <inheritdoc />
    public int CompareTo(object? obj) => CompareTo((SiteEnvironment? )obj);
    /// <inheritdoc />
    public int CompareTo(object? obj, System.Collections.IComparer comp) {
        var objTyped = (SiteEnvironment? )obj;
        if (this is null) {
            return objTyped is null ? 0 : -1;
        } else {
            var tag1 = _tag; 
            // The supplied comparer decides the order of the two tags; a null argument still sorts
            // first.
            return objTyped is null ? 1 : comp.Compare(tag1, objTyped._tag); 
        } 
    } 
    /// <inheritdoc />
    public int GetHashCode(System.Collections.IEqualityComparer comp) => this is null ? 0 : comp.GetHashCode(_tag);
    /// <inheritdoc />
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <inheritdoc />
    public bool Equals(SiteEnvironment? obj, System.Collections.IEqualityComparer comp) {
        if (this is null) {
            return obj is null;
        } else {
            var tag1 = _tag;
            // Equality compares only the tag.
            return obj is not null && comp.Equals(tag1, obj._tag);
        }
    }
    /// <inheritdoc />
    public bool Equals(object? obj, System.Collections.IEqualityComparer comp) => obj is SiteEnvironment other && Equals(other, comp);
    /// <inheritdoc />
    public bool Equals(SiteEnvironment? obj) {
        if (this is null) {
            return obj is null;
        } else {
            var tag1 = _tag;
            return obj is not null && tag1 == obj._tag;
        }
    }
    /// <inheritdoc />
    public sealed override bool Equals(object? obj) => obj is SiteEnvironment other && Equals(other);
    /// <summary>
    /// Used by the DebuggerDisplay attribute on the type.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SiteEnvironment, string>>(new PrintfFormat<FSharpFunc<SiteEnvironment, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    /// <inheritdoc />
    public override string ToString() => $"SiteEnvironment {{ Tag = {this.Tag}, Home = {this.Home} }}";
}
