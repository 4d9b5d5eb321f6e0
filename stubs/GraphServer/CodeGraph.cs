// Stand-in for the graph walks of the code graph server (graph-server-main.jar, not in the
// repository): explore, shortest path, node paths and insights over the RDF graph loaded with
// dotNetRdf. Nodes are the IRIs <aln:{id}>; an edge predicate is given by its full IRI.

using VDS.RDF;

namespace GraphServer.StandIn;

internal sealed class CodeGraph
{
    internal const string Al = "https://codegraph.example/ontology/al/";
    internal const string AlNode = "https://codegraph.example/ontology/al/bnode/";
    const string RdfType = "http://www.w3.org/1999/02/22-rdf-syntax-ns#type";

    internal readonly IGraph Graph;

    readonly Dictionary<string, Dictionary<int, List<int>>> outEdges = new();
    readonly Dictionary<string, Dictionary<int, List<int>>> inEdges = new();
    readonly Dictionary<int, string> types = new();
    readonly Dictionary<int, Dictionary<string, string>> properties = new();
    readonly Dictionary<int, int> parents = new();

    internal CodeGraph(IGraph graph)
    {
        Graph = graph;
        foreach (var t in graph.Triples)
        {
            if (t.Predicate is not IUriNode p || !TryNodeId(t.Subject, out var s)) continue;
            var predicate = p.Uri.AbsoluteUri;
            if (TryNodeId(t.Object, out var o))
            {
                Add(outEdges, predicate, s, o);
                Add(inEdges, predicate, o, s);
                if (predicate == Al + "contains") parents[o] = s;
            }
            else if (predicate == RdfType && t.Object is IUriNode type && type.Uri.AbsoluteUri.StartsWith(Al, StringComparison.Ordinal))
            {
                types[s] = type.Uri.AbsoluteUri.Substring(Al.Length);
            }
            else if (t.Object is ILiteralNode literal && predicate.StartsWith(Al, StringComparison.Ordinal))
            {
                if (!properties.TryGetValue(s, out var props)) properties[s] = props = new();
                props[predicate.Substring(Al.Length)] = literal.Value;
            }
        }
    }

    static void Add(Dictionary<string, Dictionary<int, List<int>>> edges, string predicate, int from, int to)
    {
        if (!edges.TryGetValue(predicate, out var byNode)) edges[predicate] = byNode = new();
        if (!byNode.TryGetValue(from, out var targets)) byNode[from] = targets = new();
        targets.Add(to);
    }

    internal static bool TryNodeId(INode node, out int id)
    {
        id = 0;
        return node is IUriNode u
            && u.Uri.AbsoluteUri.StartsWith(AlNode, StringComparison.Ordinal)
            && int.TryParse(u.Uri.AbsoluteUri.AsSpan(AlNode.Length), out id);
    }

    internal IReadOnlyList<int> Next(string predicate, int node, bool outward)
    {
        var edges = outward ? outEdges : inEdges;
        return edges.TryGetValue(predicate, out var byNode) && byNode.TryGetValue(node, out var targets) ? targets : Array.Empty<int>();
    }

    internal string? TypeOf(int node) => types.TryGetValue(node, out var t) ? t : null;

    internal string? Property(int node, string name) =>
        properties.TryGetValue(node, out var props) && props.TryGetValue(name, out var v) ? v : null;

    internal int? Parent(int node) => parents.TryGetValue(node, out var p) ? p : null;

