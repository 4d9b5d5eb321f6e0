using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The kind of an AL object. The values run from 1 to 20 (ObjectReference.Create names that range);
/// Typex_ObjectType in ObjectType.cs holds the helpers.
/// </summary>
public enum ObjectType : byte
{
    Table = 1,
    TableExtension,
    Page,
    PageExtension,
    Report,
    ReportExtension,
    Codeunit,
    XmlPort,
    Query,
    ControlAddIn,
    Enum,
    EnumExtension,
    PageCustomization,
    Profile,
    ProfileExtension,
    DotNet,
    Interface,
    PermissionSet,
    PermissionSetExtension,
    Entitlement,
}
