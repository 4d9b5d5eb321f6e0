/*
 * Sets up the shared static state of VallavanSite and defines a lazy sequence that lists the
 * site's named resources. The static constructor assigns the trace, then the current Production
 * site, then the environmentChanged event. After each assignment it makes a volatile write of 2, 3
 * or 4 to VallavanSite.initStage. ResourceSequence is a resumable state machine that yields
 * fourteen key/value pairs in a fixed order: Environment, Home, Learn, the upgrade, download and
 * version links, the telemetry, feedback and privacy entries, and finally the license entries.
 * Each call to GenerateNext produces one pair and advances State.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Vallavan.Basis;
using Vallavan.Basis.Cs;

namespace Telemetry
{
  internal static partial class SiteStatics
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int InitStage;
    /// <summary>
    /// Volatile.Write has release semantics, so a thread that reads initStage as 3 also sees trace
    /// and current assigned. Stage 2 marks trace, stage 3 marks current, and stage 4 marks the
    /// event.
    /// </summary>
    static SiteStatics()
    {
      Vallavan.Services.VallavanSite.trace = new Vallavan.Basis.Trace<Vallavan.Services.VallavanSite>(Vallavan.Basis.PrismActivitySources.activitySource);
      System.Threading.Volatile.Write(ref Vallavan.Services.VallavanSite.initStage, 2);
      // The site takes whatever Serilog.Log.Logger holds at the moment this constructor runs.
      Vallavan.Services.VallavanSite.current = new Vallavan.Services.VallavanSite(Vallavan.Services.SiteEnvironment.Production, Serilog.Log.Logger);
      System.Threading.Volatile.Write(ref Vallavan.Services.VallavanSite.initStage, 3);
      Vallavan.Services.VallavanSite.environmentChanged = new Microsoft.FSharp.Control.FSharpEvent<Vallavan.Services.SiteEnvironment>();
      System.Threading.Volatile.Write(ref Vallavan.Services.VallavanSite.initStage, 4);
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ResourceSequence : GeneratedSequenceBase<Vallavan.Services.SiteResourceKeyValuePair>
    {
      /// <summary>
      /// The site whose properties are read to build each pair.
      /// </summary>
      public Vallavan.Services.VallavanSite @this;
      /// <summary>
      /// Profile and licenseHash are reference cells, so their contents are read only when the
      /// VersionUri step (profile) or the LicenseIssue and InvalidLicense steps (licenseHash) are
      /// produced.
      /// </summary>
      public FSharpRef<Vallavan.License.PrismApplicationProfile> profile;
      public FSharpRef<string> licenseHash;
      /// <summary>
      /// State 0 means fresh, and 1 to 13 mean that step's pair was just yielded. State 14 is
      /// reached after the fourteenth pair, and 15 means finished or closed. Any value not matched
      /// by a case, such as 0, restarts at Environment.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int State;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Services.SiteResourceKeyValuePair current;

      public ResourceSequence(Vallavan.Services.VallavanSite @this, FSharpRef<Vallavan.License.PrismApplicationProfile> profile, FSharpRef<string> licenseHash, int State, Vallavan.Services.SiteResourceKeyValuePair current)
      {
        this.@this = @this;
        this.profile = profile;
        this.licenseHash = licenseHash;
        this.State = State;
        this.current = current;
      }

      /// <summary>
      /// Returns 1 when current holds a new pair and 0 at the end. Next is never assigned, so no
      /// nested sequence is spliced in.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<Vallavan.Services.SiteResourceKeyValuePair> next)
      {
        switch (this.State)
        {
          case 1:
            this.State = 2;
            // Home is taken from the environment's Root, called with a null argument.
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("Home", this.@this.environment.Root(null));
            return 1;
          case 2:
            this.State = 3;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("Learn", this.@this.Learn);
            return 1;
          case 3:
            this.State = 4;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("UpgradeToStandardEdition", this.@this.UpgradeToStandardEdition);
            return 1;
          case 4:
            this.State = 5;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("Download", this.@this.Download);
            return 1;
          case 5:
            this.State = 6;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("VersionUri", this.@this.VersionUri(this.profile.contents));
            return 1;
          case 6:
            this.State = 7;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("TelemetryCheck", this.@this.TelemetryCheck);
            return 1;
          case 7:
            this.State = 8;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("TelemetryCreate", this.@this.TelemetryCreate);
            return 1;
          case 8:
            this.State = 9;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("FeedbackService", this.@this.FeedbackService);
            return 1;
          case 9:
            this.State = 10;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("PrivacyPolicy", this.@this.PrivacyPolicy);
            return 1;
          case 10:
            this.State = 11;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("LicenseServiceCheck", this.@this.LicenseServiceCheck);
            return 1;
          case 11:
            this.State = 12;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("LicenseTrialCreate", this.@this.LicenseTrialCreate);
            return 1;
          case 12:
            this.State = 13;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("LicenseIssue", this.@this.LicenseIssue(this.licenseHash.contents));
            return 1;
          case 13:
            this.State = 14;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("InvalidLicense", this.@this.InvalidLicense(this.licenseHash.contents));
            return 1;
          // The fourteenth pair has been yielded, so this step reports the end, clears current and
          // moves to 15.
          case 14:
            this.State = 15;
            this.current = (Vallavan.Services.SiteResourceKeyValuePair) null;
            return 0;
          // Any further call after the end keeps returning 0.
          case 15:
            this.current = (Vallavan.Services.SiteResourceKeyValuePair) null;
            return 0;
          default:
            this.State = 1;
            this.current = new Vallavan.Services.SiteResourceKeyValuePair("Environment", this.@this.environment);
            return 1;
        }
      }

      /// <summary>
      /// Jumping to 15 makes every later GenerateNext call return 0.
      /// </summary>
      public override void Close() => this.State = 15;

      public override bool CheckClose
      {
        get
        {
          // Every state returns false, so closing has no cleanup to run.
          switch (this.State)
          {
            case 0:
            case 15:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
              return false;
            case 14:
              return false;
            default:
              return false;
          }
        }
      }

      /// <summary>
      /// Null before the first call and after the sequence ends.
      /// </summary>
      public override Vallavan.Services.SiteResourceKeyValuePair LastGenerated
      {
        [DebuggerNonUserCode]
        get => this.current;
      }

      /// <summary>
      /// Each new enumerator restarts at State 0 with the same site and the same reference cells,
      /// so separate enumerations see the cells' contents at the time they read them.
      /// </summary>
      [DebuggerNonUserCode]
      public override IEnumerator<Vallavan.Services.SiteResourceKeyValuePair> GetFreshEnumerator() => (IEnumerator<Vallavan.Services.SiteResourceKeyValuePair>) new SiteStatics.ResourceSequence(this.@this, this.profile, this.licenseHash, 0, (Vallavan.Services.SiteResourceKeyValuePair) null);
    }
  }
}
