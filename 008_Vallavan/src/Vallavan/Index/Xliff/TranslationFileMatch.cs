/*
 * Models the outcome of matching a translation file as a closed set of cases told apart by an
 * integer tag. Tag 0 is the Matched subclass, which records whether the match is exclusive to the
 * containing module. Tags 1 through 5 are shared singleton instances for the other outcomes.
 * Equality, hashing and ordering check the tag first and look at the flag only for tag 0. Two
 * Matched values with the same flag are therefore equal, even though each NewMatched call returns
 * a new object.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Vallavan.Index.Xliff;

[Serializable]
public class TranslationFileMatch :
  IEquatable<TranslationFileMatch>,
  IStructuralEquatable,
  IComparable<TranslationFileMatch>,
  IComparable,
  IStructuralComparable
{
  /// <summary>
  /// 0 means Matched; 1 to 5 map to the singletons below, in the same order that ToString and the
  /// Is properties use.
  /// </summary>
  internal readonly int _tag;

  internal static readonly TranslationFileMatch _unique_ObjectNotFound = new(1);
  internal static readonly TranslationFileMatch _unique_EmptyTargetLanguage = new(2);
  internal static readonly TranslationFileMatch _unique_MismatchedTargetLanguage = new(3);
  internal static readonly TranslationFileMatch _unique_MismatchedSourceLanguage = new(4);
  internal static readonly TranslationFileMatch _unique_NotOriginal = new(5);

  internal TranslationFileMatch(int tag)
  {
    _tag = tag;
  }

  /// <summary>
  /// The public way to get a tag 0 value; the casts to Matched elsewhere rely on tag 0 values
  /// coming from the Matched constructor.
  /// </summary>
  public static TranslationFileMatch NewMatched(bool isExclusiveToContainerModule)
  {
    return new Matched(isExclusiveToContainerModule);
  }

  public bool IsMatched => Tag == 0;

  public static TranslationFileMatch ObjectNotFound => _unique_ObjectNotFound;

  public bool IsObjectNotFound => Tag == 1;

  public static TranslationFileMatch EmptyTargetLanguage => _unique_EmptyTargetLanguage;

  public bool IsEmptyTargetLanguage => Tag == 2;

  public static TranslationFileMatch MismatchedTargetLanguage => _unique_MismatchedTargetLanguage;

  public bool IsMismatchedTargetLanguage => Tag == 3;

  public static TranslationFileMatch MismatchedSourceLanguage => _unique_MismatchedSourceLanguage;

  public bool IsMismatchedSourceLanguage => Tag == 4;

  public static TranslationFileMatch NotOriginal => _unique_NotOriginal;

  public bool IsNotOriginal => Tag == 5;

  public int Tag => _tag;

  public bool IsMatch => Tag == 0;

  public override string ToString()
  {
    // An unknown tag yields an empty string instead of throwing.
    return Tag switch
    {
      0 => $"Matched {(((Matched)this).isExclusiveToContainerModule ? "true" : "false")}",
      1 => "ObjectNotFound",
      2 => "EmptyTargetLanguage",
      3 => "MismatchedTargetLanguage",
      4 => "MismatchedSourceLanguage",
      5 => "NotOriginal",
      _ => string.Empty
    };
  }

  /// <summary>
  /// Orders by tag, then, for Matched, by the flag with false before true; null sorts below every
  /// instance. For example, Matched(false) against ObjectNotFound gives 0 - 1 = -1, and
  /// Matched(true) against Matched(false) gives 1.
  /// </summary>
  public int CompareTo(TranslationFileMatch obj)
  {
    if (obj is null)
    {
      return 1;
    }

    if (_tag != obj._tag)
    {
      return _tag - obj._tag;
    }

    if (Tag == 0)
    {
      var thisExclusive = ((Matched)this)._isExclusiveToContainerModule;
      var otherExclusive = ((Matched)obj)._isExclusiveToContainerModule;
      return (thisExclusive ? 1 : 0) - (otherExclusive ? 1 : 0);
    }

    return 0;
  }

  public int CompareTo(object obj)
  {
    // The cast throws InvalidCastException for an argument of another type; null passes the cast
    // and compares as 1. The comparer overload below ignores its comparer in the same way.
    return CompareTo((TranslationFileMatch)obj);
  }

  public int CompareTo(object obj, IComparer comp)
  {
    return CompareTo((TranslationFileMatch)obj);
  }

  public int GetHashCode(IEqualityComparer comp)
  {
    if (Tag == 0)
    {
      var matched = (Matched)this;
      // Matched hashes to -1640531527, plus 1 when exclusive, and the other cases hash to their
      // tag, so the seven distinct values get seven distinct hashes.
      return -1640531527 + (matched._isExclusiveToContainerModule ? 1 : 0);
    }

    return _tag;
  }

  /// <summary>
  /// Sealed together with Equals(object), so a subclass cannot make hashing and equality disagree.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return GetHashCode(EqualityComparer.Default);
  }

  public bool Equals(TranslationFileMatch obj, IEqualityComparer comp)
  {
    return Equals(obj);
  }

  public bool Equals(object obj, IEqualityComparer comp)
  {
    return obj is TranslationFileMatch other && Equals(other, comp);
  }

  public bool Equals(TranslationFileMatch obj)
  {
    if (obj is null)
    {
      return false;
    }

    if (_tag != obj._tag)
    {
      return false;
    }

    if (Tag == 0)
    {
      return ((Matched)this)._isExclusiveToContainerModule == ((Matched)obj)._isExclusiveToContainerModule;
    }

    return true;
  }

  public sealed override bool Equals(object obj)
  {
    return obj is TranslationFileMatch other && Equals(other);
  }

  private sealed class EqualityComparer : IEqualityComparer
  {
    /// <summary>
    /// The shared instance that GetHashCode() passes in; it defers to object.Equals and to each
    /// object's own GetHashCode, with null hashing to 0.
    /// </summary>
    public static readonly EqualityComparer Default = new();

    public new bool Equals(object x, object y)
    {
      return object.Equals(x, y);
    }

    public int GetHashCode(object obj)
    {
      return obj?.GetHashCode() ?? 0;
    }
  }

  [Serializable]
  [DebuggerTypeProxy(typeof(MatchedDebugView))]
  public class Matched : TranslationFileMatch
  {
    internal readonly bool _isExclusiveToContainerModule;

    internal Matched(bool isExclusiveToContainerModule) : base(0)
    {
      _isExclusiveToContainerModule = isExclusiveToContainerModule;
    }

    public bool isExclusiveToContainerModule => _isExclusiveToContainerModule;
  }

  internal class MatchedDebugView
  {
    internal Matched _obj;

    public MatchedDebugView(Matched obj)
    {
      _obj = obj;
    }

    public bool isExclusiveToContainerModule => _obj._isExclusiveToContainerModule;
  }
}
