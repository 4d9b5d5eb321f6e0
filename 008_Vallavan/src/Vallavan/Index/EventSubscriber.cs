using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

/// <summary>An event subscriber to generate: its parameters and the temporary-record safeguard, if any.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class EventSubscriber
{
    /// <summary>The parameters the subscriber declares.</summary>
    internal FSharpList<Vallavan.Syntax.Extensions.ParameterDeclarationMeta> Parameters { get; }

    /// <summary>The safeguard the subscriber starts with, if any.</summary>
    internal FSharpOption<TemporaryRecordSafeGuardEventSubscriberGeneratorOption> Safeguard { get; }

    public EventSubscriber(FSharpList<Vallavan.Syntax.Extensions.ParameterDeclarationMeta> parameters, FSharpOption<TemporaryRecordSafeGuardEventSubscriberGeneratorOption> safeguard)
    {
        Parameters = parameters;
        Safeguard = safeguard;
    }
}

/// <summary>
/// Which records a generated subscriber handles: persistent ones only (it exits on a temporary
/// Rec) or temporary ones only; either can carry a comment pointing to the guideline.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class TemporaryRecordSafeGuardEventSubscriberGeneratorOption
{
    internal TemporaryRecordSafeGuardEventSubscriberGeneratorOption(int tag) => Tag = tag;

    public int Tag { get; }

    public bool IsPersistent => Tag == 0;

    public bool IsTemporary => Tag == 1;

    public static TemporaryRecordSafeGuardEventSubscriberGeneratorOption NewPersistent(bool linkToDocs) => new Persistent(linkToDocs);

    public static TemporaryRecordSafeGuardEventSubscriberGeneratorOption NewTemporary(bool linkToDocs) => new Temporary(linkToDocs);

    public sealed class Persistent : TemporaryRecordSafeGuardEventSubscriberGeneratorOption
    {
        internal readonly bool _linkToDocs;
        internal Persistent(bool linkToDocs) : base(0) => _linkToDocs = linkToDocs;
        public bool linkToDocs => _linkToDocs;
    }

    public sealed class Temporary : TemporaryRecordSafeGuardEventSubscriberGeneratorOption
    {
        internal readonly bool _linkToDocs;
        internal Temporary(bool linkToDocs) : base(1) => _linkToDocs = linkToDocs;
        public bool linkToDocs => _linkToDocs;
    }
}
