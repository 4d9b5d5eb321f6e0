/*
 * Defines which MCP tool and resource types are free and which sit behind a licensed PrismFeature,
 * and derives two views from that catalog. ToolRegistryState builds three immutable lists once in
 * its static constructor: free tools, free resources, and GatedGroup records that tie one feature
 * to its tools and resources. McpRegistry's properties expose those lists. buildToolFeatureMap
 * flattens the groups into a map keyed by string, and buildLicenseInfo combines the free names
 * with one gating entry per group for a given license provider. The small FSharpFunc subclasses
 * are the per-element functions these list operations apply.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;

namespace Vallavan.Services.ModelContextProtocol
{
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class McpRegistry
    {



        /// <summary>
        /// Returns six tool types in declaration order. A type added to ToolRegistryState.FreeTools
        /// is picked up by buildLicenseInfo with no change here.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> FreeToolTypes
        {
            get
            {
                return global::Telemetry.ToolRegistryState.FreeTools;
            }
        }


        /// <summary>
        /// Returns ten resource types that belong to no group. buildLicenseInfo turns them into
        /// names with resourceNamesOf.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> FreeResourceTypes
        {
            get
            {
                return global::Telemetry.ToolRegistryState.FreeResources;
            }
        }

        /// <summary>
        /// Returns nine groups in a fixed order. buildLicenseInfo keeps that order, and the order
        /// decides which entry wins in buildToolFeatureMap when a key repeats.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup> GatedGroups
        {
            get
            {
                return global::Telemetry.ToolRegistryState.GatedToolGroups;
            }
        }

        /// <summary>
        /// List.collect runs GroupToFeatureEntries on each group and joins the results in group
        /// order: CodeGraph's eight tools come first, McpFindReferences' one tool last, 20 pairs in
        /// all. Map.ofList then keys them by the first item of each pair, and for a repeated key
        /// the pair from the later group wins. Only tool names from gated groups feed this map;
        /// free tool types and all resource types are not consulted.
        /// </summary>
        public static global::Microsoft.FSharp.Collections.FSharpMap<string, global::Vallavan.License.PrismFeature> buildToolFeatureMap()
        {
            return global::Microsoft.FSharp.Collections.MapModule.OfList<string, global::Vallavan.License.PrismFeature>
                    (global::Microsoft.FSharp.Collections.ListModule.Collect<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup,
                          global::System.Tuple<string, global::Vallavan.License.PrismFeature>>(global::Vallavan.Services.ModelContextProtocol.McpRegistry.GroupToFeatureEntries.Instance,
                          global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroups));
        }
        /// <summary>
        /// The provider lp is captured once in a GatingEntryMapper and applied to every group. The
        /// gating list therefore has exactly one entry per GatedGroup, nine in GatedGroups order.
        /// The free tool and resource names are recomputed with toolNamesOf and resourceNamesOf on
        /// each call.
        /// </summary>
        public static global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseInfo buildLicenseInfo(global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseProvider lp)
        {
            return new global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseInfo
                    (global::Vallavan.Services.ModelContextProtocol.McpRegistry.toolNamesOf
                      (global::Vallavan.Services.ModelContextProtocol.McpRegistry.FreeToolTypes), global::Vallavan.Services.ModelContextProtocol.McpRegistry.resourceNamesOf
                      (global::Vallavan.Services.ModelContextProtocol.McpRegistry.FreeResourceTypes), global::Microsoft.FSharp.Collections.ListModule.Map<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup,
                          global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseGatingEntry>(new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatingEntryMapper(lp),
                          global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroups));
        }

        /// <summary>
        /// Immutable record that pairs a licence feature with the tool and resource types it
        /// covers. Equality and hashing are structural over all three fields, so two groups with
        /// the same feature and the same lists in the same order are equal.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        [global::System.Serializable]
        public sealed class GatedGroup : global::System.IEquatable<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>, global::System.Collections.IStructuralEquatable
        {


            /// <summary>
            /// The backing fields are internal, so McpRegistry code such as GroupToFeatureEntries
            /// reads them directly, while other code uses the read-only properties.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.License.PrismFeature GroupFeature;


            /// <summary>
            /// Order matters: equality compares this list element by element, so the same types in
            /// another order make an unequal group.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> GroupToolTypes;


            /// <summary>
            /// This list may be Empty, as it is for seven of the nine groups in ToolRegistryState.
            /// Two empty lists compare equal.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> GroupResourceTypes;


            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Vallavan.License.PrismFeature Feature
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this.GroupFeature;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> ToolTypes
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this.GroupToolTypes;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> ResourceTypes
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this.GroupResourceTypes;
                }
            }
            /// <summary>
            /// DynamicDependency keeps all fields and properties of GatedGroup when the app is
            /// trimmed, so reflection over the record still finds them, including the %+A printing
            /// in ToString. The arguments are stored as given, with no null checks; a null list
            /// surfaces later as a NullReferenceException in hashing or equality.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup))]
            public GatedGroup(global::Vallavan.License.PrismFeature feature, global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> toolTypes, global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> resourceTypes)
            {
                this.GroupFeature = feature;
                this.GroupToolTypes = toolTypes;
                this.GroupResourceTypes = resourceTypes;
            }





            /// <summary>
            /// %+A uses F# structured formatting, printing the record with its field names and
            /// values.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Combines the three field hashes in reverse field order. Each step computes hash =
            /// -1640531527 + fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2), and comp hashes the
            /// list elements and the feature.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                int result;
                if (this != null)
                {
                    int hash = 0;
                    // On the first step the shift terms add nothing because hash is still 0. For
                    // example, if the resource list hashed to 5, hash becomes -1640531522 before
                    // the tool list is folded in.
                    hash = -1640531527 + (this.GroupResourceTypes.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (this.GroupToolTypes.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    // The feature's hash is added last and is not shifted by any later step.
                    hash = -1640531527 + (this.GroupFeature.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    result = hash;
                }
                else
                    result = 0;
                return result;
            }

            /// <summary>
            /// Uses F#'s generic equality comparer, so groups that Equals(GatedGroup) treats as
            /// equal also hash alike in dictionaries and sets.
            /// </summary>
            public sealed override int GetHashCode()
            {
                int result;
                result = this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
                return result;
            }

            /// <summary>
            /// Short-circuits in field order: feature, then tool list, then resource list. comp is
            /// passed down so list elements follow the same rules as hashing, and a null obj gives
            /// false.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup obj, global::System.Collections.IEqualityComparer comp)
            {
                bool result;
                if (this != null)
                {
                    if (obj != null)
                    {
                        global::Vallavan.License.PrismFeature feature = this.GroupFeature;
                        global::Vallavan.License.PrismFeature otherFeature = obj.GroupFeature;
                        if (feature.Equals(otherFeature, comp))
                        {
                            global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> types = this.GroupToolTypes;
                            global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> otherTypes = obj.GroupToolTypes;
                            if (types.Equals(otherTypes, comp))
                            {
                                // The locals are reused for the resource lists, which are reached
                                // only when the features and tool lists both matched.
                                types = this.GroupResourceTypes;
                                otherTypes = obj.GroupResourceTypes;
                                result = types.Equals(otherTypes, comp);
                            }
                            else result = false;
                        }
                        else result = false;
                    }
                    else result = false;
                }
                else
                    result = obj == null;
                return result;
            }

            /// <summary>
            /// Any object that is not a GatedGroup, including null, returns false before comp is
            /// used.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
            global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup self;
            self = this;
            global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup other;
            other = obj as global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup;
            bool result;
            if (other != null) result = self.Equals(other, comp);
            else result = false;
            return result;
            }

            /// <summary>
            /// Uses the same field order as the comparer overload, but the feature uses its own
            /// Equals and the lists use F# ER equality. For Type elements this comes down to
            /// element-wise Type equality, so [A; B] is not equal to [B; A].
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup obj)
            {
                bool result;
                if (this != null)
                {
                    if (obj != null)
                    {
                        global::Vallavan.License.PrismFeature feature;
                        feature = this.GroupFeature;
                        if (feature.Equals(obj.GroupFeature))
                        {
                            // Each list comparison runs in its own lambda. The resource lists are
                            // compared only when the tool lists already match.
                            if (((global::System.Func<bool>)(() =>
                            {
                                bool equal;
                                equal = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>>(this.GroupToolTypes, obj.GroupToolTypes);
                                return equal;
                            }))())
                                result = ((global::System.Func<bool>)(() =>
                                {
                                    bool equal;
                                    equal = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>>(this.GroupResourceTypes, obj.GroupResourceTypes);
                                    return equal;
                                }))();
                            else result = false;
                        }
                        else result = false;
                    }
                    else result = false;
                }
                else
                    result = obj == null;
                return result;
            }

            /// <summary>
            /// A type test routes only GatedGroup arguments to the typed overload; anything else
            /// returns false without reaching the fields.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
            bool result;
            global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup other;
            other = obj as global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup;
            if (other != null) result = this.Equals(other);
            else result = false;
            return result;
            }
        }

        /// <summary>
        /// Per-group step for buildToolFeatureMap. It gets the group's tool names with toolNamesOf,
        /// then maps each name through a new ToolFeatureMapper bound to that group.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GroupToFeatureEntries : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, global::Vallavan.License.PrismFeature>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal GroupToFeatureEntries()
            {
            }
            public override global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, global::Vallavan.License.PrismFeature>> Invoke(global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup g)
            {
                // List.map keeps the order in which toolNamesOf returns the names, so the pairs
                // follow the group's tool order.
                return global::Microsoft.FSharp.Collections.ListModule.Map<string, global::System.Tuple<string, global::Vallavan.License.PrismFeature>>(new global::Vallavan.Services.ModelContextProtocol.McpRegistry.ToolFeatureMapper(g), global::Vallavan.Services.ModelContextProtocol.McpRegistry.toolNamesOf(g.GroupToolTypes));
            }

            /// <summary>
            /// The class is stateless, so one shared instance is reused for every group.
            /// </summary>
            internal static readonly global::Vallavan.Services.ModelContextProtocol.McpRegistry.GroupToFeatureEntries Instance = new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GroupToFeatureEntries();
        }

        [global::System.Serializable]
        internal sealed partial class ToolFeatureMapper : global::Microsoft.FSharp.Core.FSharpFunc<string, global::System.Tuple<string, global::Vallavan.License.PrismFeature>>
        {


            /// <summary>
            /// Set by the constructor. GroupToFeatureEntries.Invoke creates one mapper per group,
            /// so every name is mapped with its own group at hand.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup Group;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ToolFeatureMapper(global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup g)
            {
                this.Group = g;
            }
        }

        [global::System.Serializable]
        internal sealed partial class GatingEntryMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup, global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseGatingEntry>
        {


            /// <summary>
            /// Captured from buildLicenseInfo's argument; the same provider serves every group in
            /// one call.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseProvider LicenseProvider;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal GatingEntryMapper(global::Vallavan.Services.ModelContextProtocol.Tools.McpLicenseProvider lp)
            {
                this.LicenseProvider = lp;
            }
        }
    }
}
namespace Telemetry
{
    /// <summary>
    /// Holds the catalog behind McpRegistry's properties. The static constructor builds all three
    /// lists together on the first access to any of these fields. The readonly fields hold
    /// immutable F# lists, so the properties hand out the same lists on every read.
    /// </summary>
    internal static class ToolRegistryState
    {


        internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> FreeTools;


        internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> FreeResources;


        internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup> GatedToolGroups;


        static ToolRegistryState()
        {
            // The Cons chain builds the list from the head, so LocationToPrismPathTool is the
            // first of six and ReadResourceTool the last. This order is what toolNamesOf receives.
            FreeTools = ((global::System.Func<global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>>)(() =>
            {
                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> freeTools;
                freeTools
                  = global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathTool),
                                     global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindSymbolsTool),
                                          global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceTool),
                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Apps.SubmitMcpFeedbackTool),
                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ListResourcesTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ReadResourceTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty))))));
                return freeTools;
            }))();

            // Ten resources, with ServerInformationResource first and LicenseInfoResource last.
            // LicenseInfoResource is therefore among the free names that buildLicenseInfo passes
            // on.
            FreeResources = ((global::System.Func<global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>>)(() =>
            {
                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type> freeResources;
                freeResources
                  = global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.ServerInformationResource),
                                     global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.ToolGuideResource),
                                          global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.ToolGuideSectionResource),
                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.ToolInputEnumerationsResource),
                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.VocabularyResource),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.WorkspaceInfoResource),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.WorkspaceSymbolsStatusResource),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.DiagnosticsResource),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.DiagnosticsDetailResource),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.LicenseInfoResource),
                                                     global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty))))))))));
                return freeResources;
            }))();

            // Each GatedGroup takes a feature, its tool types and its resource types. Tool counts
            // in order: CodeGraph 8, CopyObjectSourceCodeToClipboard 2, then FindShortestPath,
            // FindObjectUsings and FindObjectUsages with 1 each, ExploreWorkspaceDetails 4, and
            // ModuleDependencyGraph, FindNamespaceToNamespaceObjectUsages and McpFindReferences
            // with 1 each, 20 in all. Only CodeGraph and ExploreWorkspaceDetails also list a
            // resource. A tool type added to a group's list reaches buildToolFeatureMap and
            // buildLicenseInfo with no other change.
            GatedToolGroups
            = ((global::System.Func<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>>)(() =>
            {
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup> gatedGroups;
                gatedGroups
                  = global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                    (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.CodeGraph,
                                           global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ContextualizeNodesTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindFlowsTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindReachabilitySetTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindEventPublishersTool),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindRimdTool),
                                                     global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty)))))))),
                                           global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.GraphStatusResource),
                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty)),
                       global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                       (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.CopyObjectSourceCodeToClipboard,
                                              global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool),
                                                   global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool),
                                                   global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty)),
                                              global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                          global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                          (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.FindShortestPath,
                                                 global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathTool),
                                                      global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                                 global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                             global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                             (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.FindObjectUsings,
                                                    global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool),
                                                         global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                                    global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                                (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.FindObjectUsages,
                                                       global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindExtensionsTool),
                                                            global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                                       global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                   global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                                   (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.ExploreWorkspaceDetails,
                                                          global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ListModulesTool),
                                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleTool),
                                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.ListNamespacesTool),
                                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool),
                                                                    global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty)))),
                                                          global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Resources.ModuleFilesResource),
                                                               global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty)),
                                      global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                                      (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.ModuleDependencyGraph,
                                                             global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphTool),
                                                                  global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                                             global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                         global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                                         (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.FindNamespaceToNamespaceObjectUsages,
                                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindNamespaceDependenciesTool),
                                                                     global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                                                global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Cons
                                            (new global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup(global::Vallavan.License.PrismFeature.McpFindReferences,
                                                                   global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Cons(typeof(global::Vallavan.Services.ModelContextProtocol.Tools.FindReferencesTool),
                                                                        global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                                                   global::Microsoft.FSharp.Collections.FSharpList<global::System.Type>.Empty),
                                               global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.McpRegistry.GatedGroup>.Empty)))))))));
                return gatedGroups;
            }))();
        }
    }
}
