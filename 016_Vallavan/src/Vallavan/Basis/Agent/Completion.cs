/*
 * Defines two tagged unions for agent code: Completion<T> records how a calculation ended (a
 * value, an exception, or cancellation), and AgentCancellation says whether an operation uses the
 * ambient post token or a specific CancellationToken. Completion<T> keeps its case in an integer
 * tag. AgentCancellation keeps its case in the runtime subclass. Each reads its payload fields
 * only for the case that carries them. Equality and hashing compare the case first and then the
 * payload through F#'s LanguagePrimitives helpers, so separately built values with the same case
 * and payload compare equal. Debugger displays and ToString go through F# structured printf
 * formatting.
 */
namespace Vallavan.Basis.Agent {
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Microsoft.FSharp.Core;

	/// <summary>Outcome of a calculation: a resolved value, an error, or cancellation.</summary>
	/// <typeparam name="T">The underlying "Ok", or resolved value of the calculation.</typeparam>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	[Struct]
	[RequireQualifiedAccess]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
	internal readonly struct Completion<T> : IEquatable<Completion<T>>, IStructuralEquatable {

		/// <summary>
		/// Meaningful only when _tag is 0; for Error and Canceled values it holds default(T).
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly T _result;
		/// <summary>
		/// Set only by NewError; null for Ok and Canceled values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Exception _error;
		/// <summary>
		/// Case number: 0 Ok, 1 Error, 2 Canceled. Because default(Completion&lt;T&gt;) leaves this
		/// at 0, an uninitialized value reads as Ok carrying default(T).
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;

		/// <summary>
		/// Builds the Ok case; the error slot stays null.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase, 0), DebuggerNonUserCode]
		internal static Completion<T> NewOk(T _result) => new(0, _result, null);
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal bool IsOk => _tag is 0;
		/// <summary>
		/// Builds the Error case with default(T) in the result slot; the exception is stored as
		/// given, so a null argument still yields IsError true.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase, 1), DebuggerNonUserCode]
		internal static Completion<T> NewError(Exception _error) => new(1, default, _error);
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal bool IsError => _tag is 1;
		/// <summary>
		/// Returns a fresh value on each read; all Canceled values are equal because Equals stops
		/// at the tag for case 2.
		/// </summary>
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Completion<T> Canceled {
			[CompilationMapping(SourceConstructFlags.UnionCase, 2), DebuggerNonUserCode]
			get => new(2);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal bool IsCanceled => _tag is 2;
		/// <summary>
		/// Returns the stored field without checking the tag, so reading it on an Error or Canceled
		/// value gives default(T) rather than failing.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
		internal T result => _result;
		/// <summary>
		/// Also unchecked: null for Ok and Canceled values.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
		internal Exception error => _error;

		/// <summary>
		/// Sets only the tag and leaves both payload fields at their defaults; Canceled uses it
		/// with tag 2.
		/// </summary>
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Completion<>)), DebuggerNonUserCode]
		internal Completion(int _tag) => this._tag = _tag;

		/// <summary>
		/// Shared by NewOk and NewError; each caller passes the tag that matches the payload it
		/// fills.
		/// </summary>
		private Completion(int _tag, T _result, Exception _error) {
			this._tag = _tag;
			this._result = _result;
			this._error = _error;
		}

		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int Tag => _tag;

		/// <summary>
		/// Backs the DebuggerDisplay attribute, rendering the value with F#'s %A structured format.
		/// </summary>
		[SpecialName, DebuggerNonUserCode]
		internal string __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(
			new PrintfFormat<FSharpFunc<Completion<T>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Completion<T>, string>, Unit, string, string, Completion<T>>("%+A")).Invoke(this);
		/// <summary>
		/// Mixes the case into the payload hash. For Error, num is 1, so (1 &lt;&lt; 6) + (1
		/// &gt;&gt; 2) adds 64; for Ok the shift term is 0. Canceled has no payload and always
		/// hashes to 2.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) {
			if (_tag is 2) return 2;
			if (_tag is 1) {
				var num = 1;
				// For example, an Error whose exception hashes to h gives -1640531527 + h + 64.
				return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _error) + ((num << 6) + (num >> 2)));
			}
			var num2 = 0;
			// Any tag other than 1 or 2 lands here and hashes the result slot.
			return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _result) + ((num2 << 6) + (num2 >> 2)));
		}
		/// <summary>
		/// Uses F#'s GenericEqualityComparer so the parameterless hash lines up with the structural
		/// Equals overloads.
		/// </summary>
		public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		/// <summary>
		/// Different tags are never equal, so an Ok holding default(T) never matches a Canceled
		/// value even though both have default payload slots.
		/// </summary>
		internal bool Equals(Completion<T> obj, IEqualityComparer comp) {
			if (_tag != obj._tag) return false;
			// Canceled carries nothing more to compare.
			if (_tag is 2) return true;
			return _tag is 0
				? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _result, obj._result)
				: LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _error, obj._error);
		}
		/// <summary>
		/// Returns false for null or any boxed value that is not a Completion&lt;T&gt;.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) => obj is Completion<T> c && Equals(c, comp);
		/// <summary>
		/// Same tag-then-payload order as the comparer overload, but compares payloads with F#'s
		/// default generic equality instead of a supplied comparer.
		/// </summary>
		public bool Equals(Completion<T> obj) {
			if (_tag != obj._tag) return false;
			if (_tag is 2) return true;
			return _tag is 0
				? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_result, obj._result)
				: LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_error, obj._error);
		}
		/// <summary>
		/// Boxed counterpart; unboxes a copy and delegates to Equals(Completion&lt;T&gt;).
		/// </summary>
		public override bool Equals(object obj) => obj is Completion<T> c && Equals(c);
	}

