using Microsoft.FSharp.Core;
using System;
using System.CommandLine;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Vallavan.License;
using Microsoft.FSharp.Collections;

namespace Vallavan.PrismCmd;

/// <summary>
/// The `license` command, the operator's door into the local license store.
/// Status rendering, key resolution, input validation, and the install flow
/// whose order is deliberate, all live here.
/// </summary>
[RequireQualifiedAccess]
public static class LicenseStatus
{
    /// <summary>
    /// The report lines for the profile, the license state and the machine code.
    /// </summary>
    public static FSharpList<string> format(PrismLicenseStatus status, string machineCode)
    {
        var lines = new List<string>();
        lines.Add("Profile: " + status.ActiveApplicationProfile.Name);

        switch (status)
        {
            // The property pattern is matched before the type cases, so a Community status never
            // reaches the Unlicensed or Licensed branches.
            case { IsCommunity: true }:
                lines.Add("Status: Community");
                break;
            case PrismLicenseStatus.Unlicensed un:
                lines.Add("Status: Unlicensed");
                lines.Add("Reason: " + un.Item);
                break;
            case PrismLicenseStatus.Licensed lic:
                {
                    var l = lic.Item;

                    string Bool(bool b) => b ? "yes" : "no";

                    // DateTime.MinValue stands for no expiry date and prints as "-". Any other
                    // date prints as, for example, 2030-01-31.
                    string DateText(DateTime d) =>
                        d == DateTime.MinValue ? "-" : d.ToString("yyyy-MM-dd");

                    lines.Add("Status: " + (l.IsValid ? "Licensed" : "Invalid"));
                    lines.Add("Licensed to: " + l.LicensedToUser);
                    lines.Add("Company: " + l.LicensedToCompany);
                    lines.Add("Email: " + l.UserEmailAddress);
                    lines.Add("Expires: " + DateText(l.ExpirationDate));
                    lines.Add("Trial: " + Bool(l.IsTrial));
                    lines.Add("Expired: " + Bool(l.IsExpired));
                    // This line only appears when it applies, so a normal report has no "no" entry
                    // for it.
                    if (l.IsNotValidOnThisMachine)
                        lines.Add("Not valid on this machine: yes");
                    lines.Add("License hash: " + l.LicenseHash);
                    // A null FallbackReason is F# None, so the line is only added when a reason
                    // exists.
                    if (l.FallbackReason != null)
                        lines.Add("Fallback reason: " + l.FallbackReason.Value);

                    break;
                    }
        }

        lines.Add("Machine code: " + machineCode);
        return Microsoft.FSharp.Collections.ListModule.OfSeq(lines);
    }

    /// <summary>
    /// Resolves the key from exactly one source. An empty argument, an
    /// unreadable key file, or an empty stdin read is an explicit error
    /// rather than silently an empty (removing) key.
    /// </summary>
    public static FSharpResult<string, string> resolveKey(
        FSharpFunc<string, string> readFile,
        FSharpFunc<Unit, string> readStdin,
        FSharpOption<LicenseKeySource> source)
    {
        // A null option is F# None, which falls through to the "provide the key" error below.
        if (source is FSharpOption<LicenseKeySource> { Value: var src })
        {
            switch (src)
            {
                case LicenseKeySource.Argument arg:
                    {
                        var k = arg._key.Trim();
                        return string.IsNullOrEmpty(k)
                            ? FSharpResult<string, string>.NewError(
                                "Provide the license key as an argument, or with --key-file <path>, or with --stdin.")
                            : FSharpResult<string, string>.NewOk(k);
                    }
                // Unlike the argument and stdin cases, an empty key file resolves to an empty key,
                // which install treats as a removal. Only a read failure is an error here.
                case LicenseKeySource.KeyFile kf:
                    try
                    {
                        var text = readFile.Invoke(kf._path).Trim();
                        return FSharpResult<string, string>.NewOk(text);
                    }
                    catch (Exception ex)
                    {
                        return FSharpResult<string, string>.NewError(
                            "Could not read the key file " + kf._path + ": " + ex.Message);
                    }
                // Stdin is read to its end, so this blocks until the input closes. Text that is
                // empty after trimming is an error and never a removal.
                case LicenseKeySource._Stdin _:
                    {
                        var text = readStdin.Invoke(null).Trim();
                        return string.IsNullOrEmpty(text)
                            ? FSharpResult<string, string>.NewError("No license key was read from standard input.")
                            : FSharpResult<string, string>.NewOk(text);
                    }
            }
        }

        return FSharpResult<string, string>.NewError(
            "Provide the license key as an argument, or with --key-file <path>, or with --stdin.");
    }

