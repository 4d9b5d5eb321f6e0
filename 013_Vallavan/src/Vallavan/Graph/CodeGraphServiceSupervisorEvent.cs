/*
 * Immutable record that pairs a supervised graph service's id with one of its status-change
 * events, using F#-style structural equality and hashing. Two instances are equal when both the id
 * and the event compare equal, with or without a supplied comparer.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
namespace Vallavan.Graph;

[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class CodeGraphServiceSupervisorEvent
  : IEquatable<CodeGraphServiceSupervisorEvent>
  , IStructuralEquatable
{
  internal CodeGraphServiceId supervisedServiceId;
  internal CodeGraphStatusChangedEvent statusChangedEvent;
  public CodeGraphServiceSupervisorEvent(CodeGraphServiceId serviceId, CodeGraphStatusChangedEvent @event)
  {
    supervisedServiceId = serviceId;
    statusChangedEvent = @event;
  }
  public CodeGraphServiceId ServiceId => supervisedServiceId;
  public CodeGraphStatusChangedEvent Event => statusChangedEvent;
  /// <summary>
  /// Formats the whole record with the F# %+A printer, which includes field names.
  /// </summary>
  public override string ToString()
  {
    return ExtraTopLevelOperators.PrintFormatToString(
      new PrintfFormat<FSharpFunc<CodeGraphServiceSupervisorEvent, string>, Unit, string, string, CodeGraphServiceSupervisorEvent>("%+A"))
      .Invoke(this);
  }
  public int GetHashCode(IEqualityComparer comp)
  {
    int hash = 0;
    // Fields are folded into the hash in a fixed order, event first and then id. Tracing from 0:
    // after the event step hash is the constant plus the event hash, and the id step then adds the
    // id hash to a shifted mix of that value.
    hash = -1640531527 + (statusChangedEvent.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (supervisedServiceId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
    return hash;
  }
  public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// A null argument is unequal; otherwise the id is compared first and the event is checked only
  /// if the ids match.
  /// </summary>
  public bool Equals(CodeGraphServiceSupervisorEvent? obj, IEqualityComparer comp)
  {
    if (obj is null) return false;
    return supervisedServiceId.Equals(obj.supervisedServiceId, comp)
      && statusChangedEvent.Equals(obj.statusChangedEvent, comp);
  }
  /// <summary>
  /// Any object that is not this record type, null included, compares unequal.
  /// </summary>
  public bool Equals(object? obj, IEqualityComparer comp)
  {
    return obj is CodeGraphServiceSupervisorEvent other && Equals(other, comp);
  }
  public bool Equals(CodeGraphServiceSupervisorEvent? obj)
  {
    if (obj is null) return false;
    return supervisedServiceId.Equals(obj.supervisedServiceId)
      && statusChangedEvent.Equals(obj.statusChangedEvent);
  }
  public override bool Equals(object? obj)
  {
    return obj is CodeGraphServiceSupervisorEvent other && Equals(other);
  }
}
