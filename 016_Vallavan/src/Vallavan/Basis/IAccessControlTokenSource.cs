/*
 * Exposes an IAccessControlToken alongside Grant, Revoke and SetDesiredState, each taking an F#
 * list of AccessControl values, and is disposable.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IAccessControlTokenSource : IDisposable {
    IAccessControlToken Token { get; }
    void Grant(FSharpList<AccessControl> p0);
    void Revoke(FSharpList<AccessControl> p0);
    void SetDesiredState(FSharpList<AccessControl> p0);
}
