/*
 * Predicate over untyped items: it takes any object and returns a bool.
 */
namespace Vallavan.Prism.Mvvm.MarkupExtensions;

public interface IFilter
{
    bool Filter(object item);
}
