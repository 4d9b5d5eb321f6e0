/*
 * Resolves a PrismPath against a WorkspaceSymbolIndex and returns either a PrismPathLookupResult
 * or a readable error string, both wrapped in an F# Result. lookupPrismPath uses only the first
 * step to pick a starting point: a built-in data type looked up by name, or else the path's object
 * reference. It then passes the remaining steps and that starting TmpResult to resolveSteps, and
 * converts whatever comes back through TmpResult.Final. TmpResult is the state carried between
 * steps: a resolved declaration, a graph node id, or a set of procedure overloads that a later
 * step still has to narrow. The trigger, procedure and modification resolvers find a symbol node
 * by name and pass the reference built from it through ContextReferenceResolver, using that node's
 * own context, before wrapping it.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery
{
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class PrismPathIndexLookup
  {
    /// <summary>
    /// Intermediate result of resolving a path prefix, with three cases numbered by Tag:
    /// Declaration is 0, RuntimeNode is 1 and ProcedureOverloads is 2. Only a Declaration is
    /// descended into by a further step. A RuntimeNode must be the last step, because resolveStep
    /// rejects any sub-path after it. A ProcedureOverloads must be narrowed by a later step,
    /// because Final reports it as an error. The constructors are internal, so code outside the
    /// assembly builds values only through the NewX factories. The type opts out of structural
    /// equality and comparison.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::Microsoft.FSharp.Core.NoEquality]
    [global::Microsoft.FSharp.Core.NoComparison]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class TmpResult
    {
      /// <summary>
      /// Case holding a resolved DeclarationReference. It is the only case that resolveStep
      /// forwards to resolveDeclStep together with the symbol and graph indexes.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(TmpResult.DeclarationItemProxy))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Declaration : TmpResult
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly DeclarationReference item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
        internal Declaration(DeclarationReference item)
        {
          this.item = item;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public DeclarationReference Item
        {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Factory for the Declaration case. It is the public way to build one, because the case
      /// constructor is internal.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static TmpResult NewDeclaration(DeclarationReference item)
      {
        return new TmpResult.Declaration(item);
      }

      /// <summary>
      /// True exactly when Tag is 0. It is a plain type test on the runtime class.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsDeclaration
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this is TmpResult.Declaration;
        }
      }

      /// <summary>
      /// Case holding an int id from the code graph. Final turns it into
      /// PrismPathLookupResult.RuntimeNode with the same id. resolveStep refuses any step after it.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(TmpResult.RuntimeNodeItemProxy))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class RuntimeNode : TmpResult
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
        internal RuntimeNode(int item)
        {
          this.item = item;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Item
        {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Factory for the RuntimeNode case, which wraps the given node id unchanged.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static TmpResult NewRuntimeNode(int item)
      {
        return new TmpResult.RuntimeNode(item);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsRuntimeNode
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this is TmpResult.RuntimeNode;
        }
      }

      /// <summary>
      /// Case holding a set of procedure overloads that is still ambiguous. ResolveProcedure
      /// creates it only when two or more procedures share a name. The order of the array is what
      /// the overload hint in Final calls declaration order.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(TmpResult.ProcedureOverloadsItemProxy))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class ProcedureOverloads : TmpResult
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<ProcedureSymbolNode<SymbolContext>> item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
        internal ProcedureOverloads(ImmutableArray<ProcedureSymbolNode<SymbolContext>> item)
        {
          this.item = item;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public ImmutableArray<ProcedureSymbolNode<SymbolContext>> Item
        {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Factory for the ProcedureOverloads case. It keeps the array as given, so callers decide
      /// the order the overload numbers refer to.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static TmpResult NewProcedureOverloads(ImmutableArray<ProcedureSymbolNode<SymbolContext>> item)
      {
        return new TmpResult.ProcedureOverloads(item);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsProcedureOverloads
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this is TmpResult.ProcedureOverloads;
        }
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public int Tag
      {
        // Tests ProcedureOverloads first, then RuntimeNode, and gives 0 for anything else, so a
        // Declaration yields 0. The numbers match the union-case index on each factory.
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          int _unique_result;
          if (this is TmpResult.ProcedureOverloads) {
            _unique_result = 2;
          }
          else
          {
            if (this is TmpResult.RuntimeNode) {
              _unique_result = 1;
            }
            else {
              _unique_result = 0;
            }
          }
          return _unique_result;
        }
      }

      /// <summary>
      /// The internal constructor keeps subclasses inside this assembly; the three nested case
      /// classes are the intended ones.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TmpResult()
      {
      }

      /// <summary>
      /// Backs the DebuggerDisplay attributes. It renders the value with F# structured "%A"
      /// printing, using the flags given in the format string.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TmpResult, string>>(new PrintfFormat<FSharpFunc<TmpResult, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }

      /// <summary>
      /// Uses the same structured "%+A" printing, so the text shows the case name and its payload
      /// rather than just the type name.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TmpResult, string>>(new PrintfFormat<FSharpFunc<TmpResult, string>, Unit, string, string, TmpResult>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Debugger view for a Declaration. It exposes the payload as Item, because the underlying
      /// field is hidden from the debugger with DebuggerBrowsable Never.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class DeclarationItemProxy
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TmpResult.Declaration _obj;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
        public DeclarationItemProxy(TmpResult.Declaration obj)
        {
          _obj = obj;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        public DeclarationReference Item
        {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for a RuntimeNode that shows its node id as Item.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class RuntimeNodeItemProxy
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TmpResult.RuntimeNode _obj;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
        public RuntimeNodeItemProxy(TmpResult.RuntimeNode obj)
        {
          _obj = obj;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        public int Item
        {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for ProcedureOverloads that shows the overload array as Item.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class ProcedureOverloadsItemProxy
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TmpResult.ProcedureOverloads _obj;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(global::Vallavan.Services.WorkspaceQuery.PrismPathIndexLookup.TmpResult))]
        public ProcedureOverloadsItemProxy(TmpResult.ProcedureOverloads obj)
        {
          _obj = obj;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        public ImmutableArray<ProcedureSymbolNode<SymbolContext>> Item
        {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// After resolving each step we need a tmp results until we complete resolving.
      /// </summary>
      public FSharpResult<PrismPathLookupResult, string> Final
      {
        // Converts the last intermediate result into the public outcome. RuntimeNode and
        // Declaration map one-to-one to Ok, while leftover overloads become an Error that explains
        // how to pick one.
        get
        {
          TmpResult _unique_tmpResult = this;
          FSharpResult<PrismPathLookupResult, string> _unique_result;
          if (_unique_tmpResult is TmpResult.RuntimeNode) {
            TmpResult.RuntimeNode runtimeNode = (TmpResult.RuntimeNode)this;
            int nodeId = runtimeNode.item;
            _unique_result = FSharpResult<PrismPathLookupResult, string>.NewOk(PrismPathLookupResult.NewRuntimeNode(nodeId));
          }
          else
          {
            // Overloads left after the last step mean the path stopped at a procedure name that is
            // not unique, so resolution fails here even though every step succeeded.
            if (_unique_tmpResult is TmpResult.ProcedureOverloads) {
              TmpResult.ProcedureOverloads procedureOverloads = (TmpResult.ProcedureOverloads)this;
              ImmutableArray<ProcedureSymbolNode<SymbolContext>> overloads = procedureOverloads.item;
              // The name comes from the first overload, or is "?" when the array is empty. For
              // example, three overloads of "Post" give the text "Procedure 'Post' has 3
              // overloads", followed by a hint for '.../procedure/Post/overload/1' through
              // '/overload/3'. The count is formatted with the invariant culture so its digits do
              // not depend on the locale.
              string _unique_name = (overloads.IsEmpty ? "?" : overloads[0].Identifier.Name);
              int _unique_n = overloads.Length;
              _unique_result = FSharpResult<PrismPathLookupResult, string>.NewError(
                "Procedure '" + _unique_name + "' has " + _unique_n.ToString(CultureInfo.InvariantCulture) +
                " overloads, so the path is ambiguous. Append an overload step to select one: '.../procedure/" +
                _unique_name + "/overload/1' through '/overload/" + _unique_n.ToString(CultureInfo.InvariantCulture) +
                "' (1-based, in declaration order).");
            }
            else {
              // Reaching this branch means the value is neither RuntimeNode nor
              // ProcedureOverloads, and the cast takes it to be the Declaration case.
              TmpResult.Declaration declaration = (TmpResult.Declaration)this;
              DeclarationReference declRef = declaration.item;
              _unique_result = FSharpResult<PrismPathLookupResult, string>.NewOk(PrismPathLookupResult.NewDeclaration(declRef));
            }
          }
          return _unique_result;
        }
      }
    }

    /// <summary>
    /// Advances resolution by one step from the result of the prefix. Only the declaration branch
    /// receives the symbol and graph indexes; the overload branch gets just the step and the
    /// overload set. The trailing null fills the F# Unit parameter of each helper.
    /// </summary>
    internal static FSharpResult<PrismPathIndexLookup.TmpResult, string> resolveStep(PrismPathStep step, PrismPathIndexLookup.TmpResult prefixResult, WorkspaceSymbolIndex symbols, FSharpOption<WorkspaceCodeGraphIndex> graphIndex)
    {
      PrismPathIndexLookup.TmpResult _unique_tmpResult = prefixResult;
      if (_unique_tmpResult is PrismPathIndexLookup.TmpResult.ProcedureOverloads) {
        return resolveOverloadStep(step, prefixResult, null);
      }
      else
      {
        // A graph node id has nothing to descend into, so any step after it is an error.
        if (_unique_tmpResult is PrismPathIndexLookup.TmpResult.RuntimeNode) {
          return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError(
            "A graph node result cannot have a sub-path");
        }
        else {
          return resolveDeclStep(step, prefixResult, symbols, graphIndex, null);
        }
      }
    }

    /// <summary>
    /// Resolve a PrismPath as close to the lower-level index as possible.
    /// No normalization or semantic resolution is performed.
    /// </summary>
    public static FSharpResult<PrismPathLookupResult, string> lookupPrismPath(PrismPath path, WorkspaceSymbolIndex symbols, FSharpOption<WorkspaceCodeGraphIndex> graphIndex)
    {
      // Checked before Steps[0] is read, so an empty path gives an error and never an index
      // exception.
      if (path.Steps.Length == 0) {
        return FSharpResult<PrismPathLookupResult, string>.NewError("Empty path");
      }
      // Only the first step is examined here. Everything after it goes to resolveSteps as
      // path.Steps.Tail.
      PrismPathStep prismPathStep = path.Steps[0];
      PrismPathStepKind _unique_first_step_kind = prismPathStep.Kind;
      PrismPathStepValue _unique_first_step_val = prismPathStep.Value;
      FSharpResult<PrismPathIndexLookup.TmpResult, string> firstResult;
      FSharpResult<PrismPathIndexLookup.TmpResult, string> _unique_firstResult;
      // A DataType step with a Name value is looked up by its text in the global DataTypeIndex.
      // The reference is built with ValueNone for its qualified name, so it carries none. A
      // DataType step with any other kind of value falls through to the object-reference branch
      // below.
      if (_unique_first_step_kind == PrismPathStepKind.DataType && _unique_first_step_val is PrismPathStepValue.Name) {
        PrismPathStepValue.Name _unique_name = (PrismPathStepValue.Name)_unique_first_step_val;
        string text = _unique_name.Text;
        FSharpOption<FSharpResult<PrismPathIndexLookup.TmpResult, string>> _unique_tryDataType;
        FSharpOption<DataType> _unique_dataType = Vallavan.Syntax.DataTypeIndex.Instance.TryDataType(text);
        if (_unique_dataType != null) {
          var _unique_c_1 = _unique_dataType;
          DataType _unique_dt = _unique_c_1.Value;
          _unique_tryDataType = FSharpOption<FSharpResult<PrismPathIndexLookup.TmpResult, string>>.Some(
            FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
              PrismPathIndexLookup.TmpResult.NewDeclaration(
                DeclarationReference.NewDataTypeDeclarationReference(_unique_dt, FSharpValueOption<QualifiedName>.ValueNone))));
        }
        else {
          _unique_tryDataType = null;
        }
        // When the lookup found nothing, the option is None and DefaultValue substitutes the "No
        // data type with name" error.
        _unique_firstResult = OptionModule.DefaultValue<FSharpResult<PrismPathIndexLookup.TmpResult, string>>(FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError("No data type with name: " + text), _unique_tryDataType);
      }
      else {
        // A null option is F# None. Any non-DataType first step is resolved through whatever
        // object reference the path exposes.
        FSharpOption<ObjectReference> tryObjectReference_1 = path.TryObjectReference;
        if (tryObjectReference_1 != null) {
          _unique_firstResult = ResolveObjectReference(symbols, tryObjectReference_1, null);
        }
        else {
          // When the path has no object reference, the step itself appears in the message. It is
          // formatted invariantly when it is IFormattable, and the trailing ?? turns a null
          // ToString result into an empty string.
          _unique_firstResult = FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError(
            "Unexpected first step: " + (((object)prismPathStep is IFormattable formattable_1 ? formattable_1.ToString(null, CultureInfo.InvariantCulture) : prismPathStep.ToString()) ?? ""));
        }
      }
      firstResult = _unique_firstResult;
      // The Error tag value is the same for every instantiation of FSharpResult, so comparing
      // against the Unit instantiation's constant is valid for this result type.
      if (firstResult.Tag == FSharpResult<Unit, string>.Tags.Error) {
        return FSharpResult<PrismPathLookupResult, string>.NewError(firstResult.ErrorValue);
      }
      TmpResult initial = firstResult.ResultValue;
      // The first step has already been consumed to build initial, so only the tail is resolved
      // from here on.
      FSharpResult<PrismPathIndexLookup.TmpResult, string> _result = resolveSteps(symbols, graphIndex, path.Steps.Tail, initial);
      if (_result.Tag == FSharpResult<Unit, string>.Tags.Error) {
        return FSharpResult<PrismPathLookupResult, string>.NewError(_result.ErrorValue);
      }
      // Final is where unresolved procedure overloads turn into an error, after all steps have
      // passed.
      return _result.ResultValue.Final;
    }

    /// <summary>
    /// Wraps the given context in an F# function object. Callers Invoke it on a
    /// DeclarationReference built from a symbol node, always with that node's own Context.Value,
    /// before storing the result in a Declaration.
    /// </summary>
    internal static FSharpFunc<DeclarationReference, DeclarationReference> ContextReferenceResolver(SymbolContext context)
    {
      return new PrismPathIndexLookup.ContextDeclarationMapper(context);
    }

    /// <summary>
    /// Finds the first trigger in list order whose name matches ignoring case, so a name such as
    /// "abc" also matches a trigger declared "ABC". When two triggers differ only by case, the
    /// earlier one wins. The trigger reference is then passed through the trigger's context mapper;
    /// with no match, the result is "Trigger not found".
    /// </summary>
    internal static FSharpResult<PrismPathIndexLookup.TmpResult, string> FindTriggerDeclaration(string name, FSharpList<TriggerSymbolNode<SymbolContext>> triggers)
    {
      FSharpFunc<TriggerSymbolNode<SymbolContext>, bool> _unique_predicate;
      _unique_predicate = new PrismPathIndexLookup.TriggerNameMatcher(name);
      FSharpOption<TriggerSymbolNode<SymbolContext>> _unique_firstOrDefault = ListModule.TryFind<TriggerSymbolNode<SymbolContext>>(_unique_predicate, triggers);
      if (_unique_firstOrDefault != null) {
        var _unique_c_1 = _unique_firstOrDefault;
        TriggerSymbolNode<SymbolContext> _unique_t = _unique_c_1.Value;
        DeclarationReference _unique_unique_declRef = _unique_t.ToTriggerDeclarationReference();
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
          TmpResult.NewDeclaration(
            ContextReferenceResolver(_unique_t.Context.Value).Invoke(_unique_unique_declRef)));
      }
      return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError("Trigger not found: " + name);
    }

    /// <summary>
    /// Chooses by count. No procedures gives an error that uses name, one gives a Declaration built
    /// from its header and mapped through its context, and two or more give a ProcedureOverloads so
    /// that a later step, or else Final, deals with the ambiguity. For example, an array of length
    /// 3 is returned unchanged inside ProcedureOverloads.
    /// </summary>
    internal static FSharpResult<PrismPathIndexLookup.TmpResult, string> ResolveProcedure(ImmutableArray<ProcedureSymbolNode<SymbolContext>> procs, string name)
    {
      if (procs.IsEmpty) {
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError("No procedure with name: " + name);
      }
      if (procs.Length == 1) {
        ProcedureSymbolNode<SymbolContext> _unique_node = procs[0];
        DeclarationReference _unique_unique_declRef = DeclarationReference.NewProcedureDeclarationReference(_unique_node.Header);
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
          TmpResult.NewDeclaration(
            ContextReferenceResolver(_unique_node.Context.Value).Invoke(_unique_unique_declRef)));
      }
      return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
        TmpResult.NewProcedureOverloads(procs));
    }

    /// <summary>
    /// Tries the modification kinds in a fixed order: action, report data item, page view, then
    /// analysis view. The first kind that has the name wins, so a name present in two kinds always
    /// resolves to the earlier kind. The Unit parameter carries no data.
    /// </summary>
    internal static FSharpResult<PrismPathIndexLookup.TmpResult, string> ResolveModification(string name, ObjectSymbolIndexNode objectNode, Unit unitVar)
    {
      FSharpOption<ModifyActionSymbolNode<SymbolContext>> tryAction = objectNode.TryGetActionModification(name);
      if (tryAction != null) {
        var _unique_c_1 = tryAction;
        ModifyActionSymbolNode<SymbolContext> _unique_action = _unique_c_1.Value;
        // An action modification is referenced through PageActionOrAreaNode.NewAction, which wraps
        // its identifier as an action rather than an area.
        DeclarationReference _unique_unique_declRef = DeclarationReference.NewPageActionChangeDeclarationReference(
          PageActionOrAreaNode.NewAction(_unique_action.Identifier));
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
          TmpResult.NewDeclaration(ContextReferenceResolver(_unique_action.Context.Value).Invoke(_unique_unique_declRef)));
      }
      FSharpOption<ModifyReportDataItemSymbolNode<SymbolContext>> tryReportDataItem = objectNode.TryGetReportDataItemModification(name);
      if (tryReportDataItem != null) {
        var _unique_c_2 = tryReportDataItem;
        ModifyReportDataItemSymbolNode<SymbolContext> _unique_ri = _unique_c_2.Value;
        DeclarationReference _unique_unique_declRef = DeclarationReference.NewReportModifyElementDeclarationReference(_unique_ri.Identifier);
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
          TmpResult.NewDeclaration(ContextReferenceResolver(_unique_ri.Context.Value).Invoke(_unique_unique_declRef)));
      }
      FSharpOption<ModifyPageViewSymbolNode<SymbolContext>> tryPageView = objectNode.TryGetPageViewModification(name);
      if (tryPageView != null) {
        var _unique_c_3 = tryPageView;
        ModifyPageViewSymbolNode<SymbolContext> _unique_pv = _unique_c_3.Value;
        DeclarationReference _unique_unique_declRef = DeclarationReference.NewPageViewChangeDeclarationReference(_unique_pv.Identifier);
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
          TmpResult.NewDeclaration(ContextReferenceResolver(_unique_pv.Context.Value).Invoke(_unique_unique_declRef)));
      }
      FSharpOption<ModifyAnalysisViewSymbolNode<SymbolContext>> tryAnalysisView = objectNode.TryGetAnalysisViewModification(name);
      if (tryAnalysisView != null) {
        var _unique_c_4 = tryAnalysisView;
        ModifyAnalysisViewSymbolNode<SymbolContext> _unique_av = _unique_c_4.Value;
        DeclarationReference _unique_unique_declRef = DeclarationReference.NewAnalysisViewChangeDeclarationReference(_unique_av.Identifier);
        return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
          TmpResult.NewDeclaration(ContextReferenceResolver(_unique_av.Context.Value).Invoke(_unique_unique_declRef)));
      }
      return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError("Modification not found: " + name);
    }

    /// <summary>
    /// Expects matchValue to be Some, because .Value is read at once; lookupPrismPath checks for
    /// null (None) before calling. The object is searched without any surrounding context.
    /// </summary>
    internal static FSharpResult<PrismPathIndexLookup.TmpResult, string> ResolveObjectReference(WorkspaceSymbolIndex symbols, FSharpOption<ObjectReference> matchValue, Unit unitVar)
    {
      FSharpOption<global::Vallavan.Syntax.ObjectReference> _unique_objRef = matchValue;
      global::Vallavan.Syntax.ObjectReference _unique_this = _unique_objRef.Value;
      Ambiguity<int> _unique_match = symbols.TryContextFreeObjectSymbol(_unique_this);
      // None and Many both end resolution with an error that names the reference. Any other tag
      // falls through as a single match whose Item is the object symbol id.
      switch (_unique_match.Tag) {
        case Ambiguity<int>.Tags.None: {
          return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError(
            "No such object: " + (((object)_unique_this is IFormattable formattable_2 ? formattable_2.ToString(null, CultureInfo.InvariantCulture) : _unique_this.ToString()) ?? ""));
        }
        case Ambiguity<int>.Tags.Many: {
          return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewError(
            "Ambiguous object reference: " + (((object)_unique_this is IFormattable formattable_1 ? formattable_1.ToString(null, CultureInfo.InvariantCulture) : _unique_this.ToString()) ?? ""));
        }
      }
      int _unique_tmp_1 = _unique_match.Item;
      // The symbol id is turned into the object's qualified name reference, so the Declaration
      // names the object fully. Unlike the other resolvers, this reference is not passed through a
      // context mapper.
      QualifiedObjectReference _unique_qOref = symbols.Object(_unique_tmp_1).QualifiedNameReference;
      return FSharpResult<PrismPathIndexLookup.TmpResult, string>.NewOk(
        PrismPathIndexLookup.TmpResult.NewDeclaration(
          DeclarationReference.NewObjectReference(_unique_qOref)));
    }

    [global::System.Serializable]
    internal sealed partial class ContextDeclarationMapper : FSharpFunc<DeclarationReference, DeclarationReference>
    {
      /// <summary>
      /// Context captured by ContextReferenceResolver for the mapping this function object applies
      /// to each DeclarationReference it is invoked on.
      /// </summary>
      public SymbolContext context;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContextDeclarationMapper(SymbolContext context)
      {
        this.context = context;
      }
    }

    /// <summary>
    /// Predicate used by FindTriggerDeclaration with ListModule.TryFind. Its comparison is ordinal
    /// and ignores case, so no culture-specific casing rules apply.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TriggerNameMatcher : FSharpFunc<TriggerSymbolNode<SymbolContext>, bool>
    {
      public string name;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TriggerNameMatcher(string name)
      {
        this.name = name;
      }

      public override bool Invoke(TriggerSymbolNode<SymbolContext> t)
      {
        // The comparison is ordinal and ignores case, so "abc" equals "ABC", while characters that
        // differ in a culture-aware comparison still count as different here.
        return string.Equals(t.Identifier.Name, name, StringComparison.OrdinalIgnoreCase);
      }
    }

    /// <summary>
    /// Name predicate for modify-control symbol nodes. It uses the same ordinal, case-insensitive
    /// rule as TriggerNameMatcher.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ModifyControlNameMatcher : FSharpFunc<ModifyControlSymbolNode<SymbolContext>, bool>
    {
      public string name;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ModifyControlNameMatcher(string name)
      {
        this.name = name;
      }

      public override bool Invoke(ModifyControlSymbolNode<SymbolContext> m)
      {
        return string.Equals(m.Identifier.Name, name, StringComparison.OrdinalIgnoreCase);
      }
    }

    /// <summary>
    /// Predicate that is true for a .NET type node when the qualified object reference in its
    /// context resolves, through ExactlyOneObjectSymbol, to the object symbol id stored in
    /// objectSymbol.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExactObjectSymbolMatcher : FSharpFunc<DotNetTypeSymbolNode<SymbolContext>, bool>
    {
      /// <summary>
      /// Index used to resolve each node's qualified object reference while the predicate runs.
      /// </summary>
      public WorkspaceSymbolIndex symbols;

      /// <summary>
      /// Object symbol id that a node must resolve to for the predicate to return true.
      /// </summary>
      public int objectSymbol;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExactObjectSymbolMatcher(WorkspaceSymbolIndex symbols, int objectSymbol)
      {
        this.symbols = symbols;
        this.objectSymbol = objectSymbol;
      }

      public override bool Invoke(DotNetTypeSymbolNode<SymbolContext> node)
      {
        // Reads the node's Context.Value, so the node is expected to carry a context.
        QualifiedObjectReference qualifiedObjectRef = node.Context.Value.QualifiedObjectRef;
        return symbols.ExactlyOneObjectSymbol(qualifiedObjectRef) == objectSymbol;
      }
    }
  }
}
