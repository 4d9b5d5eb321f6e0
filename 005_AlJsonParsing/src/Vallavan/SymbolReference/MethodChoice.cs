/*
 * Represents each method entry of a symbol reference document as an F#-style tagged union, where
 * the Tag integer names the case and a nested class carries its payload. Method and DeclareMethod
 * share _Method, holding a ProcedureDeclaration, and Trigger and EventTrigger share _Trigger.
 * Event has its own _Event, and the three payload-free cases are shared _Empty instances. Because
 * of this sharing, callers must read Tag rather than the runtime class to tell paired cases apart.
 * The selectors pick entries in different ways: SelectProcedures keeps only the Method tag,
 * SelectInterfaceProceduresMerge takes every _Method and so DeclareMethod entries too, and
 * SelectEvents goes by class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference;

/// <summary>One method entry of a symbol reference document, by its kind.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class MethodChoice
{
    /// <summary>
    /// Each factory passes one of these numbers, and Tag returns it. Two cases can share one class,
    /// so the tag is the only thing that separates Method from DeclareMethod.
    /// </summary>
    public static class Tags
    {
        public const int Method = 0;
        public const int DeclareMethod = 1;
        public const int Trigger = 2;
        public const int EventTrigger = 3;
        public const int Event = 4;
        public const int BuiltInMethod = 5;
        public const int BuiltInOperator = 6;
        public const int Property = 7;
    }

    /// <summary>
    /// The constructor is internal, so code outside the assembly can only get values through the
    /// factories and the shared instances.
    /// </summary>
    internal MethodChoice(int tag) { Tag = tag; }

    public int Tag { get; }

    public static MethodChoice NewMethod(ProcedureDeclaration item) => new _Method(Tags.Method, item);
    public static MethodChoice NewDeclareMethod(ProcedureDeclaration item) => new _Method(Tags.DeclareMethod, item);
    public static MethodChoice NewTrigger(Syntax.Trigger item) => new _Trigger(Tags.Trigger, item);
    public static MethodChoice NewEventTrigger(Syntax.Trigger item) => new _Trigger(Tags.EventTrigger, item);
    public static MethodChoice NewEvent(EventDeclaration item) => new _Event(item);
    /// <summary>
    /// Each payload-free case is one shared instance, created once with the class, so every
    /// BuiltInMethod value is the same object.
    /// </summary>
    public static MethodChoice BuiltInMethod { get; } = new _Empty(Tags.BuiltInMethod);
    public static MethodChoice BuiltInOperator { get; } = new _Empty(Tags.BuiltInOperator);
    public static MethodChoice Property { get; } = new _Empty(Tags.Property);

    [Serializable]
    public sealed class _Method : MethodChoice
    {
        /// <summary>
        /// The tag comes from the factory, so this one class serves both Method and DeclareMethod.
        /// _Trigger does the same for Trigger and EventTrigger.
        /// </summary>
        internal _Method(int tag, ProcedureDeclaration item) : base(tag) { this.item = item; }
        internal readonly ProcedureDeclaration item;
        public ProcedureDeclaration Item => item;
    }

    [Serializable]
    public sealed class _Trigger : MethodChoice
    {
        internal _Trigger(int tag, Syntax.Trigger item) : base(tag) { this.item = item; }
        internal readonly Syntax.Trigger item;
        public Syntax.Trigger Item => item;
    }

    [Serializable]
    public sealed class _Event : MethodChoice
    {
        /// <summary>
        /// Only one case uses _Event, so it fixes its own tag instead of taking one from the
        /// factory.
        /// </summary>
        internal _Event(EventDeclaration item) : base(Tags.Event) { this.item = item; }
        internal readonly EventDeclaration item;
        public EventDeclaration Item => item;
    }

    [Serializable]
    internal sealed class _Empty : MethodChoice
    {
        internal _Empty(int tag) : base(tag) { }
    }

    /// <summary>The procedures (Method entries) among the choices, in order.</summary>
    public static IEnumerable<ProcedureDeclaration> SelectProcedures(IEnumerable<MethodChoice> choices) =>
        choices.Where(c => c.Tag == Tags.Method).Select(c => ((_Method)c).item);

    /// <summary>The events among the choices, in order.</summary>
    public static IEnumerable<EventDeclaration> SelectEvents(IEnumerable<MethodChoice> choices) =>
        choices.OfType<_Event>().Select(c => c.item);

    /// <summary>An interface's methods (declared or with a body) as one procedure tree.</summary>
    public static ProcedureDeclaration SelectInterfaceProceduresMerge(FSharpList<MethodChoice> choices) =>
        Extensions.ToProcedureDeclarationSequence(choices.OfType<_Method>().Select(c => c.item));
}
