/*
 * Holds the request for a tool that turns CodeGraph node IDs into RDF context, built as an
 * F#-style record. The constructor sets two fields, which are serialized to JSON as two ordered
 * properties. A computed format falls back to Turtle when none is given. Equality, hashing and
 * ordering all look at nodeIds first and then format, leaving element work to F#
 * LanguagePrimitives so list and option contents are compared structurally.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[RequireQualifiedAccess]
public static class ContextualizeNodesMcpData
{
    [Serializable]
    [Description("Request to contextualize a set of CodeGraph node IDs. Returns AST context (node types, names, containment hierarchy) as RDF triples in Turtle or JSON-LD form.")]
    public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
        internal FSharpList<int> nodeIds;
        /// <summary>
        /// A null value here is F#'s None, meaning the caller gave no format.
        /// </summary>
        internal FSharpOption<McpData.RdfFormat> format;

        public Request(FSharpList<int> nodeIds, FSharpOption<McpData.RdfFormat> format)
        {
            this.nodeIds = nodeIds;
            this.format = format;
        }

        [Description("List of node IDs to contextualize. Node IDs are returned by find_flows, find_shortest_path, find_commits, find_user_actions, find_event_publishers, find_reachability_set, and find_rimd.")]
        [JsonPropertyName("nodeIds")]
        [JsonPropertyOrder(0)]
        public FSharpList<int> NodeIds => nodeIds;

        [Description("Optional: output format; default 'turtle'.")]
        [JsonPropertyName("format")]
        [JsonPropertyOrder(1)]
        public FSharpOption<McpData.RdfFormat> Format => format;

        [JsonIgnore]
        public McpData.RdfFormat ActualFormat
        {
            get
            {
                // Because None is null, a null check is enough: None gives Turtle, and
                // Some(JsonLd) gives JsonLd.
                var f = format;
                if (f == null)
                {
                    return McpData.RdfFormat.Turtle;
                }
                return f.Value;
            }
        }

        public override string ToString()
        {
            return $"Request {{ NodeIds = {this.NodeIds}, Format = {this.Format}, ActualFormat = {this.ActualFormat} }}";
        }

        public int CompareTo(Request obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // A non-Request argument makes this cast throw InvalidCastException, while null passes
            // through and compares as 1.
            return CompareTo((Request)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((Request)obj, comp);
        }

        private int CompareTo(Request other, IComparer comp)
        {
            // Any instance sorts above null. Otherwise the order is lexicographic: the structural
            // nodeIds comparison decides, and format is consulted only when the lists tie.
            if (other == null)
            {
                return 1;
            }
            int result = nodeIds.CompareTo(other.nodeIds, comp);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.GenericComparisonWithComparer(comp, format, other.format);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Mixes format first and then nodeIds into a running hash that starts at 0. Each step
            // adds the constant, the field hash and shifted copies of the previous value, so
            // swapping the order of these two lines changes every hash.
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, format) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (nodeIds.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Request obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // The comparer-based check short-circuits: a nodeIds mismatch returns false without
            // comparing format.
            if (nodeIds.Equals(obj.nodeIds, comp))
            {
                return LanguagePrimitives.GenericEqualityWithComparer(comp, format, obj.format);
            }
            return false;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is Request other && Equals(other, comp);
        }

        public bool Equals(Request obj)
        {
            if (obj == null)
            {
                return false;
            }
            // This overload uses ER equality rather than a supplied comparer, but like the others
            // it checks nodeIds before format.
            if (LanguagePrimitives.GenericEqualityER(nodeIds, obj.nodeIds))
            {
                return LanguagePrimitives.GenericEqualityER(format, obj.format);
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            return obj is Request other && Equals(other);
        }
    }
}
