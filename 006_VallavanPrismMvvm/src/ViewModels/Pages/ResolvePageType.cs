/*
 * Maps a PrismPageKind to the Type used for that page.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

using System;

public delegate Type ResolvePageType(PrismPageKind pageKind);
