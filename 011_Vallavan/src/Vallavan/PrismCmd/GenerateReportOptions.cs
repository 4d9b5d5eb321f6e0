using System;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.Prism.Reporting;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// The inputs of one `report` run: the kind, the workspace, the output and log files, the log
    /// level and the strict and sorted flags. The log file, log level and strict flag are also
    /// read under their short field names ro, rp and rq.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GenerateReportOptions
    {
        internal readonly string ro;
        internal readonly LogEventLevel rp;
        internal readonly bool rq;

        public GenerateReportOptions(ReportKind report, string workspace, string outputFile, string logFile, LogEventLevel logLevel, bool isStrict, bool isSorted)
        {
            Report = report;
            Workspace = workspace;
            OutputFile = outputFile;
            ro = logFile;
            rp = logLevel;
            rq = isStrict;
            IsSorted = isSorted;
        }

        public ReportKind Report { get; }

        public string Workspace { get; }

        public string OutputFile { get; }

        public string LogFile => ro;

        public LogEventLevel LogLevel => rp;

        public bool IsStrict => rq;

        public bool IsSorted { get; }
    }
}
