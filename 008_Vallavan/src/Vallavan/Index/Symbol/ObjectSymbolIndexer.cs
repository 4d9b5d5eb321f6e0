/*
 * Exposes two container-level context builders from App.NameResolution.ContainerContextBuilders;
 * F# callers must qualify them with the class name.
 */
namespace Vallavan.Index.Symbol
{
    using ContextBuilder = Vallavan.Folder.ContextBuilder.ContextBuilder<ContainerLevel>;

    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    public static partial class ObjectSymbolIndexer
    {
        /// <summary>
        /// Evaluated on every access; nothing is cached here.
        /// </summary>
        public static ContextBuilder containerLevelContextBuilder => App.NameResolution.ContainerContextBuilders.ContainerContextBuilder;
        /// <summary>
        /// Internal counterpart that forwards to the identity builder.
        /// </summary>
        internal static ContextBuilder SecondaryContainerLevelContextBuilder => App.NameResolution.ContainerContextBuilders.IdentityContextBuilder;
    }
}