    /// <summary>Breadth-first walk from start, each node queued once: every edge between reached
    /// nodes, with one past the depth of the node it leaves; once limit nodes are reached, the
    /// nodes with neighbours not yet reached are frontier nodes with the count of those. A node at
    /// maxDepth is not walked: with neighbours, it is a frontier node with their count.</summary>
    internal IEnumerable<object> Explore(int start, bool outward, int limit, int? maxDepth, string predicate)
    {
        var depth = new Dictionary<int, int> { [start] = 0 };
        var queue = new Queue<int>();
        queue.Enqueue(start);
        while (queue.Count > 0)
        {
            var node = queue.Dequeue();
            if (depth[node] >= maxDepth)
            {
                var unwalked = Next(predicate, node, outward).Count;
                if (unwalked > 0) yield return new { Node = node, ObjectCount = unwalked };
                continue;
            }
            foreach (var next in Next(predicate, node, outward))
            {
                if (!depth.ContainsKey(next))
                {
                    if (depth.Count >= limit) continue;
                    depth[next] = depth[node] + 1;
                    queue.Enqueue(next);
                }
                yield return outward
                    ? new { Source = node, Target = next, Depth = depth[node] + 1 }
                    : new { Source = next, Target = node, Depth = depth[node] + 1 };
            }
            if (depth.Count >= limit)
            {
                var open = Next(predicate, node, outward).Count(n => !depth.ContainsKey(n));
                if (open > 0) yield return new { Node = node, ObjectCount = open };
            }
        }
    }

    /// <summary>The nodes of one shortest path from start to end along the predicate, or none.</summary>
    internal IReadOnlyList<int> ShortestPath(int start, int end, string predicate)
    {
        var previous = new Dictionary<int, int> { [start] = start };
        var queue = new Queue<int>();
        queue.Enqueue(start);
        while (queue.Count > 0)
        {
            var node = queue.Dequeue();
            if (node == end)
            {
                var path = new List<int> { end };
                while (path[^1] != start) path.Add(previous[path[^1]]);
                path.Reverse();
                return path;
            }
            foreach (var next in Next(predicate, node, true))
            {
                if (previous.TryAdd(next, node)) queue.Enqueue(next);
            }
        }
        return Array.Empty<int>();
    }

    /// <summary>All nodes reachable from start (start included) along the predicate.</summary>
    internal HashSet<int> Reach(int start, string predicate, bool outward)
    {
        var seen = new HashSet<int> { start };
        var queue = new Queue<int>(seen);
        while (queue.Count > 0)
        {
            foreach (var next in Next(predicate, queue.Dequeue(), outward))
                if (seen.Add(next)) queue.Enqueue(next);
        }
        return seen;
    }

    /// <summary>The node and its containers up to the root, bottom-up, as the client reads them.</summary>
    internal List<Dictionary<string, object>> NodePath(int node)
    {
        var path = new List<Dictionary<string, object>>();
        var seen = new HashSet<int>();
        int? current = node;
        while (current is int n && seen.Add(n))
        {
            path.Add(Describe(n));
            current = Parent(n);
        }
        return path;
    }

    internal Dictionary<string, object> Describe(int node)
    {
        var d = new Dictionary<string, object> { ["nodeId"] = node, ["rdfType"] = TypeOf(node) ?? "Identifier" };
        if (Property(node, "name") is { } name) d["name"] = name;
        if (Property(node, "localKey") is { } key && int.TryParse(key, out var k)) d["localKey"] = k;
        if (Property(node, "id") is { } id) d["id"] = id;
        switch (Property(node, "procedureKind"))
        {
            case "eventPublisher": d["isPublisher"] = true; break;
            case "eventSubscriber": d["isPublisher"] = false; break;
        }
        return d;
    }

    // Insight kinds, as numbered by the client: Commit 0, EventPublisher 1, Rimd 2, UserAction 3.
    static readonly string[] RimdOperationNames = { "Insert", "Read", "Rename", "Modify", "Delete" };

    /// <summary>The record operation (a bit of Insert 1, Read 2, Rename 4, Modify 8, Delete 16) of a
    /// table dispatch node, or 0.</summary>
    internal int RimdOperation(int node)
    {
        var type = TypeOf(node);
        if (type is null || !type.EndsWith("Dispatch", StringComparison.Ordinal)) return 0;
        for (var i = 0; i < RimdOperationNames.Length; i++)
        {
            var op = RimdOperationNames[i];
            if (type == op + "Dispatch" || type == op + "TrueDispatch" || type == op + "FalseDispatch" || type == op + "MaybeDispatch")
                return 1 << i;
        }
        return 0;
    }

