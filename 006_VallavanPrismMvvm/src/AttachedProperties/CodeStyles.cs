using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// The resource keys the AL code styles of the theme are registered under, one per CodeKind.
/// Kinds from the first identifier kind on are registered as "Code...IdentifierTextElementStyle",
/// all others as "Code...TextElementStyle".
/// </summary>
public static class CodeStyles
{
    /// <summary>
    /// Kinds whose byte value is 25 or more get the "Identifier" form of the key.
    /// </summary>
    private const byte FirstIdentifierKind = 25;

    private static readonly string[] Keys = BuildKeys();

    /// <summary>
    /// Each slot is indexed by the enum's value. A value that is not a declared CodeKind has a null
    /// slot and throws here.
    /// </summary>
    public static string Key(CodeKind kind) =>
        Keys[(int)kind] ?? throw new ArgumentOutOfRangeException(nameof(kind), kind, null);

    private static string[] BuildKeys()
    {
        // The table has 256 slots, which covers every byte value. The lookup relies on CodeKind
        // values fitting in a byte.
        var keys = new string[byte.MaxValue + 1];
        foreach (var kind in Enum.GetValues<CodeKind>())
            keys[(int)kind] = (byte)kind >= FirstIdentifierKind
                ? kind is CodeKind.NamespaceName
                    ? "CodeNamespaceIdentifierTextElementStyle"
                    : $"Code{kind}IdentifierTextElementStyle"
                : $"Code{kind}TextElementStyle";
        return keys;
    }
}
