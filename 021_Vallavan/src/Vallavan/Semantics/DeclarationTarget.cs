/*
 * Represents what a declaration reference resolves to, as a two-case union: a Single reference, or
 * a BuiltInFunctions list of references. Of picks the case. It looks through an ExternalReference
 * wrapper to the reference inside before testing its tag, but it stores the wrapper itself.
 * IsSingleton, First and BuiltInFunctionCount each branch on the concrete subclass and cast to it,
 * so callers need not test the case first. The nested proxy classes only shape what a debugger
 * shows for each case.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Semantics;

[Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), RequireQualifiedAccess, DebuggerDisplay("{__DebugDisplay(),nq}"), CompilationMapping(SourceConstructFlags.SumType)]
public abstract class DeclarationTarget
{
    /// <summary>
    /// The internal constructor limits subclasses to the two nested ones; other code builds values
    /// through NewSingle, NewBuiltInFunctions or Of.
    /// </summary>
    [DebuggerNonUserCode]
    internal DeclarationTarget()
    {
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static DeclarationTarget NewSingle(DeclarationReference item)
    {
        return new DeclarationTarget.Single(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSingle { [DebuggerNonUserCode] get { return this is DeclarationTarget.Single; } }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static DeclarationTarget NewBuiltInFunctions(FSharpList<DeclarationReference> item)
    {
        return new DeclarationTarget.BuiltInFunctions(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBuiltInFunctions { [DebuggerNonUserCode] get { return this is DeclarationTarget.BuiltInFunctions; } }
    /// <summary>
    /// Case number matching the UnionCase mappings: 1 for BuiltInFunctions and 0 for anything else,
    /// so a Single reads 0.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag { [DebuggerNonUserCode] get {
        int result;
        if (this is DeclarationTarget.BuiltInFunctions)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    } }
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Feeds the DebuggerDisplay attribute with the same structured %A printing that ToString
        // uses, under a different format string.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DeclarationTarget, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<DeclarationTarget, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DeclarationTarget, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<DeclarationTarget, string>, Microsoft.FSharp.Core.Unit, string, string, DeclarationTarget>("%+A")).Invoke(this);
    }
    /// <summary>
    /// True for every Single. A BuiltInFunctions value counts only when its list holds exactly one
    /// reference, as every value built by Of does; a list of two or more gives false.
    /// </summary>
    public bool IsSingleton
    { get {
        if (this is DeclarationTarget.BuiltInFunctions)
        {
        }
        else
        {
            return true;
        }
        DeclarationTarget.BuiltInFunctions builtInFunctions = (DeclarationTarget.BuiltInFunctions)this;
        FSharpList<DeclarationReference> item = builtInFunctions.item;
        return item.Length == 1;
    } }
    /// <summary>
    /// A Single returns its reference and BuiltInFunctions returns the list head; an empty list
    /// makes the indexer throw rather than return null.
    /// </summary>
    public DeclarationReference First
    { get {
        if (this is DeclarationTarget.BuiltInFunctions)
        {
        }
        else
        {
            return ((DeclarationTarget.Single)this).item;
        }
        DeclarationTarget.BuiltInFunctions builtInFunctions = (DeclarationTarget.BuiltInFunctions)this;
        return builtInFunctions.item[0];
    } }
    /// <summary>
    /// Zero for a Single, so a zero count alone does not tell an empty BuiltInFunctions list from a
    /// Single; IsBuiltInFunctions does.
    /// </summary>
    public int BuiltInFunctionCount
    { get {
        if (this is DeclarationTarget.BuiltInFunctions)
        {
        }
        else
        {
            return 0;
        }
        DeclarationTarget.BuiltInFunctions builtInFunctions = (DeclarationTarget.BuiltInFunctions)this;
        return builtInFunctions.item.Length;
    } }
    public static DeclarationTarget Of(DeclarationReference declRef)
    {
        DeclarationReference referenced;
        // Tag 51 is the ExternalReference case, as the cast shows; its item2 is the reference that
        // decides the case below.
        if (declRef.Tag == 51)
        {
            referenced = ((DeclarationReference.ExternalReference)declRef).item2;
        }
        else
        {
            referenced = declRef;
        }
        // Only the unwrapped reference is tested, yet both cases keep the original declRef. For
        // example, an ExternalReference whose item2 has tag 15 gives BuiltInFunctions [declRef],
        // with count 1, IsSingleton true, and First returning the wrapper.
        if (referenced.Tag == 15)
        {
            return NewBuiltInFunctions(FSharpList<DeclarationReference>.Cons(declRef, FSharpList<DeclarationReference>.Empty));
        }
        return NewSingle(declRef);
    }
    [Serializable, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(DeclarationTarget.SingleDebugTypeProxy))]
    public class Single : DeclarationTarget
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DeclarationReference item;
        [DebuggerNonUserCode]
        internal Single(DeclarationReference item)
        {
            this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public DeclarationReference Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    [Serializable, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(DeclarationTarget.BuiltInFunctionsDebugTypeProxy))]
    public class BuiltInFunctions : DeclarationTarget
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<DeclarationReference> item;
        [DebuggerNonUserCode]
        internal BuiltInFunctions(FSharpList<DeclarationReference> item)
        {
            this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpList<DeclarationReference> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// Lets the debugger show the wrapped reference as Item instead of the hidden field.
    /// </summary>
    internal class SingleDebugTypeProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DeclarationTarget.Single _obj;
        [DebuggerNonUserCode]
        public SingleDebugTypeProxy(DeclarationTarget.Single obj)
        {
            _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public DeclarationReference Item { [DebuggerNonUserCode] get { return _obj.item; } }
    }
    internal class BuiltInFunctionsDebugTypeProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DeclarationTarget.BuiltInFunctions _obj;
        [DebuggerNonUserCode]
        public BuiltInFunctionsDebugTypeProxy(DeclarationTarget.BuiltInFunctions obj)
        {
            _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpList<DeclarationReference> Item { [DebuggerNonUserCode] get { return _obj.item; } }
    }
}
