/*
 * Supports building and reading the namespace symbol index. When this class is first used, its
 * static constructor sets NamespaceSymbolIndexBuilder's shared trace and Sequence.
 * ChildNamespaceSequence lazily yields the child namespaces an index holds for one parent. The
 * selector classes project entries of dictionaries of hash sets into their keys and into frozen
 * copies of their sets.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace App.NameResolution;

internal static class SymbolIndexBuilderHelpers
{
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal static int Version;

	static SymbolIndexBuilderHelpers()
	{
		NamespaceSymbolIndexBuilder.trace = new Trace<NamespaceSymbolIndexBuilder>(PrismActivitySources.activitySource);
		// Sequence is written last and with release semantics, so a thread that reads it as 1 with
		// a volatile read also sees the trace set above.
		global::System.Threading.Volatile.Write(ref NamespaceSymbolIndexBuilder.Sequence, 1);
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal sealed class ChildNamespaceSequence : GeneratedSequenceBase<NamespaceName>
	{
		public NamespaceSymbolIndex Index;

		public NamespaceName parentNamespaceName;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public int State;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public NamespaceName current;

		public ChildNamespaceSequence(NamespaceSymbolIndex index, NamespaceName parentNamespaceName, int state, NamespaceName current)
		{
			this.Index = index;
			this.parentNamespaceName = parentNamespaceName;
			this.State = state;
			this.current = current;
		}

		/// <summary>
		/// Returning 2 asks the base class to enumerate next in place of this step, and returning 0
		/// ends the sequence. All children are therefore yielded in one hand-off, and the following
		/// call finishes.
		/// </summary>
		public override int GenerateNext(ref IEnumerable<NamespaceName> next)
		{
			if (State == 0)
			{
				IDictionary<NamespaceName, FrozenSet<NamespaceName>> children = Index.children;
				FrozenSet<NamespaceName> value = null;
				FSharpOption<FrozenSet<NamespaceName>> val;
				// A parent with no entry gives an empty sequence rather than an error.
				if (children.TryGetValue(parentNamespaceName, out value))
				{
					FrozenSet<NamespaceName> value2 = value;
					val = new FSharpOption<FrozenSet<NamespaceName>>(value2);
				}
				else
				{
					val = null;
				}
				FSharpOption<FrozenSet<NamespaceName>> val2 = val;
				if (val2 != null)
				{
					FSharpOption<FrozenSet<NamespaceName>> val3 = val2;
					State = 1;
					next = (IEnumerable<NamespaceName>)val3.Value;
					return 2;
				}
			}
			// Reached on the call after the hand-off, or straight away when the parent has no
			// children.
			State = 2;
			current = default(NamespaceName);
			return 0;
		}

		public override void Close()
		{
			State = 2;
		}

		public override bool CheckClose
		{
			get
			{
				int num = State;
				// Every state maps to false.
				bool result = num switch
				{
					0 => false, 
					1 => false, 
					2 => false, 
					_ => false, 
				};
				return result;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override NamespaceName LastGenerated
		{
			get
			{
				return current;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		public override IEnumerator<NamespaceName> GetFreshEnumerator()
		{
			NamespaceSymbolIndex obj = Index;
			NamespaceName namespaceName = parentNamespaceName;
			int num = 0;
			NamespaceName current = default(NamespaceName);
			return new ChildNamespaceSequence(obj, namespaceName, num, current);
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class ChildKeySelector
	{
		/// <summary>
		/// Returns the key of a namespace-to-child-set entry; FrozenChildSetSelector returns the
		/// matching frozen value.
		/// </summary>
		internal static NamespaceName Invoke(KeyValuePair<NamespaceName, HashSet<NamespaceName>> _arg1)
		{
			return _arg1.Key;
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class FrozenChildSetSelector
	{
		internal static FrozenSet<NamespaceName> Invoke(KeyValuePair<NamespaceName, HashSet<NamespaceName>> _arg2)
		{
			// The copy uses NamespaceNameEqualityComparer, so membership in the frozen set follows
			// that comparer's idea of equal names.
			return global::System.Collections.Frozen.FrozenSet.ToFrozenSet<NamespaceName>((IEnumerable<NamespaceName>)_arg2.Value, NamespaceNameEqualityComparer.Instance);
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class SegmentKeySelector
	{
		internal static NamespaceName Invoke(KeyValuePair<NamespaceName, HashSet<NamespaceNameSegment>> _arg3)
		{
			return _arg3.Key;
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class FrozenSegmentSetSelector
	{
		internal static FrozenSet<NamespaceNameSegment> Invoke(KeyValuePair<NamespaceName, HashSet<NamespaceNameSegment>> _arg4)
		{
			// Segments are compared with NamespaceNameSegmentEqualityComparer, in the same way the
			// child names are compared above.
			return global::System.Collections.Frozen.FrozenSet.ToFrozenSet<NamespaceNameSegment>((IEnumerable<NamespaceNameSegment>)_arg4.Value, NamespaceNameSegmentEqualityComparer.Instance);
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class GuidKeySelector
	{
		internal static NamespaceName Invoke(KeyValuePair<NamespaceName, HashSet<Guid>> _arg5)
		{
			return _arg5.Key;
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class FrozenGuidSetSelector
	{
		internal static FrozenSet<Guid> Invoke(KeyValuePair<NamespaceName, HashSet<Guid>> _arg6)
		{
			// A null comparer makes ToFrozenSet use the default equality for Guid; the int
			// selector below does the same for int.
			return global::System.Collections.Frozen.FrozenSet.ToFrozenSet<Guid>((IEnumerable<Guid>)_arg6.Value, (IEqualityComparer<Guid>)null);
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class IntKeySelector
	{
		internal static NamespaceName Invoke(KeyValuePair<NamespaceName, HashSet<int>> _arg7)
		{
			return _arg7.Key;
		}
	}

	[global::System.Serializable]
	[global::System.Runtime.CompilerServices.CompilerGenerated]
	internal static class FrozenIntSetSelector
	{
		internal static FrozenSet<int> Invoke(KeyValuePair<NamespaceName, HashSet<int>> _arg8)
		{
			return global::System.Collections.Frozen.FrozenSet.ToFrozenSet<int>((IEnumerable<int>)_arg8.Value, (IEqualityComparer<int>)null);
		}
	}
}
