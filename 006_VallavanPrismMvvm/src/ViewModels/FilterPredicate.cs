using System;

namespace Vallavan.Prism.Mvvm.ViewModels;

/// <summary>Collection-view filters (<c>Predicate&lt;object&gt;</c>) built from typed tests.</summary>
public static class FilterPredicate
{
    /// <summary>The filter that runs <paramref name="test"/> on items of type <typeparamref name="T"/>;
    /// a null item gives <paramref name="nullResult"/> and an item of another type <paramref name="otherResult"/>.</summary>
    public static Predicate<object> Of2<T>(Func<T, bool> test, bool nullResult, bool otherResult) =>
        item => item switch
        {
            null => nullResult,
            T typed => test(typed),
            _ => otherResult,
        };
}