    bool IsPublisher(int node) => Property(node, "procedureKind") == "eventPublisher";

    bool IsUserAction(int node) => TypeOf(node) == "ActionDispatch";

    /// <summary>Whether the node carries an insight of the kind as its runtime node.</summary>
    bool IsInsightNode(int kind, int node, int commitNode, string predicate) => kind switch
    {
        0 => Next(predicate, node, true).Contains(commitNode),
        1 => IsPublisher(node),
        2 => RimdOperation(node) != 0,
        3 => IsUserAction(node),
        _ => false,
    };

    static readonly string[] KindNames = { "Commit", "EventPublisher", "Rimd", "UserAction" };

    /// <summary>The insights of an object's declarations (its procedures, triggers and page actions, as
    /// the procedural graph's start from them): a declaration has the commits, publishers and record
    /// operations it reaches along the predicate, and the user actions that reach it.</summary>
    internal object ObjectInsights(int objectNode, int commitNode, string predicate)
    {
        var members = Reach(objectNode, Al + "contains", true).Where(n => TypeOf(n) is "Procedure" or "Trigger" or "PageAction");
        var initial = new List<object>();
        var initialIds = new Dictionary<(int, int), int>();
        var propagated = new List<object>();
        foreach (var member in members.Order())
        {
            var found = new SortedSet<int>();
            for (var kind = 0; kind < KindNames.Length; kind++)
            {
                foreach (var node in Reach(member, predicate, kind != 3))
                {
                    if (!IsInsightNode(kind, node, commitNode, predicate)) continue;
                    if (!initialIds.TryGetValue((kind, node), out var id))
                    {
                        id = initialIds.Count;
                        initialIds[(kind, node)] = id;
                        initial.Add(new { id, kind = KindNames[kind], insight = node });
                    }
                    found.Add(id);
                }
            }
            if (found.Count > 0) propagated.Add(new { id = member, ids = found.ToArray() });
        }
        return new { initial, propagated };
    }

    /// <summary>The insights of one kind found from the start node.</summary>
    internal IEnumerable<object> Insights(int kind, int start, int commitNode, string predicate,
        int? rimdOperations, string? rimdTableName, string? rimdTableModule, int rimdNodeSelector)
    {
        var reached = Reach(start, predicate, kind != 3);
        foreach (var node in reached.Order())
        {
            if (!IsInsightNode(kind, node, commitNode, predicate)) continue;
            if (kind != 2)
            {
                yield return new { Kind = kind, NodeId = node };
                continue;
            }
            if (rimdOperations is int ops && (ops & RimdOperation(node)) == 0) continue;
            if (!MatchesTable(node, rimdTableName, rimdTableModule)) continue;
            var callers = rimdNodeSelector == 1
                ? Next(predicate, node, false).Where(reached.Contains).Order().ToList()
                : new List<int>();
            if (callers.Count == 0)
                yield return new { Kind = kind, NodeId = node };
            foreach (var caller in callers)
                yield return new { Kind = kind, NodeId = node, ProceduralNodeId = caller };
        }
    }

    bool MatchesTable(int dispatch, string? tableName, string? tableModule)
    {
        if (tableName is null && tableModule is null) return true;
        var table = Parent(dispatch);
        if (table is null) return false;
        if (tableName is not null && !string.Equals(Property(table.Value, "name"), tableName, StringComparison.OrdinalIgnoreCase))
            return false;
        if (tableModule is null) return true;
        int? module = table;
        while (module is int m && TypeOf(m) != "Namespace") module = Parent(m);
        return module is int found && Guid.TryParse(Property(found, "id"), out var id) && Guid.TryParse(tableModule, out var wanted) && id == wanted;
    }

    /// <summary>The evidence of a commit insight: the nodes reached from start that flow straight
    /// into the commit node.</summary>
    internal IEnumerable<int> CommitEvidence(int start, int commitNode, string predicate) =>
        Reach(start, predicate, true).Where(n => Next(predicate, n, true).Contains(commitNode)).Order();
}
