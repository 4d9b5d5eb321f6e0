using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd
{
/// <summary>
/// MCP-server "may I run?" verdict. `Serve` allows the server to run;
/// `Stop` carries the reason why it may not.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class McpLicenseVerdict : IEquatable<McpLicenseVerdict>, IStructuralEquatable, IComparable<McpLicenseVerdict>, IComparable, IStructuralComparable {

	/// <summary>
	/// The internal constructor keeps the cases limited to Serve and Stop, which Tag and the
	/// comparisons assume.
	/// </summary>
	internal McpLicenseVerdict() {
	}

	/// <summary>
	/// The class that represents the "Serve" case of the McpLicenseVerdict union type, which has no associated fields.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(McpLicenseVerdict.ServeCaseView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	internal class _Serve : McpLicenseVerdict {
		internal _Serve() {
		}
	}
	/// <summary>
	/// The single shared instance of the `Serve` union case that represents the case where the MCP server is allowed to run.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly McpLicenseVerdict _unique_Serve = new McpLicenseVerdict._Serve();

	/// <summary>
	/// Always returns the same shared instance, so every Serve compares and hashes alike.
	/// </summary>
	public static McpLicenseVerdict Serve {
		get {
			return _unique_Serve;
		}
	}

	public bool IsServe {
		get {
			return this is McpLicenseVerdict._Serve;
		}
	}

	/// <summary>
	/// The Stop case of the McpLicenseVerdict union, which indicates that the MCP server is not allowed to run and contains a single field, reason, that provides the reason why.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(McpLicenseVerdict.StopCaseView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class Stop : McpLicenseVerdict {
		
		/// <summary>
		/// The `_reason` field is an internal readonly string field of the `Stop` case that holds the reason why the MCP server is not allowed to run.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly string _reason;

		internal Stop(string _reason) {
			this._reason = _reason;
		}

		public string reason {
			get => _reason;
		}
	}

	/// <summary>
	/// Create a new instance of the `Stop` union case of the `McpLicenseVerdict` union type with a specified reason for why the MCP server is not allowed to run.
	/// </summary>
	public static McpLicenseVerdict NewStop(string _reason) {
		// The reason is stored unchecked; a null reason is kept and handled by the equality,
		// ordering and hash code.
		return new McpLicenseVerdict.Stop(_reason);
	}

	public bool IsStop {
		get {
			return this is McpLicenseVerdict.Stop;
		}
	}
	/// <summary>
	/// The integer tag of the current instance of the McpLicenseVerdict union, which is 0 for the Serve case and 1 for the Stop case.
	/// </summary>
	public int Tag {
		get {
			int tag;
			// Any instance that is not a Stop reports 0, which Serve relies on.
			if (this is McpLicenseVerdict.Stop) {
				tag = 1;
			} else {
				tag = 0;
			}
			return tag;
		}
	}

	/// <summary>
	/// Compute a display string based on the current instance of the union.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal object __DebugDisplay() {
		// The format prints nested values to a depth of 8 for the debugger view.
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpLicenseVerdict, string>>(new PrintfFormat<FSharpFunc<McpLicenseVerdict, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
	}
	/// <summary>
	/// Format a printed string based on the current instance of the union.
	/// </summary>
	public override string ToString() {
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpLicenseVerdict, string>>(new PrintfFormat<FSharpFunc<McpLicenseVerdict, string>, Unit, string, string, McpLicenseVerdict>("%+A")).Invoke(this);
	}

	public int CompareTo(McpLicenseVerdict obj) {
		// Verdicts order by case first, Serve (tag 0) before any Stop (tag 1); two Stops then
		// order by ordinal comparison of their reasons, so "B" sorts before "a".
		return 
			this == null ?
				obj == null ?
					0
				:
					-1
			: obj == null ?
				1
			: this.Tag == obj.Tag ?
				this is McpLicenseVerdict.Stop ?
					string.CompareOrdinal(((McpLicenseVerdict.Stop)this)._reason, ((McpLicenseVerdict.Stop)obj)._reason)
				:
					0
			: this.Tag < obj.Tag ?
				-1
			:
				1;
	}

	public int CompareTo(object obj) {
		// A non-null argument that is not a McpLicenseVerdict throws InvalidCastException here
		// instead of comparing.
		return CompareTo((McpLicenseVerdict)obj);
	}

	/// <summary>
	/// The comparer argument is ignored; ordering matches CompareTo(McpLicenseVerdict), including
	/// the cast failure on a foreign type.
	/// </summary>
	public int CompareTo(object obj, IComparer comp) {
		return 
			this == null ?
				obj == null ?
					0
				:
					-1
			: obj == null ?
				1
			: this.Tag == ((McpLicenseVerdict)obj).Tag ?
				this is McpLicenseVerdict.Stop ?
					string.CompareOrdinal(((McpLicenseVerdict.Stop)this)._reason, ((McpLicenseVerdict.Stop)obj)._reason)
				:
					0
			: this.Tag < ((McpLicenseVerdict)obj).Tag ?
				-1
			:
				1;
	}

	public int GetHashCode(IEqualityComparer comp) {
		if (this == null) {
			return 0;
		}
		int num = 0;
		if (this is McpLicenseVerdict.Stop stop) {
			num = 1;
			// For a Stop with reason r the hash is -1640531527 + hash(r) + 64, because num is 1
			// and (1 << 6) + (1 >> 2) = 64; a null reason hashes as 0.
			num = -1640531527 + (stop._reason == null ? 0 : stop._reason.GetHashCode()) + ((num << 6) + (num >> 2));
			return num;
		}
		// Only the Serve case reaches here, so the hash is its tag, 0.
		return this.Tag;
	}

	public sealed override int GetHashCode() {
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	public bool Equals(McpLicenseVerdict obj, IEqualityComparer comp) {
		// The comparer argument is ignored; two Stops are equal only when their reasons are
		// ordinally equal, and two null reasons count as equal.
		return 
			this == null ?
				obj == null
			: obj == null ?
				false
			: this.Tag == obj.Tag ?
				this is McpLicenseVerdict.Stop ?
					string.Equals(((McpLicenseVerdict.Stop)this)._reason, ((McpLicenseVerdict.Stop)obj)._reason)
				:
					true
			:
				false;
	}

	public bool Equals(object obj, IEqualityComparer comp) {
		// An argument of another type becomes null through as, so the result is false rather than
		// an exception.
		return (this).Equals(obj as McpLicenseVerdict, comp);
	}

	public bool Equals(McpLicenseVerdict obj) {
		return 
			this == null ?
				obj == null
			: obj == null ?
				false
			: this.Tag == obj.Tag ?
				this is McpLicenseVerdict.Stop ?
					string.Equals(((McpLicenseVerdict.Stop)this)._reason, ((McpLicenseVerdict.Stop)obj)._reason)
				:
					true
			:
				false;
	}

	public sealed override bool Equals(object obj) {
		return (this).Equals(obj as McpLicenseVerdict);
	}

	internal class ServeCaseView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal McpLicenseVerdict._Serve _obj;

		public ServeCaseView(McpLicenseVerdict._Serve obj) {
			_obj = obj;
		}
	}

	internal class StopCaseView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal McpLicenseVerdict.Stop _obj;

		public StopCaseView(McpLicenseVerdict.Stop obj) {
			_obj = obj;
		}

		public string reason {
			get => _obj._reason;
		}
	}

}

}
