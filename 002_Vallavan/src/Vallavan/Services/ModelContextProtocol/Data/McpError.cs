/*
 * Defines a closed set of seventeen error cases for the MCP service, each a single shared instance
 * told apart only by an integer tag from 0 to 16. Callers read a case through its static property
 * and test it with the matching Is property or with Tag. Equality, hashing and ordering all look
 * only at the tag, so two references to the same case always compare equal, hash alike and order
 * by tag number. ToString and the debugger view both go through F# structured printing, so a case
 * shows as its case name rather than a type name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>Error types for the MCP service.</summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class McpError : IEquatable<McpError>, IComparable<McpError>, IComparable, IStructuralEquatable, IStructuralComparable
{
	/// <summary>
	/// The only instance state. Every behaviour below, including Is checks, Equals, GetHashCode and
	/// CompareTo, reads this value alone, so a tag change must be mirrored in the matching static
	/// field, UnionCase index and Is property.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int _tag;

	/// <summary>
	/// The DynamicDependency attribute asks the trimmer to keep this type's fields, properties and
	/// nested types, which reflection-based printing in ToString needs. In the shown code the
	/// constructor is only called by the static case fields.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(McpError))]
	[DebuggerNonUserCode]
	internal McpError(int _tag)
	{
		this._tag = _tag;
	}

	/// <summary>
	/// Each case is built once during type initialization, so every read of UnknownError returns
	/// the same object and no further allocation happens per error.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_UnknownError = new McpError(0);

	/// <summary>Unknown error occurred.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError UnknownError
	{
		// The UnionCase index here matches the tag passed to the cached instance, which lets F#
		// tooling map this getter back to case 0.
		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_UnknownError;
		}
	}

	/// <summary>
	/// Cheap case test against the tag; this works whether or not the caller holds the cached
	/// instance, because equality is by tag.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsUnknownError
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 0;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_SourceFileNotFound = new McpError(1);

	/// <summary>Source file not found.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError SourceFileNotFound
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_SourceFileNotFound;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsSourceFileNotFound
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 1;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_InvalidPath = new McpError(2);

	/// <summary>Invalid path (outside workspace or invalid format).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError InvalidPath
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_InvalidPath;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsInvalidPath
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 2;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_AlObjectNotFound = new McpError(3);

	/// <summary>AL object not found.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError AlObjectNotFound
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_AlObjectNotFound;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsAlObjectNotFound
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 3;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_DeclarationNotFound = new McpError(4);

	/// <summary>Declaration not found within AL object.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError DeclarationNotFound
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 4)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_DeclarationNotFound;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsDeclarationNotFound
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 4;
		}
	}

	/// <summary>
	/// GraphServiceNotStarted (5) and GraphServiceLoading (6) are separate cases, so a caller can
	/// tell a service that never started from one that is still building its graph.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_GraphServiceNotStarted = new McpError(5);

	/// <summary>Graph service is not started.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError GraphServiceNotStarted
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 5)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_GraphServiceNotStarted;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsGraphServiceNotStarted
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 5;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_GraphServiceLoading = new McpError(6);

	/// <summary>Graph is still loading.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError GraphServiceLoading
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 6)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_GraphServiceLoading;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsGraphServiceLoading
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 6;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_InvalidNodeId = new McpError(7);

	/// <summary>Invalid node ID format.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError InvalidNodeId
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 7)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_InvalidNodeId;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsInvalidNodeId
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 7;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_NodeIdNotAddressable = new McpError(8);

	/// <summary>Node ID not addressable by the tool.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError NodeIdNotAddressable
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 8)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_NodeIdNotAddressable;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsNodeIdNotAddressable
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 8;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_ModuleNotFound = new McpError(9);

	/// <summary>Module not found.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError ModuleNotFound
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 9)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_ModuleNotFound;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsModuleNotFound
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 9;
		}
	}

	/// <summary>
	/// Tag 10 follows ModuleNotFound's 9; keeping tags contiguous keeps CompareTo's subtraction and
	/// Tag-based switches in step with declaration order.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_MissingRequiredProperty = new McpError(10);

	/// <summary>Required property missing from ID.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError MissingRequiredProperty
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 10)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_MissingRequiredProperty;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsMissingRequiredProperty
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 10;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_WorkspaceReloading = new McpError(11);

	/// <summary>Workspace is reloading.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError WorkspaceReloading
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 11)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_WorkspaceReloading;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsWorkspaceReloading
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 11;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_InvalidRequest = new McpError(12);

	/// <summary>Invalid request (bad parameters).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError InvalidRequest
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 12)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_InvalidRequest;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsInvalidRequest
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 12;
		}
	}

	/// <summary>
	/// Licensing is reported as its own case (13), separate from InvalidRequest (12), so a caller
	/// can branch on it without inspecting any message.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_FeatureNotLicensed = new McpError(13);

	/// <summary>Feature not available by current license.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError FeatureNotLicensed
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 13)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_FeatureNotLicensed;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsFeatureNotLicensed
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 13;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_InvalidPattern = new McpError(14);

	/// <summary>Invalid pattern (bad glob or regex).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError InvalidPattern
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 14)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_InvalidPattern;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsInvalidPattern
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 14;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_SourceOutOfDate = new McpError(15);

	/// <summary>Source file is out of date (modified since parsing).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError SourceOutOfDate
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 15)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_SourceOutOfDate;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsSourceOutOfDate
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 15;
		}
	}

	/// <summary>
	/// Tag 16 is the highest assigned here, so Tag always lies in the range 0 to 16 for instances
	/// built by this type.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpError _unique_NoDeclarationAtPosition = new McpError(16);

	/// <summary>No declaration found at the specified position.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static McpError NoDeclarationAtPosition
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 16)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_NoDeclarationAtPosition;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsNoDeclarationAtPosition
	{
		[DebuggerNonUserCode]
		get
		{
			return _tag == 16;
		}
	}

	/// <summary>
	/// Exposes the raw case number; it equals the UnionCase index on each getter, so a switch on
	/// Tag and the Is properties agree.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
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
		// Backs the DebuggerDisplay attribute; the format limits the printed depth so the watch
		// window stays short.
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpError, string>>(new PrintfFormat<FSharpFunc<McpError, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
	}

	public override string ToString()
	{
		// Uses F# structured formatting, so a case with no fields prints as its case name.
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpError, string>>(new PrintfFormat<FSharpFunc<McpError, string>, Unit, string, string, McpError>("%+A")).Invoke(this);
	}

	public int CompareTo(McpError obj)
	{
		// Null handling orders a null reference before any case and treats two nulls as equal.
		if (this != null)
		{
			if (obj != null)
			{
				int num = _tag;
				int num2 = obj._tag;
				// Same case short-circuits to 0 before the subtraction.
				if (num == num2)
				{
					return 0;
				}
				// Ordering follows tag numbers; for example InvalidPath (2) compared with
				// ModuleNotFound (9) gives 2 - 9 = -7, a negative result meaning InvalidPath sorts
				// first. With tags in 0 to 16 the difference stays within -16 to 16.
				return num - num2;
			}
			return 1;
		}
		if (obj != null)
		{
			return -1;
		}
		return 0;
	}

	public int CompareTo(object obj)
	{
		// The cast throws InvalidCastException for an object of another type; a null argument
		// passes through and yields 1.
		return CompareTo((McpError)obj);
	}

	public int CompareTo(object obj, IComparer comp)
	{
		// The cast runs before the null checks, so a non-McpError argument throws here rather than
		// reaching the comparison.
		McpError mcpError = (McpError)obj;
		if (this != null)
		{
			if ((McpError)obj != null)
			{
				int num = _tag;
				int num2 = mcpError._tag;
				if (num == num2)
				{
					return 0;
				}
				// The result is the same tag difference as CompareTo(McpError), so structural and
				// direct comparison always agree.
				return num - num2;
			}
			return 1;
		}
		if ((McpError)obj != null)
		{
			return -1;
		}
		return 0;
	}

	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			// The hash is the tag itself, so each of the seventeen cases gets a distinct hash and
			// equal cases always hash alike.
			return _tag;
		}
		return 0;
	}

	public sealed override int GetHashCode()
	{
		// Routes through the structural overload with the generic comparer so both hash paths
		// return the same tag value.
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	public bool Equals(McpError obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if (obj != null)
			{
				// Two instances are equal exactly when their tags match, independent of reference
				// identity.
				int num = _tag;
				int num2 = obj._tag;
				return num == num2;
			}
			return false;
		}
		// Reached only when this is null; true only if the other side is null too.
		return obj == null;
	}

	public bool Equals(object obj, IEqualityComparer comp)
	{
		McpError mcpError = this;
		// An argument of another type, or null, fails the pattern match and gives false.
		if (obj is McpError mcpError2)
		{
			return mcpError.Equals(mcpError2, comp);
		}
		return false;
	}

	public bool Equals(McpError obj)
	{
		if (this != null)
		{
			if (obj != null)
			{
				int num = _tag;
				int num2 = obj._tag;
				return num == num2;
			}
			return false;
		}
		return obj == null;
	}

	public sealed override bool Equals(object obj)
	{
		// Delegates to the typed overload, so object equality and IEquatable equality always agree
		// and stay consistent with GetHashCode.
		if (obj is McpError mcpError)
		{
			return Equals(mcpError);
		}
		return false;
	}
}
