/*
 * Holds the name and logger handed to an event agent as an immutable record with structural
 * equality and hashing. Both equality and hashing use the two fields, so two options with the same
 * name and loggers that the comparer treats as equal compare equal and hash alike.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class EventAgentOptions : System.IEquatable<EventAgentOptions>, System.Collections.IStructuralEquatable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string agentName;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Serilog.ILogger agentLogger;

    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EventAgentOptions))]
    public EventAgentOptions(string name, Serilog.ILogger logger)
    {
        this.agentName = name;
        this.agentLogger = logger;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return this.agentName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Serilog.ILogger Logger
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return this.agentLogger; }
    }

    /// <summary>
    /// Renders the record through the F# %+A format, which prints each field with its name.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EventAgentOptions, string>>(new PrintfFormat<FSharpFunc<EventAgentOptions, string>, Microsoft.FSharp.Core.Unit, string, string, EventAgentOptions>("%+A")).Invoke(this);

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int hash = 0;
        // The logger is mixed in first and the name second: starting from hash 0, a logger hash of
        // 5 gives -1640531527 + 5 = -1640531522, which is then shifted and added to the name hash
        // in the next step.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.agentLogger) + ((hash << 6) + (hash >> 2)));
        // The comparer only affects the logger; the name always uses String.GetHashCode, and a
        // null name counts as 0.
        int nameHash = this.agentName == null ? 0 : this.agentName.GetHashCode();
        hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(EventAgentOptions obj, System.Collections.IEqualityComparer comp) => obj switch
    {
        null => false,
        var other when System.String.Equals(this.agentName, other.agentName) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.agentLogger, other.agentLogger),
        _ => false
    };

    /// <summary>
    /// Any object that is not an EventAgentOptions, null included, is unequal.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is EventAgentOptions other ? this.Equals(other, comp) : false;

    public bool Equals(EventAgentOptions obj) => obj switch
    {
        null => false,
        var other when System.String.Equals(this.agentName, other.agentName) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.agentLogger, other.agentLogger),
        _ => false
    };

    public sealed override bool Equals(object obj) => obj is EventAgentOptions other ? this.Equals(other) : false;
}
