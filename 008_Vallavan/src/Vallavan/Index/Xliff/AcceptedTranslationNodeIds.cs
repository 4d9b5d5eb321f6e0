/*
 * A closed choice of three cases selects which translation nodes are accepted. Single carries one
 * TranslationNodeId, ObjectsDefinedInModule carries a module Guid, and All carries nothing and
 * exists once. Callers branch on Tag or on the Is properties and then read Item from the matching
 * subclass.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Index.Xliff;

/// <summary>
/// Which translation nodes a translation file must mention to be considered: one object's node,
/// any object defined in a module, or any node at all.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class AcceptedTranslationNodeIds
{
    public static class Tags
    {
        public const int Single = 0;
        public const int ObjectsDefinedInModule = 1;
        public const int All = 2;
    }

    public abstract int Tag { get; }

    public static AcceptedTranslationNodeIds NewSingle(TranslationNodeId item) => new Single(item);
    public static AcceptedTranslationNodeIds NewObjectsDefinedInModule(Guid item) => new ObjectsDefinedInModule(item);
    /// <summary>
    /// One shared instance. Because _All is internal, code outside the assembly can only get All
    /// through this property.
    /// </summary>
    public static AcceptedTranslationNodeIds All { get; } = new _All();

    public bool IsSingle => Tag == Tags.Single;
    public bool IsObjectsDefinedInModule => Tag == Tags.ObjectsDefinedInModule;
    public bool IsAll => Tag == Tags.All;

    /// <summary>
    /// Neither this class nor the base overrides Equals, so two Single values with the same id are
    /// distinct objects and compare unequal.
    /// </summary>
    public sealed class Single : AcceptedTranslationNodeIds
    {
        internal Single(TranslationNodeId item) => Item = item;
        public override int Tag => Tags.Single;
        public TranslationNodeId Item { get; }
    }

    public sealed class ObjectsDefinedInModule : AcceptedTranslationNodeIds
    {
        internal ObjectsDefinedInModule(Guid item) => Item = item;
        public override int Tag => Tags.ObjectsDefinedInModule;
        public Guid Item { get; }
    }

    internal sealed class _All : AcceptedTranslationNodeIds
    {
        public override int Tag => Tags.All;
    }
}
