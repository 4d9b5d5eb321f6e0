/*
 * Downloads a version-check XML document from a service, parses it and passes it to Check, turning
 * any failure along the way into a CheckError status instead of an exception. Each stage is logged
 * at debug level.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.License {
    public partial class ProductVersionClient {

        /// <summary>
        /// Asynchronously downloads the product version status at the service.
        /// </summary>
        /// <param name="service">The URI of the service.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The product version status.</returns>
        public async Task<ProductVersionStatus> CheckAsync(
                Uri service,
                FSharpOption<CancellationToken> cancellationToken) {
            try {
                this.logger.Debug("Starting product version check");
                this.logger.Debug("Checking service for product version information");
                string text = await this.DownloadAsync(service, cancellationToken);
                this.logger.Debug("Product version information checked");
                // XDocument.Load throws on malformed XML, which the catch below turns into a
                // CheckError.
                var document = XDocument.Load(new StringReader(text));
                var productVersionStatus = this.Check(document, service);
                this.logger.Debug<ProductVersionStatus>("Product version established as\n{result}", productVersionStatus);
                return productVersionStatus;
            }
            catch (Exception ex) {
                this.logger.Warning<Uri>("Could not download version check XML file from {ServiceURI}.", service);
                // Cancellation lands here too, as OperationCanceledException derives from
                // Exception, so the caller gets a CheckError status rather than a thrown
                // exception.
                return ProductVersionStatus.NewCheckError(ex);
            }
        }
    }
}
