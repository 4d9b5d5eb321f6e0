/*
 * Turns a parsed report command line into a GenerateReportOptions value and hands it to
 * Report.generateReportAsync, whose task result becomes the handler's integer result. The report
 * kind comes from the handler's report member rather than the parse result, while workspace,
 * output file, log file, log level and strictness are read from the parsed options.
 * ReportOptionsComparison orders two option values field by field, Report first and IsSorted last,
 * and HashOptions folds the same seven fields into one integer in the reverse order.
 */
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Threading;
using System.Threading.Tasks;
using Serilog.Events;
using Vallavan.Prism.Reporting;

namespace Vallavan.PrismCmd
{
  public static partial class Report
  {
    internal sealed partial class ReportCommandHandler
    {
      /// <summary>
      /// Builds the options in one pass and starts report generation without awaiting it, so the
      /// returned task is the one from generateReportAsync and the cancellation token is passed
      /// straight through.
      /// </summary>
      internal Task<int> Invoke(
        ParseResult parseResult,
        CancellationToken cancellationToken
      )
      {
        ReportKind reportKind = report;
        string workspacePath = parseResult.GetValue<string>(workspace);
        string outputPath = parseResult.GetValue<string>(outputFile);
        string logPath = parseResult.GetValue<string>(logFile);
        LogEventLevel level = parseResult.GetValue<LogEventLevel>(
          logLevel
        );
        bool strict = parseResult.GetValue<bool>(isStrict);
        // The sorted flag is read only when Report.supportsSorted accepts the report kind;
        // otherwise it is fixed to false, so a sorted option given alongside another kind does not
        // reach the options.
        GenerateReportOptions options =
          new GenerateReportOptions(
            reportKind,
            workspacePath,
            outputPath,
            logPath,
            level,
            strict,
            Report.supportsSorted(report) ?
            parseResult.GetValue<bool>(isSorted) :
            false
          );
        return Report.generateReportAsync(options, cancellationToken);
      }
    }
  }
}

namespace Vallavan.PrismCmd.Support
{
  /// <summary>
  /// Both comparison methods give the same lexicographic order: the first field that differs
  /// decides the result, and only when all seven fields match is the result zero.
  /// </summary>
  internal static class ReportOptionsComparison
  {
    /// <summary>
    /// Report and Workspace are compared first, as the hash also mixes them in.
    /// </summary>
    internal static int CompareWithGenericComparer(
      Vallavan.PrismCmd.GenerateReportOptions @this,
      Vallavan.PrismCmd.GenerateReportOptions obj,
      global::Microsoft.FSharp.Core.Unit unitVar
    )
    {
      // Report kinds are ordered by Comparer<ReportKind>.Default, so this step follows that type's
      // own comparison.
      int reportOrder = global::System.Collections.Generic.Comparer<ReportKind>.Default.Compare(@this.Report, obj.Report);
      if (reportOrder != 0)
        return reportOrder;
      // Strings compare ordinally by character code, with no culture or case folding, so "Z" sorts
      // before "a"; a null string sorts before any non-null one.
      int workspaceOrder = string.CompareOrdinal(@this.Workspace, obj.Workspace);
      if (workspaceOrder != 0)
        return workspaceOrder;
      // The separate less-than and greater-than tests return the same value either way; only zero
      // falls through to the next field.
      int outputFileOrder = string.CompareOrdinal(@this.OutputFile, obj.OutputFile);
      if (outputFileOrder < 0)
        return outputFileOrder;
      if (outputFileOrder > 0)
        return outputFileOrder;
      int logFileOrder = string.CompareOrdinal(@this.LogFile, obj.LogFile);
      if (logFileOrder < 0)
        return logFileOrder;
      if (logFileOrder > 0)
        return logFileOrder;
      LogEventLevel level = @this.LogLevel;
      LogEventLevel otherLevel = obj.LogLevel;
      // Yields -1, 0 or 1: for example Warning against Information gives 1 - 0 = 1, since Serilog
      // levels rise in severity from Verbose to Fatal.
      int levelOrder = (level > otherLevel ? 1 : 0) - (level < otherLevel ? 1 : 0);
      if (levelOrder < 0)
        return levelOrder;
      if (levelOrder > 0)
        return levelOrder;
      bool flag = @this.IsStrict;
      bool otherFlag = obj.IsStrict;
      // True counts as 1 and false as 0, so a strict option sorts after a non-strict one: true
      // against false gives 1 - 0 = 1.
      int strictOrder = (flag ? 1 : 0) - (otherFlag ? 1 : 0);
      if (strictOrder < 0)
        return strictOrder;
      if (strictOrder > 0)
        return strictOrder;
      flag = @this.IsSorted;
      otherFlag = obj.IsSorted;
      // The last field returns its difference directly, which is zero only when every earlier
      // field also matched.
      return (flag ? 1 : 0) - (otherFlag ? 1 : 0);
    }

