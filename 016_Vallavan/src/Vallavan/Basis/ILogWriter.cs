/*
 * Builds log output as LogInstr entries for text, named variables, equalities, whitespace and
 * indentation. IsEnabled checks a Serilog LogEventLevel, and Program exposes the entries as an
 * array.
 */
using Microsoft.FSharp.Core;
using Serilog.Events;

namespace Vallavan.Basis;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface ILogWriter
{
    bool IsEnabled(LogEventLevel p0);
    void Write(params LogInstr[] args);
    void Text(string p0);
    void Var(string p0, object p1);
    void WriteEquality(string p0, object p1);
    void Newline();
    void EnsureNewline();
    void Indent();
    void Unindent();
    void Noindent();
    void Space();
    void Tab();
    LogInstr[] Program { get; }
}
