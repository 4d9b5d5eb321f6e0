// Stand-in for the code graph server, graph-server-main.jar (not in the repository, cannot be had).
// Part 013 starts it where it would start `java ... -jar graph-server-main.jar`, with the same
// arguments: the JVM options (-Xmx..., -agentlib:..., -jar <jar path>) are accepted and passed over,
// then one of the two commands follows:
//
//   load  --loc <store folder> <triples folder or .ttl file>...   imports Turtle files into the store
//   serve --loc <store folder> --port <port> --dataset <name>     answers HTTP on 127.0.0.1:<port>
//
// The loader reports on standard output, one line each (part 013's TDB2Loader reads them):
//   "Start <n> files", "File <name>", "Index SPO", "Index POS", "Index OSP", "Finished".
// The server writes "Server started on port <port>" once it listens, and runs until it is killed.

using GraphServer.StandIn;

var rest = new List<string>();
for (var i = 0; i < args.Length; i++)
{
    var a = args[i];
    if (a == "-jar" || a == "-cp") { i++; continue; }
    if (a.StartsWith("-X", StringComparison.Ordinal) || a.StartsWith("-agentlib", StringComparison.Ordinal) || a.StartsWith("-D", StringComparison.Ordinal)) continue;
    rest.Add(a);
}

if (rest.Count == 0)
{
    Console.Error.WriteLine("usage: load --loc <dir> <ttl files or folders> | serve --loc <dir> --port <port> --dataset <name>");
    return 2;
}

string? Option(string name)
{
    var i = rest.IndexOf(name);
    return i >= 0 && i + 1 < rest.Count ? rest[i + 1] : null;
}

try
{
    switch (rest[0])
    {
        case "load":
        {
            var loc = Option("--loc") ?? throw new ArgumentException("--loc is required");
            var inputs = new List<string>();
            for (var i = 1; i < rest.Count; i++)
            {
                if (rest[i] == "--loc") { i++; continue; }
                inputs.Add(rest[i]);
            }
            Store.Load(loc, inputs, Console.Out);
            return 0;
        }
        case "serve":
        {
            var loc = Option("--loc") ?? throw new ArgumentException("--loc is required");
            var port = int.Parse(Option("--port") ?? throw new ArgumentException("--port is required"));
            var dataset = Option("--dataset") ?? "ds";
            await HttpEndpoint.RunAsync(Store.Open(loc), port, dataset);
            return 0;
        }
        default:
            Console.Error.WriteLine("unknown command " + rest[0]);
            return 2;
    }
}
catch (Exception ex)
{
    Console.Error.WriteLine(ex.Message);
    return 1;
}
