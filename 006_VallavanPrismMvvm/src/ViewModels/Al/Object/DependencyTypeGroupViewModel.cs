/*
 * Pairs an object type and type name with a count for that group; only Count can change
 * afterwards, and it raises change notifications.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using CommunityToolkit.Mvvm.ComponentModel;

using Vallavan.Prism.Mvvm.ViewModels;
using Vallavan.Syntax;

public sealed partial class DependencyTypeGroupViewModel : ViewModel
{
    public DependencyTypeGroupViewModel (ObjectType objectType, string typeName, int count)
    {
        ObjectType = objectType;
        TypeName   = typeName;
        Count      = count;
    }

    public ObjectType ObjectType { get; }
    public string     TypeName   { get; }

    [ObservableProperty]
    public partial int Count { get; set; }
}
