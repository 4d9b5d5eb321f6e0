/*
 * Gives structural hashing and equality for the fourteen cases of AdaptiveGraphServiceMessage, one
 * case per Tag value 0 to 13. ComputeHashCode picks the case by Tag, seeds an accumulator with
 * that tag number and folds in every field's hash one by one. EqualsWithComparer and
 * EqualsStructural also branch on the receiver's Tag and compare the same fields, stopping at the
 * first mismatch. The comparer variant passes the caller's IEqualityComparer down to nested
 * values. The structural variant uses the library's equivalence-relation equality instead. Each
 * case hashes exactly the fields it compares, so equal messages produce equal hashes.
 */
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Frozen;
using System.Collections.Concurrent;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Vallavan.Basis;
using Vallavan.Graph;

using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace App.Comparison;

/// <summary>
/// Static helpers with no state of their own: every method reads only its arguments, so concurrent
/// calls need no locking. Adding a field to a message case means adding it to all three methods, or
/// equal messages may hash differently.
/// </summary>
internal static class AdaptiveGraphServiceMessageComparison {
	/// <summary>
	/// Hashes one message by mixing a case seed with each field's hash in a fixed order, so
	/// reordering the lines changes every hash value. Reference-typed fields and generic values go
	/// through GenericHashWithComparerIntrinsic with comp. Nested types that take a comparer
	/// receive comp directly. Plain integer and enum fields are added as their raw int value.
	/// </summary>
	internal static int ComputeHashCode(IEqualityComparer comp, AdaptiveGraphServiceMessage @this, Microsoft.FSharp.Core.Unit unitVar) {
		// Accumulator for the mixing steps; each case overwrites it with its own seed before the
		// first field is folded in.
		int num = 0;
		// Any tag without its own label, including an out-of-range value, takes the Start path and
		// its cast below.
		switch (@this.Tag) {
		case 0:
		default:
			AdaptiveGraphServiceMessage.Start start = (AdaptiveGraphServiceMessage.Start)(object)@this;
			num = 0;
			// Mixing step: num = -1640531527 + (fieldHash + (num << 6) + (num >> 2)). With num = 0
			// both shift terms are 0, so a reply hash of 5 gives -1640531522. Int overflow wraps
			// unless the project enables checked arithmetic, and >> on a negative num keeps the
			// sign (-8 >> 2 is -2).
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, start._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, start._progress) + ((num << 6) + (num >> 2)));
			// The detail value hashes itself through its own GetHashCode(comp), so the caller's
			// comparer also reaches the fields nested inside it.
			num = -1640531527 + (start._detail.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			return num;
		case 1:
			AdaptiveGraphServiceMessage.Stop stop = (AdaptiveGraphServiceMessage.Stop)(object)@this;
			// Seeding with the tag keeps messages of different cases apart even when their field
			// hashes match. For Stop the first step adds (1 << 6) + (1 >> 2) = 64 + 0, so a reply
			// hash of 10 gives -1640531527 + 74 = -1640531453.
			num = 1;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, stop._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, stop._progress) + ((num << 6) + (num >> 2)));
			return num;
		case 2:
			AdaptiveGraphServiceMessage.SparqlQuery sparqlQuery = (AdaptiveGraphServiceMessage.SparqlQuery)(object)@this;
			num = 2;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, sparqlQuery._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, sparqlQuery._accept) + ((num << 6) + (num >> 2)));
			// The query string bypasses comp and uses String.GetHashCode, with 0 for null. On .NET
			// that string hash is randomized per process, so these hashes must not be stored or
			// compared across runs.
			num = -1640531527 + ((((object)sparqlQuery._query != null) ? ((object)sparqlQuery._query).GetHashCode() : 0) + ((num << 6) + (num >> 2)));
			return num;
		case 3:
			AdaptiveGraphServiceMessage.FindNodes findNodes = (AdaptiveGraphServiceMessage.FindNodes)(object)@this;
			num = 3;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findNodes._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findNodes._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findNodes._limit) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (findNodes._detail.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			// The direction enum is cast to its int value and added directly, so two directions
			// with the same underlying number hash alike.
			num = -1640531527 + ((int)findNodes._direction + ((num << 6) + (num >> 2)));
			// The origin node is an int and is used as its own hash with no further mixing.
			num = -1640531527 + (findNodes._originNode + ((num << 6) + (num >> 2)));
			return num;
		case 4:
			AdaptiveGraphServiceMessage.FindMinimalNodes findMinimalNodes = (AdaptiveGraphServiceMessage.FindMinimalNodes)(object)@this;
			num = 4;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findMinimalNodes._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findMinimalNodes._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + ((int)findMinimalNodes._closureDirection + ((num << 6) + (num >> 2)));
			// The node id collection is hashed last here, through the generic hasher, so its
			// element hashes follow comp.
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findMinimalNodes._nodeIds) + ((num << 6) + (num >> 2)));
			return num;
		case 5:
			AdaptiveGraphServiceMessage.ContextualizeNodes contextualizeNodes = (AdaptiveGraphServiceMessage.ContextualizeNodes)(object)@this;
			num = 5;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, contextualizeNodes._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, contextualizeNodes._reply) + ((num << 6) + (num >> 2)));
			// The stream hash is widened to long and cast straight back to int, which leaves the
			// value unchanged before it is mixed in.
			long nodeStream = (long)contextualizeNodes._nodeStream.GetHashCode(comp);
			num = -1640531527 + ((int)nodeStream + ((num << 6) + (num >> 2)));
			return num;
		case 6:
			AdaptiveGraphServiceMessage.FindGraphAsync findGraphAsync = (AdaptiveGraphServiceMessage.FindGraphAsync)(object)@this;
			num = 6;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findGraphAsync._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findGraphAsync._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findGraphAsync._maxDepth) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findGraphAsync._limit) + ((num << 6) + (num >> 2)));
			num = -1640531527 + ((int)findGraphAsync._direction + ((num << 6) + (num >> 2)));
			num = -1640531527 + (findGraphAsync._originNode + ((num << 6) + (num >> 2)));
			return num;
		case 7:
			AdaptiveGraphServiceMessage.FindImmediateInsightsAsync findImmediateInsightsAsync = (AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)(object)@this;
			num = 7;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findImmediateInsightsAsync._reply) + ((num << 6) + (num >> 2)));
			// Only the reply and this int are hashed for this case, which matches the two fields
			// its equality checks.
			num = -1640531527 + (findImmediateInsightsAsync._baseObject + ((num << 6) + (num >> 2)));
			return num;
		case 8:
			AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync findImmediateInsightsSingleAsync = (AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)(object)@this;
			num = 8;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findImmediateInsightsSingleAsync._reply) + ((num << 6) + (num >> 2)));
			// The insight query hashes itself with comp, and that result is the only non-reply
			// input for this case.
			num = -1640531527 + (findImmediateInsightsSingleAsync._query.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			return num;
		case 9:
			AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync findDeclarationInsightsAsync = (AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)(object)@this;
			num = 9;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findDeclarationInsightsAsync._reply) + ((num << 6) + (num >> 2)));
			// The declaration list's hash with comp covers every (int, int) pair in it, so order
			// and duplicates in the list affect the result.
			num = -1640531527 + (findDeclarationInsightsAsync._declarations.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			return num;
		case 10:
			AdaptiveGraphServiceMessage.FindShortestPathAsync findShortestPathAsync = (AdaptiveGraphServiceMessage.FindShortestPathAsync)(object)@this;
			num = 10;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findShortestPathAsync._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findShortestPathAsync._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (findShortestPathAsync._detail.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			// The target node goes in before the source node. Because each step reshapes the
			// accumulator, swapping from and to usually gives a different hash.
			num = -1640531527 + (findShortestPathAsync._toNode + ((num << 6) + (num >> 2)));
			num = -1640531527 + (findShortestPathAsync._fromNode + ((num << 6) + (num >> 2)));
			return num;
		case 11:
			AdaptiveGraphServiceMessage.FindCommitsAsync findCommitsAsync = (AdaptiveGraphServiceMessage.FindCommitsAsync)(object)@this;
			num = 11;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findCommitsAsync._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findCommitsAsync._reply) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (findCommitsAsync._originNode + ((num << 6) + (num >> 2)));
			return num;
		case 12:
			AdaptiveGraphServiceMessage.FindRimdAsync findRimdAsync = (AdaptiveGraphServiceMessage.FindRimdAsync)(object)@this;
			num = 12;
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findRimdAsync._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findRimdAsync._reply) + ((num << 6) + (num >> 2)));
			// The table field is an int added raw, just like the origin node that follows.
			num = -1640531527 + (findRimdAsync._table + ((num << 6) + (num >> 2)));
			num = -1640531527 + (findRimdAsync._originNode + ((num << 6) + (num >> 2)));
			return num;
		case 13:
			AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync findOnPremProcedureUsagesAsync = (AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)(object)@this;
			num = 13;
			// This case carries only a stop token and a reply, so its hash depends on those two
			// values and the seed 13.
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findOnPremProcedureUsagesAsync._readerStopToken) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, findOnPremProcedureUsagesAsync._reply) + ((num << 6) + (num >> 2)));
			return num;
		}
	}

	/// <summary>
	/// Compares two messages with the caller's comparer, branching on the receiver's Tag only.
	/// Precondition: obj must be non-null and of the same case. The cast of obj throws
	/// InvalidCastException if its case differs, and a null obj fails on the first field read. Each
	/// case returns false at the first field that differs, so later fields are not compared.
	/// </summary>
	internal static bool EqualsWithComparer(AdaptiveGraphServiceMessage @this, AdaptiveGraphServiceMessage obj, IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
		// Only @this's tag picks the branch. Any check that both tags match has to happen before
		// this method is called.
		switch (@this.Tag) {
		case 0:
		// As in the hash, an unlisted tag is treated as Start, so both arguments are cast to
		// Start.
		default: {
			AdaptiveGraphServiceMessage.Start other = (AdaptiveGraphServiceMessage.Start)(object)@this;
			AdaptiveGraphServiceMessage.Start start = (AdaptiveGraphServiceMessage.Start)(object)obj;
			CodeGraphDetail detail = other._detail;
			CodeGraphDetail detail2 = start._detail;
			// Detail equality runs first and gets comp, so the same comparer applies to its nested
			// fields as to the top-level ones.
			if (detail.Equals(detail2, comp)) {
				if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, other._progress, start._progress)) {
					return HashCompare.GenericEqualityWithComparerIntrinsic(comp, other._reply, start._reply);
				}
				return false;
			}
			return false;
		}
		case 1: {
			AdaptiveGraphServiceMessage.Stop other2 = (AdaptiveGraphServiceMessage.Stop)(object)@this;
			AdaptiveGraphServiceMessage.Stop stop = (AdaptiveGraphServiceMessage.Stop)(object)obj;
			if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, other2._progress, stop._progress)) {
				return HashCompare.GenericEqualityWithComparerIntrinsic(comp, other2._reply, stop._reply);
			}
			return false;
		}
		case 2: {
			AdaptiveGraphServiceMessage.SparqlQuery sparqlQuery = (AdaptiveGraphServiceMessage.SparqlQuery)(object)@this;
			AdaptiveGraphServiceMessage.SparqlQuery sparqlQuery2 = (AdaptiveGraphServiceMessage.SparqlQuery)(object)obj;
			// The static string.Equals does an ordinal comparison and accepts nulls: two null
			// queries are equal, and null against text is not.
			if (string.Equals(sparqlQuery._query, sparqlQuery2._query)) {
				if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, sparqlQuery._accept, sparqlQuery2._accept)) {
					return HashCompare.GenericEqualityWithComparerIntrinsic(comp, sparqlQuery._reply, sparqlQuery2._reply);
				}
				return false;
			}
			return false;
		}
		case 3: {
			AdaptiveGraphServiceMessage.FindNodes findNodes = (AdaptiveGraphServiceMessage.FindNodes)(object)@this;
			AdaptiveGraphServiceMessage.FindNodes findNodes2 = (AdaptiveGraphServiceMessage.FindNodes)(object)obj;
			// Cheap int and enum checks come before the nested detail and generic comparisons, so
			// most mismatches end before the costlier calls run.
			if (findNodes._originNode == findNodes2._originNode) {
				if (findNodes._direction == findNodes2._direction) {
					CodeGraphDetail detail = findNodes._detail;
					CodeGraphDetail detail2 = findNodes2._detail;
					if (detail.Equals(detail2, comp)) {
						if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findNodes._limit, findNodes2._limit)) {
							if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findNodes._reply, findNodes2._reply)) {
								return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findNodes._readerStopToken, findNodes2._readerStopToken);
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
		case 4: {
			AdaptiveGraphServiceMessage.FindMinimalNodes findMinimalNodes = (AdaptiveGraphServiceMessage.FindMinimalNodes)(object)@this;
			AdaptiveGraphServiceMessage.FindMinimalNodes findMinimalNodes2 = (AdaptiveGraphServiceMessage.FindMinimalNodes)(object)obj;
			// Here the collection is compared first, through comp, before the cheaper direction
			// check. The result is the same either way, and only the amount of work differs.
			if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findMinimalNodes._nodeIds, findMinimalNodes2._nodeIds)) {
				if (findMinimalNodes._closureDirection == findMinimalNodes2._closureDirection) {
					if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findMinimalNodes._reply, findMinimalNodes2._reply)) {
						return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findMinimalNodes._readerStopToken, findMinimalNodes2._readerStopToken);
					}
					return false;
				}
				return false;
			}
			return false;
		}
		case 5: {
			AdaptiveGraphServiceMessage.ContextualizeNodes contextualizeNodes = (AdaptiveGraphServiceMessage.ContextualizeNodes)(object)@this;
			AdaptiveGraphServiceMessage.ContextualizeNodes contextualizeNodes2 = (AdaptiveGraphServiceMessage.ContextualizeNodes)(object)obj;
			DataStream<int> nodeStream = contextualizeNodes._nodeStream;
			DataStream<int> nodeStream2 = contextualizeNodes2._nodeStream;
			// The stream compares itself with comp, and the reply and stop token are only checked
			// once the streams agree.
			if (nodeStream.Equals(nodeStream2, comp)) {
				if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, contextualizeNodes._reply, contextualizeNodes2._reply)) {
					return HashCompare.GenericEqualityWithComparerIntrinsic(comp, contextualizeNodes._readerStopToken, contextualizeNodes2._readerStopToken);
				}
				return false;
			}
			return false;
		}
		case 6: {
			AdaptiveGraphServiceMessage.FindGraphAsync findGraphAsync = (AdaptiveGraphServiceMessage.FindGraphAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindGraphAsync findGraphAsync2 = (AdaptiveGraphServiceMessage.FindGraphAsync)(object)obj;
			if (findGraphAsync._originNode == findGraphAsync2._originNode) {
				if (findGraphAsync._direction == findGraphAsync2._direction) {
					if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findGraphAsync._limit, findGraphAsync2._limit)) {
						if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findGraphAsync._maxDepth, findGraphAsync2._maxDepth)) {
							if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findGraphAsync._reply, findGraphAsync2._reply)) {
								return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findGraphAsync._readerStopToken, findGraphAsync2._readerStopToken);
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
		case 7: {
			AdaptiveGraphServiceMessage.FindImmediateInsightsAsync findImmediateInsightsAsync = (AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindImmediateInsightsAsync findImmediateInsightsAsync2 = (AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)(object)obj;
			// Base objects are ints compared with ==, and the reply decides the result only when
			// they match.
			if (findImmediateInsightsAsync._baseObject == findImmediateInsightsAsync2._baseObject) {
				return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findImmediateInsightsAsync._reply, findImmediateInsightsAsync2._reply);
			}
			return false;
		}
		case 8: {
			AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync findImmediateInsightsSingleAsync = (AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync findImmediateInsightsSingleAsync2 = (AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)(object)obj;
			InsightQuery query = findImmediateInsightsSingleAsync._query;
			InsightQuery query2 = findImmediateInsightsSingleAsync2._query;
			// Query equality with comp gates the reply check, mirroring the two inputs this case's
			// hash uses.
			if (query.Equals(query2, comp)) {
				return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findImmediateInsightsSingleAsync._reply, findImmediateInsightsSingleAsync2._reply);
			}
			return false;
		}
		case 9: {
			AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync findDeclarationInsightsAsync = (AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync findDeclarationInsightsAsync2 = (AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)(object)obj;
			FSharpList<ValueTuple<int, int>> declarations = findDeclarationInsightsAsync._declarations;
			FSharpList<ValueTuple<int, int>> declarations2 = findDeclarationInsightsAsync2._declarations;
			// The list's own Equals with comp compares element by element, so lists of different
			// lengths or orders are unequal.
			if (declarations.Equals(declarations2, comp)) {
				return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findDeclarationInsightsAsync._reply, findDeclarationInsightsAsync2._reply);
			}
			return false;
		}
		case 10: {
			AdaptiveGraphServiceMessage.FindShortestPathAsync findShortestPathAsync = (AdaptiveGraphServiceMessage.FindShortestPathAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindShortestPathAsync findShortestPathAsync2 = (AdaptiveGraphServiceMessage.FindShortestPathAsync)(object)obj;
			// Source and target nodes are compared by position, so a message from A to B never
			// equals one from B to A.
			if (findShortestPathAsync._fromNode == findShortestPathAsync2._fromNode) {
				if (findShortestPathAsync._toNode == findShortestPathAsync2._toNode) {
					CodeGraphDetail detail = findShortestPathAsync._detail;
					CodeGraphDetail detail2 = findShortestPathAsync2._detail;
					if (detail.Equals(detail2, comp)) {
						if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findShortestPathAsync._reply, findShortestPathAsync2._reply)) {
							return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findShortestPathAsync._readerStopToken, findShortestPathAsync2._readerStopToken);
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}
		case 11: {
			AdaptiveGraphServiceMessage.FindCommitsAsync findCommitsAsync = (AdaptiveGraphServiceMessage.FindCommitsAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindCommitsAsync findCommitsAsync2 = (AdaptiveGraphServiceMessage.FindCommitsAsync)(object)obj;
			if (findCommitsAsync._originNode == findCommitsAsync2._originNode) {
				if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findCommitsAsync._reply, findCommitsAsync2._reply)) {
					return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findCommitsAsync._readerStopToken, findCommitsAsync2._readerStopToken);
				}
				return false;
			}
			return false;
		}
		case 12: {
			AdaptiveGraphServiceMessage.FindRimdAsync findRimdAsync = (AdaptiveGraphServiceMessage.FindRimdAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindRimdAsync findRimdAsync2 = (AdaptiveGraphServiceMessage.FindRimdAsync)(object)obj;
			if (findRimdAsync._originNode == findRimdAsync2._originNode) {
				// Table and origin are plain ints, so equality here needs identical numbers before
				// the generic reply and stop token checks run.
				if (findRimdAsync._table == findRimdAsync2._table) {
					if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findRimdAsync._reply, findRimdAsync2._reply)) {
						return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findRimdAsync._readerStopToken, findRimdAsync2._readerStopToken);
					}
					return false;
				}
				return false;
			}
			return false;
		}
		case 13: {
			AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync findOnPremProcedureUsagesAsync = (AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync findOnPremProcedureUsagesAsync2 = (AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)(object)obj;
			// With no other data, two messages of this case are equal exactly when their replies
			// and then their stop tokens are equal.
			if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, findOnPremProcedureUsagesAsync._reply, findOnPremProcedureUsagesAsync2._reply)) {
				return HashCompare.GenericEqualityWithComparerIntrinsic(comp, findOnPremProcedureUsagesAsync._readerStopToken, findOnPremProcedureUsagesAsync2._readerStopToken);
			}
			return false;
		}
		}
	}

	/// <summary>
	/// Same case-by-case field checks as EqualsWithComparer, with the same preconditions on obj,
	/// but with no comparer argument. Generic fields use GenericEqualityERIntrinsic, the
	/// equivalence-relation form in which a NaN equals itself, and nested types use their
	/// parameterless Equals.
	/// </summary>
	internal static bool EqualsStructural(AdaptiveGraphServiceMessage @this, AdaptiveGraphServiceMessage obj, Microsoft.FSharp.Core.Unit unitVar) {
		// Branch selection matches EqualsWithComparer, so each case compares the same fields in
		// the same order, only through different equality calls.
		switch (@this.Tag) {
		case 0:
		default: {
			AdaptiveGraphServiceMessage.Start other = (AdaptiveGraphServiceMessage.Start)(object)@this;
			AdaptiveGraphServiceMessage.Start start = (AdaptiveGraphServiceMessage.Start)(object)obj;
			// The parameterless Equals on the detail applies that type's own structural equality
			// instead of a caller-supplied comparer.
			if (other._detail.Equals(start._detail)) {
				// The ER form makes equality reflexive, so two progress values holding the same
				// NaN compare equal here.
				if (HashCompare.GenericEqualityERIntrinsic(other._progress, start._progress)) {
					return HashCompare.GenericEqualityERIntrinsic(other._reply, start._reply);
				}
				return false;
			}
			return false;
		}
		case 1: {
			AdaptiveGraphServiceMessage.Stop other2 = (AdaptiveGraphServiceMessage.Stop)(object)@this;
			AdaptiveGraphServiceMessage.Stop stop = (AdaptiveGraphServiceMessage.Stop)(object)obj;
			if (HashCompare.GenericEqualityERIntrinsic(other2._progress, stop._progress)) {
				return HashCompare.GenericEqualityERIntrinsic(other2._reply, stop._reply);
			}
			return false;
		}
		case 2: {
			AdaptiveGraphServiceMessage.SparqlQuery sparqlQuery = (AdaptiveGraphServiceMessage.SparqlQuery)(object)@this;
			AdaptiveGraphServiceMessage.SparqlQuery sparqlQuery2 = (AdaptiveGraphServiceMessage.SparqlQuery)(object)obj;
			// Query strings use the same ordinal, null-accepting comparison as the comparer path,
			// so string results agree between the two methods.
			if (string.Equals(sparqlQuery._query, sparqlQuery2._query)) {
				if (HashCompare.GenericEqualityERIntrinsic(sparqlQuery._accept, sparqlQuery2._accept)) {
					return HashCompare.GenericEqualityERIntrinsic(sparqlQuery._reply, sparqlQuery2._reply);
				}
				return false;
			}
			return false;
		}
		case 3: {
			AdaptiveGraphServiceMessage.FindNodes findNodes = (AdaptiveGraphServiceMessage.FindNodes)(object)@this;
			AdaptiveGraphServiceMessage.FindNodes findNodes2 = (AdaptiveGraphServiceMessage.FindNodes)(object)obj;
			if (findNodes._originNode == findNodes2._originNode) {
				if (findNodes._direction == findNodes2._direction) {
					// Detail is checked with its parameterless Equals after the int and enum
					// checks, matching the order in the comparer path.
					if (findNodes._detail.Equals(findNodes2._detail)) {
						if (HashCompare.GenericEqualityERIntrinsic(findNodes._limit, findNodes2._limit)) {
							if (HashCompare.GenericEqualityERIntrinsic(findNodes._reply, findNodes2._reply)) {
								return HashCompare.GenericEqualityERIntrinsic(findNodes._readerStopToken, findNodes2._readerStopToken);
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
		case 4: {
			AdaptiveGraphServiceMessage.FindMinimalNodes findMinimalNodes = (AdaptiveGraphServiceMessage.FindMinimalNodes)(object)@this;
			AdaptiveGraphServiceMessage.FindMinimalNodes findMinimalNodes2 = (AdaptiveGraphServiceMessage.FindMinimalNodes)(object)obj;
			// The node id collection goes through ER equality, so matching elements, including NaN
			// against NaN if any occur, count as equal.
			if (HashCompare.GenericEqualityERIntrinsic(findMinimalNodes._nodeIds, findMinimalNodes2._nodeIds)) {
				if (findMinimalNodes._closureDirection == findMinimalNodes2._closureDirection) {
					if (HashCompare.GenericEqualityERIntrinsic(findMinimalNodes._reply, findMinimalNodes2._reply)) {
						return HashCompare.GenericEqualityERIntrinsic(findMinimalNodes._readerStopToken, findMinimalNodes2._readerStopToken);
					}
					return false;
				}
				return false;
			}
			return false;
		}
		case 5: {
			AdaptiveGraphServiceMessage.ContextualizeNodes contextualizeNodes = (AdaptiveGraphServiceMessage.ContextualizeNodes)(object)@this;
			AdaptiveGraphServiceMessage.ContextualizeNodes contextualizeNodes2 = (AdaptiveGraphServiceMessage.ContextualizeNodes)(object)obj;
			DataStream<int> nodeStream = contextualizeNodes._nodeStream;
			// The stream's parameterless Equals replaces the comparer overload used in the other
			// method. The reply and stop token checks that follow are unchanged.
			if (nodeStream.Equals(contextualizeNodes2._nodeStream)) {
				if (HashCompare.GenericEqualityERIntrinsic(contextualizeNodes._reply, contextualizeNodes2._reply)) {
					return HashCompare.GenericEqualityERIntrinsic(contextualizeNodes._readerStopToken, contextualizeNodes2._readerStopToken);
				}
				return false;
			}
			return false;
		}
		case 6: {
			AdaptiveGraphServiceMessage.FindGraphAsync findGraphAsync = (AdaptiveGraphServiceMessage.FindGraphAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindGraphAsync findGraphAsync2 = (AdaptiveGraphServiceMessage.FindGraphAsync)(object)obj;
			if (findGraphAsync._originNode == findGraphAsync2._originNode) {
				if (findGraphAsync._direction == findGraphAsync2._direction) {
					if (HashCompare.GenericEqualityERIntrinsic(findGraphAsync._limit, findGraphAsync2._limit)) {
						if (HashCompare.GenericEqualityERIntrinsic(findGraphAsync._maxDepth, findGraphAsync2._maxDepth)) {
							if (HashCompare.GenericEqualityERIntrinsic(findGraphAsync._reply, findGraphAsync2._reply)) {
								return HashCompare.GenericEqualityERIntrinsic(findGraphAsync._readerStopToken, findGraphAsync2._readerStopToken);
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
		case 7: {
			AdaptiveGraphServiceMessage.FindImmediateInsightsAsync findImmediateInsightsAsync = (AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindImmediateInsightsAsync findImmediateInsightsAsync2 = (AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)(object)obj;
			if (findImmediateInsightsAsync._baseObject == findImmediateInsightsAsync2._baseObject) {
				return HashCompare.GenericEqualityERIntrinsic(findImmediateInsightsAsync._reply, findImmediateInsightsAsync2._reply);
			}
			return false;
		}
		case 8: {
			AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync findImmediateInsightsSingleAsync = (AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync findImmediateInsightsSingleAsync2 = (AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)(object)obj;
			// The query uses its parameterless Equals, and the reply is compared only if the
			// queries match.
			if (findImmediateInsightsSingleAsync._query.Equals(findImmediateInsightsSingleAsync2._query)) {
				return HashCompare.GenericEqualityERIntrinsic(findImmediateInsightsSingleAsync._reply, findImmediateInsightsSingleAsync2._reply);
			}
			return false;
		}
		case 9: {
			AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync findDeclarationInsightsAsync = (AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync findDeclarationInsightsAsync2 = (AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)(object)obj;
			// Unlike the comparer path, which calls the list's Equals with comp, the declaration
			// list here goes through the generic ER equality, comparing it pair by pair.
			if (HashCompare.GenericEqualityERIntrinsic(findDeclarationInsightsAsync._declarations, findDeclarationInsightsAsync2._declarations)) {
				return HashCompare.GenericEqualityERIntrinsic(findDeclarationInsightsAsync._reply, findDeclarationInsightsAsync2._reply);
			}
			return false;
		}
		case 10: {
			AdaptiveGraphServiceMessage.FindShortestPathAsync findShortestPathAsync = (AdaptiveGraphServiceMessage.FindShortestPathAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindShortestPathAsync findShortestPathAsync2 = (AdaptiveGraphServiceMessage.FindShortestPathAsync)(object)obj;
			if (findShortestPathAsync._fromNode == findShortestPathAsync2._fromNode) {
				if (findShortestPathAsync._toNode == findShortestPathAsync2._toNode) {
					// After source and target match, the detail decides next, then the reply and
					// the stop token.
					if (findShortestPathAsync._detail.Equals(findShortestPathAsync2._detail)) {
						if (HashCompare.GenericEqualityERIntrinsic(findShortestPathAsync._reply, findShortestPathAsync2._reply)) {
							return HashCompare.GenericEqualityERIntrinsic(findShortestPathAsync._readerStopToken, findShortestPathAsync2._readerStopToken);
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}
		case 11: {
			AdaptiveGraphServiceMessage.FindCommitsAsync findCommitsAsync = (AdaptiveGraphServiceMessage.FindCommitsAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindCommitsAsync findCommitsAsync2 = (AdaptiveGraphServiceMessage.FindCommitsAsync)(object)obj;
			if (findCommitsAsync._originNode == findCommitsAsync2._originNode) {
				if (HashCompare.GenericEqualityERIntrinsic(findCommitsAsync._reply, findCommitsAsync2._reply)) {
					return HashCompare.GenericEqualityERIntrinsic(findCommitsAsync._readerStopToken, findCommitsAsync2._readerStopToken);
				}
				return false;
			}
			return false;
		}
		case 12: {
			AdaptiveGraphServiceMessage.FindRimdAsync findRimdAsync = (AdaptiveGraphServiceMessage.FindRimdAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindRimdAsync findRimdAsync2 = (AdaptiveGraphServiceMessage.FindRimdAsync)(object)obj;
			if (findRimdAsync._originNode == findRimdAsync2._originNode) {
				// Both ints must match before the generic checks. A differing table value returns
				// false even when every other field is equal.
				if (findRimdAsync._table == findRimdAsync2._table) {
					if (HashCompare.GenericEqualityERIntrinsic(findRimdAsync._reply, findRimdAsync2._reply)) {
						return HashCompare.GenericEqualityERIntrinsic(findRimdAsync._readerStopToken, findRimdAsync2._readerStopToken);
					}
					return false;
				}
				return false;
			}
			return false;
		}
		case 13: {
			AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync findOnPremProcedureUsagesAsync = (AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)(object)@this;
			AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync findOnPremProcedureUsagesAsync2 = (AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)(object)obj;
			// The reply is checked before the stop token. If the replies differ, the token
			// comparison never runs.
			if (HashCompare.GenericEqualityERIntrinsic(findOnPremProcedureUsagesAsync._reply, findOnPremProcedureUsagesAsync2._reply)) {
				return HashCompare.GenericEqualityERIntrinsic(findOnPremProcedureUsagesAsync._readerStopToken, findOnPremProcedureUsagesAsync2._readerStopToken);
			}
			return false;
		}
		}
	}
}
