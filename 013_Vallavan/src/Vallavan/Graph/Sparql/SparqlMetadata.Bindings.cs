using System;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql
{
    public static partial class SparqlMetadata
    {
        /// <summary>
        /// Reads one "# { "input": ..., "type": ... }" header line of a query; None for any other
        /// line or for a declaration ParseJsonTemplateParameter rejects.
        /// </summary>
        internal static FSharpOption<SparqlTemplateParameter> tryParseSparqlTemplateParameterLine(string line)
        {
            var text = line.TrimStart();
            if (!text.StartsWith('#')) return null;
            text = text.Substring(1).Trim();
            if (!text.StartsWith('{')) return null;
            try
            {
                using var document = JsonDocument.Parse(text);
                var root = document.RootElement;
                if (!root.TryGetProperty("input", out var input) || input.ValueKind != JsonValueKind.String) return null;
                return ParseJsonTemplateParameter(root, input.GetString(), null);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes each binding's value, literalized, in place of every use of its variable
        /// (?name) in the query text.
        /// </summary>
        public static string replaceVariables(FSharpList<TypedVariableBinding> bindings, string sparql)
        {
            foreach (var binding in bindings)
            {
                var name = binding.Name.TrimStart('?', '$');
                var value = literalize(binding.Value);
                sparql = Regex.Replace(sparql, @"[?$]" + Regex.Escape(name) + @"\b", _ => value);
            }
            return sparql;
        }
    }
}
