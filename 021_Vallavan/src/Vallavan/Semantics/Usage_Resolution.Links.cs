/*
 * Turns search links into resolved links for one object at a reference position. links builds a
 * positional tree from the module, position, object and document. positionalNodes pairs each
 * search link with the tree node matching its local key and drops links with no match. links then
 * resolves each matched node's path as an external reference and, in some cases, localizes the
 * result. Both methods are lazy iterators, so work and any LinkResolutionException happen only as
 * the caller enumerates.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
    [RequireQualifiedAccess]
    public static partial class LinkContextSearch
    {
        public static IEnumerable<PositionalLinkResolution> positionalNodes(PositionalNode rootNode, IEnumerable<Link> searchLinks, ILogger logger)
        {
            // The tree is printed only when Verbose logging is on, so no string is built
            // otherwise.
            if (logger.IsEnabled(LogEventLevel.Verbose))
            {
                string str = rootNode.Print();
                logger.Verbose("PositionalNodes:\r\n" + str);
            }

            foreach (Link link in searchLinks)
            {
                PositionalLinkResolution resolution = null;
                try
                {
                    // A missing LocalKey makes .Value throw inside the try, so the failure is
                    // wrapped with the offending link. An F# None option reaches C# as null, which
                    // the next check tests.
                    FSharpOption<PositionalNode> result = rootNode.TryFind(link.LocalKey.Value);
                    if (result != null)
                    {
                        resolution = new PositionalLinkResolution(link, rootNode, result.Value);
                    }
                }
                catch (Exception ex)
                {
                    throw new LinkResolutionException("Failure to resolve link", link, ex);
                }

                // The yield sits outside the try because C# does not allow yield return inside a
                // try block that has a catch clause.
                if (resolution != null)
                {
                    yield return resolution;
                }
            }
        }

        public static IEnumerable<Link> links(LinkContextSearchOptions options)
        {
            QualifiedObjectReference sourceObjectRef = new QualifiedObjectReference(options.Module, options.Object.NameReference);
            PositionalNode positionalNodes = PositionalNode.BuildTree(options.Module, options.ReferencePosition, options.Object, options.Doc);

            foreach (PositionalLinkResolution result in LinkContextSearch.positionalNodes(positionalNodes, options.Links, options.Logger))
            {
                Link resolved;
                try
                {
                    FSharpValueOption<string> dataSource;
                    FSharpValueOption<int> localKey;
                    FSharpValueOption<bool> isLocal;
                    // An external-reference search link supplies its line number, skip flag and
                    // source as fallbacks. Other link kinds supply none.
                    if (result.Search.IsExternalReferenceLink)
                    {
                        LinkInfo original = ((Link.ExternalReferenceLink)result.Search).Item;
                        dataSource = original.Source;
                        localKey = original.LineNo;
                        isLocal = original.IsSkipped;
                    }
                    else
                    {
                        dataSource = FSharpValueOption<string>.ValueNone;
                        localKey = FSharpValueOption<int>.ValueNone;
                        isLocal = FSharpValueOption<bool>.ValueNone;
                    }

                    Link link = SemanticAnalysis.resolveExternalReference(result.Node.Path, sourceObjectRef, options.Doc, null, null, null);
                    // Values on the freshly resolved link win, and the search link's values fill
                    // only the gaps. For example, a resolved LineNo of ValueNone with an original
                    // LineNo of 12 gives 12.
                    if (link.IsExternalReferenceLink)
                    {
                        LinkInfo item = ((Link.ExternalReferenceLink)link).Item;
                        link = Link.NewExternalReferenceLink(new LinkInfo(
                            item.Object,
                            item.Local,
                            item.Resolution,
                            item.View,
                            item.ShowInBaseObject,
                            item.ShownIn,
                            item.LineNo.IsSome ? item.LineNo : localKey,
                            item.IsSkipped.IsSome ? item.IsSkipped : isLocal,
                            item.Source.IsSome ? item.Source : dataSource));
                    }

                    FSharpValueOption<NavigationKey> navigationKey = result.Search.NavigationKey(options.Doc);
                    FSharpOption<Vallavan.Syntax.Position> parseInfo = result.Node.ParseInfo;
                    // The result is localized only when a navigation key exists, the node has
                    // parse info, and the key is at or past the node's start. For example, key 40
                    // with start 35 is localized, while key 30 keeps the link as resolved.
                    if (navigationKey.IsSome && parseInfo != null && navigationKey.Value.LocalKey >= parseInfo.Value.StartIndex)
                    {
                        resolved = link.ReplaceLocal(result.Search.Localize);
                    }
                    else
                    {
                        resolved = link;
                    }
                }
                catch (Exception ex)
                {
                    throw new LinkResolutionException("Failure to resolve link", result.Search, ex);
                }

                // As in positionalNodes, the yield stays outside the try/catch because C# forbids
                // it inside.
                yield return resolved;
            }
        }
    }
}