    /// <summary>
    /// Why an installed status does not validate the key for this machine.
    /// Community is recognised by type rather than by absence of a reason,
    /// so a license rejection can never be hidden by an unrelated fallback.
    /// </summary>
    public static FSharpOption<string> rejectionReason(
        PrismLicenseStatus status,
        string machineCode)
    {
        switch (status)
        {
            // Community is checked first for the same reason as in format: it is recognised by
            // type, never by the lack of a reason.
            case { IsCommunity: true }:
                return FSharpOption<string>.Some("License key rejected: no license is installed.");
            case PrismLicenseStatus.Unlicensed un:
                return FSharpOption<string>.Some("License key rejected: " + un.Item);
            case PrismLicenseStatus.Licensed lic:
                {
                    var l = lic.Item;
                    // The machine check comes first, so a key that is both foreign and expired
                    // reports the machine code, which the operator needs to get a matching key.
                    if (l.IsNotValidOnThisMachine)
                        return FSharpOption<string>.Some(
                            "License key is not valid on this machine (machine code: " + machineCode + ").");
                    if (l.IsExpired)
                        return FSharpOption<string>.Some(
                            "License key has expired (" + l.ExpirationDate.ToString("yyyy-MM-dd") + ").");
                    // Returning null yields F# None. The fallback reason is preferred over the
                    // generic text when the library supplies one.
                    return l.IsValid
                        ? null
                        : FSharpOption<string>.Some(l.FallbackReason != null ? l.FallbackReason.Value : "License key is not valid.");
                }
        }

        return null;
    }

    /// <summary>
    /// Install order is machine code, save, reload, present, and only then
    /// exit status: Ok when the key was installed or removed, LicenseRejected
    /// when the saved key does not validate here, GenericError when removal
    /// left a license in place. The caller prints the lines, then the
    /// rejection message on stderr, and exits with the result's code.
    /// </summary>
    public static LicenseInstallResult install(
        FSharpFunc<string, Unit> save,
        FSharpFunc<Unit, PrismLicenseStatus> load,
        FSharpFunc<Unit, string> getMachineCode,
        string key)
    {
        // The machine code is read once, before the save, so the report and the rejection message
        // show the same value.
        var mc = getMachineCode.Invoke(null);
        save.Invoke(key);
        // The status is reloaded rather than derived from the key, so the report shows what the
        // store actually holds after the save.
        var updated = load.Invoke(null);
        var lines = format(updated, mc);

        // An empty key means removal. It is judged by whether anything is still installed, not by
        // rejectionReason, which would always reject a Community status.
        if (string.IsNullOrEmpty(key))
        {
            // Removal succeeds whenever nothing is installed afterwards.
            return updated is PrismLicenseStatus.Unlicensed || updated.IsCommunity
                ? new LicenseInstallResult(
                    FSharpList<string>.Cons("License removed.", lines),
                    null,
                    PrismCmdExit.Ok)
                : new LicenseInstallResult(
                    lines,
                    FSharpOption<string>.Some("The license could not be removed."),
                    PrismCmdExit.GenericError);
        }

        // A null result is F# None, meaning the saved key validated here.
        var rejection = rejectionReason(updated, mc);
        return rejection != null
            ? new LicenseInstallResult(lines, rejection, PrismCmdExit.LicenseRejected)
            : new LicenseInstallResult(lines, null, PrismCmdExit.Ok);
    }

