using System.ComponentModel;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Tools;
using Comparers = Analysis;


namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// The SDK finds the resource methods of a class that carries this attribute. Every attribute
    /// here is written with global:: because this file's namespace sits under Vallavan.Services,
    /// which holds a namespace named ModelContextProtocol. Without global::, the name
    /// ModelContextProtocol.Server inside the namespace block would bind to
    /// Vallavan.Services.ModelContextProtocol.Server, not the SDK's namespace. The using directives
    /// at the top sit outside the namespace block, so they still bind to the SDK. The class holds
    /// no fields, so each read builds its answer from the slug it is given.
    /// </summary>
    [global::ModelContextProtocol.Server.McpServerResourceType]
    public sealed class ToolGuideSectionResource
    {
        /// <summary>
        /// The {section} variable in UriTemplate is what the SDK binds to the method's section
        /// parameter, so renaming either one breaks the binding. MimeType is declared once for the
        /// template, so the full guide, a single section, a tool answer and the unknown-slug
        /// message are all labelled text/markdown. Each of them is returned as a plain string.
        /// </summary>
        [global::ModelContextProtocol.Server.McpServerResource(
      UriTemplate = "mcp://tools/guide/{section}",
      Name = "tools_guide_section",
      Title = "Tool Guide Section",
      MimeType = "text/markdown"
      )]
        [Description("One section of the tool usage guide, by a slug from mcp://tools/guide (e.g. mcp://tools/guide/json-conventions); 'all' serves the whole guide. A tool name with no section of its own answers with the sections that discuss that tool; any other unknown slug returns the list of valid slugs.")]
        public string GetToolGuideSection(string section)
        {
            // Every comparison below uses slug, while the unknown-section message on the last line
            // echoes the raw section argument. A caller therefore sees exactly the text they sent,
            // whatever slugOf does to it.
            var slug = ToolGuide.slugOf(section);

            // string.Equals with two strings is an ordinal, case-sensitive comparison, so this
            // branch is taken only when slugOf yields exactly "all". It runs before the ToolGuide
            // section lookup, so the inline text below answers "all" even if ToolGuide also held
            // an entry by that name. The literal is verbatim: each doubled quote inside it renders
            // as one quote in the returned Markdown, and its index of slugs is fixed text. Nothing
            // in this method builds that index from ToolGuide.slugs.
            if (string.Equals(slug, "all")) return @"# Prism for AL — MCP Tool Guide

> **Audience:** an AI agent calling the Prism for AL MCP server.

Read one section at `mcp://tools/guide/{section}`, by the slug listed here. A
tool whose description links `mcp://tools/guide/<tool_name>` has a section of
its own; every other tool is covered by its description and inputSchema, and
its name read as a slug answers with the sections that discuss it.
`mcp://tools/guide/all` serves the whole guide; read sections instead.

- `identity-and-addressing`: module GUIDs, namespace names, object triples, Prism Paths, overloads and CodeGraph node IDs, and which tool takes which
- `direction-semantics`: what `in` and `out` mean, and the tools whose direction is fixed
- `workflows`: multi-step recipes for control flow, SQL/transaction risk, UI to backend, impact, customisation surface and architecture
- `hard-limits`: per-call caps on flow edges, source lines and page size
- `result-size-and-paging`: `level`, `includePrismPaths`, `includeContext` and `paging`
- `source-provenance`: modules indexed from symbol metadata, what they lack, and how to tell
- `anti-patterns`: calls that waste context
- `find_symbols`: pattern syntax, the event surface, reading a zero
- `find_references`: the three output formats, how each pages, which declaration a reference is reported against
- `search_object_outline`: clauses, body filters and their rendered matches, worked examples
- `find_reachability_set`: boolean reachability expressions, worked examples, minimality
- `get_module`: the resolved dependency set and where each entry comes from
- `reload_workspace`: waiting for a running reload by its `reloadId`, the diff, the code graph after a reload
- `json-conventions`: the `request` wrapper, omitting optional parameters, the result envelope
- `readiness-errors-retry`: the failure envelope, readiness status values, when to retry
- `companion-resources`: the server's other resources

---

## Identity and addressing

1. **Modules** are identified by GUID (`moduleId`), never by name. Discover IDs
   via `list_modules`; full metadata via `get_module`.
2. **Namespaces** are identified by `namespaceName` (dotted string, e.g.
   ""Microsoft.Sales.Customer"") — used by `find_namespace_dependencies` and as a
   filter on `find_symbols` and `list_namespaces`. A declared namespace is one
   or more dot-separated AL identifiers, so the empty name is never one of
   them: `find_namespace_dependencies` reads it as the global scope — the
   objects that declare no namespace — queries it, and marks the row it returns
   for it with `isGlobalScope: true`. On `find_symbols` and `list_namespaces`
   the empty name is an absent filter instead, and `list_namespaces` reports
   that scope as `globalObjectCount`.
3. **AL objects** are addressed by the triple (`objectName`, `objectKind`,
   `moduleId`), passed as the nested `object` property to `object_to_source`,
   `search_object_outline`, `find_extensions`, and `find_object_dependencies` —
   or by an object-level Prism Path where the tool's schema says so. The
   triple is the interop bridge: it needs no prior Prism call.
4. **Members** (procedures, triggers, fields, actions, …) are addressable only
   via a member Prism Path URI. There is no triple form for members.
5. **Prism Paths are opaque: obtain them from tools, never construct them.**
   Sources: `find_symbols`, `location_to_prism_path`, `node_ids_to_prism_paths`,
   and `find_*` tools called with `includePrismPaths=true`. Pass them through
   verbatim. The only paths you may write yourself:
   - a table's runtime dispatch nodes — postfix the table's object-level path
     with `/runtime/` + `ReadDispatch`, `RenameDispatch`, or
     `{Modify|Insert|Delete}{True|False|Maybe}Dispatch`;
   - the well-known built-in `prism:datatype/Database/staticmethod/Commit`
     (inbound flow to it finds everything that can reach a database COMMIT).
6. **Procedure overloads:** when an object declares several procedures of the
   same name, a path to one of them, or to anything declared inside it, carries
   an `overload/{n}` step right after the procedure step (1-based, declaration
   order). Every tool that returns a Prism Path emits it; if a tool reports a
   procedure path as ambiguous, appending the step it names is permitted.
7. **CodeGraph `nodeId`s are non-deterministic and per-snapshot.** Any
   `reload_workspace` (yours or another client's) invalidates all previously
   returned node IDs. Convert to Prism Paths (`node_ids_to_prism_paths`) to
   persist a reference across reloads; re-resolve after any reload.
8. The graph tools that ask ""what does this code do/reach?"" (`find_flows`,
   `find_shortest_path`, `find_reachability_set` leaves, `find_commits`,
   `find_event_publishers`, `find_user_actions`, `find_rimd`) accept ANY node
   Prism Path, but prefer a member path: data types and objects are container
   nodes with no procedural flow of their own, so passing one yields an empty
   result with a `hint` naming the paths worth querying instead.

---

## Direction semantics

Every `direction` parameter is relative to the node the call names: `""out""`
follows edges away from it, `""in""` follows edges toward it. Four insight tools
have a fixed direction and take no parameter — do not assume theirs:

| Tool | Parameter | Meaning |
|------|-----------|---------|
| `find_flows`, `find_object_dependencies`, `find_namespace_dependencies` | `direction` | `""out""` = what this reaches or depends on (the dependency tools' default), `""in""` = what reaches or depends on this |
| `find_reachability_set` | per-leaf `direction` | same values, relative to THAT leaf's own target — see the `find_reachability_set` section |
| `find_event_publishers` | — | always OUTBOUND: events the given procedure raises directly or transitively. NOT ""who publishes events to me"" |
| `find_user_actions` | — | always INBOUND: page actions whose flow reaches the given procedure. NOT ""list actions on this page"" |
| `find_commits`, `find_rimd` | — | outbound transitive analysis of the call closure rooted at the given procedure/trigger |

---

## Workflows

High-value patterns — the reason this server exists; prefer them over generic
name-grep + read-source loops:

- **Trace control flow:** `find_symbols` (find a procedure/trigger) →
  `find_flows` with `direction=""out""` for everything the code reaches, or
  `direction=""in""` for what reaches it. Cap with `maxFlow`/`maxDepth`; start
  small.
- **Connect two members:** `find_shortest_path` between two member
  `prismPathUri`s — answers ""how does A end up calling B?"".
- **Find SQL/transaction risk:** `find_rimd` on an entry-point procedure →
  reachable table operations, each item naming its `operation` and the table's
  `tableName`/`moduleId`; filter with
  `operations` (`[""insert"", ""modify""]` — omit to match all),
  `tableName` (exact, case-insensitive, compared whole — `Cust. Ledger Entry`
  is one name, not a namespace and a table), `tableNamespaceName` (to pick one
  of several same-named tables) or `tableModuleId`. Pair with
  `find_commits` for COMMIT call sites in the same closure. For
  set-intersection (""which of N procedures reach a table operation?"") prefer
  `find_flows(direction=""in"")` on the table's runtime dispatch node(s):
  MODIFY/INSERT/DELETE each need 3 calls (True/False/Maybe dispatch — union
  the results); READ/RENAME need 1 each; COMMIT uses
  `prism:datatype/Database/staticmethod/Commit`.
- **Filter candidates by reachability:** prefer `find_reachability_set` over
  manual `find_flows`-per-target + local intersect/union — see its section.
- **Map UI to backend:** `find_user_actions` on a procedure → page actions
  that ultimately invoke it. Inverse: `find_event_publishers` → events it
  ends up raising.
- **Cross-object impact:** `find_object_dependencies`
  (`direction=""in""`) on a Table/Codeunit → what depends on it; filter
  with `dependencyTypes` to keep results focused. A row with
  `resolved: false` names an object the source refers to that the workspace
  does not declare, so it carries no `moduleId`, `namespaceName` or
  `prismPathUri` to follow.
- **Explore impact of a member:** `find_symbols` → `find_references` with
  `outputFormat=""metrics""` to size the set, then `""summary""` for the
  distribution by module/object, then drill down with `outputFormat=""tree""`,
  narrowing with `lineTextRegex`.
- **Customisation surface:** `find_extensions` on a base object → all
  *Extension and PageCustomization objects layered on it.
- **Architecture overview:** `get_module_graph` for the app dependency DAG —
  `level=""metrics""` first for its node and edge counts, then `""full""` for the
  graph; `find_namespace_dependencies` (`transitive=true`) for namespace coupling.

Supporting moves:

- **Discover code:** `list_modules` → `find_symbols` (filter by `kinds`,
  `moduleIds`, `namespaceName`, `moduleOrigins=[""Workspace""]` to exclude package
  symbols).
- **Read source:** `find_symbols` → `get_source_code` (exact source + offsets
  from a Prism Path; windowed — see Result size). Alternative:
  `object_to_source` with line ranges for whole objects.
- **From editor cursor:** `location_to_prism_path`
  (`positionKind=""absolute""`) → any graph tool. Every offset inside an object
  resolves: an offset anywhere in a member's declaration yields that member,
  so `offsetInFile` + `startOffset` from a `get_source_code` response is a
  valid input.
- **Resolve opaque IDs:** `node_ids_to_prism_paths` (batch) or
  `contextualize_nodes` (AST context as RDF). `node_ids_to_prism_paths`
  answers per ID: the ones that resolved come back in `entries`, the rest in
  `unresolved` with a `reason`, and the call fails only when none resolved.
  `contextualize_nodes` answers per ID too: the ones that resolved come back
  as context triples, and an ID naming no node comes back as a subject
  carrying `tool:unresolved true` and nothing else, so the omission is stated
  in the graph rather than dropped from it. It likewise fails only when none
  resolved.
- **After AL files change on disk:** `reload_workspace`, then re-resolve any
  Prism Paths or node IDs you intend to reuse.

Quick dispatch:

| Need | Call |
|------|------|
| A field's type | `find_symbols(fieldName, kinds=[""Field""], objectsRegex=...)` |
| What this code calls/reaches | `find_flows(direction=""out"")` |
| What calls this code | `find_flows(direction=""in"")` |
| Full object shape | `search_object_outline` (structure first; then `get_source_code` on member paths) |
| Read specific source | `get_source_code` (primary) or `object_to_source` with line ranges |
| All references | `find_references(prismPathUri, outputFormat=""metrics""` first, then `""summary""` or `""tree"")` |

---

## Hard limits

- `find_flows` returns at most 1000 flow edges.
- `get_source_code` and `object_to_source` each return at most 400 lines of
  source per call unless `maxLines` says otherwise. Window a longer
  declaration or object with `startFromLine`/`maxLines`.
- Paged tools take `paging` `{limit, offset}`: default limit 200, max 500.
  `find_symbols` defaults to 50 and the `find_references` summary to 100; the
  reply's `pagination.limit` says which is in force.
- A page walk is valid within one workspace load only. After any
  `reload_workspace`, restart from offset 0.

Windowing, paging, and sizing a result before pulling it:
`mcp://tools/guide/result-size-and-paging`.

---

## Result size and paging

The cross-tool tuning parameters, with the tools that accept each (these
""Applies to"" claims are machine-checked against the tool DTOs by
`McpInstructionsSyncTests`):

- `level`: ""metrics"" (counts only — cheap; usually enough to decide whether a ""full"" follow-up is worthwhile) or ""full"". The counts describe what `""full""` would return: matching results on the insight tools, modules and dependency edges on `get_module_graph`, matching symbols on `find_symbols`. Applies to `find_commits`, `find_event_publishers`, `find_user_actions`, `find_rimd`, `get_module_graph`, `find_symbols`.
- `includePrismPaths`: true resolves a `prismPathUri` per result item, saving a follow-up `node_ids_to_prism_paths` call at the cost of a larger response — leave it off when you only need counts or will resolve a handful of IDs. Applies to `find_commits`, `find_event_publishers`, `find_user_actions`, `find_rimd`, `find_extensions`, `find_object_dependencies`, `find_reachability_set`.
- `includeContext`: defaults to true and that is the readable shape. False skips the AST-context triples, leaving bare `aln:` node IDs with no type and no name, so the answer needs a second call — `node_ids_to_prism_paths` to address the IDs, or `contextualize_nodes` for the context itself. Use it only when you already hold that context or will fetch it separately; both tools say so on a non-empty response with a `tool:hint`. Applies to `find_flows`, `find_shortest_path`.
- Hard caps: `find_flows` returns at most 1000 flow edges; `get_source_code`
  and `object_to_source` at most 400 lines per call by default. The 400 is a
  default, not a ceiling: on both tools an explicit `maxLines` is honoured as
  written, so a large value opts out of the cap. Both window
  with `startFromLine`/`maxLines`, and both report
  `totalLines`/`returnedLines`/`hasMore`, so continue the read from where it
  stopped rather than re-reading from the top. `hasMore` is the continuation
  signal — loop while it is true, advancing `startFromLine` by
  `returnedLines`. The `truncated` beside it answers a different question:
  whether the window is the whole declaration or object, which is true of a
  window that merely starts late as well as one that stops early.
  A call to `object_to_source` that names `startFromLine` or `maxLines` gets
  `compilationUnit.usingCount` in place of the `usings` list: the usings
  describe the whole object rather than the window, so repeating them prices a
  small window at the object's whole preamble. Pass `includeMetadata: true` to
  get the list on any call — including one that windows straight into the
  middle of an object and so needs the usings to resolve the type names in the
  text it got. The rule reads the parameters, not the size of the answer, so a
  deliberately large `maxLines` meant to lift the cap and read a whole object
  drops the list too; ask for the metadata on that call.
  `get_source_code` draws the same line at the path rather than the window: a
  declaration-level path (`.../procedure/X`, `.../trigger/Y`, a field) gets
  `usingCount` in place of the list, because naming one member has already
  bounded the read, while an object-level path is the first-contact read and
  carries the list whatever window it names. Pass `includeMetadata: true` on a
  declaration read that needs the usings to resolve the type names in the text
  it got; the hint on the response says so whenever there was a list to leave
  out.
  `find_reachability_set` has no edge cap — it returns only matching nodes,
  paged.
- `paging` (`{limit, offset}`, default limit 200 — 50 on `find_symbols` and 100 on `find_references` `""summary""`, whose rows are heavier — max 500, both bounds declared in the schema so a value can be checked before it is sent) bounds the response, and the reply's `pagination` envelope (`totalCount`, `limit`, `offset`, `hasMore`) sizes the result before you commit to pulling it and names the position the page landed at. Applies to `find_commits`, `find_event_publishers`, `find_extensions`, `find_namespace_dependencies`, `find_object_dependencies`, `find_reachability_set`, `find_references`, `find_rimd`, `find_symbols`, `find_user_actions`, `list_modules`, `list_namespaces`, `search_object_outline`.
  On `search_object_outline`, `paging` windows the leaf traversal globally —
  `offset`/`limit` are not per-section.
  `find_references` `""metrics""` and `search_object_outline` `""summary""` apply no
  window at all: the counts cover the whole set, so `offset` is 0 and `hasMore`
  is false whatever `paging` asked for, and their `limit` reports the set size
  capped at 500 — a description of the one page everything came back on, not a
  page size to walk with. `find_references` `""summary""` keeps whole-set counts
  but pages the declaration names it lists (see its section), so its envelope
  is a real window. Read `totalCount` for the size of the set, and reach for
  `find_references`'s `""metrics""` — the one shape whose reply size is
  independent of the set — when the set could be large; its `objectCount` and
  `moduleCount` say how many rows a `""summary""` would name.
  Paging bounds the response, not the server-side work — a narrower query
  beats walking deep offsets. A page walk is only valid within one workspace
  load: after any `reload_workspace`, restart from offset 0 — ties in the sort
  order may resolve differently.
- On the insight tools, `level: ""metrics""` and `paging` do different jobs and
  compose: read the count first to decide whether the set is worth pulling,
  then page through it at `level: ""full""`. `count` is the exact size of the
  whole set: no server-side cap applies, and it does not shrink when you page.
  `pagination.hasMore` says whether `items` holds all of it. `find_rimd`'s
  per-item `procedurals` array is not itself paged — a single table operation
  reached from very many invocation sites still returns them all, so leave
  `includeProcedurals` off until the operation is the one you care about.

Every tool that declares an `outputSchema` returns its payload twice: as
`structuredContent`, and serialized as JSON in the result's one `content` text
block, which the MCP specification recommends so that a client reading only
`content` still gets the data. The two copies hold the same data; read one. A
client that saves a large result to a file saves both, and the text copy is the
larger of the two, because every quote in it is escaped once more.

---

## Source provenance

A workspace routinely contains modules Prism indexed from a package's symbol
metadata rather than AL source. Their objects still appear in `find_symbols`,
`search_object_outline`, and the graph tools, but declarations, signatures,
and properties are present while procedure and trigger BODIES ARE NOT.

- `get_source_code`, `object_to_source`, `list_modules`, and `get_module`
  carry `sourceProvenance`: `AlSource` (real AL) | `SymbolsUnavailable` (the
  package ships no AL source) | `Unknown` (not recorded). `SymbolsByPolicy` is
  reserved and never emitted — availability follows what a package physically
  contains, not its `resourceExposurePolicy`/`showMyCode`.
- When provenance is not `AlSource`, an absent body means ""unavailable here"",
  NOT ""this procedure does nothing"". Never report a symbol-source procedure as
  empty, unimplemented, or a no-op.
- `search_object_outline`'s `bodyFilter` greps a member's own source lines, so
  it cannot be evaluated on a symbol-source object; procedures selected only by a
  `bodyFilter` clause are dropped and `messages` states the reason. An empty
  result there means ""could not scan"", not ""nothing matches"" — read `messages`
  before concluding anything from a body-text filter.
- A module's `origin` (`list_modules`, `get_module`) does NOT answer this — a
  `Package` or `PackageCache` module may be either AL-source or symbol-only.
  Use `sourceProvenance`.
- A symbol-source object is still worth reading: signatures, parameters,
  return types, fields, keys, and properties are all there. Only bodies are
  missing.

---

## Anti-patterns

These waste context and produce noise — avoid:

- `queryRegex="".*""` without `moduleIds` + `namespaceName` + `kinds`.
- `object_to_source` on a full object to check one field's type.
- `get_source_code` on an object-level path to locate one member — call
  `search_object_outline` (it accepts the same object Prism Path) for
  structure, then `get_source_code` on the member path.
- Reading source line-by-line to trace a call chain instead of `find_flows`.
- Speculating about base BC code behavior instead of reading it.
- Reporting a procedure as empty or a no-op without checking
  `sourceProvenance` — a symbol-source module has no bodies to show.
- Calling `find_commits` or `find_rimd` for each procedure in a large
  candidate set — use `find_flows(direction=""in"")` on the target instead
  (1 call, or 3 for MODIFY/INSERT/DELETE).

---

## find_symbols

`queryRegex` and `objectsRegex` are RE2-compatible regular expressions,
case-insensitive and NOT auto-anchored — omit `^`/`$` for substring matching.
Examples: `""Post""` matches any name containing Post; `""^Post""` pins to the
start; `""Post(Sales|Purchase)Doc.*""` alternation; `""Customer\\.Get""` a literal
dot. Backreferences and lookaheads are not supported.

AL names are full of regex metacharacters, and an unescaped one changes what
the pattern matches rather than failing: `""Sales-Post (Yes/No)""` asks for the
text `Sales-Post Yes/No` and matches nothing. Escape them to match literally:
`""Sales-Post \\(Yes/No\\)""`.

`kinds` is a SINGLE union list accepting both AL object kinds and member kinds
(Procedure, Event, Trigger, Field, FieldGroup, Key, Control, Action, View,
ReportDataItem, ReportColumn, QueryDataItem, QueryColumn, EnumValue,
DotNetType, DotNetAssembly, SystemField, …). Semantics are OR per entry:
object kinds restrict object-header matches; member kinds restrict member
matches; they do not constrain each other. An empty/omitted list returns both
objects and members of all kinds. There is no separate `memberKinds`
parameter.

`objectsRegex` scopes a member search to objects whose name matches it; omit to
search across all objects. Sent without `queryRegex`, it lists every symbol in
the objects it matches: each object header and all its members. Without
`objectsRegex`, `queryRegex` is required, and `"".""` matches every name.

A row's `objectName`, `objectKind` and `moduleId` address the object it belongs
to, for a member row as for an object header. Pass them unchanged as the
`object` triple of `search_object_outline`, `object_to_source`,
`find_extensions` or `find_object_dependencies`; no object-level Prism Path is
needed.

### The event surface

`kinds:[""Event""]` is not the way to find event publishers. The `Event` kind is
the AL `event` declaration construct, as written in a ControlAddIn; most
workspaces declare none, which is why the filter so often comes back empty. A
publisher (`[IntegrationEvent]`, `[BusinessEvent]`, `[InternalEvent]`) and a
subscriber (`[EventSubscriber]`) are annotated *procedures*, so their `kind` is
`Procedure` like any other method's.

`eventRole` is the filter that separates them, and every result row carries
`eventRoles` — the roles its annotations give it, absent for a procedure in
neither role and for every non-procedure kind. It is a list because the roles
are independent: a procedure annotated as both a publisher and a subscriber
holds both, and matches either filter value. To survey one module's publishers:

```json
{""request"": {""objectsRegex"": ""^MyTable Management$"", ""eventRole"": ""Publisher""}}
```

Unlike `kinds`, `eventRole` restricts the whole result set rather than one kind
within it: a symbol that cannot hold a role — an object header, a field, a
trigger, a plain procedure — is excluded. `""Either""` accepts publishers and
subscribers together. The same vocabulary reaches `search_object_outline` as a
per-clause filter, so `selection:[{kinds:[""Procedure""], eventRole:""Publisher""}]`
there answers the same question for a single object. `eventRole` does not narrow
subscribers to one event; `find_references` on the publisher lists that event's
subscribers.

Results are paged with the shared `paging` object (`{limit, offset}`, default
limit 50 here — a symbol row carries a Prism Path, a module GUID, kinds and
names, so the shared default of 200 overflows what a client inlines — max 500)
and sized by the reply's `pagination` envelope (`totalCount`, `limit`, `offset`,
`hasMore`), so a query matching more symbols than one page holds is walked by
raising `offset`. The order is total — object name, then object kind, module,
and Prism path — so consecutive pages neither duplicate nor skip a match,
within one workspace load. `level: ""metrics""` returns `pagination.totalCount`
with an empty `results`, at a size that does not grow with the match: read it
first when a pattern could match widely, then pull pages at `level: ""full""`,
the default. A match set larger than the page comes back with a `hint` naming
the filters not yet set.

Narrowing still beats a deep walk: `kinds`, `objectsRegex`, `moduleIds`, and
`namespaceName` cut the server-side work, where `paging` only bounds the response.

### Reading a zero

`pagination.totalCount: 0` is a result, not a failure, and the `hint` on such a
reply says which of the two zeros it is. With no `kinds`, `eventRole`,
`moduleIds`, `moduleOrigins`, `namespaceName` or `objectsRegex` filter in
effect, it states that no symbol of any kind in any module matches the query —
that is the zero you can stop on and report absence from. With filters in
effect, it names them, because a scope that excluded the symbol looks identical
to a workspace that never declared it.

Widening, not narrowing, is what turns a zero into a match: drop the filters,
shorten the pattern to a fragment of the name, or check the spelling. When the
pattern carries a grouping character the hint also offers the escaped form,
because that zero means the regex asked for text nobody wrote.

Pattern examples:

| Query | Matches |
|-------|---------|
| `""PostCust""` | any name containing PostCust |
| `""^Post""` | names starting with Post |
| `""Post(Sales\|Purchase)Doc.*""` | PostSalesDoc…, PostPurchaseDoc… |
| `""Get[A-Z]""` | character class |
| `""Customer\\.Get""` | literal dot, escaped |
| `""^Sales Header$""` | that exact name and no other |
| `""Gen\\. Jnl\\.-Post""` | a name containing the literal text |
| `""Sales-Post \\(Yes/No\\)""` | parentheses matched literally |

Built-in/system types and methods (Database, Commit, Session, System,
RecordRef, FieldRef, …) are not AL source symbols and cannot be found here.
For COMMIT queries use `find_flows(direction=""in"")` on
`prism:datatype/Database/staticmethod/Commit` (set-intersection) or
`find_commits` (per-procedure); for table RIMD queries use the table's
runtime dispatch nodes or `find_rimd` — see the Workflows section.

---

## find_references

- `outputFormat`: `""metrics""` (the total count alone — start here), `""summary""`
  (counts by module/object, declaration names paged) or `""tree""` (full
  reference sites). Each format populates one payload field or none:
  `""metrics""` returns neither `summary` nor `modules`, `""summary""` returns
  `summary` and no `modules`, `""tree""` returns `modules` and no `summary`.
- Only `""metrics""` has a size that does not grow with the result — it is the
  same handful of fields whether the count is 5 or 5 000, which is what makes it
  the first call on an unfamiliar target. Beside `totalCount` it reports
  `objectCount` and `moduleCount`, the rows a `""summary""` would name, so it
  decides the next call: a small set is worth a `""summary""` or a single
  `""tree""` page, a large one is worth narrowing with `scopeFilter` /
  `lineTextRegex` before pulling anything.
- The formats page over different rows, because one returns counts and the
  other returns reference sites. `""summary""` counts the whole filtered set:
  every object that appears carries its whole-set `count`/`declarationCount`,
  `summary.totalCount` is the whole-set link total, and adding an inclusion
  flag can only raise a count, so two summaries are directly comparable. What
  it pages is the declaration names inside `declarations` — one row per name,
  and one for an object with no names (a whole-object relation) — at a default
  limit of 100, so the reply stays readable on a target referenced from
  hundreds of procedures. `pagination.totalCount` counts those rows, an object
  whose names cross the page boundary carries `pageTruncated: true`, and the
  per-module figures on a page sum to `summary.totalCount` only once `hasMore`
  is false. `""metrics""` reports the link total in an unwindowed envelope.
  `""tree""` pages over reference links, so a page holds at most `limit` of them
  and an object whose links cross the boundary carries `pageTruncated: true`;
  walk the offsets to collect the rest.
- Each reference is reported against the declaration that directly hosts it: a
  call written inside a field's or page action's trigger is reported as that
  trigger, and its `prismPathUri` includes the hosting field or action (e.g.
  `prism:table/Customer/field/City/trigger/OnValidate`), so the path
  identifies exactly one declaration and feeds straight back into other tools.
  `scopeFilter: [""Trigger""]` therefore selects such a reference; the hosting
  field or action is not reported separately. A reference sitting on a local
  variable or parameter — the type in `Rec: Record Customer` — is attributed to
  the enclosing procedure or trigger, which its `prismPathUri` names, because the
  variable itself is not addressable; `scopeFilter: [""Procedure""]` selects one
  hosted by a procedure.
- An `[EventSubscriber]` naming the target publisher is one of its references,
  reported against the subscriber procedure: its `prismPathUri` is the
  subscriber and its line is the attribute. A publisher's result holds its raise
  sites and its subscribers together, so querying the publisher is how to list
  one event's subscribers.
- An object-level Prism Path is accepted too: it returns references to the
  object itself (variable declarations, `Codeunit::`/`Page::` literals,
  `SourceTable`/`TableRelation` properties, `extends` targets) — NOT the union
  of references to its members; query a member's path for that.
- `scopeFilter` uses the same `kinds` vocabulary as `find_symbols`. Naming any
  member kind drops every object-level result (the object hosting them has no
  member kind to match); `Any` alone — or an empty list — filters nothing;
  `Any` listed beside a real kind is ignored.
- `lineTextRegex` matches trimmed source text (RE2, case-insensitive, not
  auto-anchored — `Insert` matches anywhere in the line). It additionally
  drops whole-object relations (`extends`/`implements`/`customizes`), which
  have no source line. Omit both filters to see relations.
- Both filters apply before counting and paging, so `pagination.totalCount`
  and `hasMore` describe the filtered set and can be paged directly;
  `unfilteredCount` reports the pre-filter count whenever a filter removed
  something — a large gap says the filter, not the codebase, is why the result
  is small.
- Each `""tree""` code line carries `lineNo`, its 0-based line in the file that
  holds it — the basis `search_object_outline` reports by default; add 1 for
  an editor's gutter. A reference row names its object, not its file: for a
  workspace module, `find_symbols` with `includeFilePaths: true` returns the
  object's `physicalPath`, which with `lineNo` cites the reference as
  `file:line`.

---

## search_object_outline

Clauses carry `queryRegex` (member names) and optional
`bodyFilter.lineTextRegex` (source lines). Both are RE2 regular expressions,
case-insensitive and not auto-anchored. On symbol-source objects `bodyFilter`
cannot scan — see the Source provenance section.

A `bodyFilter` scans a member's whole declaration: its attribute lines, the
`procedure` or `trigger` line, and the body through the closing `end`. A
pattern naming the member itself therefore matches its declaration line, and an
empty-bodied event publisher matches on that line alone. Match and context
lines never leave that span, so a neighbouring member's source is never
reported under this one.

A body filter renders each match and context line as `//\ ● L{n}: <source>`,
above them an overlay whose `lines=` field names the coordinate system those
numbers are on. `lines=file` (the default) means `n` is an offset into the
`.al` file; `lines=object` counts from the object's own declaration line, and
`lines=procedure` from the procedure's first line — its first attribute line
where it carries attributes, otherwise its declaration. Select one with
`bodyFilter.lineBasis`, and read `lines=` rather than assuming: an object below
a `namespace`/`using` preamble starts well down its file, so the three bases
differ by exactly that distance.

All three are 0-based, the same indices `get_source_code`'s and
`object_to_source`'s `startFromLine` take, so a number carries between them
unchanged. An editor's gutter is 1-based — add 1 when opening a file at
one.

Worked examples:

- Data model task: `selection:[{kinds:[Field,Key], includeObsolete:false}]`
- Just FlowFields/FlowFilters:
  `selection:[{kinds:[Field], fieldClass:[FlowField,FlowFilter]}]`
- Public Codeunit API: `selection:[{kinds:[Procedure], access:[Global,Internal]}]`
- Events plus their publishers:
  `selection:[{kinds:[Event]}, {kinds:[Procedure], eventRole:Publisher}]`
- Body grep — callers of Customer.Get inside this object:
  `selection:[{kinds:[Procedure,Trigger], bodyFilter:{lineTextRegex:""Customer\\.Get\\(""}}]`
  (case-insensitive, ±2 context lines by default; the `\\.` and `\\(` escapes
  are what make the dot and parenthesis match themselves)
- First exploration: `output:{format:""summary""}` → read the section counts
  and `kindCounts` → make a targeted follow-up with `selection.kinds`
- Extension delta only: `extensions:""DeltaOnly""`

Semantics worth knowing:

- Declarations inside a preprocessor-inactive branch are absent from the
  outline entirely. An `#if` whose symbol the module's `app.json` does not
  define yields no tokens, so those members have no node and the skeleton
  shows no gap where they sit — an outline of such an object is complete only
  with respect to the active branch. `messages` reports how many inactive
  regions the object holds and the file lines each one hides; `get_source_code`
  on the object returns the text with those branches included. `get_module` at
  `detailLevel:""full""` lists the `preprocessorSymbols` that decide which branch
  is live. The lines a `messages` entry names are file lines on the same
  0-based basis as this tool's other coordinates.
- `kinds:[Procedure]` selects non-trigger procedures only; `kinds:[Trigger]`
  selects triggers (object-level, table fields' OnValidate, page actions'
  OnAction, …); pass both to match either. `access`/`eventRole` apply to
  Procedure and Trigger; `fieldClass` applies to Field.
- Overlay annotations above the declaration they describe: `//\ path:` (Prism
  Path URI, on the object and on every procedure, trigger, event and action;
  a member an extension contributes is addressed through that extension; pass
  it to `get_source_code` as printed),
  `//\ ext:` (extension source), `//\ metrics:` loc/cc, `//\ graph:`
  code-graph insight counts, `//\ virtual:` inferred trigger event,
  `//\ implementation: default` on an interface procedure that carries a
  default implementation (an interface renders signatures only, so this is
  what tells it from an abstract method), `//\ body-filter:` per-clause
  overlay, and `//\ ●/○/⊘ L{n}:` body-filter match/context/preprocessor-inactive
  lines. Full grammar: `mcp://vocabulary` §6.
- Output shape: `selection[].projection.detailGroups` subtracts from the
  default-on skeleton property set (`[]` = none, omit = all);
  `selection[].projection.expand` adds default-off projections
  (GraphInsights, LocalVars, GlobalVars) per clause. Defaults are tuned for
  read-only structural exploration — start with no projection and add only
  what you need.
- Every standard detail group is on when `detailGroups` is omitted, so a
  skeleton property is then absent only because the source does not state it —
  a field with no `Editable` line inherits AL's own default rather than having
  had one dropped. Name a subset and that stops holding: what the subset
  excludes is absent whether the source states it or not. The eight groups and
  the properties each renders are in
  `mcp://tools/input-enumerations#e-outlineprojection`.
- Pagination is a single global leaf window over the section-ordered
  traversal (Fields → Keys → FieldGroups → Layout → Actions → Views →
  DataSet/Elements → Schema → Requestpage → Triggers → GlobalVars →
  Procedures → Events → TriggerEvents → EnumValues); offset/limit are not
  per-section. `totalCount` is the leaf count across all sections after
  filtering.

---

## find_reachability_set

Evaluates a boolean `and`/`or`/`not` expression tree of leaf reachability
queries entirely server-side — only the final matching nodes cross the wire,
never edges, so it scales to closures (e.g. `Database.Commit` reachability)
far beyond `find_flows`' 1000-edge cap. A leaf's `prismPathUri`/`direction`
are exactly the `find_flows` inputs.

**Leaf direction (the common mistake):** a leaf's `direction` is relative to
ITS OWN target, never to the candidate results. To find things that CAN REACH
a target (""which procedures can reach `Database.Commit`"", ""…this table's
Modify dispatch"") use `direction=""in""` on that leaf. `direction=""out""` asks
what the target itself calls onward — rare as a leaf, and commonly EMPTY for
terminal-ish targets like `Database.Commit` or a RIMD dispatch node. An empty
`out` leaf on such a target is a strong hint the direction should be `in`.
See also `mcp://vocabulary#glossary-leaf-direction`.

- The tree is recursive, so `inputSchema` describes it once under
  `$defs.ReachabilityExpr` and points at it: `expression` is a
  `{""$ref"": ""#/$defs/ReachabilityExpr""}`, as are a `not` node's `child` and
  each item of an `and`/`or` node's `children`. Resolve the pointer against
  the tool's own `inputSchema` to see the four node shapes.
- `and`/`or` combine children by intersection/union; `not` is only valid as a
  direct child of an `and` with at least one other non-`not` child (it
  subtracts from that intersection — ""not reachable"" has no meaning without a
  bounded set to subtract from). Example compliance query: ""reaches table X's
  Modify dispatch AND NOT the privacy-check procedure"".
- Known system leaf targets: `prism:datatype/Database/staticmethod/Commit` is
  a single leaf. Table MODIFY/INSERT/DELETE are THREE runtime dispatch nodes
  each (`or` of three leaves, postfix `/runtime/{Modify|Insert|Delete}{True|False|Maybe}Dispatch`);
  READ/RENAME are single dispatches (`/runtime/ReadDispatch`,
  `/runtime/RenameDispatch`).
- Every result carries `distance` — steps from the leaf target it satisfies
  (nearest matching leaf for an `or`, furthest positive child for an `and`),
  ordered closest-first; a leaf's own target is never among its own results.
- `minimalOnly` defaults true: only the deepest witnesses are returned,
  trimming the redundant callers a satisfying-node closure accumulates (each
  item still carries `isMinimal`; pass `false` for the full set). Minimality
  direction is inferred when all leaves share one direction; set
  `minimalDirection` explicitly when leaves mix `in`/`out`. Against a
  Full-detail (rather than Procedural-detail) graph, minimality is not
  computed and `isMinimal` is omitted — the reachability evaluation itself
  still works.
- Fall back to raw `find_flows(direction=""in"")` + local set ops only when you
  need the actual edges/paths, not just membership.

---

## get_module

`get_module` and `list_modules` report a module's dependencies as the **resolved**
set — what the compiler links against — not the manifest's `dependencies` array.
The resolved set adds entries the manifest implies rather than lists:

- `application` implies the Application package (or Base Application when that
  package is not present): origin `Application`.
- `platform` implies the System package: origin `Platform`.
- a dependency that declares `propagateDependencies` contributes its own
  dependencies: origin `Propagated`.

`dependencyCount` is the size of the resolved set; `declaredDependencyCount` is
the number of `Declared` entries and matches the manifest's `dependencies`
array. Audit or diff a manifest with `declaredDependencyCount` and the
`Declared` entries; answer ""what does this module link against"" with the
whole set. `get_module_graph` edges are the resolved set too; it returns the whole
graph in one call, never paged, so `level=""metrics""` is how you learn what that
costs — `tool:moduleCount` and `tool:dependencyCount` on a single
`tool:moduleGraph` subject, in the same RDF format, at a size that does not grow
with the workspace.

## reload_workspace

`reload_workspace` re-reads the workspace from disk and answers the new
statistics, with a `diff` against the snapshot served when the reload started.
Every reload has a `reloadId`.

- **Tools wait for the new index.** While a reload reads the workspace,
  `mcp://workspace/symbols/status` reads `loading` and tools that need symbols
  answer `workspace_reloading`, as at startup. The call answers once the new
  index is installed, with `state: ""completed""`.
- **At most 20 s per call.** A reload still running after 20 s answers
  `state: ""running""`, its `reloadId`, `retryAfterSeconds` and `pollUri`
  naming `mcp://workspace/symbols/status`, and carries on. Then do one of two
  things. Poll the status resource until its `reload.state` is no longer
  `running`. Or call `reload_workspace` with `{ ""reloadId"": <id> }`: that call
  waits for the reload and answers its result, and starts none.
- **A call without `reloadId` is for files saved since.** It joins a reload
  still reading the workspace. After a reload has installed its index, it
  starts a new one, so files saved in between are read. A reload asked for
  while the previous one's code graph is still building waits for that build,
  then starts.
- **The outcome stays readable.** `mcp://workspace/symbols/status` reports the
  most recent reload, `reload.reloadId` and `reload.state`, until the next one
  is asked for; a failed reload has `reload.error`, and the index it would have
  replaced answers again. `reloadId` collects the most recent reload to finish,
  or one still running or queued; an older one answers `invalid_request`.
- **Progress.** With a `progressToken`, the call reports 0% on start, each rise
  in the index build's estimate with its phase as the message, and 100% when
  the index is in. A call that joins a running reload starts from where that
  reload is.
- **Tasks.** A client that opts into the tasks extension gets a task handle at
  once; poll the task for the result. The task's call is held for 20 s the
  same way.

### The code graph after a reload

`graphStatus` is the code graph's readiness when the reload answered. When it
is not `active` on a completed reload, the result also carries `pollUri`
(`mcp://workspace/codegraph/status`) and `graphMessage`, and, while it is
`loading`, `retryAfterSeconds`, the wait a blocked graph call would be given.

| Host | What the reload does with the graph | `graphStatus` |
|---|---|---|
| `mcp-server-http`, `mcp-server-stdio` | Rebuilds it after installing the index, as at startup; graph tools answer `graph_service_loading` until then | `loading` while the rebuild runs; `failed` if it failed |
| The Prism app | Closes and reopens the workspace; the app builds the graph afterwards when 'Build code graph automatically' is on | `loading` while that build is due or running; `not_started` when it is off, since no MCP call starts it |

## JSON conventions

### Request shape

Every tool wraps its input parameters under a top-level `request` key. Keys
sent flat (not under `request`) will fail validation. Inspect `inputSchema`
(via `tools/list`) for the authoritative parameter list before first call.

```json
tools/call find_flows:
{ ""request"": { ""prismPathUri"": ""prism:codeunit/my.namespace.MyCodeunit/procedure/MyProcedure"",
               ""direction"": ""in"",
               ""format"": ""turtle"" } }
```

### Optional parameters: omit, never null

An optional parameter you do not want is **left out of the object**. Its
advertised `type` names only the value type — `""type"": ""integer""`, not
`[""integer"", ""null""]` — so an explicit `null` is rejected by input validation
even where the tool would have treated it as ""not set"".

```json
{ ""request"": { ""prismPathUri"": ""…"", ""paging"": null } }   // rejected
{ ""request"": { ""prismPathUri"": ""…"" } }                   // correct
```

This matters for clients that fill every property of a schema by default:
emitting `null` for the unset ones turns a valid call into a validation
failure naming `paging`.

### Result envelope

Every reply — success or failure — is a single `result` object tagged by
`kind`. It arrives twice: as `structuredContent`, and serialized as the one
`content[0].text` block.

```json
{ ""result"": { ""kind"": ""success"",
              ""data"": { /* tool result */ } } }
```

On failure:
```json
{ ""result"": { ""kind"": ""failure"",
              ""code"": ""declaration_not_found"",
              ""permanent"": true,
              ""error"": ""The requested declaration could not be located."",
              ""errorDetails"": ""prism:codeunit/Sales-Post names no declaration. | Hint: Use find_symbols to discover declaration-level prismPathUris (procedure, trigger, field, etc.) within the object."" } }
```

Branch on `result.kind`, not on the presence of `data` — `data` exists only
on the `success` arm. Every failure also sets the protocol-level
`isError: true`, whatever produced it, so the two never disagree; read
`result.kind` because it sits in the envelope you are already parsing, next
to the `error` and `errorDetails` you need to act on. The envelope's own
fields are never `null`: an absent `errorDetails` is omitted from the object
entirely.

`code` classifies the failure and is what to branch on; `error` is the prose
sentence for that code, tabulated in the Readiness, errors, retry section, and
`permanent` says whether the identical call can ever succeed. Do not match on
the wording of `error`. `errorDetails` carries the
specifics and the recovery step: a `| Hint: …` suffix on most failures, and
on a readiness or license failure a trailing run of `| key: value` tokens
(`status`, `retryAfterSeconds`, `pollUri`, `permanent`) naming what to poll and
when to retry. Those tokens are for a human reader; the same facts are
structured fields on the failure arm — see Readiness, errors, retry.

---

## Readiness, errors, retry

Readiness is startup latency, not a failure and not an activation gate —
every tool listed by this server is callable in every session; there is no
""documented but not callable"" category, and any client-side tool-grouping
mechanism never changes what this server exposes.

### The failure envelope

Every failure — from a tool body, from the licence or readiness gate, or from
input validation — carries the same fields:

| Field | Type | Meaning |
|---|---|---|
| `code` | enum, in each tool's `outputSchema` | The condition, machine-readably. **Branch on this.** |
| `permanent` | bool | `false` means the condition clears on its own. `true` means retrying the identical call cannot succeed — change the call, the licence, or reload the workspace. |
| `retryAfterSeconds` | int, optional | How long to wait. Present only when `permanent` is `false`; a terminal state carries no delay, so there is nothing to poll against. |
| `pollUri` | string, optional | The resource that reports the condition's current state. Present on a terminal condition too, where it is a diagnosis rather than something to wait on. |
| `error` | string | The same condition as one human sentence. |
| `errorDetails` | string, optional | The specifics, and on most failures a trailing `Hint:` naming the next step — a gate whose own message already names the recovery adds none. Diagnostic prose — schema-validation failures quote the validator verbatim, so its wording is not a contract. |

Branch on `code`. `error` is prose: a copy edit to a sentence would break any
client that matched on it, and prose cannot be validated or switched on
exhaustively the way the `code` enum in the `outputSchema` can.

### Readiness status values

One value set describes both gated capabilities. `mcp://workspace/symbols/status`
and `mcp://workspace/codegraph/status` report it as `status`, `reload_workspace`
reports the graph's value as `graphStatus`, and a readiness failure's
`errorDetails` names it in its `status:` token — so the word you read in the
failure is the word you poll for.

| `status` | Meaning | Action |
|---|---|---|
| `active` | Built and ready; tools that need the capability run | Call the tool |
| `loading` | Being built | Poll the status resource, retry once `active` |
| `not_started` | Not started in this host, and no MCP call starts it (code graph only) | Skip graph-only queries, or ask the user to build the graph in the Prism app |
| `failed` | The build failed; the resource's `error` carries the detail | Call `reload_workspace` to retry the build |

The sentence each `code` pairs with, and what to do about it:

| `error` | Cause | Action |
|---------|-------|--------|
| `""The CodeGraph service is not running or is unavailable.""` | Graph never started in this host, or its build failed. `permanent` is `true`: nothing the server does on its own makes the next identical call succeed | Read `errorDetails` — its `status:` token says which. On `not_started`, skip graph-only queries or ask the user to build the graph in the Prism app; on `failed`, call `reload_workspace` to rebuild. Re‑issue only once `mcp://workspace/codegraph/status` reads `active` |
| `""The CodeGraph is currently loading. Graph-dependent tools are temporarily unavailable — please retry in a few seconds.""` | Graph still building after startup or a `reload_workspace` | Retry per the `retryAfterSeconds` and `pollUri` tokens in `errorDetails` |
| `""The workspace is currently reloading. Please retry shortly.""` | Workspace symbol index loading or failed; it loads at startup and while a `reload_workspace` reload reads the workspace. Only `reload_workspace`, `submit_mcp_feedback`, `read_resource` and `list_resources` run in that state. From `reload_workspace` itself: the initial load is still building the index, so no reload started | Poll `mcp://workspace/symbols/status`, retry once `active`. From `reload_workspace`, re‑issue the identical call after `retryAfterSeconds` — see the `reload_workspace` section |
| `""The requested path is invalid.""` | Prism Path was malformed, or was constructed instead of obtained from a tool | Re‑resolve via `find_symbols` (preferred) or `location_to_prism_path`, which resolves any offset inside an object |
| `""The requested declaration could not be located.""` | Path parsed but named no declaration the object has — object‑level where a member was required, or a member the object no longer declares | Re‑resolve via `find_symbols`; `search_object_outline` shows what the object actually declares |
| `""The requested AL object does not exist.""` | `request.object` (`objectName` / `objectKind` / `moduleId`) matches no object | Use `list_modules` + `find_symbols` (object kind) to verify identity |
| `""The requested module does not exist in the workspace.""` | `moduleId` is not a workspace module GUID | Call `list_modules` to enumerate valid identifiers |
| `""One or more node IDs are not valid code graph node IDs.""` | NodeId was invented, or is from a previous snapshot (post `reload_workspace`). On both `contextualize_nodes` and `node_ids_to_prism_paths` this arrives only when *no* ID resolved; otherwise such IDs are reported per ID inside a successful answer. `errorDetails` names them | Re‑acquire from a fresh tool call, or pass a Prism Path instead |
| `""One or more node IDs have no Prism Path address.""` | The ID is a real graph node but a container — a module, or a structure node — which declares nothing a Prism Path can name. From `node_ids_to_prism_paths` this arrives only when no ID resolved; otherwise such IDs come back under `unresolved`. `errorDetails` names them | Re‑issue without those IDs; `contextualize_nodes` says what each one is |
| `""The file changed on disk after the workspace was indexed.""` | The object's file was edited and saved after indexing, so the offsets the index holds no longer describe it. Reaches `get_source_code`, `object_to_source`, `search_object_outline`, `location_to_prism_path` and `find_references`. `permanent` is `false`: the identical call succeeds once the index matches the file again | Call `reload_workspace`, then re‑issue the identical call. `errorDetails` names the file |
| `""The referenced source file could not be found.""` | Path passed to `location_to_prism_path` is outside the workspace | Confirm the file is part of an indexed module |
| `""No AL declaration contains the requested position.""` | The file *is* indexed, but the position falls outside every AL object in it — a `namespace`/`using` preamble, or anything past the last object's closing brace. `""The referenced source file could not be found.""` is the other verdict `location_to_prism_path` can reach, and it is about the file rather than the position | Aim again inside the file: `errorDetails` names the offsets its objects span, and `get_source_code` reports each declaration's `startOffset` |
| `""The supplied pattern expression is invalid.""` | Pattern is not valid RE2 — backreferences and lookaheads are unsupported, and a leading `*` or `?` is a wildcard idiom RE2 rejects | Drop a leading `*`/`?` (`""*Cust*""` → `""Cust""`), or simplify the pattern; `errorDetails` names the offending construct |
| `""A required request property is missing.""` | A property the schema marks required was not sent | Read `inputSchema` for the required list and re‑issue |
| `""The request is invalid.""` | Request parsed but broke the tool's contract (e.g. leaves mixing `in`/`out` with no `minimalDirection`), or `read_resource` was given a URI no resource matches | Read `errorDetails`, then re‑read `inputSchema` before retrying; for `read_resource` call `list_resources` for the valid URIs |
| `""The requested capability is not enabled by the current license.""` | The tool's feature is not licensed in this session | Read `mcp://license/status`; do not retry without a license change |
| `""An unspecified or unexpected error occurred.""` | Unhandled server-side failure, or an operation that failed on a cause outside the request — a `reload_workspace` whose reload could not complete | Read `permanent`. `true` is an unhandled failure: read `errorDetails`, simplify the request, or report it with `submit_mcp_feedback`. `false` means `errorDetails` names a cause you can act on — a locked file, a package still downloading — and the identical call is worth re‑issuing once it is addressed; there is no `pollUri`, so you decide when |

Not every disappointing reply is a failure: `find_shortest_path` returns
`success` with a body carrying `tool:noPath true` when no path connects the
endpoints, adding a `hint` triple when an endpoint is a container node
carrying no flow of its own. Run `find_flows` from each endpoint to inspect
the reachable subgraphs.

---

## Companion resources

| URI | Purpose |
|-----|---------|
| `mcp://server/information` | Product name, version, build timestamp, and the newest published Prism release |
| `mcp://workspace/info` | Workspace path, object/module/namespace counts |
| `mcp://workspace/symbols/status` | Workspace symbol-index readiness — check before any symbol‑dependent call |
| `mcp://workspace/codegraph/status` | Graph readiness — check before any code‑graph call |
| `mcp://workspace/diagnostics/summary` and `mcp://workspace/diagnostics/detail/{section}` | Server diagnostics |
| `mcp://workspace/modules/{moduleId}/files` | List indexed files for a module. Each entry carries `virtualPath` — the only address a packaged file has, and the form `location_to_prism_path` accepts — plus `physicalPath` for workspace modules. A virtual path is not a filesystem path: joining it to the workspace root names nothing |
| `mcp://license/status` | License status |
| `mcp://tools/input-enumerations` | Lists allowed values of input parameters |
| `mcp://vocabulary` | RDF/Turtle vocabulary for graph-tool output |
| `mcp://tools/guide` | This guide's contents: every section's slug, one line each |
| `mcp://tools/guide/{section}` | One `##` section of this guide, by slug (e.g. `mcp://tools/guide/json-conventions`); `all` is the whole guide |
";

            if (ToolGuide.trySection(slug) is { } found) return found.Value;
            // The slug is reached here only when it is neither "all" nor a section slug. It is
            // checked against McpToolConstants.All through the matcher, with the slug passed as
            // both of the first two arguments. When that check holds, the answer comes from
            // ToolGuide.toolWithoutSection for the same slug instead of the error text.
            if (Comparers.SlugMatcher.Contains(slug, slug, McpToolConstants.All)) return ToolGuide.toolWithoutSection(slug);
            return $"Unknown guide section '{section}'. Valid sections: {string.Join(", ", ToolGuide.slugs)}.";
        }
    }
}
