/*
 * A named token holding a set of AccessControl values, with Allows to test one control and a
 * string form that has mnemonic and short options.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IAccessControlToken {
    string Name { get; }
    bool Allows(AccessControl p0);
    FSharpSet<AccessControl> Controls { get; }
    string ToString(bool mnemonic, bool @short);
}
