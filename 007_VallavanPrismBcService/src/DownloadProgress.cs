using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        /// <summary>
        /// Progress of a symbol download: the number of packages done, the total (-1 while not yet
        /// known) and the name of the file or phase in hand.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DownloadProgress
        {
            public DownloadProgress(int count, int totalCount, string fileName)
            {
                Count = count;
                TotalCount = totalCount;
                FileName = fileName;
            }

            public int Count { get; }
            public int TotalCount { get; }
            public string FileName { get; }
        }

        /// <summary>
        /// Reports to the optional progress sink; None reports nothing.
        /// </summary>
        internal static void ReportProgress(FSharpOption<IProgress<DownloadProgress>> progress, int count, int totalCount, string fileName)
        {
            if (progress != null)
            {
                progress.Value.Report(new DownloadProgress(count, totalCount, fileName));
            }
        }
    }
}
