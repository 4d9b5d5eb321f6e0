/*
 * Read-only wrapper exposing a resource's name, title, URI and MIME type straight from its
 * constructor parameters, raising no change notifications of its own.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public sealed partial class ResourceInfoViewModel(string name, string title, string uri, string mimeType): ObservableObject {
	public string Name {
		get => name;
	}

	public string Title {
		get => title;
	}

	public string Uri {
		get => uri;
	}

	public string MimeType {
		get => mimeType;
	}
}
