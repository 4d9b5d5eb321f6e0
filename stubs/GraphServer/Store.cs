// Stand-in for the graph server's TDB2 store (graph-server-main.jar, not in the repository): the
// store is one N-Triples file (RDF-star syntax, for the annotated edges) in the store folder, read and
// written with dotNetRdf.

using VDS.RDF;
using VDS.RDF.Parsing;
using VDS.RDF.Writing;

namespace GraphServer.StandIn;

internal static class Store
{
    internal const string FileName = "store.nt";

    /// <summary>Imports every Turtle file named (or found in a named folder) into the store folder.</summary>
    internal static void Load(string loc, IReadOnlyList<string> inputs, TextWriter output)
    {
        var files = new List<string>();
        foreach (var input in inputs)
        {
            if (Directory.Exists(input))
                files.AddRange(Directory.EnumerateFiles(input, "*.ttl").Order(StringComparer.Ordinal));
            else if (File.Exists(input))
                files.Add(input);
            else
                throw new FileNotFoundException("Input not found: " + input);
        }

        output.WriteLine($"Start {files.Count} files");
        output.Flush();
        var graph = new Graph();
        var storePath = Path.Combine(loc, FileName);
        // Triples already in the store stay: a load adds to what is there.
        if (File.Exists(storePath))
            new NTriplesParser(NTriplesSyntax.Rdf11Star).Load(graph, storePath);
        foreach (var file in files)
        {
            new TurtleParser().Load(graph, file);
            output.WriteLine("File " + Path.GetFileName(file));
            output.Flush();
        }

        foreach (var index in new[] { "SPO", "POS", "OSP" })
        {
            output.WriteLine("Index " + index);
            output.Flush();
        }

        Directory.CreateDirectory(loc);
        new NTriplesWriter(NTriplesSyntax.Rdf11Star).Save(graph, storePath);
        output.WriteLine("Finished");
        output.Flush();
    }

    internal static CodeGraph Open(string loc)
    {
        var storePath = Path.Combine(loc, FileName);
        if (!File.Exists(storePath))
            throw new FileNotFoundException("No store at " + loc);
        var graph = new Graph();
        new NTriplesParser(NTriplesSyntax.Rdf11Star).Load(graph, storePath);
        return new CodeGraph(graph);
    }
}
