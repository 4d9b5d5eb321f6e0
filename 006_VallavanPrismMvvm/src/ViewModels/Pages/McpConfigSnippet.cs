using System.Collections.Generic;
using System.Linq;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
   /// <summary>
   /// The MCP client the server is being registered with. The envelope these
   /// clients read is the same shape everywhere — a server map under a root key —
   /// but the root key, the per-transport type token and the file itself all differ.
   /// Getting that envelope wrong is indistinguishable from the client not noticing
   /// the server at all.
   /// </summary>
   public sealed record McpClientTarget(
      string DisplayName,
      string ConfigFileName,
      string EnvelopeKey,
      string StdioTypeValue,
      string HttpTypeValue,
      string PortableWorkspaceToken,
      string Note)
   {
      /// <summary>
      /// These tokens are expanded by the client when it reads the file, never by this code.
      /// ProjectDirToken falls back to "." when the variable is unset.
      /// </summary>
      const string WorkspaceFolderToken = "${workspaceFolder}";
      const string ProjectDirToken = "${CLAUDE_PROJECT_DIR:-.}";

      public required string Scope { get; init; }

      public required string Key { get; init; }

      /// <summary>
      /// This is set only for VsCode and is not read by the snippet builder itself.
      /// </summary>
      public bool ExtensionRegistersStdio { get; init; }

      public string CodeWorkspaceSettingsNote { get; init; }

      public override string ToString() => DisplayName;

      /// <summary>
      /// Visual Studio Code. Its servers live under <c>servers</c> in
      /// <c>.vscode/mcp.json</c>, or in the settings of a <c>.code-workspace</c> file.
      /// </summary>
      public static McpClientTarget VsCode { get; } = new(
         DisplayName: "Visual Studio Code (Copilot)",
         ConfigFileName: ".vscode/mcp.json",
         EnvelopeKey: "servers",
         StdioTypeValue: "stdio",
         HttpTypeValue: "http",
         PortableWorkspaceToken: WorkspaceFolderToken,
         Note: "Commit alongside the repo. Visual Studio Code expands ${workspaceFolder} to the folder it has open. A user-profile mcp.json also exists (MCP: Open User Configuration), but this server belongs per-project.")
      {
         Scope = "workspace scope — this project only",
         Key = "vscode",
         ExtensionRegistersStdio = true,
         CodeWorkspaceSettingsNote =
            "Add it to the \"settings\" object of the .code-workspace file, where MCP: Add Server puts it. " +
            "Visual Studio Code reads .vscode/mcp.json only at the root of a workspace folder, so a file beside the .code-workspace is never read."
      };

      /// <summary>
      /// Claude Code, CLI and desktop app alike — they share this file. The per-project
      /// <c>.mcp.json</c> is read only when the client is started in the repository root
      /// or below, so a <c>.vscode/mcp.json</c> is invisible to it.
      /// </summary>
      public static McpClientTarget ClaudeCode { get; } = new(
         DisplayName: "Claude Code",
         ConfigFileName: ".mcp.json",
         EnvelopeKey: "mcpServers",
         StdioTypeValue: "stdio",
         HttpTypeValue: "http",
         PortableWorkspaceToken: ProjectDirToken,
         Note: "Commit at the repo root. Read by the CLI and by the desktop app's Code tab alike. The path resolves from the directory you start Claude Code in, so start it here rather than in a subfolder. User scope (~/.claude.json) also exists, but would apply this server to every project.")
      {
         Scope = "project scope — this project only",
         Key = "claude-code"
      };

      /// <summary>
      /// The generic form used by most clients. Spelling both transports out keeps the
      /// snippet honest for clients that force a transport token, and an absolute path
      /// survives any working directory a client launches the server from.
      /// </summary>
      public static McpClientTarget Other { get; } = new(
         DisplayName: "Other / generic",
         ConfigFileName: "mcp.json",
         EnvelopeKey: "mcpServers",
         StdioTypeValue: "stdio",
         HttpTypeValue: "http",
         PortableWorkspaceToken: null,
         Note: "Explicit type on both transports and an absolute path — the broadest form. Check your client's docs for its envelope key if the server does not appear, and prefer a per-project config if it has one.")
      {
         Scope = "prefer per-project, if your client has one",
         Key = "other"
      };

      public static IReadOnlyList<McpClientTarget> All { get; } = [VsCode, ClaudeCode, Other];
   }

   /// <summary>
   /// Tells the view how much each span of the document weighs, without saying anything
   /// about colour. Keeping the two apart is what stops a recolour from having to walk
   /// the text.
   /// </summary>
   public enum McpConfigSegmentKind
   {
      Punctuation,
      Whitespace,
      Bracket,
      NewLine,
      EnvelopeKey,
      ServerKey,
      PropertyName,
      StringValue,
      Variable
   }

   /// <summary>
   /// One span of a generated document. A UI builds its runs from these and its
   /// "Copy" from <see cref="McpConfigSnippet.ToText(System.Collections.Generic.IEnumerable{McpConfigSegment})"/>,
   /// so the text a user copies cannot drift from what they were shown.
   /// </summary>
   public sealed record McpConfigSegment(McpConfigSegmentKind Kind, string Text);

   /// <summary>
   /// The workspace folder variable a client substitutes wherever it reads its config,
   /// paired with the path beneath it.
   /// </summary>
   public sealed record McpWorkspaceArgument
   {
      /// <summary>
      /// The constructor is private, so only Token and Path can build one. A null Variable
      /// therefore always means an absolute path.
      /// </summary>
      McpWorkspaceArgument(string variable, string literal)
      {
         Variable = variable;
         Literal = literal;
      }

      public string Variable { get; }

      public string Literal { get; }

      /// <summary>
      /// An environment-dependent folder token, paired with the path beneath it. A null
      /// or empty <paramref name="fileName"/> names the folder itself.
      /// </summary>
      public static McpWorkspaceArgument Token(string token, string fileName = null) =>
         new(token, string.IsNullOrEmpty(fileName) ? string.Empty : "/" + fileName);

      /// <summary>
      /// An absolute path, written as one quoted value.
      /// </summary>
      public static McpWorkspaceArgument Path(string path) => new(null, path);
   }

   /// <summary>
   /// ServerKey is escaped when written. EndpointUrl is read only for HTTP, and Workspace only for
   /// stdio.
   /// </summary>
   public sealed record McpConfigSnippetRequest(
      McpClientTarget Target,
      bool Http,
      string ServerKey,
      string EndpointUrl,
      McpWorkspaceArgument Workspace);

   /// <summary>
   /// Renders a client's config file with the new entry written into it.
   /// </summary>
   /// <remarks>
   /// Pure string work.
   /// </remarks>
   public static class McpConfigSnippet
   {
      /// <summary>
      /// Two spaces per nesting level. Indent repeats this unit once for each level.
      /// </summary>
      const string IndentUnit = "  ";

      const string Executable = "prism-al.exe";
      const string StdioVerb = "mcp-server-stdio";

      /// <summary>
      /// A complete, self-contained config file. For a client with none to merge into.
      /// </summary>
      public static IReadOnlyList<McpConfigSegment> Document(McpConfigSnippetRequest request) =>
         Enveloped(request, new Writer().Bracket("{"));

      /// <summary>
      /// The same file with a <c>mcp</c> object around the envelope, for the
      /// <c>settings</c> object of a <c>.code-workspace</c> file — where Visual Studio
      /// Code itself writes a workspace-scope server.
      /// <para>
      /// This is a different kind of file, not a different print of it: Visual Studio
      /// Code reads <c>.vscode/mcp.json</c> only at the root of a workspace folder, so
      /// the envelope-key one opened beside a workspace file is never read at all.
      /// </para>
      /// </summary>
      public static IReadOnlyList<McpConfigSegment> WorkspaceSettings(McpConfigSnippetRequest request) =>
         Enveloped(request, new Writer().Property("mcp").Bracket("{"));

      static IReadOnlyList<McpConfigSegment> Enveloped(McpConfigSnippetRequest request, Writer writer)
      {
         // This ends the line opened by the caller's first bracket. For WorkspaceSettings that
         // bracket follows "mcp": at depth 0, so the result is a property to place inside
         // "settings", not a standalone object.
         writer.Line();
         writer.Indent(1).Key(McpConfigSegmentKind.EnvelopeKey, request.Target.EnvelopeKey).Bracket("{").Line();
         // Depth 2 puts the entry inside the root object and the envelope map, four spaces in.
         AppendEntry(writer, request, depth: 2);
         // This breaks the line after the entry's closing brace, which AppendEntry leaves
         // unterminated.
         writer.Line();
         writer.Indent(1).Bracket("}").Line();
         writer.Bracket("}");
         return writer.Segments;
      }

      /// <summary>
      /// Just the entry, for a config file already on disk.
      /// </summary>
      public static IReadOnlyList<McpConfigSegment> Entry(McpConfigSnippetRequest request)
      {
         var writer = new Writer();
         AppendEntry(writer, request, depth: 0);
         return writer.Segments;
      }

      /// <summary>
      /// Copy text is built from the same segments the view shows, so concatenating them reproduces
      /// the displayed document character for character.
      /// </summary>
      public static string ToText(IEnumerable<McpConfigSegment> segments) =>
         string.Concat(segments.Select(segment => segment.Text));

      /// <summary>
      /// Entries are written at <paramref name="depth"/> levels deep, each preceded by
      /// its own indentation, because the file they belong to is nested a fixed number
      /// of levels — and copying the text has to reproduce that exactly.
      /// </summary>
      static void AppendEntry(Writer writer, McpConfigSnippetRequest request, int depth)
      {
         var target = request.Target;

         writer.Indent(depth).Key(McpConfigSegmentKind.ServerKey, request.ServerKey).Bracket("{").Line();

         if (request.Http)
         {
            // A null type token leaves out the "type" property entirely rather than writing an
            // empty one.
            if (target.HttpTypeValue is { } httpType)
               writer.Indent(depth + 1).Property("type").Value(httpType).Comma().Line();
            // The url is the last property, so it has no trailing comma, which JSON does not
            // allow. The comma sits on the optional type line instead.
            writer.Indent(depth + 1).Property("url").Value(request.EndpointUrl).Line();
         }
         else
         {
            if (target.StdioTypeValue is { } stdioType)
               writer.Indent(depth + 1).Property("type").Value(stdioType).Comma().Line();
            writer.Indent(depth + 1).Property("command").Value(Executable).Comma().Line();
            writer.Indent(depth + 1).Property("args").Bracket("[").Line();
            writer.Indent(depth + 2).Value(StdioVerb).Comma().Line();
            // The workspace argument is the last array element, so it carries no comma. Stdio
            // output reads request.Workspace without a null check, so it must be set when Http is
            // false. HTTP output never reads it.
            AppendWorkspaceArgument(writer.Indent(depth + 2), request.Workspace).Line();
            writer.Indent(depth + 1).Bracket("]").Line();
         }

         // No newline follows the closing brace. Entry output can then be pasted into an existing
         // map with a comma added after it, and Enveloped supplies the line break itself.
         writer.Indent(depth).Bracket("}");
      }

      /// <summary>
      /// A folder variable becomes its own segment inside the quoted value, so a view
      /// can set it apart from the path around it.
      /// </summary>
      static Writer AppendWorkspaceArgument(Writer writer, McpWorkspaceArgument workspace)
      {
         // An absolute path is one quoted value.
         if (workspace.Variable is not { } variable)
            return writer.Value(workspace.Literal);

         // The folder variable is emitted verbatim, with only the literal after it escaped,
         // because the client must see the token exactly as written to expand it. Any token passed
         // to Token therefore has to be valid JSON string content as it stands. Both quotes are
         // StringValue segments, so the view colours the whole value as one string with the
         // variable inside it.
         return writer
            .Add(McpConfigSegmentKind.StringValue, "\"")
            .Add(McpConfigSegmentKind.Variable, variable)
            .Add(McpConfigSegmentKind.StringValue, Escape(workspace.Literal) + "\"");
      }

      /// <summary>
      /// Backslashes are doubled before quotes are escaped. The other order would double the
      /// backslash just added in front of each quote. For example, C:\a"b becomes C:\\a\"b.
      /// </summary>
      static string Escape(string value) => value.Replace("\\", "\\\\").Replace("\"", "\\\"");

      static string Quote(string value) => "\"" + Escape(value) + "\"";

      sealed class Writer
      {
         readonly List<McpConfigSegment> segments = new();

         public IReadOnlyList<McpConfigSegment> Segments => segments;

         public Writer Add(McpConfigSegmentKind kind, string text)
         {
            segments.Add(new McpConfigSegment(kind, text));
            return this;
         }

         /// <summary>
         /// Environment.NewLine is CRLF on Windows, and the copied text carries exactly these
         /// characters.
         /// </summary>
         public Writer Line() => Add(McpConfigSegmentKind.NewLine, System.Environment.NewLine);

         public Writer Indent(int depth) =>
            depth == 0 ? this : Add(McpConfigSegmentKind.Whitespace, string.Concat(Enumerable.Repeat(IndentUnit, depth)));

         /// <summary>
         /// Keys are quoted and escaped like values, so a server key containing a quote still
         /// yields valid JSON.
         /// </summary>
         public Writer Key(McpConfigSegmentKind kind, string name) => Add(kind, Quote(name)).Add(McpConfigSegmentKind.Punctuation, ": ");

         public Writer Property(string name) => Key(McpConfigSegmentKind.PropertyName, name);

         public Writer Value(string value) => Add(McpConfigSegmentKind.StringValue, Quote(value));

         public Writer Bracket(string bracket) => Add(McpConfigSegmentKind.Bracket, bracket);

         public Writer Comma() => Add(McpConfigSegmentKind.Punctuation, ",");
      }
   }
}