/// <summary>
/// Which cancellation token an agent operation uses: the ambient post token or an explicit one.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class AgentCancellation : IEquatable<AgentCancellation>, IStructuralEquatable {
  /// <summary>
  /// One instance shared by every read of AmbientPostToken; the ambient case carries no data, so
  /// one object serves all callers.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly AgentCancellation _unique_AmbientPostToken = new _AmbientPostToken();

  /// <summary>
  /// The internal constructor stops code outside this assembly from deriving new cases; the shown
  /// cases are _AmbientPostToken and Explicit.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AgentCancellation)), DebuggerNonUserCode] internal AgentCancellation() { } // end of constructor

  [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public static AgentCancellation AmbientPostToken {
    [CompilationMapping(SourceConstructFlags.UnionCase, 0), DebuggerNonUserCode]
    get => _unique_AmbientPostToken;
  }
  /// <summary>
  /// Type test, so any _AmbientPostToken instance counts, not only the shared one.
  /// </summary>
  [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsAmbientPostToken => this is _AmbientPostToken;
  /// <summary>
  /// Allocates a new Explicit on each call; two of them wrapping equal tokens still compare equal.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 1), DebuggerNonUserCode]
  public static AgentCancellation NewExplicit(System.Threading.CancellationToken item) => new Explicit(item);

  [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsExplicit => this is Explicit;
  /// <summary>
  /// Derived from the runtime type: Explicit is 1 and every other subclass reports 0.
  /// </summary>
  [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int Tag => this is Explicit ? 1 : 0;

  [SpecialName, DebuggerNonUserCode]
  internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString((PrintfFormat<FSharpFunc<AgentCancellation, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<AgentCancellation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString((PrintfFormat<FSharpFunc<AgentCancellation, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<AgentCancellation, string>, Unit, string, string, AgentCancellation>("%+A")).Invoke(this);
  /// <summary>
  /// Ambient values hash to their tag, 0. Explicit adds num = 1's shift term, (1 &lt;&lt; 6) + (1
  /// &gt;&gt; 2) = 64, to -1640531527 and the token's hash.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this is Explicit token) {
      var num = 1;
      return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, token.item) + ((num << 6) + (num >> 2)));
    }
    return this.Tag;
  }
  /// <summary>
  /// Sealed so the nested cases cannot replace the shared hashing and equality.
  /// </summary>
  public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// A null obj gives false. Otherwise the tags must match, and tokens are compared only when both
  /// sides are Explicit, so any two ambient values are equal.
  /// </summary>
  public bool Equals(AgentCancellation obj, IEqualityComparer comp) => this != null ? obj != null ? this.Tag == obj.Tag && (this is Explicit self && obj is Explicit other ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, self.item, other.item) : true) : false : obj == null;
  /// <summary>
  /// Arguments that are not AgentCancellation, including null, give false.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => obj is AgentCancellation c && Equals(c, comp);
  /// <summary>
  /// Same rules as the comparer overload, using F#'s default generic equality on the tokens.
  /// </summary>
  public bool Equals(AgentCancellation obj) => this != null ? obj != null ? this.Tag == obj.Tag && (this is Explicit self && obj is Explicit other ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(self.item, other.item) : true) : false : obj == null;
  public sealed override bool Equals(object obj) => obj is AgentCancellation c && Equals(c);

  /// <summary>
  /// Payload-free case; normally reached through the shared AmbientPostToken instance rather than
  /// constructed directly.
  /// </summary>
  [Serializable, DebuggerTypeProxy(typeof(AmbientPostTokenDebugProxy)), DebuggerDisplay("{__DebugDisplay(),nq}"), SpecialName]
  internal class _AmbientPostToken : AgentCancellation {
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AgentCancellation)), DebuggerNonUserCode] internal _AmbientPostToken() : base() { } // end of constructor
  } // end of class _AmbientPostToken : AgentCancellation

  [Serializable, DebuggerTypeProxy(typeof(ExplicitDebugProxy)), DebuggerDisplay("{__DebugDisplay(),nq}"), SpecialName]
  public class Explicit : AgentCancellation {
    /// <summary>
    /// The token supplied to NewExplicit; it is readonly, so an Explicit value never changes which
    /// token it names.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly System.Threading.CancellationToken item;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AgentCancellation)), DebuggerNonUserCode]
    internal Explicit(System.Threading.CancellationToken item) {
      this.item = item;
    } // end of constructor

    /// <summary>
    /// Public read of the wrapped token; callers reach it by matching on Explicit or checking
    /// IsExplicit first.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
    public System.Threading.CancellationToken Item => item;
  } // end of class Explicit : AgentCancellation

  /// <summary>
  /// Debugger view for the ambient case; it holds the object but exposes no members, since the case
  /// has no data.
  /// </summary>
  [SpecialName]
  internal class AmbientPostTokenDebugProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal AgentCancellation._AmbientPostToken _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AgentCancellation)), DebuggerNonUserCode]
    public AmbientPostTokenDebugProxy(AgentCancellation._AmbientPostToken obj) {
      _obj = obj;
    } // end of constructor
  } // end of class AmbientPostTokenDebugProxy

  /// <summary>
  /// Debugger view for Explicit, showing the wrapped token as Item.
  /// </summary>
  [SpecialName]
  internal class ExplicitDebugProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal AgentCancellation.Explicit _obj;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AgentCancellation)), DebuggerNonUserCode]
    public ExplicitDebugProxy(AgentCancellation.Explicit obj) {
      _obj = obj;
    } // end of constructor

    /// <summary>
    /// Reads the token through the held Explicit instance.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
    public System.Threading.CancellationToken Item => _obj.item;
  } // end of class ExplicitDebugProxy
} // end of class AgentCancellation : System.IEquatable<AgentCancellation>, System.Collections.IStructuralEquatable
}
