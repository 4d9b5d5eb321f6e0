/*
 * Computes structural hash codes and equality for the cases of GraphServerServiceMessage. It also
 * reads an integer out of RDF URIs of one recognised shape and wraps service start-up in a
 * deferred F# async. GetMessageHashCode picks the case by runtime type, seeds a running hash with
 * a per-case tag and folds each field into it through Mix. MessagesEqualWithComparer and
 * MessagesEqual walk the same cases with a short-circuiting chain of field checks. The first
 * passes a caller-supplied IEqualityComparer into nested comparisons; the second uses F# ER
 * generic equality and parameterless Equals. Both equality methods require obj to be the same case
 * as @this.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Graph.Server;
using Vallavan.Graph.Sparql;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace App.Comparison
{
  static partial class GraphServerMessageOps
  {
    /// <summary>
    /// Added on every Mix step, so even a field hash of zero still moves the running value.
    /// Changing it changes every hash produced here.
    /// </summary>
    private const int HashSeed = -1640531527;

    /// <summary>
    /// Folds one field hash into the running hash as HashSeed + value + (hash &lt;&lt; 6) + (hash
    /// &gt;&gt; 2). For hash 1 and value 0 that is -1640531527 + 0 + 64 + 0 = -1640531463. Sums
    /// past the int range wrap in an unchecked context rather than throwing.
    /// </summary>
    private static int Mix(int hash, int value)
    {
      // The previous hash is shifted before the value is added, so the same field hashes mixed in
      // another order usually give a different result. The per-case field order must stay fixed
      // for hashes to stay stable.
      return HashSeed + (value + ((hash << 6) + (hash >> 2)));
    }

    /// <summary>
    /// Each case starts from its own tag, 0 for Start and 1 to 13 for the rest, so different cases
    /// with equal field hashes still tend to differ. Reply, token, option and collection fields go
    /// through GenericHashWithComparerIntrinsic with comp, and nested structural values call
    /// GetHashCode(comp). Int and enum fields are mixed directly without comp.
    /// </summary>
    internal static int GetMessageHashCode(IEqualityComparer comp, GraphServerServiceMessage @this, Unit unitVar)
    {
      int hash;
      // A null @this matches no type pattern and falls to default. There the cast yields null and
      // the first field read throws NullReferenceException.
      switch (@this)
      {
        case GraphServerServiceMessage.Stop stop:
          hash = 1;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, stop._reply));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, stop._progress));
          return hash;
        case GraphServerServiceMessage.SparqlQuery sparqlQuery:
          hash = 2;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, sparqlQuery._reply));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, sparqlQuery._accept));
          // The query is hashed with string.GetHashCode instead of comp, to agree with the
          // string.Equals check in both equality methods. A null query contributes 0.
          string query = sparqlQuery._query;
          hash = Mix(hash, query == null ? 0 : query.GetHashCode());
          return hash;
        case GraphServerServiceMessage.FindNodes findNodes:
          hash = 3;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findNodes._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findNodes._reply));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findNodes._limit));
          // Nested values take comp so a custom comparer reaches their inner fields, matching the
          // Equals(other, comp) call in MessagesEqualWithComparer.
          hash = Mix(hash, findNodes._detail.GetHashCode(comp));
          // The direction enum is mixed as its underlying int value, and the origin node is an int
          // mixed as is.
          hash = Mix(hash, (int)findNodes._direction);
          hash = Mix(hash, findNodes._originNode);
          return hash;
        case GraphServerServiceMessage.FindMinimalNodes findMinimalNodes:
          hash = 4;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findMinimalNodes._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findMinimalNodes._reply));
          hash = Mix(hash, (int)findMinimalNodes._closureDirection);
          // The node id collection is hashed through comp, pairing with the generic equality check
          // on the same field.
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findMinimalNodes._nodeIds));
          return hash;
        case GraphServerServiceMessage.ContextualizeNodes contextualizeNodes:
          hash = 5;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, contextualizeNodes._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, contextualizeNodes._reply));
          hash = Mix(hash, contextualizeNodes._nodeStream.GetHashCode(comp));
          return hash;
        case GraphServerServiceMessage.FindGraphAsync findGraph:
          hash = 6;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findGraph._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findGraph._reply));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findGraph._maxDepth));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findGraph._limit));
          hash = Mix(hash, (int)findGraph._direction);
          hash = Mix(hash, findGraph._originNode);
          return hash;
        case GraphServerServiceMessage.FindImmediateInsightsAsync immediateInsights:
          hash = 7;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, immediateInsights._reply));
          hash = Mix(hash, immediateInsights._baseObject);
          return hash;
        case GraphServerServiceMessage.FindImmediateInsightsSingleAsync immediateInsightsSingle:
          hash = 8;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, immediateInsightsSingle._reply));
          hash = Mix(hash, immediateInsightsSingle._query.GetHashCode(comp));
          return hash;
        case GraphServerServiceMessage.FindDeclarationInsightsAsync declarationInsights:
          hash = 9;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, declarationInsights._reply));
          hash = Mix(hash, declarationInsights._declarations.GetHashCode(comp));
          return hash;
        case GraphServerServiceMessage.FindShortestPathAsync shortestPath:
          hash = 10;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, shortestPath._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, shortestPath._reply));
          hash = Mix(hash, shortestPath._detail.GetHashCode(comp));
          // The to-node is folded before the from-node, so a path request A to B and one from B to
          // A usually hash differently, in line with equality comparing each end separately.
          hash = Mix(hash, shortestPath._toNode);
          hash = Mix(hash, shortestPath._fromNode);
          return hash;
        case GraphServerServiceMessage.FindCommitsAsync findCommits:
          hash = 11;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findCommits._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findCommits._reply));
          hash = Mix(hash, findCommits._originNode);
          return hash;
        case GraphServerServiceMessage.FindRimdAsync findRimd:
          hash = 12;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findRimd._readerStopToken));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, findRimd._reply));
          // The table value is an int mixed directly, next to the origin node.
          hash = Mix(hash, findRimd._table);
          hash = Mix(hash, findRimd._originNode);
          return hash;
        case GraphServerServiceMessage.FindOnPremProcedureUsages procedureUsages:
          hash = 13;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, procedureUsages._readerStopToken));
          // Only reply and stop token take part, so two such messages with equal reply and token
          // always hash the same.
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, procedureUsages._reply));
          return hash;
        default:
          // The default branch treats the message as Start with tag 0. A message of any other
          // runtime type that reaches here makes the cast throw InvalidCastException.
          var start = (GraphServerServiceMessage.Start)@this;
          hash = 0;
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, start._reply));
          hash = Mix(hash, GenericHashWithComparerIntrinsic(comp, start._progress));
          hash = Mix(hash, start._detail.GetHashCode(comp));
          return hash;
      }
    }

    internal static bool MessagesEqualWithComparer(GraphServerServiceMessage @this, GraphServerServiceMessage obj, IEqualityComparer comp, Unit unitVar)
    {
      switch (@this)
      {
        case GraphServerServiceMessage.Stop stop:
        {
          var other = (GraphServerServiceMessage.Stop)obj;
          return GenericEqualityWithComparerIntrinsic(comp, stop._progress, other._progress)
            && GenericEqualityWithComparerIntrinsic(comp, stop._reply, other._reply);
        }
        case GraphServerServiceMessage.SparqlQuery sparqlQuery:
        {
          var other = (GraphServerServiceMessage.SparqlQuery)obj;
          // string.Equals compares ordinally and treats two null queries as equal, which agrees
          // with the zero hash given to a null query.
          return string.Equals(sparqlQuery._query, other._query)
            && GenericEqualityWithComparerIntrinsic(comp, sparqlQuery._accept, other._accept)
            && GenericEqualityWithComparerIntrinsic(comp, sparqlQuery._reply, other._reply);
        }
        case GraphServerServiceMessage.FindNodes findNodes:
        {
          var other = (GraphServerServiceMessage.FindNodes)obj;
          // Int and enum fields are checked before the comparer-based ones, so requests for
          // different origin nodes exit early.
          return findNodes._originNode == other._originNode
            && findNodes._direction == other._direction
            && findNodes._detail.Equals(other._detail, comp)
            && GenericEqualityWithComparerIntrinsic(comp, findNodes._limit, other._limit)
            && GenericEqualityWithComparerIntrinsic(comp, findNodes._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, findNodes._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindMinimalNodes findMinimalNodes:
        {
          var other = (GraphServerServiceMessage.FindMinimalNodes)obj;
          // Here the node id collection is compared before the direction, so the collection
          // comparison runs even when the directions differ.
          return GenericEqualityWithComparerIntrinsic(comp, findMinimalNodes._nodeIds, other._nodeIds)
            && findMinimalNodes._closureDirection == other._closureDirection
            && GenericEqualityWithComparerIntrinsic(comp, findMinimalNodes._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, findMinimalNodes._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.ContextualizeNodes contextualizeNodes:
        {
          var other = (GraphServerServiceMessage.ContextualizeNodes)obj;
          return contextualizeNodes._nodeStream.Equals(other._nodeStream, comp)
            && GenericEqualityWithComparerIntrinsic(comp, contextualizeNodes._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, contextualizeNodes._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindGraphAsync findGraph:
        {
          var other = (GraphServerServiceMessage.FindGraphAsync)obj;
          return findGraph._originNode == other._originNode
            && findGraph._direction == other._direction
            && GenericEqualityWithComparerIntrinsic(comp, findGraph._limit, other._limit)
            && GenericEqualityWithComparerIntrinsic(comp, findGraph._maxDepth, other._maxDepth)
            && GenericEqualityWithComparerIntrinsic(comp, findGraph._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, findGraph._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindImmediateInsightsAsync immediateInsights:
        {
          var other = (GraphServerServiceMessage.FindImmediateInsightsAsync)obj;
          return immediateInsights._baseObject == other._baseObject
            && GenericEqualityWithComparerIntrinsic(comp, immediateInsights._reply, other._reply);
        }
        case GraphServerServiceMessage.FindImmediateInsightsSingleAsync immediateInsightsSingle:
        {
          var other = (GraphServerServiceMessage.FindImmediateInsightsSingleAsync)obj;
          return immediateInsightsSingle._query.Equals(other._query, comp)
            && GenericEqualityWithComparerIntrinsic(comp, immediateInsightsSingle._reply, other._reply);
        }
        case GraphServerServiceMessage.FindDeclarationInsightsAsync declarationInsights:
        {
          var other = (GraphServerServiceMessage.FindDeclarationInsightsAsync)obj;
          // Passing the nested value as object selects the Equals(object, IEqualityComparer)
          // overload, so comp reaches the comparison of its contents.
          return declarationInsights._declarations.Equals((object)other._declarations, comp)
            && GenericEqualityWithComparerIntrinsic(comp, declarationInsights._reply, other._reply);
        }
        case GraphServerServiceMessage.FindShortestPathAsync shortestPath:
        {
          var other = (GraphServerServiceMessage.FindShortestPathAsync)obj;
          return shortestPath._fromNode == other._fromNode
            && shortestPath._toNode == other._toNode
            && shortestPath._detail.Equals(other._detail, comp)
            && GenericEqualityWithComparerIntrinsic(comp, shortestPath._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, shortestPath._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindCommitsAsync findCommits:
        {
          var other = (GraphServerServiceMessage.FindCommitsAsync)obj;
          return findCommits._originNode == other._originNode
            && GenericEqualityWithComparerIntrinsic(comp, findCommits._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, findCommits._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindRimdAsync findRimd:
        {
          var other = (GraphServerServiceMessage.FindRimdAsync)obj;
          return findRimd._originNode == other._originNode
            && findRimd._table == other._table
            && GenericEqualityWithComparerIntrinsic(comp, findRimd._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, findRimd._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindOnPremProcedureUsages procedureUsages:
        {
          var other = (GraphServerServiceMessage.FindOnPremProcedureUsages)obj;
          return GenericEqualityWithComparerIntrinsic(comp, procedureUsages._reply, other._reply)
            && GenericEqualityWithComparerIntrinsic(comp, procedureUsages._readerStopToken, other._readerStopToken);
        }
        default:
        {
          var start = (GraphServerServiceMessage.Start)@this;
          // Both sides are cast to Start. If obj is another case, this second cast throws
          // InvalidCastException.
          var other = (GraphServerServiceMessage.Start)obj;
          return start._detail.Equals(other._detail, comp)
            && GenericEqualityWithComparerIntrinsic(comp, start._progress, other._progress)
            && GenericEqualityWithComparerIntrinsic(comp, start._reply, other._reply);
        }
      }
    }

    internal static bool MessagesEqual(GraphServerServiceMessage @this, GraphServerServiceMessage obj, Unit unitVar)
    {
      switch (@this)
      {
        case GraphServerServiceMessage.Stop stop:
        {
          var other = (GraphServerServiceMessage.Stop)obj;
          return GenericEqualityERIntrinsic(stop._progress, other._progress)
            && GenericEqualityERIntrinsic(stop._reply, other._reply);
        }
        case GraphServerServiceMessage.SparqlQuery sparqlQuery:
        {
          var other = (GraphServerServiceMessage.SparqlQuery)obj;
          return string.Equals(sparqlQuery._query, other._query)
            && GenericEqualityERIntrinsic(sparqlQuery._accept, other._accept)
            && GenericEqualityERIntrinsic(sparqlQuery._reply, other._reply);
        }
        case GraphServerServiceMessage.FindNodes findNodes:
        {
          var other = (GraphServerServiceMessage.FindNodes)obj;
          return findNodes._originNode == other._originNode
            && findNodes._direction == other._direction
            && findNodes._detail.Equals(other._detail)
            && GenericEqualityERIntrinsic(findNodes._limit, other._limit)
            && GenericEqualityERIntrinsic(findNodes._reply, other._reply)
            && GenericEqualityERIntrinsic(findNodes._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindMinimalNodes findMinimalNodes:
        {
          var other = (GraphServerServiceMessage.FindMinimalNodes)obj;
          return GenericEqualityERIntrinsic(findMinimalNodes._nodeIds, other._nodeIds)
            && findMinimalNodes._closureDirection == other._closureDirection
            && GenericEqualityERIntrinsic(findMinimalNodes._reply, other._reply)
            && GenericEqualityERIntrinsic(findMinimalNodes._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.ContextualizeNodes contextualizeNodes:
        {
          var other = (GraphServerServiceMessage.ContextualizeNodes)obj;
          return contextualizeNodes._nodeStream.Equals(other._nodeStream)
            && GenericEqualityERIntrinsic(contextualizeNodes._reply, other._reply)
            && GenericEqualityERIntrinsic(contextualizeNodes._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindGraphAsync findGraph:
        {
          var other = (GraphServerServiceMessage.FindGraphAsync)obj;
          return findGraph._originNode == other._originNode
            && findGraph._direction == other._direction
            && GenericEqualityERIntrinsic(findGraph._limit, other._limit)
            && GenericEqualityERIntrinsic(findGraph._maxDepth, other._maxDepth)
            && GenericEqualityERIntrinsic(findGraph._reply, other._reply)
            && GenericEqualityERIntrinsic(findGraph._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindImmediateInsightsAsync immediateInsights:
        {
          var other = (GraphServerServiceMessage.FindImmediateInsightsAsync)obj;
          return immediateInsights._baseObject == other._baseObject
            && GenericEqualityERIntrinsic(immediateInsights._reply, other._reply);
        }
        case GraphServerServiceMessage.FindImmediateInsightsSingleAsync immediateInsightsSingle:
        {
          var other = (GraphServerServiceMessage.FindImmediateInsightsSingleAsync)obj;
          return immediateInsightsSingle._query.Equals(other._query)
            && GenericEqualityERIntrinsic(immediateInsightsSingle._reply, other._reply);
        }
        case GraphServerServiceMessage.FindDeclarationInsightsAsync declarationInsights:
        {
          var other = (GraphServerServiceMessage.FindDeclarationInsightsAsync)obj;
          // Here the nested collection goes through generic ER equality, where the comparer
          // version calls its Equals with comp.
          return GenericEqualityERIntrinsic(declarationInsights._declarations, other._declarations)
            && GenericEqualityERIntrinsic(declarationInsights._reply, other._reply);
        }
        case GraphServerServiceMessage.FindShortestPathAsync shortestPath:
        {
          var other = (GraphServerServiceMessage.FindShortestPathAsync)obj;
          return shortestPath._fromNode == other._fromNode
            && shortestPath._toNode == other._toNode
            && shortestPath._detail.Equals(other._detail)
            && GenericEqualityERIntrinsic(shortestPath._reply, other._reply)
            && GenericEqualityERIntrinsic(shortestPath._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindCommitsAsync findCommits:
        {
          var other = (GraphServerServiceMessage.FindCommitsAsync)obj;
          return findCommits._originNode == other._originNode
            && GenericEqualityERIntrinsic(findCommits._reply, other._reply)
            && GenericEqualityERIntrinsic(findCommits._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindRimdAsync findRimd:
        {
          var other = (GraphServerServiceMessage.FindRimdAsync)obj;
          return findRimd._originNode == other._originNode
            && findRimd._table == other._table
            && GenericEqualityERIntrinsic(findRimd._reply, other._reply)
            && GenericEqualityERIntrinsic(findRimd._readerStopToken, other._readerStopToken);
        }
        case GraphServerServiceMessage.FindOnPremProcedureUsages procedureUsages:
        {
          var other = (GraphServerServiceMessage.FindOnPremProcedureUsages)obj;
          return GenericEqualityERIntrinsic(procedureUsages._reply, other._reply)
            && GenericEqualityERIntrinsic(procedureUsages._readerStopToken, other._readerStopToken);
        }
        default:
        {
          var start = (GraphServerServiceMessage.Start)@this;
          var other = (GraphServerServiceMessage.Start)obj;
          return start._detail.Equals(other._detail)
            && GenericEqualityERIntrinsic(start._progress, other._progress)
            && GenericEqualityERIntrinsic(start._reply, other._reply);
        }
      }
    }

    /// <summary>
    /// Builds a start-up computation without running it. Delay wraps the closure object holding the
    /// service, the progress sink and the error option. Its body runs only when the returned async
    /// is started, and again on each later run.
    /// </summary>
    internal static FSharpAsync<Unit> StartAsync(GraphServerService @this, IProgress<CodeGraphStartProgressInfo> progress, FSharpOption<Exception> error)
    {
      return DefaultAsyncBuilder.Delay<Unit>(
        new GraphServerAsync.GraphServerClosures.ProgressResetComputation(@this, progress, error));
    }

    [SpecialName]
    internal static FSharpOption<int> GetUriNumber(RdfValue value)
    {
      if (value.IsUri)
      {
        RdfUri uri = ((RdfValue.Uri)value).item;
        // The active pattern sorts the URI text into one of six outcomes. Only the fifth carries
        // text that is read as a number here.
        FSharpChoice<string, string, string, string, string, Unit> uriMatch = RdfUriActivePatterns.MatchRdfUri(uri.uriText);
        if (uriMatch is FSharpChoice<string, string, string, string, string, Unit>.Choice5Of6 decimalMatch)
        {
          // NumberStyles.Integer accepts surrounding whitespace and a leading sign, so "42" gives
          // Some 42 and " -7 " gives Some -7. Text outside the int range throws OverflowException
          // and non-numeric text throws FormatException instead of returning None.
          return FSharpOption<int>.Some(int.Parse(decimalMatch.Item, NumberStyles.Integer));
        }
        else
        {
          // An F# option None is represented as null, so URIs of any other shape give None.
          return null;
        }
      }
      else
      {
        // Any RdfValue that is not the Uri case also gives None, without running the pattern
        // match.
        return null;
      }
    }
  }
}
