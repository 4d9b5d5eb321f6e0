/*
 * Gives the running application its site context: an environment and an optional license service
 * per instance, plus a static current instance and a static environment-changed event. Nearly
 * every link property reads this.environment and resolves a relative path against
 * SiteEnvironment.Root, so each URL follows the environment on its next read; telemetry and
 * license endpoints instead switch to integration paths or a fixed local address in Development.
 * License data comes from licenseService when it is Some and from LicenseManager.Instance
 * otherwise, both in Resources and in hasDeveloperFeatures, which decides whether CreateHttpClient
 * adds request logging. Current, the event accessors and hasDeveloperFeatures first read initStage
 * with Volatile.Read and fail through FailStaticInit while it is below their stage.
 */
namespace Vallavan.Services;

using Basis;
using Basis.Net;
using CommunityToolkit.Mvvm.Messaging;
using Vallavan.License;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Net;
using Serilog;
using Serilog.Events;
using Site.SharedNavigation;
using Vallavan;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Provides site information, environment, and resource management for the current application instance.
/// </summary>
/// <remarks>Use this class to determine the current environment, access application resources, and log resource
/// information. The current site instance defaults to the production environment and can be updated at runtime using
/// the environment change event. This is typically used in scenarios where application configuration and diagnostics
/// depend on the active environment.</remarks>
[Sealed]
[Serializable]
public sealed partial class VallavanSite {
    /// <summary>
    /// Logger shared by LogResources, the error fallbacks of LicenseIssue and InvalidLicense, and
    /// the logging HTTP handler; ResetCurrent also hands it to SetCurrent.
    /// </summary>
    internal ILogger logger;
    /// <summary>
    /// Source of every URL below; each getter reads it again, so a new value shows in the next URL
    /// built rather than in ones already returned.
    /// </summary>
    internal SiteEnvironment environment;
    internal static Trace<VallavanSite> trace;
    /// <summary>
    /// Static instance returned by Current; hasDeveloperFeatures reads this instance's
    /// licenseService, not the one on whichever instance calls CreateHttpClient.
    /// </summary>
    internal static VallavanSite current;
    /// <summary>
    /// Backing event for EnvironmentChanged; handlers are added to and removed from its Publish
    /// side.
    /// </summary>
    internal static FSharpEvent<SiteEnvironment> environmentChanged;
    /// <summary>
    /// An F# None is a null reference, so the null checks in Resources and hasDeveloperFeatures are
    /// how the LicenseManager fallback gets chosen.
    /// </summary>
    internal FSharpOption<ILicenseService> licenseService;
    /// <summary>
    /// Compared against 3 by Current and hasDeveloperFeatures and against 4 by the event accessors;
    /// below those values each of them calls FailStaticInit instead of touching the static fields.
    /// </summary>
    internal static int initStage;
    /// <summary>
    /// License service that provides the license status, if any.
    /// </summary>
    public FSharpOption<ILicenseService> LicenseService {
        [DebuggerNonUserCode]
        get {
            return licenseService;
        }
        [DebuggerNonUserCode]
        set {
            licenseService = value;
        }
    }
    /// <summary>
    /// The environment that this application is currently in.
    /// </summary>
    /// <remarks>
    /// By default, the application starts with the production environment.
    /// </remarks>
    public static VallavanSite Current {
        get {
            // Volatile.Read keeps this check from using a stale cached value of initStage when
            // another thread writes it.
            if (Volatile.Read(ref initStage) < 3) {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            }
            return current;
        }
    }
    /// <summary>
    /// Environment in which the application runs.
    /// </summary>
    public SiteEnvironment Environment {
        get {
            var self = this;
            return self.environment;
        }
    }
    /// <summary>
    /// Called when the environment changes.
    /// </summary>
    public static event FSharpHandler<SiteEnvironment> EnvironmentChanged {
        add {
            // Subscribing requires stage 4, one higher than the stage Current needs, so code that
            // can read Current may still fail here.
            if (Volatile.Read(ref initStage) < 4) {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            }
            var self = environmentChanged;
            ((IDelegateEvent<FSharpHandler<SiteEnvironment>> )self.Publish).AddHandler(value);
        }
        remove {
            if (Volatile.Read(ref initStage) < 4) {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            }
            var self = environmentChanged;
            ((IDelegateEvent<FSharpHandler<SiteEnvironment>> )self.Publish).RemoveHandler(value);
        }
    }
    /// <summary>
    /// Resets the current environment to production.
    /// </summary>
    public void ResetCurrent() {
        var self = this;
        // Always passes Production, whatever environment is active, together with this instance's
        // logger.
        SetCurrent(SiteEnvironment.Production, self.logger);
    }
    /// <summary>
    /// Used to log resource keys and their values.
    /// </summary>
    public void LogResources() {
        var self = this;
        ILogger logger = self.logger;
        IEnumerable<SiteResourceKeyValuePair> resources = self.Resources;
        // The pairs are cast to object so LogTable takes an untyped sequence; the Warning level
        // keeps the table in output that filters out Debug and Information entries.
        Typex_ILogger.LogTable(logger, SeqModule.Cast<object>(resources), null, FSharpOption<LogEventLevel>.Some(LogEventLevel.Warning));
    }
    /// <summary>
    /// Is the current environment development?
    /// </summary>
    public bool IsDevelopment {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Development;
            // Equality goes by tag through the generic comparer, so any SiteEnvironment with tag 0
            // counts as Development, not only the singleton.
            return env.Equals(environment, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Is the current environment preview?
    /// </summary>
    public bool IsStaging {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Staging;
            return env.Equals(environment, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Is the current environment production?
    /// </summary>
    public bool IsProduction {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Production;
            return env.Equals(environment, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Learn about Prism.
    /// </summary>
    public Uri Learn {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            string local = Site.SharedNavigation.Resources.Learn.Path();
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve(local, isIntegrationService);
        }
    }
    /// <summary>
    /// Learn about Prism.
    /// </summary>
    public Uri LearnResource(PageResource resource) {
        var self = this;
        SiteEnvironment env = self.environment;
        string local = resource.Path();
        FSharpOption<bool> isIntegrationService = null;
        return env.Resolve(local, isIntegrationService);
    }
    /// <summary>
    /// Learn about controlled Prism data flows.
    /// </summary>
    public Uri LearnDataFlows {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            // The cast to PageResource gives access to Path, as LearnResource uses on its
            // argument.
            string local = ((PageResource)LearnPages.DataFlows.Link).Path();
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve(local, isIntegrationService);
        }
    }
    /// <summary>
    /// Troubleshoot opening from BC.
    /// </summary>
    public Uri TroubleshootOpenFromBc {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            string local = ((PageResource)LearnPages.Troubleshooting.Anchors.OpenFromBC).Path();
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve(local, isIntegrationService);
        }
    }
    /// <summary>
    /// Troubleshoot signing in to Entra.
    /// </summary>
    public Uri TroubleshootEntraSignIn {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            string local = ((PageResource)LearnPages.Troubleshooting.Anchors.EntraSignIn).Path();
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve(local, isIntegrationService);
        }
    }
    /// <summary>
    /// Landing Page Release Notes.
    /// </summary>
    public Uri ReleaseNotes {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve("PrismForAL/ReleaseNotes/", isIntegrationService);
        }
    }
    /// <summary>
    /// Upgrade instructions for the Standard Edition.
    /// </summary>
    public Uri UpgradeToStandardEdition {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve("PrismForAL/UpgradeToSE", isIntegrationService);
        }
    }
    /// <summary>
    /// Download landing page.
    /// </summary>
    public Uri Download {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve("PrismForAL/Download", isIntegrationService);
        }
    }
    /// <summary>
    /// Telemetry Tenant ID check endpoint.
    /// </summary>
    public Uri TelemetryCheck {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Development;
            FSharpOption<bool> isIntegrationService;
            if (env.Equals(environment, LanguagePrimitives.GenericEqualityComparer)) {
                env = self.environment;
                isIntegrationService = FSharpOption<bool>.Some(true);
                string local = "api/integration/telemetry/check";
                return env.Resolve(local, isIntegrationService);
            } else {
                env = self.environment;
                isIntegrationService = null;
                string local = "api/telemetry/check";
                return env.Resolve(local, isIntegrationService);
            }
        }
    }
    /// <summary>
    /// Telemetry Tenant ID create endpoint.
    /// </summary>
    public Uri TelemetryCreate {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Development;
            FSharpOption<bool> isIntegrationService;
            // Same split as TelemetryCheck: Development resolves api/integration/telemetry/create
            // against the 6001 root, other environments api/telemetry/create against their normal
            // root.
            if (env.Equals(environment, LanguagePrimitives.GenericEqualityComparer)) {
                env = self.environment;
                isIntegrationService = FSharpOption<bool>.Some(true);
                string local = "api/integration/telemetry/create";
                return env.Resolve(local, isIntegrationService);
            } else {
                env = self.environment;
                isIntegrationService = null;
                string local = "api/telemetry/create";
                return env.Resolve(local, isIntegrationService);
            }
        }
    }
    /// <summary>
    /// Feedback service for this application.
    /// </summary>
    public Uri FeedbackService {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve("feedback/post.cshtml", isIntegrationService);
        }
    }
    /// <summary>
    /// Privacy policy for this application.
    /// </summary>
    public Uri PrivacyPolicy {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve("privacy-policy.pdf", isIntegrationService);
        }
    }
    /// <summary>
    /// License check endpoint.
    /// </summary>
    public Uri LicenseServiceCheck {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Development;
            if (env.Equals(environment, LanguagePrimitives.GenericEqualityComparer)) {
                // Development skips Root here and returns a fixed absolute address, so it stays
                // the same whichever Development port Root would pick.
                return new Uri("http://localhost:22988/api/license/check");
            } else {
                env = self.environment;
                FSharpOption<bool> isIntegrationService = null;
                string local = "api/license/check";
                return env.Resolve(local, isIntegrationService);
            }
        }
    }
    /// <summary>
    /// License trial request create endpoint.
    /// </summary>
    public Uri LicenseTrialCreate {
        get {
            var self = this;
            SiteEnvironment env = self.environment;
            SiteEnvironment environment = SiteEnvironment.Development;
            FSharpOption<bool> isIntegrationService;
            // Same split as the telemetry endpoints: in Development the trial request goes to the
            // integration path on the 6001 root.
            if (env.Equals(environment, LanguagePrimitives.GenericEqualityComparer)) {
                env = self.environment;
                isIntegrationService = FSharpOption<bool>.Some(true);
                string local = "api/integration/license/trial-request/create";
                return env.Resolve(local, isIntegrationService);
            } else {
                env = self.environment;
                isIntegrationService = null;
                string local = "api/license/trial-request/create";
                return env.Resolve(local, isIntegrationService);
            }
        }
    }
    /// <summary>
    /// License issue endpoint.
    /// </summary>
    public Uri LicenseIssue(string licenseHash) {
        var self = this;
        try {
            SiteEnvironment env = self.environment;
            // EscapeDataString percent-encodes reserved characters so the hash stays one query
            // value; e.g. a hash of a+b/c becomes license=a%2Bb%2Fc.
            string local = string.Concat("License/Issue?license=", Uri.EscapeDataString(licenseHash));
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve(local, isIntegrationService);
        } catch (Exception e) {
            ILogger logger = self.logger;
            Typex_ILogger.LogErrorSafely(logger, e, "{Error}", System.Array.Empty<object>());
            SiteEnvironment environment = self.environment;
            FSharpOption<bool> local = null;
            return environment.Resolve("License/Issue", local);
        }
    }
    /// <summary>
    /// Invalid license endpoint.
    /// </summary>
    public Uri InvalidLicense(string licenseHash) {
        var self = this;
        try {
            SiteEnvironment env = self.environment;
            // The leading slash makes the path root-relative, which gives the same URL as a
            // relative path only while every Root ends in a bare slash, as all three do.
            string local = string.Concat("/License/Invalid?license=", Uri.EscapeDataString(licenseHash));
            FSharpOption<bool> isIntegrationService = null;
            return env.Resolve(local, isIntegrationService);
        } catch (Exception e) {
            ILogger logger = self.logger;
            Typex_ILogger.LogErrorSafely(logger, e, "{Error}", System.Array.Empty<object>());
            SiteEnvironment environment = self.environment;
            FSharpOption<bool> local = null;
            return environment.Resolve("/License/Invalid", local);
        }
    }
    /// <summary>
    /// Primes an instance of HttpClient with logging, if supported by the environment.
    /// </summary>
    public HttpClient CreateHttpClient(string descriptor) {
        var self = this;
        bool isEndUserEnvironment = Basis.PrismEnv.IsPotentialEndUserEnvironment;
        // A plain client is returned only when the environment may belong to an end user and the
        // active license has no developer features; every other case gets request logging.
        if (isEndUserEnvironment && (!hasDeveloperFeatures())) {
            return new HttpClient();
        } else {
            ILogger logger = self.logger;
            // Requests are logged at Debug level, and the descriptor passed in is set on the
            // logger so entries from different clients can be told apart.
            HttpClientLogging environment = new HttpClientLogging(logger, LogEventLevel.Debug);
            environment.SetDescriptors(descriptor);
            HttpMessageHandler local = null;
            return new HttpClient(environment.CreateHttpHandler(local));
        }
    }
    /// <summary>
    /// Tests for internet connectivity.
    /// </summary>
    public FSharpAsync<ConnectionKind> CheckConnectionAsync() {
        var self = this;
        // The HEAD request to this environment's root is placed first in the list, ahead of the
        // ping; the list is built by consing the ping onto an empty list and then this request
        // onto that.
        InternetRequest cons = InternetRequest.NewHttp(HttpMethod.Head, self.environment.Root(null));
        InternetRequest ping = InternetRequest.NewPing(new Uri("www.google.com", UriKind.Relative));
        FSharpList<InternetRequest> l = FSharpList<InternetRequest>.Cons(ping, FSharpList<InternetRequest>.Empty);
        return Network.checkConnectionAsync(FSharpList<InternetRequest>.Cons(cons, l));
    }
    /// <summary>
    /// Sequence of current site resources.
    /// </summary>
    public IEnumerable<SiteResourceKeyValuePair> Resources {
        get {
            // Ref cells hand the license profile and hash to ResourceSequence; both start null and
            // are filled by whichever branch below runs.
            var profile = new FSharpRef<PrismApplicationProfile>(null);
            var hash = new FSharpRef<string>(null);
            PrismLicenseStatus status;
            FSharpOption<string> licenseHash;
            // An instance license service takes precedence; without one, the process-wide
            // LicenseManager status is used.
            FSharpOption<ILicenseService> service = licenseService;
            if (service != null) {
                ILicenseService activeService = service.Value;
                status = activeService.LicenseStatus;
                profile.contents = status.ActiveApplicationProfile;
                licenseHash = status.TryGetLicenseHash;
                // A None license hash is stored as null in the cell rather than left as an option.
                hash.contents = licenseHash == null ? null : licenseHash.Value;
            } else {
                status = LicenseManager.Instance.CurrentLicenseStatus;
                profile.contents = status.ActiveApplicationProfile;
                licenseHash = status.TryGetLicenseHash;
                hash.contents = licenseHash == null ? null : licenseHash.Value;
            }
            // The pairs returned come from ResourceSequence, which receives this instance and the
            // two cells, so this getter produces no pairs itself.
            return new global::Telemetry.SiteStatics.ResourceSequence(this, profile, hash, 0, null);
        }
    }
    /// <summary>
    /// Does the active license grant developer features?
    /// </summary>
    internal static bool hasDeveloperFeatures() {
        if (Volatile.Read(ref initStage) < 3) {
            LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        }
        // Uses the static current instance, so a license service set on some other instance has no
        // effect on CreateHttpClient.
        FSharpOption<ILicenseService> service = current.licenseService;
        if (service != null) {
            ILicenseService activeService = service.Value;
            return activeService.HasDeveloperFeature;
        } else {
            // Without a license service, developer features are decided by the active application
            // profile of LicenseManager's current status.
            return LicenseManager.Instance.CurrentLicenseStatus.ActiveApplicationProfile.HasDeveloperFeatures;
        }
    }

    static VallavanSite() {
        // The static constructor runs before the first use of VallavanSite, so this write to
        // SiteStatics.InitStage happens before any other static member of this class is reached.
        global::Telemetry.SiteStatics.InitStage = 0;
        _ = global::Telemetry.SiteStatics.InitStage;
    }
}
