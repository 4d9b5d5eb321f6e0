/*
 * Generates a single report for the command line, picked by the lowercased name of the requested
 * report layout. It reads the current license status, builds a local workspace source reference
 * and an output path, loads the symbol index once, and passes that index to the matching report
 * writer. An output-file cleanup step is awaited after the switch. If loading the index, a writer
 * or the cleanup step throws FileLockedException, it is rethrown as a plain Exception whose
 * message names the output file.
 */
namespace Vallavan.PrismCmd;

using System;
using System.CommandLine;
using System.CommandLine.Invocation;
using System.Threading.Tasks;
using Tababular;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Core;
using Vallavan.Graph.Server;
using Vallavan.License;
using Vallavan.Io;
using Vallavan.Reporting;
using Vallavan.Workspace;
using Vallavan.Semantics;
using Vallavan.Spectre;

static partial class Report {
    public static async Task execute(
        GenerateReportOptions options,
        ILogger logger)
    {
        // The license status supplies the workspace file name here and the active application
        // profile name in the name-resolution cases.
        var lic = LicenseManager.Instance.CurrentLicenseStatus;
        var wsSrcRef = WorkspaceSourceRef.NewLocalFileSystemSource(
            options.wd.FullName,
            lic.WorkspaceFileName);
        // Keeps the requested file but replaces its extension with the one the report layout maps
        // to, so the same path works for CSV, Excel or text writers.
        var outputFile = options
            .fi
            .WithExtension(fromReportLayout(options.rl));

        // Built before the try so both catch blocks throw the same text. The original
        // FileLockedException is not attached as an inner exception.
        var fileLockedMessage = $"The '{outputFile.FullName}' file is locked for write access " +
            $"by an external software like Microsoft Excel. " +
            $"Please close the file before executing the report again.";
        try {
            // The index is loaded once and shared by every case. A lock failure here is also
            // caught by the outer handler.
            var symbols = await Workspace.getSymbolIndexAsync(logger, wsSrcRef);
            // Matching is done on the lowercased name, so a layout named "Database" selects the
            // "database" case. The lowercased form is also used in the console messages and passed
            // to the graph report.
            var name = options.rl.Name.ToLower();

            switch(name) {
                // Unlike the other cases, this one prints no progress message before writing.
                case "all": {
                    var opts =
                        new Prism.Reporting.CategorizedObjectUsagesReport.Options(
                            outputFile.FullName,
                            symbols,
                            new Progress<ProgressInfo>());
                    await Prism
                        .Reporting
                        .CategorizedObjectUsagesReport
                        .saveCsvFileAsync(opts);
                    break;
                }
                case "complexity-and-volume": {
                    Console.WriteLine($"Generating {name} report...");
                    var opts =
                        new Prism.Reporting.SolutionMetricsReport.Options(
                            outputFile.FullName,
                            symbols,
                            new Progress<ProgressInfo>());
                    Prism.Reporting.SolutionMetricsReport.saveExcelFile(opts);
                    break;
                }
                case "database": {
                    Console.WriteLine($"Generating {name} report...");
                    var opts =
                        new Prism.Reporting.CategorizedObjectUsagesReport.Options(
                            outputFile.FullName,
                            symbols,
                            new Progress<ProgressInfo>());
                    await Prism
                        .Reporting
                        .CategorizedObjectUsagesReport
                        .saveCsvFileAsync(opts);
                    break;
                }
                case "load-quality": {
                    Console.WriteLine($"Generating {name} report...");
                    var opts =
                        new Prism.Reporting.UnreferencedObjectsReport.Options(
                            outputFile.FullName,
                            symbols,
                            new Progress<ProgressInfo>());
                    await Prism
                        .Reporting
                        .UnreferencedObjectsReport
                        .saveCsvFileAsync(opts);
                    break;
                }
                case "dependency-graph": {
                    Console.WriteLine("Building graph...");
                    try {
                        // The lock on the ".cleanup" file under the graph server's temp path is
                        // disposed at the end of this try block. It is therefore held for the
                        // whole graph build.
                        using var _ = LockFile.aquire($"{GraphServerEnv.tempDataPath}.cleanup");
                        await Reporting.getDependencyGraphReportAsync(
                            options.rap,
                            logger,
                            outputFile,
                            symbols,
                            name);
                    }
                    catch(FileLockedException) {
                        throw new Exception(fileLockedMessage);
                    }
                    break;
                }
                case "quality-score": {
                    // No file is written for this name, yet control still reaches the cleanup step
                    // below.
                    Console.WriteLine($"{name} report is not supported from commandline yet...");
                    break;
                }
                // This case and the next build the same CSV options and differ only in the filter
                // instance and the deferred async factory. Both pass options.rr to
                // saveNameResolutionAsync.
                case "name-resolution": {
                    Console.WriteLine($"Generating {name} report...");
                    var opts =
                        new Prism.Reporting.NameResolutionReport.CsvFileOptions(
                            outputFile.FullName,
                            lic.ActiveApplicationProfile.Name,
                            wsSrcRef,
                            symbols,
                            AlwaysTruePredicate.Instance,
                            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(EmptyAsyncFactory.Instance),
                            new Progress<ProgressInfo>());
                    await Report.saveNameResolutionAsync(
                        options.rr,
                        opts);
                    break;
                }
                case "name-unresolvment": {
                    Console.WriteLine($"Generating {name} report...");
                    var opts =
                        new Prism.Reporting.NameResolutionReport.CsvFileOptions(
                            outputFile.FullName,
                            lic.ActiveApplicationProfile.Name,
                            wsSrcRef,
                            symbols,
                            IsSpecificDeclarationKind.Instance,
                            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(EmptyAsyncFactoryTwo.Instance),
                            new Progress<ProgressInfo>());
                    await Report.saveNameResolutionAsync(
                        options.rr,
                        opts);
                    break;
                }
                case "parse-errors": {
                    Console.WriteLine($"Generating {name} report...");
                    var opts =
                        new Prism.Reporting.ParseErrorsReport.Options(
                            outputFile.FullName,
                            symbols,
                            new Progress<ProgressInfo>());
                    await Prism
                        .Reporting
                        .ParseErrorsReport
                        .saveTextFileAsync(opts);
                    break;
                }
            }

            // This step runs after every case, including unsupported and unmatched names, and is
            // still inside the try, so its lock failures are reported too.
            await ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OutputFileCleanupStep(outputFile));
        }
        catch(FileLockedException) {
            throw new Exception(fileLockedMessage);
        }
        return;
    }
}
