/*
 * Answers whether a given HistoryId is the current one.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.History;

public interface IHistoryService
{
    bool IsCurrent(HistoryId historyId);
}
