/*
 * Holds one flow direction that can be assigned only once. Reading it before assignment throws.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.License;

[Serializable]
public class DirectionalFlowFeatureAttribute : Attribute
{
  internal FSharpValueOption<FlowDirection> direction;

  public FlowDirection Direction
  {
    get => direction.Value;
    // A second assignment throws, even when it passes the same value.
    set =>
        direction =
            direction.IsNone
                ? FSharpValueOption<FlowDirection>.NewValueSome(value)
                : throw new Exception("Direction already set");
  }
}
