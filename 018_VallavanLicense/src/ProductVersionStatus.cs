/*
 * Represents the outcome of checking a product's version as a three-case union: not yet checked,
 * checked with a ProductStatus and a ReleaseState, or failed with the exception that stopped the
 * check. Every case constructor is internal, so outside code gets values only from the static
 * Unchecked property and the NewChecked and NewCheckError factories. Callers tell cases apart with
 * the Is properties, with Tag, or with a type test on the public Checked and CheckError
 * subclasses. Nested proxy classes decide how each case appears in a debugger window.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ProductVersionStatus
{
    /// <summary>
    /// The Unchecked case carries no data, so one shared instance serves every Unchecked value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ProductVersionStatus uniqueUnchecked = new ProductVersionStatus.UncheckedCase();

    internal ProductVersionStatus()
    {
    }

    public static ProductVersionStatus Unchecked => uniqueUnchecked;

    /// <summary>
    /// The test is by type, not by reference to the shared instance, so any UncheckedCase instance
    /// counts as Unchecked.
    /// </summary>
    public bool IsUnchecked => this is ProductVersionStatus.UncheckedCase;

    /// <summary>
    /// Both arguments are stored exactly as given, with no null checks.
    /// </summary>
    public static ProductVersionStatus NewChecked(ProductStatus _product, ReleaseState _release)
    {
      return new ProductVersionStatus.Checked(_product, _release);
    }

    public bool IsChecked => this is ProductVersionStatus.Checked;

    public static ProductVersionStatus NewCheckError(Exception item)
    {
      return new ProductVersionStatus.CheckError(item);
    }

    public bool IsCheckError => this is ProductVersionStatus.CheckError;

    /// <summary>
    /// Cases are numbered 0 for Unchecked, 1 for Checked and 2 for CheckError. Anything that
    /// matches neither subclass pattern falls to 0; for example, the shared Unchecked instance
    /// yields 0 and NewCheckError(ex) yields 2.
    /// </summary>
    public int Tag
    {
      get
      {
        int num;
        switch (this)
        {
          case ProductVersionStatus.CheckError _:
            num = 2;
            break;
          case ProductVersionStatus.Checked _:
            num = 1;
            break;
          default:
            num = 0;
            break;
        }

        return num;
      }
    }

    /// <summary>
    /// Backs the DebuggerDisplay attributes on the base and case classes, using F# structured %A
    /// formatting with a different format variant from ToString.
    /// </summary>
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ProductVersionStatus, string>, Unit, string, string>("%+0.8A")).Invoke(this);

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ProductVersionStatus, string>, Unit, string, string>("%+A")).Invoke(this);

    [Serializable]
    [DebuggerTypeProxy(typeof(ProductVersionStatus.UncheckedDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class UncheckedCase : ProductVersionStatus
    {
      internal UncheckedCase()
      {
      }
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(ProductVersionStatus.CheckedDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Checked : ProductVersionStatus
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ProductStatus _product;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ReleaseState _release;

      internal Checked(ProductStatus _product, ReleaseState _release)
      {
        this._product = _product;
        this._release = _release;
      }

      /// <summary>
      /// The lower-case property names match the case's field names and are the public way to read
      /// a Checked value's data.
      /// </summary>
      public ProductStatus product => this._product;

      public ReleaseState release => this._release;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(ProductVersionStatus.CheckErrorDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class CheckError : ProductVersionStatus
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Exception item;

      internal CheckError(Exception item)
      {
        this.item = item;
      }

      public Exception Item => this.item;
    }

    /// <summary>
    /// Exposes no browsable members, so the debugger shows an Unchecked value with nothing to
    /// expand.
    /// </summary>
    internal class UncheckedDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ProductVersionStatus.UncheckedCase _obj;

      public UncheckedDebugProxy(ProductVersionStatus.UncheckedCase obj)
      {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Surfaces the case's data as properties, because the underlying fields are marked never
    /// browsable.
    /// </summary>
    internal class CheckedDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ProductVersionStatus.Checked _obj;

      public CheckedDebugProxy(ProductVersionStatus.Checked obj)
      {
        this._obj = obj;
      }

      public ProductStatus product => this._obj._product;

      public ReleaseState release => this._obj._release;
    }

    internal class CheckErrorDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ProductVersionStatus.CheckError _obj;

      public CheckErrorDebugProxy(ProductVersionStatus.CheckError obj)
      {
        this._obj = obj;
      }

      /// <summary>
      /// Lets the debugger show the stored exception even though the case's own field is hidden.
      /// </summary>
      public Exception Item => this._obj.item;
    }
}