    /// <summary>
    /// Uses the same field order and rules as CompareWithGenericComparer, so both methods return
    /// identical results for the same pair.
    /// </summary>
    internal static int CompareOptions(
      Vallavan.PrismCmd.GenerateReportOptions @this,
      Vallavan.PrismCmd.GenerateReportOptions other,
      global::Microsoft.FSharp.Core.Unit unitVar
    )
    {
      int reportOrder = global::System.Collections.Generic.Comparer<ReportKind>.Default.Compare(@this.Report, other.Report);
      if (reportOrder != 0)
        return reportOrder;
      int workspaceOrder = string.CompareOrdinal(@this.Workspace, other.Workspace);
      if (workspaceOrder != 0)
        return workspaceOrder;
      int outputFileOrder = string.CompareOrdinal(@this.OutputFile, other.OutputFile);
      if (outputFileOrder < 0)
        return outputFileOrder;
      if (outputFileOrder > 0)
        return outputFileOrder;
      int logFileOrder = string.CompareOrdinal(@this.LogFile, other.LogFile);
      if (logFileOrder < 0)
        return logFileOrder;
      if (logFileOrder > 0)
        return logFileOrder;
      LogEventLevel level = @this.LogLevel;
      LogEventLevel otherLevel = other.LogLevel;
      int levelOrder = (level > otherLevel ? 1 : 0) - (level < otherLevel ? 1 : 0);
      if (levelOrder < 0)
        return levelOrder;
      if (levelOrder > 0)
        return levelOrder;
      bool flag = @this.IsStrict;
      bool otherFlag = other.IsStrict;
      int strictOrder = (flag ? 1 : 0) - (otherFlag ? 1 : 0);
      if (strictOrder < 0)
        return strictOrder;
      if (strictOrder > 0)
        return strictOrder;
      flag = @this.IsSorted;
      otherFlag = other.IsSorted;
      return (flag ? 1 : 0) - (otherFlag ? 1 : 0);
    }

    internal static int HashOptions(
      global::System.Collections.IEqualityComparer comp,
      Vallavan.PrismCmd.GenerateReportOptions @this,
      global::Microsoft.FSharp.Core.Unit unitVar
    )
    {
      // Workspace and Report are mixed in here too, as the comparisons also compare them.
      int hash = 0;
      // Each step adds the field's value and two shifted copies of the running hash to a fixed
      // constant; starting from 0, IsSorted true gives -1640531527 + 1 = -1640531526.
      hash = -1640531527 + ((@this.IsSorted ? 1 : 0) + (hash << 6) + (hash >> 2));
      hash = -1640531527 + ((@this.IsStrict ? 1 : 0) + (hash << 6) + (hash >> 2));
      hash = -1640531527 + ((int)@this.LogLevel + (hash << 6) + (hash >> 2));
      string text = @this.LogFile;
      int textHash;
      // A null string contributes 0 instead of having GetHashCode called on it.
      if (text != null)
        textHash = text.GetHashCode();
      else
        textHash = 0;
      hash = -1640531527 + (textHash + (hash << 6) + (hash >> 2));
      text = @this.OutputFile;
      if (text != null)
        textHash = text.GetHashCode();
      else
        textHash = 0;
      hash = -1640531527 + (textHash + (hash << 6) + (hash >> 2));
      text = @this.Workspace;
      if (text != null)
        textHash = text.GetHashCode();
      else
        textHash = 0;
      hash = -1640531527 + (textHash + (hash << 6) + (hash >> 2));
      // Only the report kind is hashed through comp; the three strings use their own GetHashCode
      // whatever comp is.
      hash = -1640531527 + (@this.Report.GetHashCode(comp) + (hash << 6) + (hash >> 2));
      return hash;
    }
  }
}
