// Stand-in for the SPARQL endpoint of the code graph server (graph-server-main.jar, not in the
// repository): queries are parsed and run by dotNetRdf's in-memory engine. The server's JSON query
// form (`JSON { "key": ?var, ... } WHERE { ... }`) is run as the SELECT of those variables and
// answered as a JSON array with one object per row.

using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using VDS.RDF;
using VDS.RDF.Parsing;
using VDS.RDF.Query;
using VDS.RDF.Query.Datasets;
using VDS.RDF.Writing;

namespace GraphServer.StandIn;

internal sealed partial class SparqlEndpoint
{
    readonly LeviathanQueryProcessor processor;
    readonly object gate = new();

    internal SparqlEndpoint(IGraph graph)
    {
        processor = new LeviathanQueryProcessor(new InMemoryDataset(graph));
    }

    internal async Task AnswerAsync(HttpContext context)
    {
        var request = context.Request;
        string? text;
        if (HttpMethods.IsGet(request.Method))
            text = request.Query["query"].FirstOrDefault();
        else if (request.HasFormContentType)
            text = (await request.ReadFormAsync())["query"].FirstOrDefault();
        else
            text = await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();
        if (string.IsNullOrWhiteSpace(text))
        {
            context.Response.StatusCode = 400;
            await context.Response.WriteAsync("No query");
            return;
        }

        var jsonKeys = TryRewriteJsonForm(ref text);
        object results;
        try
        {
            var query = new SparqlQueryParser(SparqlQuerySyntax.Extended).ParseFromString(text);
            lock (gate) results = processor.ProcessQuery(query);
        }
        catch (RdfException ex)
        {
            context.Response.StatusCode = 400;
            await context.Response.WriteAsync(ex.Message);
            return;
        }

        var response = context.Response;
        if (jsonKeys is not null)
        {
            response.ContentType = "application/json";
            await response.WriteAsync(JsonRows((SparqlResultSet)results, jsonKeys));
            return;
        }

        var accept = request.Headers.Accept.ToString();
        var writer = new System.IO.StringWriter(CultureInfo.InvariantCulture);
        if (results is SparqlResultSet set)
        {
            if (accept.Contains("sparql-results+xml"))
            {
                response.ContentType = "application/sparql-results+xml";
                new SparqlXmlWriter().Save(set, writer);
            }
            else if (accept.Contains("text/csv"))
            {
                response.ContentType = "text/csv";
                new SparqlCsvWriter().Save(set, writer);
            }
            else if (accept.Contains("tab-separated-values"))
            {
                response.ContentType = "text/tab-separated-values";
                new SparqlTsvWriter().Save(set, writer);
            }
            else
            {
                response.ContentType = "application/sparql-results+json";
                new SparqlJsonWriter().Save(set, writer);
            }
        }
        else
        {
            response.ContentType = "application/n-triples";
            new NTriplesWriter(NTriplesSyntax.Rdf11Star).Save((IGraph)results, writer);
        }
        await response.WriteAsync(writer.ToString());
    }

    [GeneratedRegex(@"^\s*""(?<key>[^""]+)""\s*:\s*\?(?<var>\w+)\s*$")]
    private static partial Regex JsonMember();

    /// <summary>Turns the JSON query form into a SELECT of its variables; the keys paired with
    /// their variables, or null when the query has another form.</summary>
    internal static List<(string Key, string Var)>? TryRewriteJsonForm(ref string text)
    {
        var match = Regex.Match(text, @"(?m)^\s*JSON\s*\{");
        if (!match.Success) return null;
        var open = match.Index + match.Length - 1;
        var close = text.IndexOf('}', open);
        if (close < 0) return null;
        var keys = new List<(string, string)>();
        foreach (var member in text.Substring(open + 1, close - open - 1).Split(','))
        {
            var m = JsonMember().Match(member);
            if (!m.Success) throw new RdfParseException("Unreadable JSON template member: " + member.Trim());
            keys.Add((m.Groups["key"].Value, m.Groups["var"].Value));
        }
        text = text.Substring(0, match.Index)
            + "SELECT " + string.Join(" ", keys.Select(k => "?" + k.Item2).Distinct())
            + text.Substring(close + 1);
        return keys;
    }

    static string JsonRows(SparqlResultSet set, List<(string Key, string Var)> keys)
    {
        using var stream = new MemoryStream();
        using (var json = new Utf8JsonWriter(stream))
        {
            json.WriteStartArray();
            foreach (var row in set.Results)
            {
                json.WriteStartObject();
                foreach (var (key, variable) in keys)
                {
                    if (!row.TryGetBoundValue(variable, out var value) || value is null) continue;
                    json.WritePropertyName(key);
                    WriteValue(json, value);
                }
                json.WriteEndObject();
            }
            json.WriteEndArray();
        }
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    static void WriteValue(Utf8JsonWriter json, INode value)
    {
        switch (value)
        {
            case IUriNode uri:
                json.WriteStringValue(uri.Uri.AbsoluteUri);
                break;
            case ILiteralNode literal when literal.DataType is { } type:
                var t = type.AbsoluteUri;
                if ((t == XmlSpecsHelper.XmlSchemaDataTypeInteger || t == XmlSpecsHelper.XmlSchemaDataTypeInt || t == XmlSpecsHelper.XmlSchemaDataTypeLong)
                    && long.TryParse(literal.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l))
                    json.WriteNumberValue(l);
                else if ((t == XmlSpecsHelper.XmlSchemaDataTypeDecimal || t == XmlSpecsHelper.XmlSchemaDataTypeDouble)
                    && decimal.TryParse(literal.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                    json.WriteNumberValue(d);
                else if (t == XmlSpecsHelper.XmlSchemaDataTypeBoolean && bool.TryParse(literal.Value, out var b))
                    json.WriteBooleanValue(b);
                else
                    json.WriteStringValue(literal.Value);
                break;
            case ILiteralNode literal:
                json.WriteStringValue(literal.Value);
                break;
            default:
                json.WriteStringValue(value.ToString());
                break;
        }
    }
}
