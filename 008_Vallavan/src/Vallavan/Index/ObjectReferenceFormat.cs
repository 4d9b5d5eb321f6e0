using System;
using System.Globalization;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// How an object reference is written for people: Default gives type, id, name and module
/// (<c>Table 18 Customer (Base Application by Microsoft 24.0.0.0)</c>); Name the (qualified) name;
/// SimpleNameOrId the plain name, else the id; AlNameOrId the name as AL source writes it
/// (quoted when it is no plain identifier), after a type label such as <c>Record</c>.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ObjectReferenceFormat
{
    private ObjectReferenceFormat(int tag) { Tag = tag; }

    public int Tag { get; }

    public static ObjectReferenceFormat Default { get; } = new(0);
    public static ObjectReferenceFormat Name { get; } = new(1);
    public static ObjectReferenceFormat SimpleNameOrId { get; } = new(2);
    public static ObjectReferenceFormat AlNameOrId { get; } = new(3);

    public bool IsDefault => Tag == 0;
    public bool IsName => Tag == 1;
    public bool IsSimpleNameOrId => Tag == 2;

    private static string IdText(IFormattableObjectReference r) =>
        r.Id.IsValueSome ? r.Id.Item.ToString(CultureInfo.InvariantCulture) : "?";

    private static string QualifiedOrName(IFormattableObjectReference r) =>
        r.QualifiedName.IsValueSome ? r.QualifiedName.Item.ToString()
        : r.Name.IsValueSome ? r.Name.Item
        : IdText(r);

    private static string AlQuoted(string name)
    {
        bool plain = name.Length > 0 && !char.IsDigit(name[0]);
        foreach (char ch in name)
            plain &= char.IsLetterOrDigit(ch) || ch == '_';
        return plain ? name : "\"" + name + "\"";
    }

    public string ToString(IFormattableObjectReference reference)
    {
        switch (Tag)
        {
            case 1:
                return QualifiedOrName(reference);
            case 2:
                return reference.Name.IsValueSome ? reference.Name.Item : IdText(reference);
            case 3:
                return reference.Name.IsValueSome ? AlQuoted(reference.Name.Item) : IdText(reference);
            default:
            {
                string text = reference.Type.ToString();
                if (reference.Id.IsValueSome)
                    text += " " + IdText(reference);
                if (reference.Name.IsValueSome || reference.QualifiedName.IsValueSome)
                    text += " " + QualifiedOrName(reference);
                if (reference.Module.IsValueSome)
                {
                    IFormattableModuleReference m = reference.Module.Item;
                    text += " (" + m.Name + " by " + m.Publisher + " " + m.Version + ")";
                }
                return text;
            }
        }
    }
}
