/*
 * Provides a reusable F# function object that maps a syntax Identifier to its Name string, with
 * one shared Instance so callers need not allocate a new one per use.
 */
namespace App.NameResolution
{
    using Microsoft.FSharp.Core;
    using System;
    
    internal static class IdentifierSelectors
    {
        [Serializable]
        internal sealed class IdentifierNameSelector : FSharpFunc<Vallavan.Syntax.Identifier, string>
        {
            internal static readonly IdentifierSelectors.IdentifierNameSelector Instance = new IdentifierSelectors.IdentifierNameSelector();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal IdentifierNameSelector()
            {
            }
            
            public override string Invoke(Vallavan.Syntax.Identifier id)
            {
                return id.Name;
            }
        }
    }
}
