using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A named token that allows the controls in a set; a token source shares the set with its token,
/// so what the source grants or revokes the token allows at once.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class AccessControlToken : IAccessControlToken
{
    internal readonly string name;
    internal readonly FSharpRef<FSharpSet<AccessControl>> controls;

    public AccessControlToken(string name, FSharpRef<FSharpSet<AccessControl>> controls)
    {
        this.name = name;
        this.controls = controls;
    }

    /// <summary>A token for the name that allows the controls given.</summary>
    public static IAccessControlToken GrantAccessTo(string name, params AccessControl[] controls) =>
        new AccessControlToken(name, new FSharpRef<FSharpSet<AccessControl>>(SetModule.OfArray(controls)));

    /// <summary>A token for the name that allows reading only.</summary>
    public static IAccessControlToken ReadAccessTo(string name) => GrantAccessTo(name, AccessControl.Read);

    /// <summary>
    /// The controls as text: their names ("Read, Write"), or in mnemonic form one letter each
    /// ("RW"); the long form is prefixed with the token's name. No controls read "None".
    /// </summary>
    public static string Format(FSharpSet<AccessControl> controls, bool mnemonic, bool @short, string name)
    {
        string text = mnemonic
            ? string.Concat(controls.Select(c => c.ToString()[0]))
            : string.Join(", ", controls.Select(c => c.ToString()));
        if (text.Length == 0) text = "None";
        return @short ? text : $"{name}: {text}";
    }

    string IAccessControlToken.Name => name;
    bool IAccessControlToken.Allows(AccessControl control) => controls.contents.Contains(control);
    FSharpSet<AccessControl> IAccessControlToken.Controls => controls.contents;
    string IAccessControlToken.ToString(bool mnemonic, bool @short) => Format(controls.contents, mnemonic, @short, name);
    public override string ToString() => Format(controls.contents, false, false, name);
}
