/*
 * Defines a byte-backed two-value direction enum and a sealed class holding an internal
 * CryptoLicensing license.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.License
{
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public enum FlowDirection : byte
  {
    In = 0,
    Out = 1
  }

  [global::System.Serializable, global::Microsoft.FSharp.Core.SealedAttribute, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public sealed class UserData
  {
    /// <summary>
    /// Internal, so only code in this assembly can read or set it.
    /// </summary>
    internal LogicNP.CryptoLicensing.CryptoLicense license;
  }
}
