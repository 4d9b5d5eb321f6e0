/*
 * Models the progress of a workspace reload as a closed set of four cases, each carrying its own
 * data: Queued with no data, Running with a phase name and an optional percentage, Completed with
 * a ReloadSummary, and Failed with an error message. Callers build values through the static
 * Queued property and the NewRunning, NewCompleted and NewFailed methods, then inspect Tag or the
 * Is* properties before casting to the nested case class to read its fields. Equality, hashing and
 * ordering first look at the integer tag and only then compare the case fields, so values of
 * different cases never compare equal. The nested debug-view classes only shape how a debugger
 * shows each case and play no part in program logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Smi = Vallavan.Services;
using Microsoft.FSharp.Core;
namespace Vallavan.Services.ModelContextProtocol.Tools
{
/// <summary>
/// Base of the four cases; the integer _tag set by the constructor is the sole discriminator, and
/// every member below branches on it through Tag rather than on the runtime subclass.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public class WorkspaceReloadState : IEquatable<WorkspaceReloadState>, IStructuralEquatable, IComparable<WorkspaceReloadState>, IComparable, IStructuralComparable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _tag;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly WorkspaceReloadState _unique_Queued = new WorkspaceReloadState(0);
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
  [DebuggerNonUserCode]
  internal WorkspaceReloadState(int _tag)
  {
    this._tag = _tag;
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public static WorkspaceReloadState Queued
  {
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    get
    {
      return _unique_Queued;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsQueued
  {
    [DebuggerNonUserCode]
    get
    {
      return Tag == 0;
    }
  }

  [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
  [DebuggerNonUserCode]
  public static WorkspaceReloadState NewRunning(string _phase, FSharpOption<double> _percent)
  {
    return new WorkspaceReloadState.Running(_phase, _percent);
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsRunning
  {
    [DebuggerNonUserCode]
    get
    {
      return Tag == 1;
    }
  }

  [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
  [DebuggerNonUserCode]
  public static WorkspaceReloadState NewCompleted(Smi.ModelContextProtocol.Tools.ReloadSummary item)
  {
    return new WorkspaceReloadState.Completed(item);
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsCompleted
  {
    [DebuggerNonUserCode]
    get
    {
      return Tag == 2;
    }
  }

  [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
  [DebuggerNonUserCode]
  public static WorkspaceReloadState NewFailed(string _error)
  {
    return new WorkspaceReloadState.Failed(_error);
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsFailed
  {
    [DebuggerNonUserCode]
    get
    {
      return Tag == 3;
    }
  }

  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int Tag
  {
    [DebuggerNonUserCode]
    get
    {
      return _tag;
    }
  }

  [SpecialName]
  [DebuggerNonUserCode]
  internal object __DebugDisplay()
  {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceReloadState, string>>(new PrintfFormat<FSharpFunc<WorkspaceReloadState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
  }

  /// <summary>
  /// Prints the case name and its fields through the F# structured %A format instead of the type
  /// name that object.ToString would give.
  /// </summary>
  public override string ToString()
  {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceReloadState, string>>(new PrintfFormat<FSharpFunc<WorkspaceReloadState, string>, Unit, string, string, WorkspaceReloadState>("%+A")).Invoke(this);
  }

  /// <summary>
  /// Orders first by tag and, for equal tags, by the case fields; a null reference sorts before any
  /// value and two nulls compare equal.
  /// </summary>
  public int CompareTo(WorkspaceReloadState obj)
  {
    if ((object) this != null)
    {
      if (obj != null)
      {
        int num = _tag;
        int num2 = obj._tag;
        if (num == num2)
        {
          switch (Tag)
          {
            // Queued has no fields, so two Queued values fall through the switch to the 0 result.
            case 0:
              break;
            case 1:
              {
                var self = (Running) this;
                var obj2 = (Running) obj;
                int num3;
                // Ordinal comparison looks only at character codes, so "Build" sorts before
                // "build"; the percentage is consulted only when the phases match exactly.
                num3 = string.CompareOrdinal(self._phase, obj2._phase);
                if (num3 < 0)
                  return num3;
                if (num3 > 0)
                  return num3;
                // Uses the F# generic comparer, under which an option with no value sorts before
                // one holding a number.
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(LanguagePrimitives.GenericComparer, self._percent, obj2._percent);
              }
            case 2:
              {
                var self = (Completed) this;
                var obj2 = (Completed) obj;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                var item = self.item;
                var item2 = obj2.item;
                // Ordering of two completed reloads is whatever ReloadSummary's own structural
                // comparison returns, run with the F# generic comparer.
                return item.CompareTo((object) item2, genericComparer);
              }
            case 3:
              {
                var self = (Failed) this;
                var obj2 = (Failed) obj;
                return string.CompareOrdinal(self._error, obj2._error);
              }
          }
          return 0;
        }
        else
        {
          // Different cases order by tag difference, so Queued against Failed gives 0 - 3 = -3 and
          // Failed against Running gives 3 - 1 = 2; callers should test only the sign.
          return num - num2;
        }
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if (obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
  }

  public int CompareTo(object obj)
  {
    // The cast throws InvalidCastException for an object of another type, while null passes
    // through and yields 1 from the typed overload.
    return CompareTo((WorkspaceReloadState) obj);
  }

  public int CompareTo(object obj, IComparer comp)
  {
    // Same ordering as the typed overload, except that the percentage and the summary are compared
    // with the comparer supplied by the caller.
    var obj2 = (WorkspaceReloadState) obj;
    if ((object) this != null)
    {
      if ((object) (WorkspaceReloadState) obj != null)
      {
        int num = _tag;
        int num2 = obj2._tag;
        if (num == num2)
        {
          switch (Tag)
          {
            case 0:
              break;
            case 1:
              {
                var self = (Running) this;
                WorkspaceReloadState obj3 = obj2;
                var running = (Running) obj3;
                int num3 = string.CompareOrdinal(self._phase, running._phase);
                if (num3 < 0)
                {
                  return num3;
                }
                else if (num3 > 0)
                {
                  return num3;
                }
                else
                {
                  // Here the supplied comparer decides how two optional percentages order, so a
                  // custom IComparer can change results that the typed overload would give.
                  return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, self._percent, running._percent);
                }
              }
            case 2:
              {
                var self = (Completed) this;
                WorkspaceReloadState obj3 = obj2;
                var completed = (Completed) obj3;
                var item = self.item;
                var item2 = completed.item;
                return item.CompareTo((object) item2, comp);
              }
            case 3:
              {
                var self = (Failed) this;
                WorkspaceReloadState obj3 = obj2;
                var failed = (Failed) obj3;
                // The error message is still compared ordinally; the supplied comparer is not used
                // for strings.
                return string.CompareOrdinal(self._error, failed._error);
              }
          }
          return 0;
        }
        else
        {
          return num - num2;
        }
      }
      else
      {
        return 1;
      }
    }
    else
    {
      if ((object) (WorkspaceReloadState) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
  }

  /// <summary>
  /// Mixes each case's fields into a seed equal to its tag, so values of different cases tend to
  /// hash apart, and the result stays consistent with Equals for the same comparer.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if ((object) this != null)
    {
      // Stays 0 for Queued; that case then leaves the switch and returns _tag, which is also 0.
      int num = 0;
      switch (Tag)
      {
        case 0:
          break;
        case 1:
          {
            var self = (Running) this;
            num = 1;
            // Each step adds a fixed constant, the field hash and a shift mix of the running
            // value; for Running the seed 1 contributes (1 << 6) + (1 >> 2) = 64 before the
            // percentage hash is added.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, self._percent) + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            string phase = self._phase;
            int num3;
            // A null phase hashes as 0 rather than throwing, matching equality, where two null
            // phases count as equal.
            if ((object) phase == null)
            {
              num3 = 0;
            }
            else
            {
              num3 = phase.GetHashCode();
            }

            // The phase is mixed in after the percentage, so the order of the steps matters to the
            // final number.
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            return num;
          }
        case 2:
          {
            var self = (Completed) this;
            num = 2;
            // The summary hashes itself with the same comparer, keeping this hash in step with
            // Equals(obj, comp), which also passes the comparer to the summary.
            num = -1640531527 + (self.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
          }
        case 3:
          {
            var self = (Failed) this;
            num = 3;
            int num4 = -1640531527;
            string error = self._error;
            int num5;
            if ((object) error == null)
            {
              num5 = 0;
            }
            else
            {
              num5 = error.GetHashCode();
            }

            // Traced for a null message: num is 3, num5 is 0, and the result is -1640531527 + (0 +
            // 192 + 0) = -1640531335.
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            return num;
          }
      }
      return _tag;
    }
    else
    {
      // A null reference hashes to 0, the same value Queued gets.
      return 0;
    }
  }

  public sealed override int GetHashCode()
  {
    // Uses the F# generic equality comparer so that this hash agrees with the single-argument
    // Equals.
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// True only for the same case with matching fields; for Running the phase is checked first with
  /// ordinal string equality and the percentage is compared only after it matches.
  /// </summary>
  public bool Equals(WorkspaceReloadState obj, IEqualityComparer comp)
  {
    if ((object) this != null)
    {
      if (obj != null)
      {
        int num = _tag;
        int num2 = obj._tag;
        if (num == num2)
        {
          switch (Tag)
          {
            case 0:
              break;
            case 1:
              {
                var self = (Running) this;
                var running = (Running) obj;
                if (string.Equals(self._phase, running._phase))
                {
                  // The caller's comparer decides whether two optional percentages match, for
                  // example how a NaN percentage is treated.
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, self._percent, running._percent);
                }
                else
                {
                  return false;
                }
              }
            case 2:
              {
                var item = ((Completed) this).item;
                var item2 = ((Completed) obj).item;
                return item.Equals(item2, comp);
              }
            case 3:
              {
                var self = (Failed) this;
                var failed = (Failed) obj;
                return string.Equals(self._error, failed._error);
              }
          }
          // Only Queued reaches here, and two Queued values are always equal.
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      // Two null references are equal; a null and a value are not.
      return obj == null;
    }
  }

  public bool Equals(object obj, IEqualityComparer comp)
  {
    // Any object of another type, and null, give false without a cast being tried.
    return (obj is WorkspaceReloadState _discrim_0) && Equals(_discrim_0, comp);
  }

  public bool Equals(WorkspaceReloadState obj)
  {
    if ((object) this != null)
    {
      if (obj != null)
      {
        int num = _tag;
        int num2 = obj._tag;
        if (num == num2)
        {
          switch (Tag)
          {
            case 0:
              break;
            case 1:
              {
                var self = (Running) this;
                var running = (Running) obj;
                if (string.Equals(self._phase, running._phase))
                {
                  // Compares the optional percentages with F# structural equality in its
                  // equivalence-relation form rather than with a caller-supplied comparer.
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(self._percent, running._percent);
                }
                else
                {
                  return false;
                }
              }
            case 2:
              {
                var item = ((Completed) this).item;
                var item2 = ((Completed) obj).item;
                // Relies on ReloadSummary's own equality for the completed case.
                return item.Equals(item2);
              }
            case 3:
              {
                var self = (Failed) this;
                var failed = (Failed) obj;
                return string.Equals(self._error, failed._error);
              }
          }
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        return false;
      }
    }
    else
    {
      return obj == null;
    }
  }

  public sealed override bool Equals(object obj)
  {
    // Objects of other types, and null, give false, so mixing these values with other objects in a
    // collection is harmless.
    return (obj is WorkspaceReloadState _discrim_1) && Equals(_discrim_1);
  }

  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof(WorkspaceReloadState.RunningDebugView))]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class Running : WorkspaceReloadState
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _phase;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<double> _percent;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
    [DebuggerNonUserCode]
    internal Running(string _phase, FSharpOption<double> _percent) : base(1)
    {
      this._phase = _phase;
      this._percent = _percent;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public string phase
    {
      [DebuggerNonUserCode]
      get
      {
        return _phase;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
    [DebuggerNonUserCode]
    public FSharpOption<double> percent
    {
      [DebuggerNonUserCode]
      get
      {
        return _percent;
      }
    }
  }

  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof(WorkspaceReloadState.CompletedDebugView))]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class Completed : WorkspaceReloadState
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Smi.ModelContextProtocol.Tools.ReloadSummary item;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
    [DebuggerNonUserCode]
    internal Completed(Smi.ModelContextProtocol.Tools.ReloadSummary item) : base(2)
    {
      this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
    [DebuggerNonUserCode]
    public Smi.ModelContextProtocol.Tools.ReloadSummary Item
    {
      [DebuggerNonUserCode]
      get
      {
        return item;
      }
    }
  }

  [Serializable]
  [SpecialName]
  [DebuggerTypeProxy(typeof(WorkspaceReloadState.FailedDebugView))]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class Failed : WorkspaceReloadState
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _error;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
    [DebuggerNonUserCode]
    internal Failed(string _error) : base(3)
    {
      this._error = _error;
    }

    [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
    [DebuggerNonUserCode]
    public string error
    {
      [DebuggerNonUserCode]
      get
      {
        return _error;
      }
    }
  }

  [SpecialName]
  internal class RunningDebugView
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal WorkspaceReloadState.Running _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
    [DebuggerNonUserCode]
    public RunningDebugView(WorkspaceReloadState.Running obj)
    {
      _obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public string phase
    {
      [DebuggerNonUserCode]
      get
      {
        return _obj._phase;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
    [DebuggerNonUserCode]
    public FSharpOption<double> percent
    {
      [DebuggerNonUserCode]
      get
      {
        return _obj._percent;
      }
    }
  }

  [SpecialName]
  internal class CompletedDebugView
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal WorkspaceReloadState.Completed _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
    [DebuggerNonUserCode]
    public CompletedDebugView(WorkspaceReloadState.Completed obj)
    {
      _obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
    [DebuggerNonUserCode]
    public Smi.ModelContextProtocol.Tools.ReloadSummary Item
    {
      [DebuggerNonUserCode]
      get
      {
        return _obj.item;
      }
    }
  }

  [SpecialName]
  internal class FailedDebugView
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal WorkspaceReloadState.Failed _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceReloadState))]
    [DebuggerNonUserCode]
    public FailedDebugView(WorkspaceReloadState.Failed obj)
    {
      _obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
    [DebuggerNonUserCode]
    public string error
    {
      [DebuggerNonUserCode]
      get
      {
        return _obj._error;
      }
    }
  }
}
}
