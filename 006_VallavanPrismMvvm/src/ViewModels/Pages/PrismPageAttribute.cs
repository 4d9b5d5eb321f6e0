/*
 * Class-only attribute tagging a page with its PrismPageKind, fixed at construction, plus a
 * settable KeepAlive flag.
 */
using System;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

[AttributeUsage(AttributeTargets.Class)]
public class PrismPageAttribute: Attribute {
	public PrismPageAttribute(PrismPageKind kind) {
		this.kind = kind;
	}

	private PrismPageKind kind;

	public PrismPageKind Kind { get => kind; }

	public bool KeepAlive { get; set; }
}
