/*
 * Counts the objects of one type and names that type for display, raising HasCount and Name
 * notifications only when their values can change.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using System;

using CommunityToolkit.Mvvm.ComponentModel;

using Vallavan.Syntax;

public sealed partial class ObjectTypeCountViewModel : ObjectTypeViewModel
{
    [ObservableProperty]
    public partial int Count { get; set; }

    /// <summary>
    /// HasCount only changes when crossing zero, e.g. 0 to 3 or 2 to 0, and Name only when crossing
    /// one, so notifications are skipped otherwise.
    /// </summary>
    partial void OnCountChanged(int oldValue, int newValue)
    {
        if (oldValue == 0 || newValue == 0)
        {
            OnPropertyChanged(nameof(HasCount));
        }

        // Name depends on Count == 1, so it is raised when moving to or from 1.
        if (oldValue == 1 || newValue == 1)
        {
            OnPropertyChanged(nameof(Name));
        }
    }

    /// <summary>
    /// False for zero and for any negative count.
    /// </summary>
    public bool HasCount
      => Count > 0;

    /// <summary>
    /// A count of exactly one returns base.Name, and any other count, including zero, returns the
    /// plural label. DotNet keeps the same label for every count other than one. Example: Table
    /// with Count 1 gives base.Name, while Count 0 or 4 gives Tables. An ObjectType that is not
    /// listed throws ArgumentOutOfRangeException.
    /// </summary>
    public override string Name => ObjectType switch
    {
        var _ when Count == 1                => base.Name,
        ObjectType.Table                     => "Tables",
        ObjectType.TableExtension            => "TableExtensions",
        ObjectType.Page                      => "Pages",
        ObjectType.PageExtension             => "PageExtensions",
        ObjectType.Report                    => "Reports",
        ObjectType.ReportExtension           => "ReportExtensions",
        ObjectType.Codeunit                  => "Codeunits",
        ObjectType.XmlPort                   => "XmlPorts",
        ObjectType.Query                     => "Queries",
        ObjectType.ControlAddIn              => "ControlAddIns",
        ObjectType.Enum                      => "Enums",
        ObjectType.EnumExtension             => "EnumExtensions",
        ObjectType.PageCustomization         => "PageCustomizations",
        ObjectType.Profile                   => "Profiles",
        ObjectType.ProfileExtension          => "ProfileExtensions",
        ObjectType.DotNet                    => "DotNet",
        ObjectType.Interface                 => "Interfaces",
        ObjectType.PermissionSet             => "PermissionSets",
        ObjectType.PermissionSetExtension    => "PermissionSetExtensions",
        ObjectType.Entitlement               => "Entitlements",
        _                                    => throw new ArgumentOutOfRangeException(),
    };
}
