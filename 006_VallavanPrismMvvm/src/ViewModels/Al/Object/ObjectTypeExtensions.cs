using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

/// <summary>The object-type questions the object view models ask, over 014's Typex_ObjectType.</summary>
public static class ObjectTypeExtensions
{
    /// <summary>The position of the type in the canonical list (Table, TableExtension, Page, ...).</summary>
    public static int SortOrder(this ObjectType objectType) => ObjectTypeFx.Values.IndexOf(objectType);

    public static bool IsExtension(this ObjectType objectType) => Typex_ObjectType.IsExtension(objectType);

    public static bool IsCustomization(this ObjectType objectType) => objectType == ObjectType.PageCustomization;

    public static bool IsBase(this ObjectType objectType) => !objectType.IsExtension() && !objectType.IsCustomization();

    public static bool IsExtensible(this ObjectType objectType) => Typex_ObjectType.IsPrimaryObject(objectType);
}
