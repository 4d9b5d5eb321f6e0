/*
 * Defines the closed set of app.json property kinds as a union of 38 singleton cases, each
 * identified by an integer tag from 0 to 37. The tag drives everything else. Equality, hashing and
 * ordering compare only tags, ToString and AppJsonPropertyNames index arrays with it, and the Tags
 * constants repeat the same numbers for code that branches on Tag. Adding or reordering a case
 * therefore means keeping the static instance, the Tags constant, the caseNames entry and the JSON
 * name array in step.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A property of an app.json file (and of the shared properties of a folder's app properties file).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class AppProperty : IEquatable<AppProperty>, IStructuralEquatable, IComparable<AppProperty>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The case number: it never changes after construction and is the only state an instance has.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so code outside the assembly can only use the static cases. An instance built here
    /// with an existing tag still equals that case, since only tags are compared.
    /// </summary>
    internal AppProperty(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Id is required by AppJsonParser.parse and must parse as a GUID. It is read before any other
    /// property, so its error comes first.
    /// </summary>
    internal static readonly AppProperty _unique_Id = new AppProperty(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AppProperty Id => _unique_Id;
    public bool IsId => _tag == 0;
    /// <summary>
    /// Name is required; when it is missing, parse throws naming "name" before it checks publisher
    /// or version.
    /// </summary>
    internal static readonly AppProperty _unique_Name = new AppProperty(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AppProperty Name => _unique_Name;
    public bool IsName => _tag == 1;
    /// <summary>
    /// Publisher is required in the same way as name.
    /// </summary>
    internal static readonly AppProperty _unique_Publisher = new AppProperty(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AppProperty Publisher => _unique_Publisher;
    public bool IsPublisher => _tag == 2;
    /// <summary>
    /// Brief is optional, but it becomes an empty string, not an absent option, when neither file
    /// sets it.
    /// </summary>
    internal static readonly AppProperty _unique_Brief = new AppProperty(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AppProperty Brief => _unique_Brief;
    public bool IsBrief => _tag == 3;
    internal static readonly AppProperty _unique_Description = new AppProperty(4);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AppProperty Description => _unique_Description;
    public bool IsDescription => _tag == 4;
    /// <summary>
    /// Version is required, and it is one of the few properties that AppJsonSerializer writes back.
    /// </summary>
    internal static readonly AppProperty _unique_Version = new AppProperty(5);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static AppProperty Version => _unique_Version;
    public bool IsVersion => _tag == 5;
    /// <summary>
    /// Its JSON name is "EULA" in capitals, while ToString gives "Eula"; the value is read as a
    /// URI.
    /// </summary>
    internal static readonly AppProperty _unique_Eula = new AppProperty(6);
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static AppProperty Eula => _unique_Eula;
    public bool IsEula => _tag == 6;
    internal static readonly AppProperty _unique_PrivacyStatement = new AppProperty(7);
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static AppProperty PrivacyStatement => _unique_PrivacyStatement;
    public bool IsPrivacyStatement => _tag == 7;
    /// <summary>
    /// Help and Url are read as URIs, and a value that tryUri rejects leaves the option unset.
    /// </summary>
    internal static readonly AppProperty _unique_Help = new AppProperty(8);
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static AppProperty Help => _unique_Help;
    public bool IsHelp => _tag == 8;
    internal static readonly AppProperty _unique_Url = new AppProperty(9);
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static AppProperty Url => _unique_Url;
    public bool IsUrl => _tag == 9;
    /// <summary>
    /// Logo is kept as text, not converted to a URI.
    /// </summary>
    internal static readonly AppProperty _unique_Logo = new AppProperty(10);
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static AppProperty Logo => _unique_Logo;
    public bool IsLogo => _tag == 10;
    /// <summary>
    /// Each dependency item is parsed on its own, and a single object instead of an array counts as
    /// one dependency.
    /// </summary>
    internal static readonly AppProperty _unique_Dependencies = new AppProperty(11);
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static AppProperty Dependencies => _unique_Dependencies;
    public bool IsDependencies => _tag == 11;
    /// <summary>
    /// Only string items are kept, and the set drops repeated screenshots.
    /// </summary>
    internal static readonly AppProperty _unique_Screenshots = new AppProperty(12);
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static AppProperty Screenshots => _unique_Screenshots;
    public bool IsScreenshots => _tag == 12;
    /// <summary>
    /// Platform is optional text, written back by the serializer when set.
    /// </summary>
    internal static readonly AppProperty _unique_Platform = new AppProperty(13);
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    public static AppProperty Platform => _unique_Platform;
    public bool IsPlatform => _tag == 13;
    /// <summary>
    /// IdRanges and IdRange (tag 37) feed one set of ranges, so both spellings may be used
    /// together.
    /// </summary>
    internal static readonly AppProperty _unique_IdRanges = new AppProperty(14);
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    public static AppProperty IdRanges => _unique_IdRanges;
    public bool IsIdRanges => _tag == 14;
    /// <summary>
    /// ShowMyCode stays unset unless its value reads as a boolean.
    /// </summary>
    internal static readonly AppProperty _unique_ShowMyCode = new AppProperty(15);
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    public static AppProperty ShowMyCode => _unique_ShowMyCode;
    public bool IsShowMyCode => _tag == 15;
    /// <summary>
    /// An object value becomes a ResourceExposurePolicy record with three optional flags.
    /// </summary>
    internal static readonly AppProperty _unique_ResourceExposurePolicy = new AppProperty(16);
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    public static AppProperty ResourceExposurePolicy => _unique_ResourceExposurePolicy;
    public bool IsResourceExposurePolicy => _tag == 16;
    /// <summary>
    /// Target text has its variables evaluated before parseTargetString reads it.
    /// </summary>
    internal static readonly AppProperty _unique_Target = new AppProperty(17);
    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    public static AppProperty Target => _unique_Target;
    public bool IsTarget => _tag == 17;
    /// <summary>
    /// ContextSensitiveHelpUrl and HelpBaseUrl are read as URIs, like Help.
    /// </summary>
    internal static readonly AppProperty _unique_ContextSensitiveHelpUrl = new AppProperty(18);
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    public static AppProperty ContextSensitiveHelpUrl => _unique_ContextSensitiveHelpUrl;
    public bool IsContextSensitiveHelpUrl => _tag == 18;
    internal static readonly AppProperty _unique_HelpBaseUrl = new AppProperty(19);
    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    public static AppProperty HelpBaseUrl => _unique_HelpBaseUrl;
    public bool IsHelpBaseUrl => _tag == 19;
    /// <summary>
    /// Locales are collected into a set, so a repeated entry counts once.
    /// </summary>
    internal static readonly AppProperty _unique_SupportedLocales = new AppProperty(20);
    [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
    public static AppProperty SupportedLocales => _unique_SupportedLocales;
    public bool IsSupportedLocales => _tag == 20;
    /// <summary>
    /// Runtime is optional text that the serializer writes back.
    /// </summary>
    internal static readonly AppProperty _unique_Runtime = new AppProperty(21);
    [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
    public static AppProperty Runtime => _unique_Runtime;
    public bool IsRuntime => _tag == 21;
    /// <summary>
    /// Features become a list, which keeps order and repeats, unlike the sets used for locales.
    /// </summary>
    internal static readonly AppProperty _unique_Features = new AppProperty(22);
    [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
    public static AppProperty Features => _unique_Features;
    public bool IsFeatures => _tag == 22;
    /// <summary>
    /// Each item becomes a ModuleVisibility, and equal entries collapse in the set.
    /// </summary>
    internal static readonly AppProperty _unique_InternalsVisibleTo = new AppProperty(23);
    [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
    public static AppProperty InternalsVisibleTo => _unique_InternalsVisibleTo;
    public bool IsInternalsVisibleTo => _tag == 23;
    internal static readonly AppProperty _unique_CompatibilityId = new AppProperty(24);
    [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
    public static AppProperty CompatibilityId => _unique_CompatibilityId;
    public bool IsCompatibilityId => _tag == 24;
    /// <summary>
    /// Application is optional text, written back by the serializer.
    /// </summary>
    internal static readonly AppProperty _unique_Application = new AppProperty(25);
    [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
    public static AppProperty Application => _unique_Application;
    public bool IsApplication => _tag == 25;
    /// <summary>
    /// Read as an optional boolean, like ShowMyCode.
    /// </summary>
    internal static readonly AppProperty _unique_PropagateDependencies = new AppProperty(26);
    [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
    public static AppProperty PropagateDependencies => _unique_PropagateDependencies;
    public bool IsPropagateDependencies => _tag == 26;
    /// <summary>
    /// When absent, the module gets an empty symbol set rather than an unset option.
    /// </summary>
    internal static readonly AppProperty _unique_PreprocessorSymbols = new AppProperty(27);
    [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
    public static AppProperty PreprocessorSymbols => _unique_PreprocessorSymbols;
    public bool IsPreprocessorSymbols => _tag == 27;
    internal static readonly AppProperty _unique_ApplicationInsightsKey = new AppProperty(28);
    [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
    public static AppProperty ApplicationInsightsKey => _unique_ApplicationInsightsKey;
    public bool IsApplicationInsightsKey => _tag == 28;
    internal static readonly AppProperty _unique_ApplicationInsightsConnectionString = new AppProperty(29);
    [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
    public static AppProperty ApplicationInsightsConnectionString => _unique_ApplicationInsightsConnectionString;
    public bool IsApplicationInsightsConnectionString => _tag == 29;
    /// <summary>
    /// keyVaultUrls entries are kept as strings and are not checked as URIs.
    /// </summary>
    internal static readonly AppProperty _unique_KeyVaultUrls = new AppProperty(30);
    [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
    public static AppProperty KeyVaultUrls => _unique_KeyVaultUrls;
    public bool IsKeyVaultUrls => _tag == 30;
    /// <summary>
    /// Warnings to suppress are string items collected into a set.
    /// </summary>
    internal static readonly AppProperty _unique_SuppressWarnings = new AppProperty(31);
    [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
    public static AppProperty SuppressWarnings => _unique_SuppressWarnings;
    public bool IsSuppressWarnings => _tag == 31;
    internal static readonly AppProperty _unique_Test = new AppProperty(32);
    [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
    public static AppProperty Test => _unique_Test;
    public bool IsTest => _tag == 32;
    /// <summary>
    /// Source becomes a ModuleCommit with a repository URL and a commit.
    /// </summary>
    internal static readonly AppProperty _unique_Source = new AppProperty(33);
    [CompilationMapping(SourceConstructFlags.UnionCase, 33)]
    public static AppProperty Source => _unique_Source;
    public bool IsSource => _tag == 33;
    /// <summary>
    /// Build becomes a ModuleBuild with its four optional parts.
    /// </summary>
    internal static readonly AppProperty _unique_Build = new AppProperty(34);
    [CompilationMapping(SourceConstructFlags.UnionCase, 34)]
    public static AppProperty Build => _unique_Build;
    public bool IsBuild => _tag == 34;
    /// <summary>
    /// AlternateIds and ResourceFolders become lists in the order given.
    /// </summary>
    internal static readonly AppProperty _unique_AlternateIds = new AppProperty(35);
    [CompilationMapping(SourceConstructFlags.UnionCase, 35)]
    public static AppProperty AlternateIds => _unique_AlternateIds;
    public bool IsAlternateIds => _tag == 35;
    internal static readonly AppProperty _unique_ResourceFolders = new AppProperty(36);
    [CompilationMapping(SourceConstructFlags.UnionCase, 36)]
    public static AppProperty ResourceFolders => _unique_ResourceFolders;
    public bool IsResourceFolders => _tag == 36;
    /// <summary>
    /// The last case, tag 37, with the JSON name "idRange". It sits after ResourceFolders, so a new
    /// case takes tag 38 and every array indexed by Tag needs one more entry.
    /// </summary>
    internal static readonly AppProperty _unique_IdRange = new AppProperty(37);
    [CompilationMapping(SourceConstructFlags.UnionCase, 37)]
    public static AppProperty IdRange => _unique_IdRange;
    public bool IsIdRange => _tag == 37;

    /// <summary>
    /// AppJsonPropertyNames uses this value as an array index.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Each constant equals the tag of the case with the same name, so code may compare Tag against
    /// them.
    /// </summary>
    public static class Tags
    {
        public const int Id = 0;
        public const int Name = 1;
        public const int Publisher = 2;
        public const int Brief = 3;
        public const int Description = 4;
        public const int Version = 5;
        public const int Eula = 6;
        public const int PrivacyStatement = 7;
        public const int Help = 8;
        public const int Url = 9;
        public const int Logo = 10;
        public const int Dependencies = 11;
        public const int Screenshots = 12;
        public const int Platform = 13;
        public const int IdRanges = 14;
        public const int ShowMyCode = 15;
        public const int ResourceExposurePolicy = 16;
        public const int Target = 17;
        public const int ContextSensitiveHelpUrl = 18;
        public const int HelpBaseUrl = 19;
        public const int SupportedLocales = 20;
        public const int Runtime = 21;
        public const int Features = 22;
        public const int InternalsVisibleTo = 23;
        public const int CompatibilityId = 24;
        public const int Application = 25;
        public const int PropagateDependencies = 26;
        public const int PreprocessorSymbols = 27;
        public const int ApplicationInsightsKey = 28;
        public const int ApplicationInsightsConnectionString = 29;
        public const int KeyVaultUrls = 30;
        public const int SuppressWarnings = 31;
        public const int Test = 32;
        public const int Source = 33;
        public const int Build = 34;
        public const int AlternateIds = 35;
        public const int ResourceFolders = 36;
        public const int IdRange = 37;
    }

    /// <summary>
    /// Indexed by tag like the JSON names, but it holds the case names. These differ from the JSON
    /// names in spelling ("Eula" vs "EULA") and in their capital first letter.
    /// </summary>
    private static readonly string[] caseNames = { "Id", "Name", "Publisher", "Brief", "Description", "Version", "Eula", "PrivacyStatement", "Help", "Url", "Logo", "Dependencies", "Screenshots", "Platform", "IdRanges", "ShowMyCode", "ResourceExposurePolicy", "Target", "ContextSensitiveHelpUrl", "HelpBaseUrl", "SupportedLocales", "Runtime", "Features", "InternalsVisibleTo", "CompatibilityId", "Application", "PropagateDependencies", "PreprocessorSymbols", "ApplicationInsightsKey", "ApplicationInsightsConnectionString", "KeyVaultUrls", "SuppressWarnings", "Test", "Source", "Build", "AlternateIds", "ResourceFolders", "IdRange" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Only tags are compared, so any two instances with the same tag are equal.
    /// </summary>
    public bool Equals(AppProperty obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is AppProperty other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    /// <summary>
    /// The tag itself is the hash, which keeps every case distinct in hash tables.
    /// </summary>
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Orders cases by tag, so sorted sets and maps keyed by AppProperty, such as the parser's
    /// provenance map, list Id first and IdRange last. Any case sorts after null.
    /// </summary>
    public int CompareTo(AppProperty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    /// <summary>
    /// A non-AppProperty argument throws InvalidCastException, and the comparer in the next
    /// overload is ignored.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((AppProperty)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((AppProperty)obj);

}
