/*
 * Links namespaces into a symbol index builder's parent and child collections, and supplies
 * hashing and two equality tests for the frozen options of a namespace symbol index.
 * AddParentNamespaces walks upward from one namespace, filling the builder's shared all, roots,
 * children and unqualifiedChildren collections. The options functions read the same ten frozen
 * collections. GetOptionsHashCode folds a hash of each collection into one int.
 * OptionsEqualsWithComparer and OptionsEquals compare the collections field by field and stop at
 * the first mismatch. Because the hash and the comparer-based equality cover the same ten fields,
 * they look at the same data.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace App.Comparison;

internal static class NamespaceSymbolIndexOptionsEquality
{
	/// <summary>
	/// Registers a namespace and every enclosing one: each is linked under its parent (by full name
	/// and by last segment), and a top-level one is a root. Stops at the first namespace that is
	/// already registered, since its parents are then registered too.
	/// </summary>
	internal static void AddParentNamespaces(NamespaceSymbolIndexBuilder builder, NamespaceName namespaceName)
	{
		NamespaceName current = namespaceName;
		// The length check ends the walk at the empty name, and Add returning false ends it at a
		// namespace already seen. For example, for A.B.C with A already registered, A.B.C and then
		// A.B are added, each linked under its parent, and the loop stops when Add rejects A.
		while (current.Length > 0 && builder.all.Add(current))
		{
			NamespaceName parent = current.TryParent.Item;
			// An empty parent means current is top level, so it becomes a root and nothing above
			// it is visited.
			if (parent.Length == 0)
			{
				builder.roots.Add(current);
				return;
			}
			// A parent's child set is created only when that parent gets its first child.
			if (!builder.children.TryGetValue(parent, out HashSet<NamespaceName> children))
				builder.children[parent] = children = new HashSet<NamespaceName>();
			children.Add(current);
			if (!builder.unqualifiedChildren.TryGetValue(parent, out HashSet<NamespaceNameSegment> segments))
				builder.unqualifiedChildren[parent] = segments = new HashSet<NamespaceNameSegment>();
			// Only the last segment is stored here (C for A.B.C), so the parent keeps each child's
			// short name as well as its full name in children.
			segments.Add(current.Segments[current.Length - 1]);
			current = parent;
		}
	}

	/// <summary>
	/// Folds the hashes of all ten option fields, each taken through comp, into one value. The
	/// fields are always visited in the same fixed order, so the same contents give the same
	/// result.
	/// </summary>
	internal static int GetOptionsHashCode(IEqualityComparer comp, NamespaceSymbolIndexOptions @this, Unit unitVar)
	{
		// Starting at zero, each step adds the field hash, the running value shifted left by 6,
		// the running value shifted right by 2, and a fixed constant. With a first field hash of
		// 10, num becomes -1640531527 + 10 = -1640531517.
		int num = 0;
		FrozenSet<Guid> globalModuleIds = @this.globalModuleIds;
		int hash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenSet<Guid>>(comp, globalModuleIds);
		// In C#'s default unchecked context, overflow in these sums wraps around instead of
		// throwing. The right shift on int is arithmetic, so a negative running value stays
		// negative.
		num = -1640531527 + (hash + ((num << 6) + (num >> 2)));
		FrozenSet<int> globalObjectIds = @this.globalObjectIds;
		int hash2 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenSet<int>>(comp, globalObjectIds);
		num = -1640531527 + (hash2 + ((num << 6) + (num >> 2)));
		FrozenDictionary<NamespaceName, FrozenSet<int>> localObjectIds = @this.localObjectIds;
		int hash3 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<int>>>(comp, localObjectIds);
		num = -1640531527 + (hash3 + ((num << 6) + (num >> 2)));
		FrozenSet<int> objectIds = @this.objectIds;
		int hash4 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenSet<int>>(comp, objectIds);
		num = -1640531527 + (hash4 + ((num << 6) + (num >> 2)));
		FrozenDictionary<NamespaceName, FrozenSet<Guid>> namespaceModules = @this.namespaceModules;
		int hash5 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<Guid>>>(comp, namespaceModules);
		num = -1640531527 + (hash5 + ((num << 6) + (num >> 2)));
		FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>> unqualifiedChildNamespaces = @this.unqualifiedChildNamespaces;
		int hash6 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>>>(comp, unqualifiedChildNamespaces);
		num = -1640531527 + (hash6 + ((num << 6) + (num >> 2)));
		FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> childNamespaces = @this.childNamespaces;
		int hash7 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>>>(comp, childNamespaces);
		num = -1640531527 + (hash7 + ((num << 6) + (num >> 2)));
		FrozenSet<NamespaceName> rootNamespaces = @this.rootNamespaces;
		int hash8 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenSet<NamespaceName>>(comp, rootNamespaces);
		num = -1640531527 + (hash8 + ((num << 6) + (num >> 2)));
		FrozenSet<NamespaceName> declaredNamespaces = @this.declaredNamespaces;
		int hash9 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenSet<NamespaceName>>(comp, declaredNamespaces);
		num = -1640531527 + (hash9 + ((num << 6) + (num >> 2)));
		FrozenSet<NamespaceName> allNamespaces = @this.allNamespaces;
		int hash10 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenSet<NamespaceName>>(comp, allNamespaces);
		num = -1640531527 + (hash10 + ((num << 6) + (num >> 2)));
		// The field order is part of the result: reordering these steps changes every hash
		// produced.
		return num;
	}

	/// <summary>
	/// Like OptionsEquals, this method compares all ten fields, including declaredNamespaces and
	/// allNamespaces, which GetOptionsHashCode also hashes.
	/// </summary>
	internal static bool OptionsEqualsWithComparer(NamespaceSymbolIndexOptions @this, NamespaceSymbolIndexOptions obj, IEqualityComparer comp, Unit unitVar)
	{
		// Fields are compared through comp in this order, and the first pair that differs returns
		// false without reading the rest.
		FrozenSet<NamespaceName> rootNamespaces = @this.rootNamespaces;
		FrozenSet<NamespaceName> rootNamespaces2 = obj.rootNamespaces;
		if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenSet<NamespaceName>>(comp, rootNamespaces, rootNamespaces2))
		{
			FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> childNamespaces = @this.childNamespaces;
			FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> childNamespaces2 = obj.childNamespaces;
			if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>>>(comp, childNamespaces, childNamespaces2))
			{
				FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>> unqualifiedChildNamespaces = @this.unqualifiedChildNamespaces;
				FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>> unqualifiedChildNamespaces2 = obj.unqualifiedChildNamespaces;
				if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>>>(comp, unqualifiedChildNamespaces, unqualifiedChildNamespaces2))
				{
					FrozenDictionary<NamespaceName, FrozenSet<Guid>> namespaceModules = @this.namespaceModules;
					FrozenDictionary<NamespaceName, FrozenSet<Guid>> namespaceModules2 = obj.namespaceModules;
					if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<Guid>>>(comp, namespaceModules, namespaceModules2))
					{
						FrozenSet<int> objectIds = @this.objectIds;
						FrozenSet<int> objectIds2 = obj.objectIds;
						if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenSet<int>>(comp, objectIds, objectIds2))
						{
							FrozenDictionary<NamespaceName, FrozenSet<int>> localObjectIds = @this.localObjectIds;
							FrozenDictionary<NamespaceName, FrozenSet<int>> localObjectIds2 = obj.localObjectIds;
							if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<int>>>(comp, localObjectIds, localObjectIds2))
							{
								FrozenSet<int> globalObjectIds = @this.globalObjectIds;
								FrozenSet<int> globalObjectIds2 = obj.globalObjectIds;
								if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenSet<int>>(comp, globalObjectIds, globalObjectIds2))
								{
									FrozenSet<Guid> globalModuleIds = @this.globalModuleIds;
									FrozenSet<Guid> globalModuleIds2 = obj.globalModuleIds;
									// Seven fields have matched by this point; the last three are
									// joined with && so they stop at the first mismatch in the
									// same way.
									return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenSet<Guid>>(comp, globalModuleIds, globalModuleIds2)
										&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenSet<NamespaceName>>(comp, @this.declaredNamespaces, obj.declaredNamespaces)
										&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenSet<NamespaceName>>(comp, @this.allNamespaces, obj.allNamespaces);
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}
		// Each false return belongs to the field tested by the if that encloses the matching
		// branch.
		return false;
	}

	/// <summary>
	/// Compares the same ten fields as OptionsEqualsWithComparer, but with F# generic equality
	/// instead of a supplied comparer. It checks the declared, root and all namespace sets first,
	/// then the child maps, the module map and the id sets.
	/// </summary>
	internal static bool OptionsEquals(NamespaceSymbolIndexOptions @this, NamespaceSymbolIndexOptions obj, Unit unitVar)
	{
		FrozenSet<NamespaceName> declaredNamespaces = @this.declaredNamespaces;
		FrozenSet<NamespaceName> declaredNamespaces2 = obj.declaredNamespaces;
		if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenSet<NamespaceName>>(declaredNamespaces, declaredNamespaces2))
		{
			FrozenSet<NamespaceName> rootNamespaces = @this.rootNamespaces;
			FrozenSet<NamespaceName> rootNamespaces2 = obj.rootNamespaces;
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenSet<NamespaceName>>(rootNamespaces, rootNamespaces2))
			{
				FrozenSet<NamespaceName> allNamespaces = @this.allNamespaces;
				FrozenSet<NamespaceName> allNamespaces2 = obj.allNamespaces;
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenSet<NamespaceName>>(allNamespaces, allNamespaces2))
				{
					FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> childNamespaces = @this.childNamespaces;
					FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> childNamespaces2 = obj.childNamespaces;
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>>>(childNamespaces, childNamespaces2))
					{
						FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>> unqualifiedChildNamespaces = @this.unqualifiedChildNamespaces;
						FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>> unqualifiedChildNamespaces2 = obj.unqualifiedChildNamespaces;
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>>>(unqualifiedChildNamespaces, unqualifiedChildNamespaces2))
						{
							FrozenDictionary<NamespaceName, FrozenSet<Guid>> namespaceModules = @this.namespaceModules;
							FrozenDictionary<NamespaceName, FrozenSet<Guid>> namespaceModules2 = obj.namespaceModules;
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<Guid>>>(namespaceModules, namespaceModules2))
							{
								FrozenSet<int> objectIds = @this.objectIds;
								FrozenSet<int> objectIds2 = obj.objectIds;
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenSet<int>>(objectIds, objectIds2))
								{
									FrozenDictionary<NamespaceName, FrozenSet<int>> localObjectIds = @this.localObjectIds;
									FrozenDictionary<NamespaceName, FrozenSet<int>> localObjectIds2 = obj.localObjectIds;
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<NamespaceName, FrozenSet<int>>>(localObjectIds, localObjectIds2))
									{
										FrozenSet<int> globalObjectIds = @this.globalObjectIds;
										FrozenSet<int> globalObjectIds2 = obj.globalObjectIds;
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenSet<int>>(globalObjectIds, globalObjectIds2))
										{
											FrozenSet<Guid> globalModuleIds = @this.globalModuleIds;
											FrozenSet<Guid> globalModuleIds2 = obj.globalModuleIds;
											// The last field decides the result, so two options
											// are equal only if all ten fields matched.
											return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenSet<Guid>>(globalModuleIds, globalModuleIds2);
										}
										return false;
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}
		return false;
	}
}
