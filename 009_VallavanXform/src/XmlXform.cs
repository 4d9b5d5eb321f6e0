/*
 * Returns the markup already held in a property fold's result, unchanged, through one generic
 * static method.
 */
using System.Collections.Immutable;
using Vallavan.Folder;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;


namespace Vallavan.Xform;


/// <summary>
/// AutoOpen lets F# code that opens this namespace call the method without naming the class.
/// </summary>
[AutoOpen]
public static class XmlXform
{
    /// <summary>
    /// The output is just pacc.Result, so the other arguments do not affect it.
    /// </summary>
    static Markup.mf pagePropertyChangeXform<b>(
        b ctx,
        Identifier vid,
        Folded<Property, Markup.mf>
        pacc,
        ImmutableArray<Position>
        p)
    {
        return pacc.Result;
    }
}
