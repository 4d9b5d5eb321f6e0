using System;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.Prism.Reporting;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// The inputs of one `report` run: the kind, the workspace, the output and log files, the log
    /// level and the strict and sorted flags. The log file, log level and strict flag are also
    /// read under their field names logFilePath, logEventLevel and strictMode.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GenerateReportOptions
    {
        internal readonly string logFilePath;
        internal readonly LogEventLevel logEventLevel;
        internal readonly bool strictMode;

        public GenerateReportOptions(ReportKind report, string workspace, string outputFile, string logFile, LogEventLevel logLevel, bool isStrict, bool isSorted)
        {
            Report = report;
            Workspace = workspace;
            OutputFile = outputFile;
            logFilePath = logFile;
            logEventLevel = logLevel;
            strictMode = isStrict;
            IsSorted = isSorted;
        }

        public ReportKind Report { get; }

        public string Workspace { get; }

        public string OutputFile { get; }

        public string LogFile => logFilePath;

        public LogEventLevel LogLevel => logEventLevel;

        public bool IsStrict => strictMode;

        public bool IsSorted { get; }
    }
}
