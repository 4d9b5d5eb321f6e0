using System;
using Microsoft.FSharp.Core;
using ServiceInfo = Vallavan.Prism.BcService.BcServiceInfo.ServiceInfo;

namespace Vallavan.Workspace
{
    /// <summary>
    /// A folder workspace's .prism-al/config.json (its stored form is
    /// AlFolderConfigSerialization.SerAlFolderConfig): how its symbols were downloaded and from which
    /// Business Central service.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AlFolderConfig
    {
        public AlFolderConfig(FSharpOption<DownloadMethod> downloadMethod, FSharpOption<ServiceInfo> serviceInfo)
        {
            DownloadMethod = downloadMethod;
            ServiceInfo = serviceInfo;
        }

        public FSharpOption<DownloadMethod> DownloadMethod { get; }

        public FSharpOption<ServiceInfo> ServiceInfo { get; }

        /// <summary>
        /// The service's application (web client) URL, as the stored form keeps it; None without a
        /// service.
        /// </summary>
        public FSharpOption<string> ApplicationUrl =>
            ServiceInfo == null ? null : FSharpOption<string>.Some(ServiceInfo.Value.ApplicationUrl.AbsoluteUri);
    }
}
