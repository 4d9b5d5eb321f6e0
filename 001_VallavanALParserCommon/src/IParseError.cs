/*
 * Contract through which a parse error reports its diagnostic, messages, source position and any
 * exception, and writes itself to a log.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.ALParser.Common;

public interface IParseError
{
    ParseDiagnostic Diagnostic();
    string ShortMessage();
    string LongMessage(string text);
    string Fragment();
    int Position();
    FSharpOption<System.Exception> Exception();
    void Write(ILogWriter writer);
}
