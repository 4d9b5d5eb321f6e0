/*
 * Builds pieces of AL source for an event subscriber by appending text to a StringBuilder supplied
 * by the caller. One routine writes the parameter list as declarations with optional var prefixes.
 * Another writes a guard that exits early depending on Rec.IsTemporary. A helper quotes
 * identifiers and maps an empty name to an empty quoted name.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using static Vallavan.Syntax.Extensions;

#nullable disable

#pragma warning disable CS0660
#pragma warning disable CS0661
#pragma warning disable FS1182
#pragma warning disable FS3370
#pragma warning disable FS3534
namespace Vallavan.Index {
/// <summary>Generates AL source for event subscribers</summary>

[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class EventSubscriberSourceGenerator
{
/// <summary>
/// Writes one declaration per parameter of subscriber.Parameters, each preceded by a call to StartParameter with the
/// shared paramCount. Nothing is written for an empty list.
/// </summary>
internal static void AppendParameterDeclarations(global::Vallavan.Index.EventSubscriber subscriber, global::System.Text.StringBuilder sb, global::Microsoft.FSharp.Core.FSharpRef<int> paramCount, global::Microsoft.FSharp.Core.Unit unitVar1676) {
global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Extensions.ParameterDeclarationMeta> privateParams = subscriber.Parameters;
// Walks the F# list by keeping the current node and its tail. The empty list's tail is null, so
// the loop stops after the last real element and never reads the head of the empty node.
global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Extensions.ParameterDeclarationMeta> fSharpList = privateParams.TailOrNull;
while ((object)fSharpList != null)
{
global::Vallavan.Syntax.Extensions.ParameterDeclarationMeta headOrDefault = privateParams.HeadOrDefault;
StartParameter(sb, paramCount, (global::Microsoft.FSharp.Core.Unit)null);

// A by-reference parameter gets the var prefix, producing text shaped like var Name: Type.
if (headOrDefault.ParameterEvaluation.IsByReference)
{
global::Vallavan.Basis.StringBuilderOperators.op_AdditionAssignment<string>(sb, "var ");
}
global::Vallavan.Basis.StringBuilderOperators.op_AdditionAssignment<string>(sb, string.Concat(global::Vallavan.Syntax.Extensions.ToAlSourceName(headOrDefault.Identifier), ": "));

global::Vallavan.Syntax.TypeDefinition typeDefinition = headOrDefault.TypeDefinition;
global::Vallavan.Basis.StringBuilderOperators.op_AdditionAssignment<string>(sb, global::Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(typeDefinition));
privateParams = fSharpList;
fSharpList = privateParams.TailOrNull;
}
}

internal static string QuoteIdentifierOrEmpty(string name) {
// Null and empty names both become '' and never reach quotedWhenRequired.
if (string.IsNullOrEmpty(name))
{
return "''";
}
return global::Vallavan.Syntax.AlQuoting.quotedWhenRequired(name);
}

/// <summary>
/// Does nothing when Safeguard is None. Otherwise it writes an optional comment line, a two-line
/// early exit and an empty string, each through the +/= operator.
/// </summary>
internal static void AppendTemporaryRecordSafeguard(global::Vallavan.Index.EventSubscriber subscriber, global::System.Text.StringBuilder sb, global::Microsoft.FSharp.Core.Unit unitVar1694) {
global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.TemporaryRecordSafeGuardEventSubscriberGeneratorOption> some = subscriber.Safeguard;
if ((object)some == null)
{
return;
}


// The Persistent option exits when Rec is temporary, so the rest of the subscriber runs only for
// non-temporary records; the Temporary branch reverses the test.
if (some.Value.IsPersistent)
{
if (((global::Vallavan.Index.TemporaryRecordSafeGuardEventSubscriberGeneratorOption.Persistent)(object)some.Value)._linkToDocs)
{
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, string.Concat("    // ", "https://alguidelines.dev/docs/bestpractices/istemporary-table-safeguard/"));
}
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "    if Rec.IsTemporary then");
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "        exit;");
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "");
return;
}
// Reaching here means the option is not Persistent, so it is cast to the Temporary case, whose
// _linkToDocs also controls the comment line.
if (((global::Vallavan.Index.TemporaryRecordSafeGuardEventSubscriberGeneratorOption.Temporary)(object)some.Value)._linkToDocs)
{
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, string.Concat("    // ", "https://alguidelines.dev/docs/bestpractices/istemporary-table-safeguard/"));
}
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "    if not Rec.IsTemporary then");
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "        exit;");
global::Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "");
}
}

}
