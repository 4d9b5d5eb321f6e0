/*
 * Derives from ValidatingViewModel, adding only a per-type static tracer field.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public class PageViewModel: ValidatingViewModel {
	public PageViewModel() {
	}

	private static Basis.Trace<PageViewModel> trace = Basis.Tracers.trace<PageViewModel>();
}
