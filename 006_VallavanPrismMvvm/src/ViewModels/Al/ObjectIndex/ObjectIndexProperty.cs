/*
 * Object index properties, each named as owner, underscore, then property, such as Module_Name for
 * a module's name.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public enum ObjectIndexProperty
{
    Module_Publisher,
    Module_Name,
    Module_TopologicalSortOrder,
    ObjectType_SortOrder,
    PathGroup_Rank,
    PathGroup_Name,
    Object_Name,
    Object_Id,
    Object_Type,
    Object_Module,
    Object_TopologicalSortOrder
}
