/*
 * Converts .NET values into SPARQL literal text and reads template parameter declarations, either
 * from the lines of a query or from a parsed JSON object. parseSparqlTemplateParameters hands each
 * line of the query to tryParseSparqlTemplateParameterLine and keeps only the lines that produce a
 * parameter. literalize chooses its output format by testing the runtime type of its argument in a
 * fixed order. ParseJsonTemplateParameter builds either a uri or a literal parameter from a JSON
 * "type" property. Throughout, an F# option held as null means None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Workspace;
using System.Text.Json;
using System.Globalization;

namespace Vallavan.Graph.Sparql
{
    public static partial class SparqlMetadata
    {
        /// <summary>
        /// Runs lazily, so the query is split and each line is parsed only as the caller
        /// enumerates; parameters come out in line order.
        /// </summary>
        public static IEnumerable<SparqlTemplateParameter> parseSparqlTemplateParameters(string query)
        {
            foreach (string line in Vallavan.Basis.Typex_String.Lines(query))
            {
                FSharpOption<SparqlTemplateParameter> parameter = tryParseSparqlTemplateParameterLine(line);
                // A null FSharpOption is None, so lines that do not declare a parameter are
                // skipped.
                if (parameter != null)
                {
                    yield return parameter.Value;
                }
            }
        }

        /// <summary>
        /// A null argument fails every type test and reaches the final throw, as does any type not
        /// listed.
        /// </summary>
        public static string literalize(object x)
        {
            if (x is LiteralizableNodeId)
            {
                LiteralizableNodeId xId = (LiteralizableNodeId)x;
                // Node ids are written as "aln:" followed by the invariant-culture text of byp.
                return $"aln:{xId.byp.ToString(CultureInfo.InvariantCulture)}";
            }
            if (x is NodeLabel)
            {
                NodeLabel nl = (NodeLabel)x;
                // Labels and property names are looked up in the matching SemanticMeta table and
                // prefixed with ":" to form a prefixed name.
                return $":{SemanticMeta.nodeLabels.Literal(nl)}";
            }

            if (x is NodePropertyName)
            {
                NodePropertyName np = (NodePropertyName)x;
                return $":{SemanticMeta.nodePropertyNames.Literal(np)}";
            }

            if (x is EdgeLabel)
            {
                EdgeLabel el = (EdgeLabel)x;
                return $":{SemanticMeta.edgeLabels.Literal(el)}";
            }

            if (x is EdgePropertyName)
            {
                EdgePropertyName ep = (EdgePropertyName)x;
                return $":{SemanticMeta.edgePropertyNames.Literal(ep)}";
            }

            if (x is bool)
            {
                bool b = (bool)x;
                // Written in lowercase as SPARQL booleans; bool.ToString would give "True" or
                // "False".
                return b ? "true" : "false";
            }

            if (x is ushort)
            {
                ushort ui16 = (ushort)x;
                return ui16.ToString(CultureInfo.InvariantCulture);
            }

            if (x is uint)
            {
                uint ui32 = (uint)x;
                return ui32.ToString(CultureInfo.InvariantCulture);
            }

            if (x is ulong)
            {
                ulong ui64 = (ulong)x;
                return ui64.ToString(CultureInfo.InvariantCulture);
            }

            if (x is short)
            {
                short i16 = (short)x;
                return $"{i16.ToString(CultureInfo.InvariantCulture)}";
            }

            if (x is int)
            {
                int i32 = (int)x;
                return $"{i32.ToString(CultureInfo.InvariantCulture)}";
            }

            if (x is long)
            {
                long i64 = (long)x;
                return $"{i64.ToString(CultureInfo.InvariantCulture)}";
            }

            if (x is double)
            {
                double flo = (double)x;
                // Invariant culture keeps "." as the decimal separator, and F6 always gives six
                // decimals, so 1.5 becomes "1.500000" and 1e-7 becomes "0.000000".
                return flo.ToString("F6", CultureInfo.InvariantCulture);
            }

            if (x is decimal)
            {
                decimal dec = (decimal)x;
                return dec.ToString("F6", CultureInfo.InvariantCulture);
            }

            if (x is string)
            {
                // Backslashes are doubled before the quote handling, so a path such as a\b is
                // written as 'a\\b'.
                string strInput = ((string)x).Replace("\\", "\\\\");
                if (strInput.Contains("'"))
                {
                    // Single quotes are swapped for double quotes rather than escaped, so a'b
                    // becomes 'a"b' inside the surrounding single quotes.
                    return $"'{strInput.Replace("'", "\"")}'";
                }
                else
                {
                    return $"'{strInput}'";
                }
            }

            throw new Exception("Unsupported binding type");
        }

        /// <summary>
        /// Returns Some(uri) when "type" is "uri" (in any case) and "prefix" is a string. Returns
        /// Some(literal) when "type" is "literal". Returns None in every other case; input becomes
        /// the parameter's name.
        /// </summary>
        internal static FSharpOption<SparqlTemplateParameter> ParseJsonTemplateParameter(global::System.Text.Json.JsonElement root, string input, Unit unitVar)
        {
            FSharpValueOption<JsonElement> uriTypeElement = Vallavan.Basis.JsonActivePatterns.TryGetProperty((ReadOnlySpan<char>)("type"), root);
            if (uriTypeElement.IsSome)
            {
                FSharpValueOption<string> uriTypeName = Vallavan.Basis.JsonActivePatterns.TryGetString(uriTypeElement.Item);
                if (uriTypeName.IsSome && string.Equals("uri", uriTypeName.Item, StringComparison.OrdinalIgnoreCase))
                {
                    FSharpValueOption<JsonElement> prefixElement = Vallavan.Basis.JsonActivePatterns.TryGetProperty((ReadOnlySpan<char>)("prefix"), root);
                    if (prefixElement.IsSome)
                    {
                        FSharpValueOption<string> prefixValue = Vallavan.Basis.JsonActivePatterns.TryGetString(prefixElement.Item);
                        if (prefixValue.IsSome)
                        {
                            string prefix = prefixValue.Item;
                            return FSharpOption<SparqlTemplateParameter>.Some(new SparqlTemplateParameter(input, SparqlTemplateType.NewUri(prefix)));
                        }
                    }
                    // A uri type without a string prefix yields None here instead of falling
                    // through to the literal check.
                    return null;
                }
            }

            // Only reached when "type" is missing, is not a string, or is not "uri".
            FSharpValueOption<JsonElement> literalTypeElement = Vallavan.Basis.JsonActivePatterns.TryGetProperty((ReadOnlySpan<char>)("type"), root);
            if (literalTypeElement.IsSome)
            {
                FSharpValueOption<string> literalTypeName = Vallavan.Basis.JsonActivePatterns.TryGetString(literalTypeElement.Item);
                if (literalTypeName.IsSome && string.Equals("literal", literalTypeName.Item, StringComparison.OrdinalIgnoreCase))
                {
                    FSharpValueOption<JsonElement> dataTypeElement = Vallavan.Basis.JsonActivePatterns.TryGetProperty((ReadOnlySpan<char>)("dataType"), root);
                    if (dataTypeElement.IsSome)
                    {
                        FSharpValueOption<string> dataTypeValue = Vallavan.Basis.JsonActivePatterns.TryGetString(dataTypeElement.Item);
                        if (dataTypeValue.IsSome)
                        {
                            string dataTypeName = dataTypeValue.Item;
                            FSharpValueOption<XsType> parsedDataType = Vallavan.Graph.Sparql.XmlSchemaMetadata.tryParseXsQName(dataTypeName);
                            // A dataType name that tryParseXsQName does not recognise gives a
                            // literal with no XML Schema type, the same result as omitting
                            // dataType.
                            FSharpOption<XsType> xsDataType = parsedDataType.IsSome ?
                                FSharpOption<XsType>.Some(parsedDataType.Item) :
                                null;
                            return FSharpOption<SparqlTemplateParameter>.Some(new SparqlTemplateParameter(input, SparqlTemplateType.NewLiteral(xsDataType)));
                        }
                    }
                    // A missing or non-string dataType still gives an untyped literal parameter.
                    return FSharpOption<SparqlTemplateParameter>.Some(new SparqlTemplateParameter(input, SparqlTemplateType.NewLiteral(null)));
                }
            }
            // Any other "type" value, or no "type" at all, gives None.
            return null;
        }
    }
}
