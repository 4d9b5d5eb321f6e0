/*
 * Defines two record types used by an on-premises usage report, and the plumbing that runs an F#
 * async compensation step after a main computation has already settled. StartWithCompensation and
 * StartCompensatedRun start the compensation with three continuation objects. Each of those
 * objects holds the main outcome and the caller's success, error and cancel callbacks.
 * ReportCompensationOutcome turns the main outcome and the compensation outcome into one callback.
 * ContextualizedGraphUsage pairs a declaration node with a usage node and a flag. FlatGraphNode
 * flattens module, object and node details into one row. Both types compare, hash and test
 * equality field by field.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Vallavan.Prism.Reporting
{
/// <summary>
/// An analysis report on how an extension's source code uses on-premises symbols.
/// </summary>
public static partial class OnPremUsagesReport
{
  /// <summary>
  /// Starts compensation through FSharpAsync.StartWithContinuations, which runs it on the calling
  /// thread until its first asynchronous step, so this method can return before the compensation
  /// ends. compResult is the settled outcome of the main computation: a value, a TError exception,
  /// or a TCancel.
  /// </summary>
  internal static void StartWithCompensation<T, TError, TCancel>(
    FSharpAsync<Unit> compensation,
    FSharpChoice<T, TError, TCancel> compResult,
    FSharpFunc<T, Unit> onSuccess,
    FSharpFunc<Exception, Unit> onError,
    FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
  {
    // All three continuation objects get the same four values, so however the compensation ends,
    // its handler still holds the main outcome and every caller callback. The trailing null is
    // F#'s None for the optional cancellation token, so the default token applies.
    FSharpAsync.StartWithContinuations<Unit>(compensation,
      new OnPremUsagesReport.SuccessChoiceHandler<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      new OnPremUsagesReport.ChoiceExceptionHandler<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      new OnPremUsagesReport.ChoiceCancelHandler<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      null);
  }

  /// <summary>
  /// The returned function value takes the success, error and cancellation callbacks as one tuple
  /// argument; the computation, compensation and token are captured by StartWithCompensation2.
  /// </summary>
  internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedRunner(
    FSharpAsync<Unit> computation,
    FSharpAsync<Unit> compensation,
    CancellationToken ct)
  {
    return new OnPremUsagesReport.StartWithCompensation2(computation, compensation, ct);
  }

  /// <summary>
  /// Calls exactly one callback. The precedence is: compensation cancelled, then main computation
  /// failed, then compensation failed, then main computation cancelled, then success. For example,
  /// if the main run was cancelled but the compensation threw E2, onError receives E2 and onCancel
  /// never runs.
  /// </summary>
  internal static void ReportCompensationOutcome<T, TError, TCancel, TCompError, TCompCancel>(
    FSharpChoice<T, TError, TCancel> compResult,
    FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
    FSharpFunc<T, Unit> onSuccess,
    FSharpFunc<Exception, Unit> onError,
    FSharpFunc<TCancel, Unit> onCancel) where TError : Exception where TCompError : Exception where TCompCancel : Exception
  {
    // A cancelled compensation is reported as an error, not a cancellation, even when the main
    // computation succeeded. The TCompCancel : Exception constraint lets the cancellation become
    // the inner exception.
    if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCanceled)
    {
      onError.Invoke(new Exception("Unexpected cancellation.", compensationCanceled.Item));
      return;
    }
    // Null unless the compensation failed; it is tested in two of the branches below, so the type
    // test is done once here.
    FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed = compensationResult as FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3;
    if (compResult is FSharpChoice<T, TError, TCancel>.Choice2Of3 failed)
    {
      if (compensationFailed != null)
      {
        // When both failed, for main error E1 and compensation error E2 the caller gets one
        // AggregateException whose inner exceptions are E1 then E2, so neither error is dropped.
        onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
      }
      else
      {
        onError.Invoke(failed.Item);
      }
    }
    else if (compensationFailed != null)
    {
      // The main computation succeeded or was cancelled, so the compensation's error replaces that
      // result.
      onError.Invoke(compensationFailed.Item);
    }
    else if (compResult is FSharpChoice<T, TError, TCancel>.Choice3Of3 canceled)
    {
      // Reached only when the compensation succeeded and the main computation was cancelled.
      onCancel.Invoke(canceled.Item);
    }
    else
    {
      // Every other case of the three-case choice has been handled above, so this cast to
      // Choice1Of3 cannot meet a different case.
      onSuccess.Invoke(((FSharpChoice<T, TError, TCancel>.Choice1Of3)compResult).Item);
    }
  }

  /// <summary>
  /// Same signature and start pattern as StartWithCompensation, but the compensation's
  /// continuations are ChoiceContinuation, ExceptionChoiceHandler and CancelChoiceHandler.
  /// </summary>
  internal static void StartCompensatedRun<T, TError, TCancel>(
    FSharpAsync<Unit> compensation,
    FSharpChoice<T, TError, TCancel> compResult,
    FSharpFunc<T, Unit> onSuccess,
    FSharpFunc<Exception, Unit> onError,
    FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
  {
    FSharpAsync.StartWithContinuations<Unit>(compensation,
      new OnPremUsagesReport.ChoiceContinuation<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      new OnPremUsagesReport.ExceptionChoiceHandler<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      new OnPremUsagesReport.CancelChoiceHandler<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      null);
  }

  /// <summary>
  /// Same inputs and return shape as CreateCompensatedRunner, but it is built on
  /// StartWithContinuationsInvoker.
  /// </summary>
  internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedRunnerPair(
    FSharpAsync<Unit> computation,
    FSharpAsync<Unit> compensation,
    CancellationToken ct)
  {
    return new OnPremUsagesReport.StartWithContinuationsInvoker(computation, compensation, ct);
  }

  /// <summary>
  /// Extended graph usage information with context data.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
  internal sealed class ContextualizedGraphUsage : global::System.IEquatable<global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Immutable record linking the node where something is declared to the node that uses it, plus
    /// a boolean. Because all three fields are readonly, equality and hash codes stay stable while
    /// instances sit in sets or dictionary keys.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Graph.GraphNode DeclarationNode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Graph.GraphNode UsageNode;
    /// <summary>
    /// Compared last in CompareTo, where false sorts before true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool ObjectScopeFlag;
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 0)]
    internal global::Vallavan.Graph.GraphNode Declaration
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.DeclarationNode; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 1)]
    internal global::Vallavan.Graph.GraphNode Usage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.UsageNode; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 2)]
    internal bool IsObjectScope
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this.ObjectScopeFlag; }
    }
    /// <summary>
    /// Stores the three values unchanged, with no null checks. DynamicDependency keeps every field
    /// and property of the type from being trimmed, which the reflection-based %+A formatting in
    /// ToString depends on.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage))]
    internal ContextualizedGraphUsage(global::Vallavan.Graph.GraphNode declaration, global::Vallavan.Graph.GraphNode usage, bool isObjectScope)
    {
      this.DeclarationNode = declaration;
      this.UsageNode = usage;
      this.ObjectScopeFlag = isObjectScope;
    }
    public override string ToString()
    {
      // The text comes from F#'s structured %+A formatting of this record rather than from a
      // hand-written layout.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<OnPremUsagesReport.ContextualizedGraphUsage, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<OnPremUsagesReport.ContextualizedGraphUsage, string>, global::Microsoft.FSharp.Core.Unit, string, string, OnPremUsagesReport.ContextualizedGraphUsage>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders lexicographically: declaration node, then usage node, then flag. Nodes are compared
    /// with F#'s generic comparer. A null argument sorts below any instance.
    /// </summary>
    public int CompareTo(global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int compareDeclarations;
          IComparer dyn2 = LanguagePrimitives.GenericComparer;
          global::Vallavan.Graph.GraphNode graphNode = this.DeclarationNode;
          global::Vallavan.Graph.GraphNode graphNode2 = obj.DeclarationNode;
          compareDeclarations = graphNode.CompareTo(graphNode2, dyn2);
          if (compareDeclarations < 0)
          {
            return compareDeclarations;
          }
          if (compareDeclarations > 0)
          {
            return compareDeclarations;
          }
          dyn2 = LanguagePrimitives.GenericComparer;
          graphNode = this.UsageNode;
          graphNode2 = obj.UsageNode;
          int compareUsages;
          compareUsages = graphNode.CompareTo(graphNode2, dyn2);
          if (compareUsages < 0)
          {
            return compareUsages;
          }
          if (compareUsages > 0)
          {
            return compareUsages;
          }
          // Reached only when both nodes tie. The booleans map to 0 and 1, so true against false
          // gives 1 - 0 = 1, and equal flags give 0.
          return (this.ObjectScopeFlag ? 1 : 0) - (obj.ObjectScopeFlag ? 1 : 0);
        }
        return 1;
      }
      else if (obj != null)
      {
        return -1;
      }
      return 0;
    }
    public int CompareTo(object obj)
    {
      // A direct cast, so an argument of another type throws InvalidCastException. A null argument
      // passes through and compares as smaller, returning 1.
      return this.CompareTo((global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage)obj);
    }
    /// <summary>
    /// Same ordering as the typed overload, except that node comparisons use the supplied comparer.
    /// This keeps containers compared structurally consistent with the caller's comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage c = (global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage)obj;
      if (this != null)
      {
        if (c != null)
        {
          int compareDeclarations;
          global::Vallavan.Graph.GraphNode graphNode = this.DeclarationNode;
          global::Vallavan.Graph.GraphNode graphNode2 = c.DeclarationNode;
          compareDeclarations = graphNode.CompareTo(graphNode2, comp);
          if (compareDeclarations < 0)
          {
            return compareDeclarations;
          }
          if (compareDeclarations > 0)
          {
            return compareDeclarations;
          }
          graphNode = this.UsageNode;
          graphNode2 = c.UsageNode;
          int compareUsages;
          compareUsages = graphNode.CompareTo(graphNode2, comp);
          if (compareUsages < 0)
          {
            return compareUsages;
          }
          if (compareUsages > 0)
          {
            return compareUsages;
          }
          return (this.ObjectScopeFlag ? 1 : 0) - (c.ObjectScopeFlag ? 1 : 0);
        }
        return 1;
      }
      else if (c != null)
      {
        return -1;
      }
      return 0;
    }
    /// <summary>
    /// Folds the flag, usage hash and declaration hash, in that order, into a running value. Each
    /// step adds the field's hash plus the previous value shifted left 6 and right 2, then adds
    /// -1640531527. With the flag true, the first step gives -1640531527 + (1 + 0) = -1640531526.
    /// Overflow wraps silently because C# arithmetic is unchecked by default.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        num = -1640531527 + ((this.ObjectScopeFlag ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.UsageNode.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.DeclarationNode.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    /// <summary>
    /// Delegates to the comparer overload with F#'s generic equality comparer, so only one hashing
    /// routine has to track the fields used by Equals.
    /// </summary>
    public override sealed int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// True only when all three fields match. It checks the declaration first and stops at the
    /// first mismatch, and node equality goes through the supplied comparer. Two nulls are equal,
    /// and null never equals an instance.
    /// </summary>
    internal bool Equals(global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          bool flag = this.DeclarationNode.Equals(obj.DeclarationNode, comp) ? this.UsageNode.Equals(obj.UsageNode, comp) ? this.ObjectScopeFlag == obj.ObjectScopeFlag : false : false;
          return flag;
        }
        return false;
      }
      else if (!(obj != null))
      {
        return true;
      }
      return false;
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage c = this;
      // Uses as rather than a cast, so null or an object of another type returns false instead of
      // throwing.
      global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage d = obj as global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage;
      if (d != null)
      {
        return c.Equals(d, comp);
      }
      return false;
    }
    /// <summary>
    /// Same field-by-field test as the comparer overload, but the nodes use their own Equals.
    /// </summary>
    public bool Equals(global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          bool flag = this.DeclarationNode.Equals(obj.DeclarationNode) ? this.UsageNode.Equals(obj.UsageNode) ? this.ObjectScopeFlag == obj.ObjectScopeFlag : false : false;
          return flag;
        }
        return false;
      }
      else if (!(obj != null))
      {
        return true;
      }
      return false;
    }
    public override sealed bool Equals(object obj)
    {
      // Null or another type returns false; otherwise the typed Equals decides.
      global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage a = obj as global::Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage;
      if (a != null)
      {
        return this.Equals(a);
      }
      return false;
    }
  }

  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
  internal sealed partial class FlatGraphNode : IEquatable<global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode>, IStructuralEquatable, global::System.IComparable<global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode>, global::System.IComparable, IStructuralComparable
  {
    /// <summary>
    /// One flattened row per node. It combines the owning module's order, id, publisher, name and
    /// version with the object type and name. It also holds a label, an optional name and an
    /// optional position for both the declaration node and the node itself. The backing field names
    /// differ from what they hold: Name stores the module publisher, FilePath the module name and
    /// Container the module version, as the constructor shows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int Index;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Guid Identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string Name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string FilePath;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string Container;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.ObjectType ObjectTypeValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string ObjectNameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Graph.NodeLabel DeclarationLabel;
    /// <summary>
    /// ValueOption is a struct, so an absent name or position is ValueNone without a heap
    /// allocation, and never null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<string> DeclarationNameOption;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<int> DeclarationPositionOption;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Graph.NodeLabel NodeLabelValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<string> NodeNameOption;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<int> NodePositionOption;
    /// <summary>
    /// Backed by Index, which is the first sort key in CompareTo.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 0)]
    internal int ModuleTopologicalSortOrder
    {
      [DebuggerNonUserCode]
      get { return this.Index; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 1)]
    internal Guid ModuleId
    {
      [DebuggerNonUserCode]
      get { return this.Identifier; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 2)]
    internal string ModulePublisher
    {
      [DebuggerNonUserCode]
      get { return this.Name; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 3)]
    internal string ModuleName
    {
      [DebuggerNonUserCode]
      get { return this.FilePath; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 4)]
    internal string ModuleVersion
    {
      [DebuggerNonUserCode]
      get { return this.Container; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 5)]
    internal global::Vallavan.Syntax.ObjectType ObjectType
    {
      [DebuggerNonUserCode]
      get { return this.ObjectTypeValue; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 6)]
    internal string ObjectName
    {
      [DebuggerNonUserCode]
      get { return this.ObjectNameValue; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 7)]
    internal global::Vallavan.Graph.NodeLabel DeclarationNodeLabel
    {
      [DebuggerNonUserCode]
      get { return this.DeclarationLabel; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 8)]
    internal FSharpValueOption<string> DeclarationNodeName
    {
      [DebuggerNonUserCode]
      get { return this.DeclarationNameOption; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 9)]
    internal FSharpValueOption<int> DeclarationNodePosition
    {
      [DebuggerNonUserCode]
      get { return this.DeclarationPositionOption; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 10)]
    internal global::Vallavan.Graph.NodeLabel NodeLabel
    {
      [DebuggerNonUserCode]
      get { return this.NodeLabelValue; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 11)]
    internal FSharpValueOption<string> NodeName
    {
      [DebuggerNonUserCode]
      get { return this.NodeNameOption; }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 12)]
    internal FSharpValueOption<int> NodePosition
    {
      [DebuggerNonUserCode]
      get { return this.NodePositionOption; }
    }
    /// <summary>
    /// Each argument is stored as given, with no validation, so null strings and any index value
    /// are accepted.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode))]
    internal FlatGraphNode(int moduleTopologicalSortOrder, Guid moduleId, string modulePublisher, string moduleName, string moduleVersion, global::Vallavan.Syntax.ObjectType objectType, string objectName, global::Vallavan.Graph.NodeLabel declarationNodeLabel, FSharpValueOption<string> declarationNodeName, FSharpValueOption<int> declarationNodePosition, global::Vallavan.Graph.NodeLabel nodeLabel, FSharpValueOption<string> nodeName, FSharpValueOption<int> nodePosition)
    {
      this.Index = moduleTopologicalSortOrder;
      this.Identifier = moduleId;
      this.Name = modulePublisher;
      this.FilePath = moduleName;
      this.Container = moduleVersion;
      this.ObjectTypeValue = objectType;
      this.ObjectNameValue = objectName;
      this.DeclarationLabel = declarationNodeLabel;
      this.DeclarationNameOption = declarationNodeName;
      this.DeclarationPositionOption = declarationNodePosition;
      this.NodeLabelValue = nodeLabel;
      this.NodeNameOption = nodeName;
      this.NodePositionOption = nodePosition;
    }
    /// <summary>
    /// Text comes from F#'s structured %+A formatting of all thirteen fields.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OnPremUsagesReport.FlatGraphNode, string>>(new PrintfFormat<FSharpFunc<OnPremUsagesReport.FlatGraphNode, string>, Unit, string, string, OnPremUsagesReport.FlatGraphNode>("%+A")).Invoke(this);
    }
    /// <summary>
    /// A null argument sorts below any instance; otherwise the module order index is compared
    /// first.
    /// </summary>
    public int CompareTo(global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int compareModuleTopologicalSortOrder;
          int num3 = this.Index;
          int num4 = obj.Index;
          // Gives the sign of the index comparison without subtracting, so large indices cannot
          // overflow. For 3 against 5 it is 0 - 1 = -1, for 5 against 3 it is 1 - 0 = 1, and equal
          // indices give 0.
          compareModuleTopologicalSortOrder = ((num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0));
          if (compareModuleTopologicalSortOrder < 0)
          {
            return compareModuleTopologicalSortOrder;
          }
          // A smaller index has already returned -1. Here the 0 or 1 result and both rows go to
          // CompareFlatNodeModule, whose return value is the final ordering.
          return OnPremUsagesReport.CompareFlatNodeModule(this, obj, compareModuleTopologicalSortOrder, null);
        }
        return 1;
      }
      else if (obj != null)
      {
        return -1;
      }
      return 0;
    }
    /// <summary>
    /// A direct cast, so a non-FlatGraphNode argument throws, while null compares as smaller.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode)obj);
    }
    /// <summary>
    /// Mirrors the typed CompareTo but forwards the caller's comparer to CompareFlatNodeModuleWith,
    /// so nested fields can be compared by that comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode a = (global::Vallavan.Prism.Reporting.OnPremUsagesReport.FlatGraphNode)obj;
      if (this != null)
      {
        if (a != null)
        {
          int compareModuleTopologicalSortOrder;
          int num3 = this.Index;
          int num4 = a.Index;
          compareModuleTopologicalSortOrder = ((num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0));
          if (compareModuleTopologicalSortOrder < 0)
          {
            return compareModuleTopologicalSortOrder;
          }
          return OnPremUsagesReport.CompareFlatNodeModuleWith(comp, this, a, compareModuleTopologicalSortOrder, null);
        }
        return 1;
      }
      else if (a != null)
      {
        return -1;
      }
      return 0;
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        // Hashing is done by GetFlatNodeHashCode with the given comparer; the 0 below covers only
        // the null-receiver branch.
        return OnPremUsagesReport.GetFlatNodeHashCode(comp, this, null);
      }
      return 0;
    }
  }
}
}
