/*
 * Gives access to an ObjectGraphNode; IObjectReferenceViewModel inherits this contract.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

using Vallavan.Index;

public interface IObjectGraphNodeProvider
{
    ObjectGraphNode Node { get; }
}
