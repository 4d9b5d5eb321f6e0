using System;
using Microsoft.FSharp.Core;

public static partial class SelviTo
{
    /// <summary>
    /// The start of an ordinary (not quiet) launch: the licence is loaded first, because the
    /// developer commands are registered from its state, and then the logo is printed. A failed
    /// load only warns, as in a quiet launch.
    /// </summary>
    internal static void rw(Unit unitVar)
    {
        try
        {
            global::Vallavan.License.LicenseManager.Instance.Load();
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("warning: license load failed: " + ex.Message);
        }
        printPrismLogo();
    }
}
