using System;

namespace Vallavan.Syntax;

/// <summary>The module (app) an object reference belongs to, for display.</summary>
public interface IFormattableModuleReference
{
    Guid Id { get; }

    string Name { get; }

    string Publisher { get; }

    string Version { get; }
}
