using System;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>A package in the runtime format, which carries no symbols to index.</summary>
    public sealed class RuntimePackageFormatNotSupportedException : Exception
    {
        public RuntimePackageFormatNotSupportedException(string message) : base(message)
        {
        }
    }
}