    public static System.CommandLine.Command command(
        string licenseFile,
        FSharpFunc<Unit, PrismLicenseStatus> load,
        FSharpFunc<string, Unit> save,
        FSharpFunc<Unit, string> getMachineCode)
    {
        var cmd = new System.CommandLine.Command("license", "Show the current license status");

        var licenseFileLine = "License file: " + licenseFile;

        // The bare command only reads the store. It never saves.
        cmd.SetAction((ParseResult _parseResult, CancellationToken _cancellationToken) =>
        {
            var status = load.Invoke(null);
            var lines = format(status, getMachineCode.Invoke(null));
            // An F# list ends in an empty node whose TailOrNull is null, so this loop prints every
            // element and stops before that empty node.
            for (var rest = lines; rest.TailOrNull != null; rest = rest.TailOrNull)
                Console.Out.WriteLine(rest.HeadOrDefault);
            Console.Out.WriteLine(licenseFileLine);
            // A license problem shows in the report; the exit code stays ok.
            return Task.FromResult(0);
        });

        // The key may arrive as exactly one of: an attached argument, the
        // named --key-file, or --stdin. Two or more at once is an explicit
        // error.
        var keyArgument = new Argument<string>("key")
        {
            Description = "The license key. Omit when using --key-file or --stdin.",
            Arity = ArgumentArity.ZeroOrOne
        };
        var keyFile = new Option<string>("--key-file")
        {
            Description = "Read the license key from this file; an empty file removes the installed license"
        };
        var stdin = new Option<bool>("--stdin")
        {
            Description = "Read the license key from standard input"
        };

        var install = new System.CommandLine.Command("install", "Install a license key and print the resulting status");
        install.Arguments.Add(keyArgument);
        install.Options.Add(keyFile);
        install.Options.Add(stdin);

        install.SetAction((ParseResult parseResult, CancellationToken _cancellationToken) =>
        {
            var picked = new Microsoft.FSharp.Core.CompilerServices.ListCollector<LicenseKeySource>();

            var keyArgValue = parseResult.GetValue(keyArgument);
            var keyFileValue = parseResult.GetValue(keyFile);
            var stdinValue = parseResult.GetValue(stdin);

            // A whitespace-only argument or path does not count as a source, so a blank argument
            // alone gives the "provide the key" error rather than a removal.
            if (!string.IsNullOrWhiteSpace(keyArgValue)) picked.Add(LicenseKeySource.NewArgument(keyArgValue));
            if (!string.IsNullOrWhiteSpace(keyFileValue)) picked.Add(LicenseKeySource.NewKeyFile(keyFileValue));
            // --stdin is a flag, so it counts as a source only when it is given, whatever the
            // input holds.
            if (stdinValue) picked.Add(LicenseKeySource.Stdin);

            var sources = picked.Close();

            // A null TailOrNull means no source was picked. A non-null tail of the tail means two
            // or more were picked. Only a single source reaches resolveKey.
            var resolved =
                sources.TailOrNull == null
                    ? FSharpResult<string, string>.NewError(
                        "Provide the license key as an argument, or with --key-file <path>, or with --stdin.")
                    : sources.TailOrNull.TailOrNull != null
                        ? FSharpResult<string, string>.NewError(
                            "Give the license key once. "
                            + "Provide the license key as an argument, or with --key-file <path>, or with --stdin.")
                        : resolveKey(
                            FSharpFunc<string, string>.FromConverter(path => File.ReadAllText(path)),
                            FSharpFunc<Unit, string>.FromConverter(_ => Console.In.ReadToEnd()),
                            FSharpOption<LicenseKeySource>.Some(sources.HeadOrDefault));

            if (!resolved.IsOk)
            {
                Console.Error.WriteLine(resolved.ErrorValue);
                // Resolution errors exit with -1 before save is called, so the store is left
                // untouched.
                return Task.FromResult(-1);
            }

            // Any exception from machine code lookup, save or reload ends here as GenericError.
            // Lines that were not yet printed are lost.
            try
            {
                var result = LicenseStatus.install(save, load, getMachineCode, resolved.ResultValue);
                // The same F# list walk as the status report: the empty end node has a null
                // TailOrNull and is never printed.
                for (var rest = result.Lines; rest.TailOrNull != null; rest = rest.TailOrNull)
                    Console.Out.WriteLine(rest.HeadOrDefault);

                // The installed status is the authoritative report whether the
                // key validated or not, so print it before any rejection note.
                Console.Out.WriteLine(licenseFileLine);

                // The rejection goes to stderr after the full report, so stdout keeps only the
                // status lines.
                if (result.RejectionMessage is { } rejection)
                    Console.Error.WriteLine(rejection.Value);

                return Task.FromResult((int)result.Exit);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Could not save the license key: " + ex.Message);
                return Task.FromResult((int)PrismCmdExit.GenericError);
            }
        });

        cmd.Subcommands.Add(install);
        return cmd;
    }
}
