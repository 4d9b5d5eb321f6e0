/*
 * Represents a closed set of thirteen environment-variable keys as a union with no payload. Each
 * case is one shared instance identified by an integer tag from 0 to 12. Static properties hand
 * out those shared instances, and the Is properties, Default and ToString all branch on the tag.
 * Equality, hashing and ordering also reduce to the tag, so two instances with the same tag act as
 * equal even when they are different objects.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
[RequireQualifiedAccess]
public sealed class EnvironmentVar : IEquatable<EnvironmentVar>, IStructuralEquatable, IComparable<EnvironmentVar>, IComparable, IStructuralComparable {

	/// <summary>
	/// The only state of an instance; every member below is derived from it.
	/// </summary>
	internal readonly int _tag;

	/// <summary>
	/// One cached instance per case is created when the type initializes, so each public property
	/// returns the same object every time.
	/// </summary>
	internal static readonly EnvironmentVar _unique_PRISM_AL_CONTINUOUS_INTEGRATION = new EnvironmentVar(0);
	internal static readonly EnvironmentVar _unique_PRISM_AL_SEND_TELEMETRY = new EnvironmentVar(1);
	internal static readonly EnvironmentVar _unique_PRISM_AL_OPEN_TELEMETRY_CONSENT = new EnvironmentVar(2);
	internal static readonly EnvironmentVar _unique_PRISM_AL_DELETE_TEMP_GRAPH_FILES = new EnvironmentVar(3);
	internal static readonly EnvironmentVar _unique_PRISM_AL_PACKAGE_CACHE_PATH = new EnvironmentVar(4);
	internal static readonly EnvironmentVar _unique_PRISM_AL_USER_SETTINGS_PATH = new EnvironmentVar(5);
	internal static readonly EnvironmentVar _unique_PRISM_AL_PACKAGE_RESOLUTION_DEPTH = new EnvironmentVar(6);
	internal static readonly EnvironmentVar _unique_PRISM_AL_RESOLVING_MODULES_USING_PACKAGE_CACHE = new EnvironmentVar(7);
	internal static readonly EnvironmentVar _unique_PRISM_AL_AUTOMATION_PIPE = new EnvironmentVar(8);
	internal static readonly EnvironmentVar _unique_PRISM_AL_THEME = new EnvironmentVar(9);
	internal static readonly EnvironmentVar _unique_PRISM_AL_CULTURE = new EnvironmentVar(10);
	internal static readonly EnvironmentVar _unique_PRISM_AL_LICENSE_NOW = new EnvironmentVar(11);
	internal static readonly EnvironmentVar _unique_PRISM_AL_CODE_GRAPH_FAULT = new EnvironmentVar(12);

	/// <summary>
	/// There is no range check here: a tag outside 0–12 matches no Is property, and ToString's
	/// fallback arm names it PRISM_AL_CODE_GRAPH_FAULT.
	/// </summary>
	internal EnvironmentVar(int _tag) {
		this._tag = _tag;
	}

	public static EnvironmentVar PRISM_AL_CONTINUOUS_INTEGRATION => _unique_PRISM_AL_CONTINUOUS_INTEGRATION;
	public bool IsPRISM_AL_CONTINUOUS_INTEGRATION => Tag == 0;

	public static EnvironmentVar PRISM_AL_SEND_TELEMETRY => _unique_PRISM_AL_SEND_TELEMETRY;
	public bool IsPRISM_AL_SEND_TELEMETRY => Tag == 1;

	public static EnvironmentVar PRISM_AL_OPEN_TELEMETRY_CONSENT => _unique_PRISM_AL_OPEN_TELEMETRY_CONSENT;
	public bool IsPRISM_AL_OPEN_TELEMETRY_CONSENT => Tag == 2;


	public static EnvironmentVar PRISM_AL_DELETE_TEMP_GRAPH_FILES => _unique_PRISM_AL_DELETE_TEMP_GRAPH_FILES;
	public bool IsPRISM_AL_DELETE_TEMP_GRAPH_FILES => Tag == 3;

	public static EnvironmentVar PRISM_AL_PACKAGE_CACHE_PATH => _unique_PRISM_AL_PACKAGE_CACHE_PATH;
	public bool IsPRISM_AL_PACKAGE_CACHE_PATH => Tag == 4;

	public static EnvironmentVar PRISM_AL_USER_SETTINGS_PATH => _unique_PRISM_AL_USER_SETTINGS_PATH;
	public bool IsPRISM_AL_USER_SETTINGS_PATH => Tag == 5;


	public static EnvironmentVar PRISM_AL_PACKAGE_RESOLUTION_DEPTH => _unique_PRISM_AL_PACKAGE_RESOLUTION_DEPTH;
	public bool IsPRISM_AL_PACKAGE_RESOLUTION_DEPTH => Tag == 6;

	public static EnvironmentVar PRISM_AL_RESOLVING_MODULES_USING_PACKAGE_CACHE => _unique_PRISM_AL_RESOLVING_MODULES_USING_PACKAGE_CACHE;
	public bool IsPRISM_AL_RESOLVING_MODULES_USING_PACKAGE_CACHE => Tag == 7;


	public static EnvironmentVar PRISM_AL_AUTOMATION_PIPE => _unique_PRISM_AL_AUTOMATION_PIPE;
	public bool IsPRISM_AL_AUTOMATION_PIPE => Tag == 8;

	public static EnvironmentVar PRISM_AL_THEME => _unique_PRISM_AL_THEME;
	public bool IsPRISM_AL_THEME => Tag == 9;

	public static EnvironmentVar PRISM_AL_CULTURE => _unique_PRISM_AL_CULTURE;
	public bool IsPRISM_AL_CULTURE => Tag == 10;


	public static EnvironmentVar PRISM_AL_LICENSE_NOW => _unique_PRISM_AL_LICENSE_NOW;
	public bool IsPRISM_AL_LICENSE_NOW => Tag == 11;


	public static EnvironmentVar PRISM_AL_CODE_GRAPH_FAULT => _unique_PRISM_AL_CODE_GRAPH_FAULT;
	public bool IsPRISM_AL_CODE_GRAPH_FAULT => Tag == 12;

	public int Tag => _tag;

	/// <summary>
	/// True only for tags 1–3 (SEND_TELEMETRY, OPEN_TELEMETRY_CONSENT, DELETE_TEMP_GRAPH_FILES);
	/// every other key yields false.
	/// </summary>
	public bool Default => Tag switch {
		1 => true,
		2 => true,
		3 => true,
		_ => false
	};

	/// <summary>
	/// nameof yields the case names exactly as declared; the discard arm covers tag 12 and any
	/// other unlisted tag.
	/// </summary>
	public override string ToString() => Tag switch {
		0 => nameof(PRISM_AL_CONTINUOUS_INTEGRATION),
		1 => nameof(PRISM_AL_SEND_TELEMETRY),
		2 => nameof(PRISM_AL_OPEN_TELEMETRY_CONSENT),
		3 => nameof(PRISM_AL_DELETE_TEMP_GRAPH_FILES),
		4 => nameof(PRISM_AL_PACKAGE_CACHE_PATH),
		5 => nameof(PRISM_AL_USER_SETTINGS_PATH),
		6 => nameof(PRISM_AL_PACKAGE_RESOLUTION_DEPTH),
		7 => nameof(PRISM_AL_RESOLVING_MODULES_USING_PACKAGE_CACHE),
		8 => nameof(PRISM_AL_AUTOMATION_PIPE),
		9 => nameof(PRISM_AL_THEME),
		10 => nameof(PRISM_AL_CULTURE),
		11 => nameof(PRISM_AL_LICENSE_NOW),
		_ => nameof(PRISM_AL_CODE_GRAPH_FAULT)
	};

	/// <summary>
	/// Ordering follows declaration order, and null sorts before every instance. For example, THEME
	/// (9) against CULTURE (10) gives 9 − 10 = −1. With tags limited to 0–12 the subtraction cannot
	/// overflow.
	/// </summary>
	public int CompareTo(EnvironmentVar obj) {
		if (obj is null) {
			return 1;
		}
		return _tag == obj._tag ? 0 : _tag - obj._tag;
	}

	/// <summary>
	/// The cast throws InvalidCastException for a non-null object of another type. Null casts to
	/// null and returns 1.
	/// </summary>
	public int CompareTo(object obj) {
		return CompareTo((EnvironmentVar)obj);
	}

	/// <summary>
	/// The comparer argument is ignored; ordering is the same tag order as above.
	/// </summary>
	public int CompareTo(object obj, IComparer comp) {
		return CompareTo((EnvironmentVar)obj);
	}

	/// <summary>
	/// Matches the tag-only equality, so equal instances always hash alike under any comparer.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp) {
		return _tag;
	}

	public override int GetHashCode() {
		return _tag;
	}

	/// <summary>
	/// The comparer is unused; a null argument gives false.
	/// </summary>
	public bool Equals(EnvironmentVar obj, IEqualityComparer comp) {
		return obj is not null && _tag == obj._tag;
	}

	public bool Equals(object obj, IEqualityComparer comp) {
		return obj is EnvironmentVar other && Equals(other, comp);
	}

	public bool Equals(EnvironmentVar obj) {
		return obj is not null && _tag == obj._tag;
	}

	/// <summary>
	/// The type pattern returns false for null or another type instead of throwing, unlike
	/// CompareTo(object).
	/// </summary>
	public override bool Equals(object obj) {
		return obj is EnvironmentVar other && Equals(other);
	}
}
