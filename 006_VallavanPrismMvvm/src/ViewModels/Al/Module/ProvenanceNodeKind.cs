/*
 * Provenance node kinds: a literal, a variable reference or a property value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public enum ProvenanceNodeKind
{
    Literal,
    VariableRef,
    PropertyValue
}
