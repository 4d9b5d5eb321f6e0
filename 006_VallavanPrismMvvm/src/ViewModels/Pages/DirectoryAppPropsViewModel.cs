/*
 * Two immutable name and value holders with the same shape but separate types, each set once
 * through its constructor.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public sealed class DirectoryAppPropsVariableEntry(string name, string value)
{
    public string Name { get; } = name;
    public string Value { get; } = value;
}

public sealed class DirectoryAppPropsPropertyEntry(string name, string value)
{
    public string Name { get; } = name;
    public string Value { get; } = value;
}
