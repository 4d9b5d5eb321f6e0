/*
 * Header visual styles, one per element kind, from Module down to .NET types, with Unresolved
 * last; Module is the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public enum HeaderVisualStyle
{
    Module,
    CompilationUnit,
    Object,
    Uncategorized,
    FieldLike,
    FieldGroup,
    Property,
    DataItem,
    XmlPortTextNode,
    PageControl,
    PageAction,
    PageView,
    AnalysisView,
    Procedure,
    Trigger,
    TriggerEvent,
    Field,
    Key,
    Event,
    RequestPage,
    EnumValue,
    ReportLayout,
    ReportLabel,
    DotNetAssembly,
    DotNetType,
    Unresolved
}
