/*
 * Models a module search filter as a tagged union with four cases, tags 0 to 3: match everything,
 * a regex on text fields, an inclusive version interval, or both together. Parse turns a raw
 * expression into one of these cases, and Accept then tests each module's publisher, name, version
 * string, id and parsed version against it. Equality and hashing first compare the tag and then
 * the fields of the case. The nested classes hold each case's data, and the debug views let a
 * debugger show it.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Filters;
using Support;

namespace Vallavan.Syntax {
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public partial class ModuleSearchFilter : IEquatable<ModuleSearchFilter>, System.Collections.IStructuralEquatable {

	internal static int initState;

	/// <summary>
	/// A single shared instance with tag 0 carries no fields, so All always returns this same
	/// object rather than allocating a new one.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly ModuleSearchFilter _unique_All = new ModuleSearchFilter(0);
	public static ModuleSearchFilter All => _unique_All;
	public bool IsAll => Tag == 0;

	public static ModuleSearchFilter NewTextOnly(Regex _regex) =>
		new TextOnly(_regex);
	public bool IsTextOnly => Tag == 1;

	public static ModuleSearchFilter NewVersionOnly(FSharpOption<Version> _lower, FSharpOption<Version> _upper) =>
		new VersionOnly(_lower, _upper);
	public bool IsVersionOnly => Tag == 2;

	public static ModuleSearchFilter NewTextAndVersion(Regex _regex, FSharpOption<Version> _lower, FSharpOption<Version> _upper) =>
		new TextAndVersion(_regex, _lower, _upper);
	public bool IsTextAndVersion => Tag == 3;

	/// <summary>
	/// Case discriminator, set only through the constructor; TextOnly, VersionOnly and
	/// TextAndVersion pass 1, 2 and 3. Accept and Equals cast by this value, so it must agree with
	/// the runtime subclass.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int _tag;
	public int Tag => _tag;

	static ModuleSearchFilter() {
		ModuleSearchFilterInitializer.ModuleSearchFilterInitState = 0;
	}

	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
	internal ModuleSearchFilter(int _tag) {
		this._tag = _tag;
	}

	/// <summary>
	/// Backs the DebuggerDisplay attribute by running F# structured "%A" formatting over the whole
	/// object, case fields included.
	/// </summary>
	internal object __DebugDisplay() =>
		ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleSearchFilter, string>>(new PrintfFormat<FSharpFunc<ModuleSearchFilter, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

	/// <summary>
	/// Lists this object's members by name. The text is for reading, not for parsing.
	/// </summary>
	public override string ToString() =>
		$"ModuleSearchFilter {{ Tag = {this.Tag} }}";

	/// <summary>
	/// Null-guarded wrapper that hands hashing to ModuleSearchFilterOperations with the caller's
	/// comparer.
	/// </summary>
	public int GetHashCode(System.Collections.IEqualityComparer comp) =>
		this == null ? 0 : ModuleSearchFilterOperations.GetHashWithComparer(comp, this, null);

	/// <summary>
	/// The parameterless hash uses F#'s generic equality comparer, so hashing follows structural
	/// rules.
	/// </summary>
	public sealed override int GetHashCode() => GetHashCode((System.Collections.IEqualityComparer)LanguagePrimitives.GenericEqualityComparer);

	/// <summary>
	/// A null argument never equals a live instance; otherwise the comparison of case fields is
	/// delegated to ModuleSearchFilterOperations.
	/// </summary>
	public bool Equals(ModuleSearchFilter obj, System.Collections.IEqualityComparer comp) =>
		this == null ? obj is null : (!(obj is null) && ModuleSearchFilterOperations.EqualsWithComparer(this, obj, comp, null));

	public bool Equals(object obj, System.Collections.IEqualityComparer comp) =>
		obj is ModuleSearchFilter other && Equals(other, comp);

	public sealed override bool Equals(object obj) =>
		obj is ModuleSearchFilter other && Equals(other);

	/// <summary>
	/// Dispatches on Tag. Tag 1 accepts if the regex matches any of publisher, name, versionString
	/// or moduleId. Tag 2 rejects a module with no parsed version, since F# None is null here, and
	/// otherwise checks the range. Tag 3 needs both a text match and an in-range version. Tag 0 and
	/// any other tag accept everything. Example: VersionOnly(lower 1.0, upper None) accepts version
	/// 2.3 and rejects a module whose version is None.
	/// </summary>
	public bool Accept(FSharpOption<Version> version, string publisher, string name, string versionString, string moduleId) =>
		Tag switch {
			1 => ((TextOnly)this) switch { TextOnly { _regex: var regex } => regex.IsMatch(publisher) || regex.IsMatch(name) || regex.IsMatch(versionString) || regex.IsMatch(moduleId) },
			2 => version is null ? false : ((VersionOnly)this) switch { VersionOnly { _upper: var upper, _lower: var lower } => version is { Value: var version2 } && isVersionInRange(version2, lower, upper) },
			3 => ((TextAndVersion)this) switch { TextAndVersion { _upper: var upper, _regex: var regex, _lower: var lower } => isTextMatch(regex, publisher, name, moduleId) switch { true => version switch { { Value: var version2 } when version is not null => isVersionInRange(version2, lower, upper), _ => false }, _ => false } },
			_ => true
		};

	/// <summary>
	/// Null, empty or whitespace-only input yields All. Otherwise the trimmed text decides the
	/// case. If it matches versionIntervalPattern, ParseFilter builds the version-bearing case. If
	/// not, the whole text becomes a TextOnly regex, with ignoreCase defaulting to true and
	/// compiled to false. For example, "  foo " is searched as "foo".
	/// </summary>
	public static ModuleSearchFilter Parse(string expression, TextSearchKind kind, [OptionalArgument] FSharpOption<bool> ignoreCase, [OptionalArgument] FSharpOption<bool> compiled) {
		if (string.IsNullOrWhiteSpace(expression))
			return All;
		string expression2 = expression.Trim();
		Match versionMatch = versionIntervalPattern.Match(expression2);
		return versionMatch.Success
			? ModuleSearchFilterOperations.ParseFilter(kind, ignoreCase, compiled, expression2, versionMatch, null)
			: NewTextOnly(TextSearchPattern.Regex(kind, expression2, FSharpOption<bool>.Some(Operators.DefaultArg(ignoreCase, true)), FSharpOption<bool>.Some(Operators.DefaultArg(compiled, false))));
	}
	/// <summary>
	/// Version.TryParse needs at least major.minor, so a bare major number such as "3" fails. When
	/// the string is non-empty and has no dot, it is retried as "3.0". Text that still fails, or
	/// that already contains a dot like "3.x", gives None.
	/// </summary>
	internal static FSharpOption<Version> tryParseVersion(string s) =>
		Version.TryParse(s, out var version) ? FSharpOption<Version>.Some(version) : s.Length switch {
			> 0 when s.IndexOf('.') < 0 => Version.TryParse(s + ".0", out var version2) ? FSharpOption<Version>.Some(version2) : null,
			_ => null
		};

	/// <summary>
	/// Both bounds are inclusive, and a None bound leaves that side open. Version compares missing
	/// components as lower. So with upper 2.0, version 2.0 passes but 2.0.0 and 2.0.1 fail, because
	/// their build component 0 or 1 is greater than the missing build of 2.0.
	/// </summary>
	internal static bool isVersionInRange(Version version, FSharpOption<Version> lower, FSharpOption<Version> upper) =>
		(lower is null || version >= lower.Value) && (upper is null || version <= upper.Value);

	/// <summary>
	/// Unlike the TextOnly branch of Accept, the version string is not searched here. In the
	/// combined case, the version is judged only by the interval.
	/// </summary>
	internal static bool isTextMatch(Regex regex, string publisher, string name, string moduleId) =>
		regex.IsMatch(publisher) || regex.IsMatch(name) || regex.IsMatch(moduleId);

	/// <summary>
	/// Instances are equal only when their tags are equal. After that, the fields of that case are
	/// compared with F# ER equality. Regex does not override Equals, so two filters built from the
	/// same pattern as separate Regex objects are unequal.
	/// </summary>
	public bool Equals(ModuleSearchFilter obj) => this == null ? obj is null : !(obj is null) && _tag == obj._tag && Tag switch {
		0 => true,
		1 when ((TextOnly)this) is TextOnly { _regex: var _regex } lhs && ((TextOnly)obj) is TextOnly { _regex: var _regex2 } rhs => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_regex, _regex2),
		2 when ((VersionOnly)this) is VersionOnly { _upper: var _upper, _lower: var _lower } lhs2 && ((VersionOnly)obj) is VersionOnly { _upper: var _upper2, _lower: var _lower2 } rhs2 => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_lower, _lower2) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_upper, _upper2),
		_ when ((TextAndVersion)this) is TextAndVersion { _upper: var _upper3, _regex: var _regex3, _lower: var _lower3 } lhs3 && ((TextAndVersion)obj) is TextAndVersion { _upper: var _upper4, _regex: var _regex4, _lower: var _lower4 } rhs3 => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_regex3, _regex4) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_lower3, _lower4) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_upper3, _upper4) : false : false,
		_ => true
	};

	/// <summary>
	/// Case 1 holds only the compiled search regex.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(TextOnlyDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class TextOnly : ModuleSearchFilter {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Regex _regex;
		public Regex regex => _regex;
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
		internal TextOnly(Regex _regex) : base(1) {
			this._regex = _regex;
		}
	}
	/// <summary>
	/// Case 2 holds an optional lower and upper bound; a None bound means no limit on that side.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(VersionOnlyDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class VersionOnly : ModuleSearchFilter {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<Version> _lower;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<Version> _upper;
		public FSharpOption<Version> lower => _lower;
		public FSharpOption<Version> upper => _upper;
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
		internal VersionOnly(FSharpOption<Version> _lower, FSharpOption<Version> _upper) : base(2) {
			this._lower = _lower;
			this._upper = _upper;
		}
	}
	/// <summary>
	/// Case 3 requires both a regex match on publisher, name or id and a version inside the bounds.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(TextAndVersionDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class TextAndVersion : ModuleSearchFilter {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Regex _regex;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<Version> _lower;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<Version> _upper;
		public Regex regex => _regex;
		public FSharpOption<Version> lower => _lower;
		public FSharpOption<Version> upper => _upper;
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
		internal TextAndVersion(Regex _regex, FSharpOption<Version> _lower, FSharpOption<Version> _upper) : base(3) {
			this._regex = _regex;
			this._lower = _lower;
			this._upper = _upper;
		}
	}

	/// <summary>
	/// The case fields are hidden from the debugger, so this proxy shows them again under their
	/// public names when a TextOnly is inspected.
	/// </summary>
	internal class TextOnlyDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TextOnly _obj;
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
		public TextOnlyDebugView(TextOnly obj) {
			_obj = obj;
		}
		public Regex regex => _obj._regex;
	}
	/// <summary>
	/// Debugger proxy for VersionOnly that exposes both bounds, either of which may be None.
	/// </summary>
	internal class VersionOnlyDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal VersionOnly _obj;
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
		public VersionOnlyDebugView(VersionOnly obj) {
			_obj = obj;
		}
		public FSharpOption<Version> lower => _obj._lower;
		public FSharpOption<Version> upper => _obj._upper;
	}
	/// <summary>
	/// Debugger proxy for TextAndVersion that exposes the regex and both bounds.
	/// </summary>
	internal class TextAndVersionDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal TextAndVersion _obj;
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleSearchFilter))]
		public TextAndVersionDebugView(TextAndVersion obj) {
			_obj = obj;
		}
		public Regex regex => _obj._regex;
		public FSharpOption<Version> lower => _obj._lower;
		public FSharpOption<Version> upper => _obj._upper;
	}
}
}
