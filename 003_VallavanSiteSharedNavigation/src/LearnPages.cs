/*
 * Holds a fixed catalogue of help pages and of the sections within them, as static readonly values
 * that other code reads by path, such as LearnPages.HomePage.Anchors.Options. Each nested class
 * stands for one page. Its Link is built from a key string, a display title and a one-sentence
 * summary. Most pages also have an Anchors class of AnchorLink fields, each built from the page
 * key, an anchor id and a display text, some of them through SectionLink. No method runs here:
 * every value comes from a static field initializer, run before the field's nested class is first
 * used, and the anchor-to-page pairing rests only on the repeated key strings.
 */
namespace Vallavan.Site.SharedNavigation;

/// <summary>
/// A container only. It declares no fields of its own, and each nested class has its own static
/// initialization, so reading one page's Link builds neither its Anchors nor any other page's
/// values. The key strings match the nested class names, but the compiler does not check that. A
/// renamed class keeps its old key until the strings inside it are edited by hand.
/// </summary>
public static class LearnPages
{
    /// <summary>
    /// The anchors run in the same order as the steps listed in the summary: install, request a
    /// trial, activate, open a project, find a usage. Only the strings carry that order, because
    /// field order here changes no value.
    /// </summary>
    public static class GettingStarted
    {
        /// <summary>
        /// Target-typed new takes PageLink from the field type. The three strings are, in order,
        /// the page key ("GettingStarted"), the title shown to readers ("Getting started") and the
        /// summary sentence. The key has no spaces and matches the class name. The title is free
        /// text.
        /// </summary>
        public static readonly PageLink Link = new(
            "GettingStarted",
            "Getting started",
            "A fifteen-minute tutorial: install Prism for AL, request and activate a trial license, open your AL project, and find where a Base Application field is used."
        );

        /// <summary>
        /// Each entry repeats "GettingStarted" as its first argument, then an id that equals the
        /// field name, then the visible text. Nothing binds the first argument to the enclosing
        /// class, so a line copied from another page keeps that page's key until it is changed.
        /// </summary>
        public static class Anchors
        {
            /// <summary>
            /// Here the id "DownloadAndInstall" and the text "Install Prism for AL" share no words.
            /// Code that refers to this section should go through the field or the id, not the
            /// wording a reader sees.
            /// </summary>
            public static readonly AnchorLink DownloadAndInstall = new SectionLink("GettingStarted", "DownloadAndInstall", "Install Prism for AL");
            public static readonly AnchorLink GetTrialLicense = new SectionLink("GettingStarted", "GetTrialLicense", "Request a trial license");
            public static readonly AnchorLink InstallTrialLicense = new SectionLink("GettingStarted", "InstallTrialLicense", "Activate the license key");
            public static readonly AnchorLink OpenYourFirstWorkspace = new SectionLink("GettingStarted", "OpenYourFirstWorkspace", "Open your first workspace");
            public static readonly AnchorLink BrowseYourCode = new SectionLink("GettingStarted", "BrowseYourCode", "Find where a field is used");
            /// <summary>
            /// Id and text differ only in spacing and case ("NextSteps" against "Next steps"). The
            /// id stays a single word with no spaces, as on the other entries.
            /// </summary>
            public static readonly AnchorLink NextSteps = new SectionLink("GettingStarted", "NextSteps", "Next steps");
        }
    }

    /// <summary>
    /// The summary names two packages, an icon font and an anti-virus exclusion. The anchors below
    /// give a section to each, plus one per Windows Server release that needs its own steps.
    /// </summary>
    public static class Installation
    {
        /// <summary>
        /// Same three-string shape as the other Links. Here the key and the title are both
        /// "Installation", so the two cannot be told apart by value, only by position in the
        /// argument list.
        /// </summary>
        public static readonly PageLink Link = new(
            "Installation",
            "Installation",
            "Install Prism for AL on Windows 11, Windows 10 or Windows Server: the standard and compat packages, the icon font, and the anti-virus exclusion for the package cache."
        );

        public static class Anchors
        {
            /// <summary>
            /// This text names operating system releases while the id names the package kind.
            /// Renaming the releases in the text leaves the id, and so any reference to the
            /// section, unchanged.
            /// </summary>
            public static readonly AnchorLink StandardPackage = new SectionLink("Installation", "StandardPackage", "Windows 11 and Windows Server 2025");
            /// <summary>
            /// The text contains an en dash in "2019–2022", not a hyphen. The source file must keep
            /// an encoding that preserves it, or the displayed text changes while the id stays
            /// plain ASCII.
            /// </summary>
            public static readonly AnchorLink CompatPackage = new SectionLink("Installation", "CompatPackage", "Windows 10 and Windows Server 2019–2022");
            public static readonly AnchorLink WindowsServer2016 = new SectionLink("Installation", "WindowsServer2016", "Windows Server 2016");
            /// <summary>
            /// The text spells out the Windows Server 2016 case again, the same release as the
            /// previous entry. The two are still separate sections with their own ids.
            /// </summary>
            public static readonly AnchorLink ConnectorAndCommandLine = new SectionLink("Installation", "ConnectorAndCommandLine", "Point the Connector and command line at Prism on Windows Server 2016");
            public static readonly AnchorLink SegoeFluentIcons = new SectionLink("Installation", "SegoeFluentIcons", "Segoe Fluent Icons");
            public static readonly AnchorLink AntiVirus = new SectionLink("Installation", "AntiVirus", "Package cache and anti-virus");
            /// <summary>
            /// "Related" recurs as an id on most pages. An anchor is told apart only by the pair of
            /// page key and id, so ("Installation", "Related") and ("Glossary", "Related") are
            /// different entries.
            /// </summary>
            public static readonly AnchorLink Related = new SectionLink("Installation", "Related", "Related");
        }
    }

    /// <summary>
    /// This page has a single anchor, and its text uses a plain hyphen and a slash: "Code Graph -
    /// Introduction/Explainer". It has no Related entry.
    /// </summary>
    public static class Videos
    {
        /// <summary>
        /// The summary mentions an introduction to the code graph and an explanation of how it
        /// works. The one anchor below covers both in a single section.
        /// </summary>
        public static readonly PageLink Link = new(
            "Videos",
            "Videos",
            "Watch Prism for AL videos, including an introduction to the code graph and an explanation of how it works."
        );

        public static class Anchors
        {
            public static readonly AnchorLink CodeGraphIntroduction = new SectionLink("Videos", "CodeGraphIntroduction", "Code Graph - Introduction/Explainer");
        }
    }

    /// <summary>
    /// The anchors start as SectionLink entries and end with three AnchorLink entries about search
    /// syntax. Both kinds are stored in fields of type AnchorLink.
    /// </summary>
    public static class UsingPrismForAL
    {
        /// <summary>
        /// Title and key differ only by spaces ("Using Prism for AL" against "UsingPrismForAL").
        /// The key must stay free of spaces, like the other keys.
        /// </summary>
        public static readonly PageLink Link = new(
            "UsingPrismForAL",
            "Using Prism for AL",
            "Tips for Prism for AL: tooltips and context menus, window dividers, search syntax with wildcards and number ranges, shortcuts, copying and expanders."
        );

        public static class Anchors
        {
            /// <summary>
            /// Stored as AnchorLink although built with new SectionLink. For this to compile, a
            /// SectionLink must be assignable to AnchorLink.
            /// </summary>
            public static readonly AnchorLink CursorTooltipsContextMenus = new SectionLink("UsingPrismForAL", "CursorTooltipsContextMenus", "Cursor, tooltips and context menus");
            public static readonly AnchorLink AdjustingWindowDividers = new SectionLink("UsingPrismForAL", "AdjustingWindowDividers", "Adjusting window dividers");
            public static readonly AnchorLink FilterSearchSyntax = new SectionLink("UsingPrismForAL", "FilterSearchSyntax", "Filter/search syntax");
            public static readonly AnchorLink Shortcuts = new SectionLink("UsingPrismForAL", "Shortcuts", "Shortcuts");
            public static readonly AnchorLink CopyToClipboard = new SectionLink("UsingPrismForAL", "CopyToClipboard", "Copy to clipboard");
            public static readonly AnchorLink Expanders = new SectionLink("UsingPrismForAL", "Expanders", "Expanders");
            /// <summary>
            /// From here the entries switch from SectionLink to AnchorLink with the same
            /// three-argument shape. Callers see the static type AnchorLink either way, so nothing
            /// outside the constructor call tells the two kinds apart.
            /// </summary>
            public static readonly AnchorLink SubstringSearch = new AnchorLink("UsingPrismForAL", "SubstringSearch", "Substring search");
            public static readonly AnchorLink SubstringWithWildcardSearch = new AnchorLink("UsingPrismForAL", "SubstringWithWildcardSearch", "Substring search with wildcards");
            /// <summary>
            /// The text "Name and number search" matches the number-range search mentioned in the
            /// summary of this page's Link.
            /// </summary>
            public static readonly AnchorLink NameNumberSearch = new AnchorLink("UsingPrismForAL", "NameNumberSearch", "Name and number search");
        }
    }

    /// <summary>
    /// This page declares only a Link and no Anchors class, so no section of it can be addressed
    /// through this catalogue. A new anchor would need an Anchors class carrying "ReferenceManual"
    /// as its page key.
    /// </summary>
    public static class ReferenceManual
    {
        /// <summary>
        /// The summary lists the windows the page covers, from the main window to troubleshooting.
        /// Several of those windows also have their own page classes further down.
        /// </summary>
        public static readonly PageLink Link = new(
            "ReferenceManual",
            "Reference manual",
            "Reference for every Prism for AL window, page and panel, from the main and workspace windows to the search, flow and usages windows, plus troubleshooting."
        );
    }

    /// <summary>
    /// The glossary anchors are ordered alphabetically by display text, ignoring case, with Related
    /// last. For example, "Prism for AL Connector" comes before "Prism Path" because "f" sorts
    /// before "P". Nothing enforces this order; it holds only as long as new terms are placed by
    /// hand.
    /// </summary>
    public static class Glossary
    {
        public static readonly PageLink Link = new(
            "Glossary",
            "Glossary",
            "Definitions of Prism for AL terms such as app, module, workspace, declaration, code graph, flow, Prism Path, package cache, runtime package, RIMD and Universal Search."
        );

        /// <summary>
        /// Many ids here reappear as anchor ids or page keys elsewhere, such as CodeGraph,
        /// FullGraph, McpServer and FullSolutionDownload. Each use is distinct because the first
        /// argument here is "Glossary".
        /// </summary>
        public static class Anchors
        {
            public static readonly AnchorLink App = new SectionLink("Glossary", "App", "App");
            public static readonly AnchorLink BuiltInFunction = new SectionLink("Glossary", "BuiltInFunction", "Built-in function");
            public static readonly AnchorLink CodeGraph = new SectionLink("Glossary", "CodeGraph", "Code graph");
            public static readonly AnchorLink CompilationUnit = new SectionLink("Glossary", "CompilationUnit", "Compilation unit");
            /// <summary>
            /// The same words "Control Panel" are also the title of the MainWindow page. This entry
            /// is the glossary definition, addressed by the "Glossary" key.
            /// </summary>
            public static readonly AnchorLink ControlPanel = new SectionLink("Glossary", "ControlPanel", "Control Panel");
            public static readonly AnchorLink Declaration = new SectionLink("Glossary", "Declaration", "Declaration");
            public static readonly AnchorLink Discovery = new SectionLink("Glossary", "Discovery", "Discovery");
            public static readonly AnchorLink ExtendedView = new SectionLink("Glossary", "ExtendedView", "Extended view");
            public static readonly AnchorLink Flow = new SectionLink("Glossary", "Flow", "Flow");
            public static readonly AnchorLink FullGraph = new SectionLink("Glossary", "FullGraph", "Full graph");
            /// <summary>
            /// "FullSolutionDownload" is an anchor id here and also the page key of the
            /// FullSolutionDownload class further down. The first argument decides which one a
            /// value points to.
            /// </summary>
            public static readonly AnchorLink FullSolutionDownload = new SectionLink("Glossary", "FullSolutionDownload", "Full Solution Download");
            public static readonly AnchorLink InboundOutboundFlow = new SectionLink("Glossary", "InboundOutboundFlow", "Inbound and outbound flow");
            /// <summary>
            /// The text "License and trial license" covers more than the id "License" suggests. The
            /// id stays short while the heading names both terms.
            /// </summary>
            public static readonly AnchorLink License = new SectionLink("Glossary", "License", "License and trial license");
            /// <summary>
            /// The heading renders the acronym as "MCP server", while the id keeps mixed case as
            /// "McpServer".
            /// </summary>
            public static readonly AnchorLink McpServer = new SectionLink("Glossary", "McpServer", "MCP server");
            public static readonly AnchorLink Module = new SectionLink("Glossary", "Module", "Module");
            public static readonly AnchorLink ModuleDependencies = new SectionLink("Glossary", "ModuleDependencies", "Module dependencies");
            public static readonly AnchorLink ModuleDependencyGraph = new SectionLink("Glossary", "ModuleDependencyGraph", "Module dependency graph");
            public static readonly AnchorLink ModuleMetadata = new SectionLink("Glossary", "ModuleMetadata", "Module metadata");
            public static readonly AnchorLink Namespace = new SectionLink("Glossary", "Namespace", "Namespace");
            public static readonly AnchorLink PackageCache = new SectionLink("Glossary", "PackageCache", "Package cache");
            public static readonly AnchorLink PackageFile = new SectionLink("Glossary", "PackageFile", "Package file");
            public static readonly AnchorLink PrismForALConnector = new SectionLink("Glossary", "PrismForALConnector", "Prism for AL Connector");
            public static readonly AnchorLink PrismPath = new SectionLink("Glossary", "PrismPath", "Prism Path");
            public static readonly AnchorLink ProceduralFlow = new SectionLink("Glossary", "ProceduralFlow", "Procedural flow");
            public static readonly AnchorLink ProceduralFlowGraph = new SectionLink("Glossary", "ProceduralFlowGraph", "Procedural flow graph");
            /// <summary>
            /// The id is mixed case ("Rimd") while the text is all capitals ("RIMD"). Code refers
            /// to the id form.
            /// </summary>
            public static readonly AnchorLink Rimd = new SectionLink("Glossary", "Rimd", "RIMD");
            public static readonly AnchorLink RuntimePackage = new SectionLink("Glossary", "RuntimePackage", "Runtime package");
            public static readonly AnchorLink SymbolFile = new SectionLink("Glossary", "SymbolFile", "Symbol file");
            public static readonly AnchorLink TopologicalOrder = new SectionLink("Glossary", "TopologicalOrder", "Topological order");
            public static readonly AnchorLink UniversalSearch = new SectionLink("Glossary", "UniversalSearch", "Universal Search");
            public static readonly AnchorLink UnresolvedModule = new SectionLink("Glossary", "UnresolvedModule", "Unresolved module");
            public static readonly AnchorLink UserAction = new SectionLink("Glossary", "UserAction", "User action");
            public static readonly AnchorLink Workspace = new SectionLink("Glossary", "Workspace", "Workspace");
            public static readonly AnchorLink WorkspaceRecording = new SectionLink("Glossary", "WorkspaceRecording", "Workspace recording");
            /// <summary>
            /// Related closes the list and falls outside the alphabetical run above it.
            /// </summary>
            public static readonly AnchorLink Related = new SectionLink("Glossary", "Related", "Related");
        }
    }

    /// <summary>
    /// The key is longer than the title ("DeclarationSearchFeatureMatrix" against "Declaration
    /// search matrix"). Its only anchor is Related.
    /// </summary>
    public static class DeclarationSearchFeatureMatrix
    {
        /// <summary>
        /// The summary says some search features need a code graph. That is text for readers; no
        /// value in this catalogue records the dependency.
        /// </summary>
        public static readonly PageLink Link = new(
            "DeclarationSearchFeatureMatrix",
            "Declaration search matrix",
            "Which Prism for AL search features, from Find Usages to inbound and outbound flow, are available for each AL declaration kind, and which need a code graph."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Related = new SectionLink("DeclarationSearchFeatureMatrix", "Related", "Related");
        }
    }

    /// <summary>
    /// The key stays "MainWindow" while the title readers see is "Control Panel". Searching the
    /// code for the visible title finds this class only through the second argument.
    /// </summary>
    public static class MainWindow
    {
        /// <summary>
        /// The summary lists pages and menus of the Control Panel. Several of those pages have
        /// their own classes below, such as HomePage, FeaturesPage, PackageCachePage,
        /// EnvironmentPage, SettingsPage and AboutPage.
        /// </summary>
        public static readonly PageLink Link = new(
            "MainWindow",
            "Control Panel",
            "The Prism for AL Control Panel: the Home, Features, Package cache, Environment, About and Settings pages, the File and Help menus, logs, workspace recordings and shortcuts."
        );

        public static class Anchors
        {
            /// <summary>
            /// FileMenu and HelpMenu share ids with entries under WorkspaceWindow, which are built
            /// as AnchorLink there and as SectionLink here. The page keys keep them apart.
            /// </summary>
            public static readonly AnchorLink FileMenu = new SectionLink("MainWindow", "FileMenu", "File menu");
            public static readonly AnchorLink HelpMenu = new SectionLink("MainWindow", "HelpMenu", "Help menu");
            /// <summary>
            /// The only AnchorLink among this page's SectionLink entries. It sits after HelpMenu,
            /// and its text names a menu item.
            /// </summary>
            public static readonly AnchorLink TroubleshootMenuItem = new AnchorLink("MainWindow", "TroubleshootMenuItem", "Troubleshoot menu item");
            /// <summary>
            /// "Shortcuts" is also an id under UsingPrismForAL. The page key is what separates the
            /// two.
            /// </summary>
            public static readonly AnchorLink Shortcuts = new SectionLink("MainWindow", "Shortcuts", "Shortcuts");
            public static readonly AnchorLink Startup = new SectionLink("MainWindow", "Startup", "When Prism starts");
            public static readonly AnchorLink PreviewBuilds = new SectionLink("MainWindow", "PreviewBuilds", "Preview builds");
            public static readonly AnchorLink Related = new SectionLink("MainWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors mix SectionLink entries for headings with AnchorLink entries listed after each
    /// one. For example, OpenButtons is followed by the four Open…Button entries, and Options by
    /// the checkbox and dropdown entries.
    /// </summary>
    public static class HomePage
    {
        public static readonly PageLink Link = new(
            "HomePage",
            "Home page",
            "Open a workspace, folder, package or Business Central solution from the Prism for AL Home page, reopen a recent one, check your version and license, and set package resolution and graph options."
        );

        public static class Anchors
        {
            /// <summary>
            /// The SectionLink for the group of open buttons. The four AnchorLink entries after it
            /// carry texts that end in an ellipsis character.
            /// </summary>
            public static readonly AnchorLink OpenButtons = new SectionLink("HomePage", "OpenButtons", "Open buttons");
            /// <summary>
            /// The text ends with the single ellipsis character "…", not three dots. It must match
            /// the character used wherever this text is shown.
            /// </summary>
            public static readonly AnchorLink OpenWorkspaceButton = new AnchorLink("HomePage", "OpenWorkspaceButton", "Open workspace file…");
            public static readonly AnchorLink OpenFromBcButton = new AnchorLink("HomePage", "OpenFromBcButton", "Open from BC…");
            public static readonly AnchorLink OpenFolderButton = new AnchorLink("HomePage", "OpenFolderButton", "Open folder…");
            public static readonly AnchorLink OpenPackageButton = new AnchorLink("HomePage", "OpenPackageButton", "Open package…");
            public static readonly AnchorLink Version = new SectionLink("HomePage", "Version", "Version");
            /// <summary>
            /// "License" is also a Glossary id. Here it names the license section of the home page.
            /// </summary>
            public static readonly AnchorLink License = new SectionLink("HomePage", "License", "License");
            public static readonly AnchorLink RecentWorkspaces = new SectionLink("HomePage", "RecentWorkspaces", "Recent workspaces");
            /// <summary>
            /// RecentItemMenu and MissingWorkspace are AnchorLink entries listed after the
            /// RecentWorkspaces section, and their texts describe the menu and the missing-file
            /// case.
            /// </summary>
            public static readonly AnchorLink RecentItemMenu = new AnchorLink("HomePage", "RecentItemMenu", "Recent workspace context menu");
            public static readonly AnchorLink MissingWorkspace = new AnchorLink("HomePage", "MissingWorkspace", "Moved or deleted workspaces");
            public static readonly AnchorLink Options = new SectionLink("HomePage", "Options", "Options");
            /// <summary>
            /// The id adds "Checkbox" to the setting name, while the text drops it ("Auto-build
            /// graph").
            /// </summary>
            public static readonly AnchorLink AutoBuildGraphCheckbox = new AnchorLink("HomePage", "AutoBuildGraphCheckbox", "Auto-build graph");
            public static readonly AnchorLink PackageResolutionOptions = new AnchorLink("HomePage", "PackageResolutionOptions", "Package resolution options");
            public static readonly AnchorLink PackageResolutionSearchDepthDropdown = new AnchorLink("HomePage", "PackageResolutionSearchDepthDropdown", "Search depth");
            /// <summary>
            /// Id and text differ: the id is "FullGraphCheckbox" and the text is "Graph detail",
            /// the same text as CodeGraphPage.Anchors.GraphDetail. Texts do not identify an anchor.
            /// </summary>
            public static readonly AnchorLink FullGraphCheckbox = new AnchorLink("HomePage", "FullGraphCheckbox", "Graph detail");
            /// <summary>
            /// The id spells "MemCache" with a capital C. SettingsPage.Anchors.Memcache and
            /// WorkspaceWindow's MemcacheConsumptionIndicator use "Memcache", so copy the spelling
            /// of the exact entry you mean.
            /// </summary>
            public static readonly AnchorLink MemCacheCheckbox = new AnchorLink("HomePage", "MemCacheCheckbox", "Memcache");
            /// <summary>
            /// A SectionLink placed after the option AnchorLink entries. Its text "Search depth
            /// stops" relates to the PackageResolutionSearchDepthDropdown entry above.
            /// </summary>
            public static readonly AnchorLink SearchDepthValues = new SectionLink("HomePage", "SearchDepthValues", "Search depth stops");
            public static readonly AnchorLink FullGraphFeedback = new SectionLink("HomePage", "FullGraphFeedback", "Help shape the code graph");
            public static readonly AnchorLink FeaturesSummary = new SectionLink("HomePage", "FeaturesSummary", "Features");
            public static readonly AnchorLink Related = new SectionLink("HomePage", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors run from connection details (connection string, on-premises, tenant and ports,
    /// Online, Cosmo Alpaca, download folder) through confirmations to connecting, downloading and
    /// messages. This follows the order given in the page summary.
    /// </summary>
    public static class OpenFromBcWindow
    {
        public static readonly PageLink Link = new(
            "OpenFromBcWindow",
            "Open from BC window",
            "Open a solution from a running Business Central service in Prism for AL: the connection string, on-premises, Online and Cosmo Alpaca targets, ports, the download folder, sign-in and the download."
        );

        public static class Anchors
        {
            /// <summary>
            /// The id "OpenASolution" keeps the article "A" capitalized inside the id. Its text is
            /// "Open a solution from Business Central".
            /// </summary>
            public static readonly AnchorLink OpenASolution = new SectionLink("OpenFromBcWindow", "OpenASolution", "Open a solution from Business Central");
            public static readonly AnchorLink ConnectionString = new SectionLink("OpenFromBcWindow", "ConnectionString", "Connection string");
            public static readonly AnchorLink OnPremises = new SectionLink("OpenFromBcWindow", "OnPremises", "On-premises");
            /// <summary>
            /// The text uses an ampersand ("Tenant &amp; ports") and the id uses neither the symbol
            /// nor "And".
            /// </summary>
            public static readonly AnchorLink TenantAndPorts = new SectionLink("OpenFromBcWindow", "TenantAndPorts", "Tenant & ports");
            public static readonly AnchorLink Online = new SectionLink("OpenFromBcWindow", "Online", "Online");
            public static readonly AnchorLink CosmoAlpaca = new SectionLink("OpenFromBcWindow", "CosmoAlpaca", "Cosmo Alpaca");
            public static readonly AnchorLink DownloadFolder = new SectionLink("OpenFromBcWindow", "DownloadFolder", "Download folder");
            public static readonly AnchorLink Confirmations = new SectionLink("OpenFromBcWindow", "Confirmations", "Confirmations");
            /// <summary>
            /// PathNotFound, FolderNotEmpty and ReDownloadConfirmation are AnchorLink entries
            /// placed after the Confirmations section.
            /// </summary>
            public static readonly AnchorLink PathNotFound = new AnchorLink("OpenFromBcWindow", "PathNotFound", "Path not found");
            public static readonly AnchorLink FolderNotEmpty = new AnchorLink("OpenFromBcWindow", "FolderNotEmpty", "Folder not empty");
            /// <summary>
            /// The text "Open from BC" says nothing about re-downloading, and the same wording is
            /// the text of Troubleshooting.Anchors.OpenFromBC. Refer to this entry by field or id.
            /// </summary>
            public static readonly AnchorLink ReDownloadConfirmation = new AnchorLink("OpenFromBcWindow", "ReDownloadConfirmation", "Open from BC");
            public static readonly AnchorLink Connecting = new SectionLink("OpenFromBcWindow", "Connecting", "Connecting and signing in");
            public static readonly AnchorLink DownloadingSymbolFiles = new SectionLink("OpenFromBcWindow", "DownloadingSymbolFiles", "Downloading symbol files");
            /// <summary>
            /// ReDownload is a separate section id from ReDownloadConfirmation. The two differ only
            /// by the "Confirmation" suffix.
            /// </summary>
            public static readonly AnchorLink ReDownload = new SectionLink("OpenFromBcWindow", "ReDownload", "Re-download symbol files");
            public static readonly AnchorLink Messages = new SectionLink("OpenFromBcWindow", "Messages", "Messages");
            public static readonly AnchorLink Related = new SectionLink("OpenFromBcWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Every anchor of this page is a SectionLink, and the sections follow the summary: list,
    /// filter, menu, details, progress and explored features, then Related.
    /// </summary>
    public static class FeaturesPage
    {
        /// <summary>
        /// The summary mentions new, updated and unexplored features. FilterAndSearch and
        /// ExploredFeatures are the sections in this list that match those words.
        /// </summary>
        public static readonly PageLink Link = new(
            "FeaturesPage",
            "Features page",
            "Browse the main features of Prism for AL on the Features page, filter to new, updated or unexplored features, track your progress, and rate a feature or suggest a new one."
        );

        public static class Anchors
        {
            public static readonly AnchorLink FeatureList = new SectionLink("FeaturesPage", "FeatureList", "Feature list");
            public static readonly AnchorLink FilterAndSearch = new SectionLink("FeaturesPage", "FilterAndSearch", "Filter and search");
            public static readonly AnchorLink MoreOptionsMenu = new SectionLink("FeaturesPage", "MoreOptionsMenu", "More options menu");
            public static readonly AnchorLink FeatureDetails = new SectionLink("FeaturesPage", "FeatureDetails", "Feature details");
            public static readonly AnchorLink YourProgress = new SectionLink("FeaturesPage", "YourProgress", "Your progress");
            public static readonly AnchorLink ExploredFeatures = new SectionLink("FeaturesPage", "ExploredFeatures", "Explored features");
            public static readonly AnchorLink Related = new SectionLink("FeaturesPage", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover the package list, wiping entries, the window of packages in use and
    /// speeding up the cache, with Related last.
    /// </summary>
    public static class PackageCachePage
    {
        /// <summary>
        /// The summary names a Microsoft Defender exclusion. SpeedUpTheCache is the anchor in this
        /// class whose text fits that topic, and Installation.Anchors.AntiVirus covers the same
        /// cache from the install page.
        /// </summary>
        public static readonly PageLink Link = new(
            "PackageCachePage",
            "Package cache page",
            "Manage the Prism for AL package cache: see cached packages and their size, wipe entries, and exclude the cache from Microsoft Defender scans."
        );

        public static class Anchors
        {
            public static readonly AnchorLink PackageCacheOptimization = new AnchorLink("PackageCachePage", "PackageCacheOptimization", "");
            /// <summary>
            /// PackageList and the entries after it are SectionLink values keyed
            /// "PackageCachePage". The key differs from the "PackageCache" ids used under Glossary
            /// and SettingsPage.
            /// </summary>
            public static readonly AnchorLink PackageList = new SectionLink("PackageCachePage", "PackageList", "Package list");
            public static readonly AnchorLink WipePackages = new SectionLink("PackageCachePage", "WipePackages", "Wipe packages");
            public static readonly AnchorLink PackagesInUseWindow = new SectionLink("PackageCachePage", "PackagesInUseWindow", "Packages in use window");
            public static readonly AnchorLink SpeedUpTheCache = new SectionLink("PackageCachePage", "SpeedUpTheCache", "Speed up the cache");
            public static readonly AnchorLink Related = new SectionLink("PackageCachePage", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover the user settings section, with two AnchorLink entries after it, then
    /// structured values, system information and Related.
    /// </summary>
    public static class EnvironmentPage
    {
        public static readonly PageLink Link = new(
            "EnvironmentPage",
            "Environment page",
            "See the AL settings in your Visual Studio Code user settings.json from Prism for AL, filter them, read lists and tables at a glance or as JSON, and check the system Prism runs on."
        );

        public static class Anchors
        {
            public static readonly AnchorLink VsCodeUserSettings = new SectionLink("EnvironmentPage", "VsCodeUserSettings", "Visual Studio Code User Settings");
            /// <summary>
            /// The text "When the file cannot be read" describes a failure case, not a control. The
            /// id frames the same case as a status.
            /// </summary>
            public static readonly AnchorLink SettingsFileStatus = new AnchorLink("EnvironmentPage", "SettingsFileStatus", "When the file cannot be read");
            public static readonly AnchorLink SettingGroups = new AnchorLink("EnvironmentPage", "SettingGroups", "Setting groups");
            /// <summary>
            /// The id "StructuredValues" and the text "Lists, tables and JSON" share no words.
            /// </summary>
            public static readonly AnchorLink StructuredValues = new SectionLink("EnvironmentPage", "StructuredValues", "Lists, tables and JSON");
            public static readonly AnchorLink SystemInfo = new SectionLink("EnvironmentPage", "SystemInfo", "System");
            public static readonly AnchorLink Related = new SectionLink("EnvironmentPage", "Related", "Related");
        }
    }

    /// <summary>
    /// The largest anchor list in this catalogue. Each SectionLink heading (Integrations,
    /// Workspace, PackageCache, CodeGraph, Code, WorkspaceWindow, FindUsages, FindFlows,
    /// AppearanceAndBehavior) is followed by AnchorLink entries whose texts name single settings. A
    /// new setting belongs after its heading and before the next SectionLink.
    /// </summary>
    public static class SettingsPage
    {
        /// <summary>
        /// Key and title differ only in spacing and case ("SettingsPage" against "Settings page").
        /// </summary>
        public static readonly PageLink Link = new(
            "SettingsPage",
            "Settings page",
            "Every Prism for AL setting: Visual Studio Code and Business Central integration, workspaces, the package cache, the code graph, code, find usages, find flows and windows."
        );

        public static class Anchors
        {
            /// <summary>
            /// SearchSettings comes before the first heading group. Its text is about searching the
            /// settings page itself.
            /// </summary>
            public static readonly AnchorLink SearchSettings = new SectionLink("SettingsPage", "SearchSettings", "Search settings");
            public static readonly AnchorLink Integrations = new SectionLink("SettingsPage", "Integrations", "Integrations");
            /// <summary>
            /// The text holds the literal file name "code.cmd", while the id is "CodeCmdPath".
            /// </summary>
            public static readonly AnchorLink CodeCmdPath = new AnchorLink("SettingsPage", "CodeCmdPath", "Path to code.cmd");
            public static readonly AnchorLink DefaultDownloadPath = new AnchorLink("SettingsPage", "DefaultDownloadPath", "Default download path");
            public static readonly AnchorLink ReOpenFromBcBehavior = new AnchorLink("SettingsPage", "ReOpenFromBcBehavior", "Re-open from BC behavior");
            /// <summary>
            /// EntraIdCredentialsCache and WindowsCredentialManager are AnchorLink entries listed
            /// under the Integrations heading.
            /// </summary>
            public static readonly AnchorLink EntraIdCredentialsCache = new AnchorLink("SettingsPage", "EntraIdCredentialsCache", "Entra ID credentials cache");
            public static readonly AnchorLink WindowsCredentialManager = new AnchorLink("SettingsPage", "WindowsCredentialManager", "Windows Credential Manager");
            public static readonly AnchorLink Telemetry = new AnchorLink("SettingsPage", "Telemetry", "Feature usage telemetry");
            /// <summary>
            /// DataAndPrivacy is a SectionLink inside the run of setting entries and is followed
            /// directly by the next heading, Workspace.
            /// </summary>
            public static readonly AnchorLink DataAndPrivacy = new SectionLink("SettingsPage", "DataAndPrivacy", "Data and privacy");
            /// <summary>
            /// "Workspace" is also a Glossary id. Under the "SettingsPage" key it names the group
            /// of workspace settings.
            /// </summary>
            public static readonly AnchorLink Workspace = new SectionLink("SettingsPage", "Workspace", "Workspace");
            public static readonly AnchorLink StartAction = new AnchorLink("SettingsPage", "StartAction", "Start action");
            /// <summary>
            /// The id is spelled "Memcache" here, while the HomePage checkbox anchor uses
            /// "MemCacheCheckbox".
            /// </summary>
            public static readonly AnchorLink Memcache = new AnchorLink("SettingsPage", "Memcache", "Memcache");
            public static readonly AnchorLink DeclarationTooltips = new AnchorLink("SettingsPage", "DeclarationTooltips", "Declaration tooltips");
            public static readonly AnchorLink DefaultTranslationLanguage = new AnchorLink("SettingsPage", "DefaultTranslationLanguage", "Default translation language");
            /// <summary>
            /// A heading that shares its id with Glossary.PackageCache. The AnchorLink entries
            /// after it name the cache path, searching and default depth.
            /// </summary>
            public static readonly AnchorLink PackageCache = new SectionLink("SettingsPage", "PackageCache", "Package cache");
            public static readonly AnchorLink PackageCachePath = new AnchorLink("SettingsPage", "PackageCachePath", "Package cache path");
            public static readonly AnchorLink SearchPackageCache = new AnchorLink("SettingsPage", "SearchPackageCache", "Search package cache");
            /// <summary>
            /// DefaultSearchDepth is the settings entry.
            /// HomePage.Anchors.PackageResolutionSearchDepthDropdown and SearchDepthValues sit
            /// under a different key and are separate anchors.
            /// </summary>
            public static readonly AnchorLink DefaultSearchDepth = new AnchorLink("SettingsPage", "DefaultSearchDepth", "Default search depth");
            /// <summary>
            /// The "CodeGraph" heading id is the same string as the Glossary id and close to the
            /// "CodeGraphPage" page key, but the first argument "SettingsPage" makes it this page's
            /// section.
            /// </summary>
            public static readonly AnchorLink CodeGraph = new SectionLink("SettingsPage", "CodeGraph", "Code graph");
            /// <summary>
            /// The four heap size entries pair Server and Loader with minimum and maximum. The ids
            /// follow the pattern ProcessRole + Minimum/Maximum + HeapSize, and the texts follow
            /// "Role: minimum/maximum heap size".
            /// </summary>
            public static readonly AnchorLink ServerMinimumHeapSize = new AnchorLink("SettingsPage", "ServerMinimumHeapSize", "Server: minimum heap size");
            public static readonly AnchorLink ServerMaximumHeapSize = new AnchorLink("SettingsPage", "ServerMaximumHeapSize", "Server: maximum heap size");
            public static readonly AnchorLink LoaderMinimumHeapSize = new AnchorLink("SettingsPage", "LoaderMinimumHeapSize", "Loader: minimum heap size");
            public static readonly AnchorLink LoaderMaximumHeapSize = new AnchorLink("SettingsPage", "LoaderMaximumHeapSize", "Loader: maximum heap size");
            /// <summary>
            /// FullGraph is a SectionLink under Glossary and an AnchorLink here. The kind of link
            /// is chosen per entry, not per id.
            /// </summary>
            public static readonly AnchorLink FullGraph = new AnchorLink("SettingsPage", "FullGraph", "Full graph");
            /// <summary>
            /// The id writes "Autobuild" as one word with a lowercase b, while the HomePage entry
            /// is "AutoBuildGraphCheckbox". References must copy the exact field of the page they
            /// mean.
            /// </summary>
            public static readonly AnchorLink AutobuildGraph = new AnchorLink("SettingsPage", "AutobuildGraph", "Autobuild graph");
            /// <summary>
            /// The Code heading starts the group of code display settings. The texts "Font" and
            /// "Font size" are generic, while the ids carry the Code prefix.
            /// </summary>
            public static readonly AnchorLink Code = new SectionLink("SettingsPage", "Code", "Code");
            public static readonly AnchorLink CodeFont = new AnchorLink("SettingsPage", "CodeFont", "Font");
            public static readonly AnchorLink CodeFontSize = new AnchorLink("SettingsPage", "CodeFontSize", "Font size");
            public static readonly AnchorLink LineSpacing = new AnchorLink("SettingsPage", "LineSpacing", "Line spacing");
            public static readonly AnchorLink RememberCodeLineSelections = new AnchorLink("SettingsPage", "RememberCodeLineSelections", "Remember code line selections");
            public static readonly AnchorLink ShowLineNumbers = new AnchorLink("SettingsPage", "ShowLineNumbers", "Show line numbers");
            public static readonly AnchorLink ShowMarkersOnScrollBars = new AnchorLink("SettingsPage", "ShowMarkersOnScrollBars", "Show markers on scroll bars");
            /// <summary>
            /// The entries from here to ImmediateInsightLayout stay under the Code heading, because
            /// the next SectionLink, WorkspaceWindow, only follows after them.
            /// </summary>
            public static readonly AnchorLink AcceleratedObjectView = new AnchorLink("SettingsPage", "AcceleratedObjectView", "Accelerated object view");
            public static readonly AnchorLink ShowObjectNumbers = new AnchorLink("SettingsPage", "ShowObjectNumbers", "Show object numbers");
            public static readonly AnchorLink ShowUsedGlobalVariables = new AnchorLink("SettingsPage", "ShowUsedGlobalVariables", "Show used global variables");
            public static readonly AnchorLink ShowInheritedInterfaceProcedures = new AnchorLink("SettingsPage", "ShowInheritedInterfaceProcedures", "Show inherited interface procedures");
            public static readonly AnchorLink ImmediateInsightLayout = new AnchorLink("SettingsPage", "ImmediateInsightLayout", "Immediate insight layout");
            /// <summary>
            /// "WorkspaceWindow" here is a settings section id under the "SettingsPage" key, not
            /// the WorkspaceWindow page class further down, whose key is the same string.
            /// </summary>
            public static readonly AnchorLink WorkspaceWindow = new SectionLink("SettingsPage", "WorkspaceWindow", "Workspace window");
            public static readonly AnchorLink OpenWorkspaceWindowMaximized = new AnchorLink("SettingsPage", "OpenWorkspaceWindowMaximized", "Open workspace window maximized");
            public static readonly AnchorLink CompactMenu = new AnchorLink("SettingsPage", "CompactMenu", "Compact menu");
            public static readonly AnchorLink ConfirmClosingWorkspace = new AnchorLink("SettingsPage", "ConfirmClosingWorkspace", "Confirm closing workspace");
            /// <summary>
            /// The FindUsages heading is followed by entries written across two lines. That is
            /// layout only; the argument shape is the same as on one-line entries.
            /// </summary>
            public static readonly AnchorLink FindUsages = new SectionLink("SettingsPage", "FindUsages", "Find usages");

            /// <summary>
            /// The id "Optimization" gives no hint of the text "Search only candidate objects".
            /// Look the entry up by field, not by wording.
            /// </summary>
            public static readonly AnchorLink Optimization =
                new AnchorLink("SettingsPage", "Optimization", "Search only candidate objects");

            /// <summary>
            /// ExpandedFilterPanel, ShowFilterButtonPresenceEffect and ExpandedResultGroups
            /// describe the behavior of the usages window when it opens or is filtered, as their
            /// texts state.
            /// </summary>
            public static readonly AnchorLink ExpandedFilterPanel =
                new AnchorLink("SettingsPage", "ExpandedFilterPanel", "Expand filter panel on open");

            public static readonly AnchorLink ShowFilterButtonPresenceEffect =
                new AnchorLink("SettingsPage", "ShowFilterButtonPresenceEffect", "Highlight filter button");

            public static readonly AnchorLink ExpandedResultGroups =
                new AnchorLink("SettingsPage", "ExpandedResultGroups", "Expand result groups on open");

            public static readonly AnchorLink ShowFilterRatioBar =
                new AnchorLink("SettingsPage", "ShowFilterRatioBar", "Show filter ratio bar");

            /// <summary>
            /// The texts "Window width" and "Window height" do not name a window. The ids carry the
            /// Usages prefix, and only that prefix ties them to the usages window.
            /// </summary>
            public static readonly AnchorLink UsagesWindowWidth =
                new AnchorLink("SettingsPage", "UsagesWindowWidth", "Window width");

            public static readonly AnchorLink UsagesWindowHeight =
                new AnchorLink("SettingsPage", "UsagesWindowHeight", "Window height");

            /// <summary>
            /// The FindFlows heading has a single setting entry after it, ResultLimit.
            /// </summary>
            public static readonly AnchorLink FindFlows = new SectionLink("SettingsPage", "FindFlows", "Find flows");
            public static readonly AnchorLink ResultLimit = new AnchorLink("SettingsPage", "ResultLimit", "Result limit");
            /// <summary>
            /// The text uses an ampersand ("Appearance &amp; behavior"), while the id spells out
            /// "And".
            /// </summary>
            public static readonly AnchorLink AppearanceAndBehavior = new SectionLink("SettingsPage", "AppearanceAndBehavior", "Appearance & behavior");
            public static readonly AnchorLink EscapeClosesWindow = new AnchorLink("SettingsPage", "EscapeClosesWindow", "Escape closes window");
            public static readonly AnchorLink ShowToolbarButtonLabels = new AnchorLink("SettingsPage", "ShowToolbarButtonLabels", "Show toolbar button labels");
            public static readonly AnchorLink UseSoftwareRendering = new AnchorLink("SettingsPage", "UseSoftwareRendering", "Use software rendering");
            /// <summary>
            /// The id "ColorSettings" and the text "Windows color settings" differ: the text names
            /// the operating system's color settings.
            /// </summary>
            public static readonly AnchorLink ColorSettings = new AnchorLink("SettingsPage", "ColorSettings", "Windows color settings");
            /// <summary>
            /// ContextualSettings and WhenChangesTakeEffect are headings that stand alone without
            /// setting entries after them, before Related closes the list.
            /// </summary>
            public static readonly AnchorLink ContextualSettings = new SectionLink("SettingsPage", "ContextualSettings", "Show only the settings for a window");
            public static readonly AnchorLink WhenChangesTakeEffect = new SectionLink("SettingsPage", "WhenChangesTakeEffect", "When changes take effect");
            public static readonly AnchorLink Related = new SectionLink("SettingsPage", "Related", "Related");
        }
    }

    /// <summary>
    /// The page's only anchor is Related. Its summary names version, package, license state,
    /// expiry, documentation and legal links, none of which has an anchor.
    /// </summary>
    public static class AboutPage
    {
        public static readonly PageLink Link = new(
            "AboutPage",
            "About page",
            "The Prism for AL About page shows the version, the installed package, the license state and the build's expiry date, and links to documentation, release notes and legal resources."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Related = new SectionLink("AboutPage", "Related", "Related");
        }
    }

    /// <summary>
    /// Three SectionLink anchors follow the order of the summary: the request, what happens after
    /// sending, and Related.
    /// </summary>
    public static class TrialLicenseWindow
    {
        public static readonly PageLink Link = new(
            "TrialLicenseWindow",
            "Trial license window",
            "Request a Prism for AL trial license key by email from the Trial license window: the fields it asks for, and the messages after you send the request."
        );

        public static class Anchors
        {
            public static readonly AnchorLink RequestTrial = new SectionLink("TrialLicenseWindow", "RequestTrial", "Request a trial license");
            public static readonly AnchorLink AfterSending = new SectionLink("TrialLicenseWindow", "AfterSending", "After you send the request");
            public static readonly AnchorLink Related = new SectionLink("TrialLicenseWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The key "LicenseKeyWindow" and the title "Activate license window" differ in wording.
    /// References use the key.
    /// </summary>
    public static class LicenseKeyWindow
    {
        /// <summary>
        /// The summary's topics (activate, preview, rejection, restore or remove) each have an
        /// anchor below, plus StatusTexts and Related.
        /// </summary>
        public static readonly PageLink Link = new(
            "LicenseKeyWindow",
            "Activate license window",
            "Activate, check or undo a Prism for AL license key: the preview of what a key installs, why a key is rejected, and restoring or removing a license."
        );

        public static class Anchors
        {
            public static readonly AnchorLink ActivateKey = new SectionLink("LicenseKeyWindow", "ActivateKey", "Activate a license key");
            public static readonly AnchorLink KeyPreview = new SectionLink("LicenseKeyWindow", "KeyPreview", "Key preview");
            public static readonly AnchorLink RejectedKeys = new SectionLink("LicenseKeyWindow", "RejectedKeys", "Rejected keys");
            public static readonly AnchorLink RestoreOrRemove = new SectionLink("LicenseKeyWindow", "RestoreOrRemove", "Restore or remove a license");
            public static readonly AnchorLink StatusTexts = new SectionLink("LicenseKeyWindow", "StatusTexts", "License status texts");
            public static readonly AnchorLink Related = new SectionLink("LicenseKeyWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Two anchors: the failure case CannotOpen and Related. The loading steps in the summary have
    /// no anchors.
    /// </summary>
    public static class LoadingWindow
    {
        public static readonly PageLink Link = new(
            "LoadingWindow",
            "Loading window",
            "What Prism for AL does while loading a workspace, from locating app.json and package files to resolving dependencies and parsing AL files."
        );

        public static class Anchors
        {
            public static readonly AnchorLink CannotOpen = new SectionLink("LoadingWindow", "CannotOpen", "When a workspace cannot be opened");
            public static readonly AnchorLink Related = new SectionLink("LoadingWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// SendFeedback is followed by the AnchorLink SendFailed. The remaining SectionLink entries
    /// cover attachments, what is sent and reporting an error.
    /// </summary>
    public static class FeedbackWindow
    {
        public static readonly PageLink Link = new(
            "FeedbackWindow",
            "Feedback window",
            "Send a problem, an idea, a question or praise to the Prism team from Prism for AL, with the log, diagnostics, a screenshot or a file attached."
        );

        public static class Anchors
        {
            public static readonly AnchorLink SendFeedback = new SectionLink("FeedbackWindow", "SendFeedback", "Send feedback");
            /// <summary>
            /// The text "If sending fails" names a failure case. It is an AnchorLink listed right
            /// after the SendFeedback heading.
            /// </summary>
            public static readonly AnchorLink SendFailed = new AnchorLink("FeedbackWindow", "SendFailed", "If sending fails");
            public static readonly AnchorLink Attachments = new SectionLink("FeedbackWindow", "Attachments", "Attachments");
            public static readonly AnchorLink WhatGetsSent = new SectionLink("FeedbackWindow", "WhatGetsSent", "What gets sent");
            public static readonly AnchorLink ReportAnError = new SectionLink("FeedbackWindow", "ReportAnError", "Report an error");
            public static readonly AnchorLink Related = new SectionLink("FeedbackWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Menu anchors are grouped File, View, Search, History, Help, as in the summary's list of
    /// menus. Each menu item's text gives its menu path with the "›" separator, and items that open
    /// a dialog end in "…".
    /// </summary>
    public static class WorkspaceWindow
    {
        public static readonly PageLink Link = new(
            "WorkspaceWindow",
            "Workspace window",
            "The Prism for AL workspace window: its Solution, Objects, Module graph, Namespaces, Reports and Code graph pages, and File, View, Search, History and Help menus."
        );

        public static class Anchors
        {
            /// <summary>
            /// The toolbar entries before Menus are AnchorLink values. Menus is the one SectionLink
            /// heading for the menu entries that follow.
            /// </summary>
            public static readonly AnchorLink ReloadButton = new AnchorLink("WorkspaceWindow", "ReloadButton", "Reload button");
            public static readonly AnchorLink MemcacheConsumptionIndicator = new AnchorLink("WorkspaceWindow", "MemcacheConsumptionIndicator", "Memcache consumption indicator");
            public static readonly AnchorLink SearchPill = new AnchorLink("WorkspaceWindow", "SearchPill", "Search pill");
            public static readonly AnchorLink StartCodeGraphButton = new AnchorLink("WorkspaceWindow", "StartCodeGraphButton", "Start code graph button");
            public static readonly AnchorLink Menus = new SectionLink("WorkspaceWindow", "Menus", "Menus");
            public static readonly AnchorLink FileMenu = new AnchorLink("WorkspaceWindow", "FileMenu", "File menu");
            /// <summary>
            /// The text uses the single-angle quotation mark "›" as the menu separator. It is one
            /// character, not "&gt;", and the file encoding must keep it.
            /// </summary>
            public static readonly AnchorLink FileControlPanel = new AnchorLink("WorkspaceWindow", "FileControlPanel", "File › Control Panel");
            public static readonly AnchorLink FileExplore = new AnchorLink("WorkspaceWindow", "FileExplore", "File › Explore");
            public static readonly AnchorLink FileClose = new AnchorLink("WorkspaceWindow", "FileClose", "File › Close");
            public static readonly AnchorLink ViewMenu = new AnchorLink("WorkspaceWindow", "ViewMenu", "View menu");
            public static readonly AnchorLink ViewShow = new AnchorLink("WorkspaceWindow", "ViewShow", "View › Show");
            public static readonly AnchorLink ViewShowToolbar = new AnchorLink("WorkspaceWindow", "ViewShowToolbar", "View › Show › Toolbar");
            public static readonly AnchorLink ViewShowObjects = new AnchorLink("WorkspaceWindow", "ViewShowObjects", "View › Show › Objects");
            public static readonly AnchorLink ViewShowOutline = new AnchorLink("WorkspaceWindow", "ViewShowOutline", "View › Show › Outline");
            public static readonly AnchorLink ViewShowStatusBar = new AnchorLink("WorkspaceWindow", "ViewShowStatusBar", "View › Show › Status Bar");
            public static readonly AnchorLink ViewShowObjectNumbers = new AnchorLink("WorkspaceWindow", "ViewShowObjectNumbers", "View › Show › Object Numbers");
            public static readonly AnchorLink ViewShowLineNumbers = new AnchorLink("WorkspaceWindow", "ViewShowLineNumbers", "View › Show › Line Numbers");
            public static readonly AnchorLink ViewShowScrollBarMarkers = new AnchorLink("WorkspaceWindow", "ViewShowScrollBarMarkers", "View › Show › Scroll Bar Markers");
            /// <summary>
            /// GoToPositionMenuItem is the menu entry, and GoToPositionWindow further down is the
            /// section about the window it opens. They are separate ids.
            /// </summary>
            public static readonly AnchorLink GoToPositionMenuItem = new AnchorLink("WorkspaceWindow", "GoToPositionMenuItem", "View › Go to Position…");
            /// <summary>
            /// The text names the Prism Path term, which also has anchors under Glossary and
            /// UniversalSearch.GoToAPrismPath.
            /// </summary>
            public static readonly AnchorLink GoToPrismPathMenuItem = new AnchorLink("WorkspaceWindow", "GoToPrismPathMenuItem", "View › Go to Prism Path…");
            public static readonly AnchorLink ViewExtendedObject = new AnchorLink("WorkspaceWindow", "ViewExtendedObject", "View › Extended Object");
            public static readonly AnchorLink ViewObject = new AnchorLink("WorkspaceWindow", "ViewObject", "View › Object");
            public static readonly AnchorLink ViewSource = new AnchorLink("WorkspaceWindow", "ViewSource", "View › Source");
            /// <summary>
            /// ViewDependencies and ViewDependenciesInNewWindow are separate menu entries. The
            /// DependencyView and ObjectDependencyWindow pages have their own keys.
            /// </summary>
            public static readonly AnchorLink ViewDependencies = new AnchorLink("WorkspaceWindow", "ViewDependencies", "View › Dependencies");
            public static readonly AnchorLink ViewDependenciesInNewWindow = new AnchorLink("WorkspaceWindow", "ViewDependenciesInNewWindow", "View › Open Dependencies in New Window");
            public static readonly AnchorLink ViewModuleGraph = new AnchorLink("WorkspaceWindow", "ViewModuleGraph", "View › Module Graph");
            public static readonly AnchorLink ViewOutline = new AnchorLink("WorkspaceWindow", "ViewOutline", "View › Outline");
            public static readonly AnchorLink SearchMenu = new AnchorLink("WorkspaceWindow", "SearchMenu", "Search menu");
            /// <summary>
            /// SearchEverywhere here is keyed "WorkspaceWindow".
            /// UniversalSearch.Anchors.SearchEverywhere uses the same id under another key.
            /// </summary>
            public static readonly AnchorLink SearchEverywhere = new AnchorLink("WorkspaceWindow", "SearchEverywhere", "Search › Search Everywhere…");
            public static readonly AnchorLink SearchFields = new AnchorLink("WorkspaceWindow", "SearchFields", "Search › Fields…");
            public static readonly AnchorLink SearchProcedures = new AnchorLink("WorkspaceWindow", "SearchProcedures", "Search › Procedures…");
            public static readonly AnchorLink SearchEventPublishers = new AnchorLink("WorkspaceWindow", "SearchEventPublishers", "Search › Event Publishers…");
            public static readonly AnchorLink SearchFreeTextCurrentObject = new AnchorLink("WorkspaceWindow", "SearchFreeTextCurrentObject", "Search › Free Text Search (Current Object)…");
            public static readonly AnchorLink SearchFreeTextAllObjects = new AnchorLink("WorkspaceWindow", "SearchFreeTextAllObjects", "Search › Free Text Search (All Objects)…");
            /// <summary>
            /// HistoryMenu has no item entries after it, unlike the File, View, Search and Help
            /// menus.
            /// </summary>
            public static readonly AnchorLink HistoryMenu = new AnchorLink("WorkspaceWindow", "HistoryMenu", "History menu");
            public static readonly AnchorLink HelpMenu = new AnchorLink("WorkspaceWindow", "HelpMenu", "Help menu");
            public static readonly AnchorLink HelpLearn = new AnchorLink("WorkspaceWindow", "HelpLearn", "Help › Learn…");
            public static readonly AnchorLink HelpFeedback = new AnchorLink("WorkspaceWindow", "HelpFeedback", "Help › Feedback…");
            public static readonly AnchorLink HelpLog = new AnchorLink("WorkspaceWindow", "HelpLog", "Help › Log");
            /// <summary>
            /// The Log items form a second menu level: their texts read "Help › Log › …", and
            /// HelpLog above is the submenu entry itself.
            /// </summary>
            public static readonly AnchorLink HelpOpenLog = new AnchorLink("WorkspaceWindow", "HelpOpenLog", "Help › Log › Open Log");
            public static readonly AnchorLink HelpOpenSessionLog = new AnchorLink("WorkspaceWindow", "HelpOpenSessionLog", "Help › Log › Open Session Log");
            public static readonly AnchorLink HelpOpenLastCommandLog = new AnchorLink("WorkspaceWindow", "HelpOpenLastCommandLog", "Help › Log › Open Last Command Log");
            public static readonly AnchorLink HelpWipeLogFile = new AnchorLink("WorkspaceWindow", "HelpWipeLogFile", "Help › Log › Wipe Log File");
            /// <summary>
            /// The three log level entries differ only by the level word in id and text
            /// (Information, Debug, Verbose).
            /// </summary>
            public static readonly AnchorLink HelpLogLevelInformation = new AnchorLink("WorkspaceWindow", "HelpLogLevelInformation", "Help › Log › Log Level Information");
            public static readonly AnchorLink HelpLogLevelDebug = new AnchorLink("WorkspaceWindow", "HelpLogLevelDebug", "Help › Log › Log Level Debug");
            public static readonly AnchorLink HelpLogLevelVerbose = new AnchorLink("WorkspaceWindow", "HelpLogLevelVerbose", "Help › Log › Log Level Verbose");
            public static readonly AnchorLink HelpVersionCheck = new AnchorLink("WorkspaceWindow", "HelpVersionCheck", "Help › Version Check");
            public static readonly AnchorLink HelpEnterLicense = new AnchorLink("WorkspaceWindow", "HelpEnterLicense", "Help › Enter License…");
            /// <summary>
            /// The closing SectionLink entries describe the go-to-position and workspace details
            /// windows, with Related.
            /// </summary>
            public static readonly AnchorLink GoToPositionWindow = new SectionLink("WorkspaceWindow", "GoToPositionWindow", "Go to position window");
            public static readonly AnchorLink WorkspaceDetailsWindow = new SectionLink("WorkspaceWindow", "WorkspaceDetailsWindow", "Workspace details window");
            public static readonly AnchorLink Related = new SectionLink("WorkspaceWindow", "Related", "Related");
            /// <summary>
            /// This entry is not built here. It reads ObjectView.Anchors.GoToLineInVsCodeMenuItem,
            /// which runs that class's static initialization first if it has not run yet, so this
            /// field holds the same readonly value, with page key "ObjectView" rather than
            /// "WorkspaceWindow". The type is written with the SharedNavigation prefix.
            /// </summary>
            public static readonly SharedNavigation.AnchorLink GoToLineInVsCodeMenuItem = LearnPages.ObjectView.Anchors.GoToLineInVsCodeMenuItem;
        }
    }

    /// <summary>
    /// All anchors are SectionLink entries. They cover the module list's origin column, the
    /// dashboard, per-module tabs and expanders, and the settings sections named in the summary.
    /// </summary>
    public static class SolutionPage
    {
        public static readonly PageLink Link = new(
            "SolutionPage",
            "Solution page",
            "See a solution's modules, workspace health, AL settings and Git status in Prism for AL, with per-module tabs for details, launch settings, discovery, usings, usages, namespaces and translations."
        );

        public static class Anchors
        {
            public static readonly AnchorLink OriginColumn = new SectionLink("SolutionPage", "OriginColumn", "Origin column");
            public static readonly AnchorLink SolutionDashboard = new SectionLink("SolutionPage", "SolutionDashboard", "Dashboard");
            /// <summary>
            /// The id "DetailsTab" and the text "Module tab" do not match. Refer to it by field or
            /// id.
            /// </summary>
            public static readonly AnchorLink DetailsTab = new SectionLink("SolutionPage", "DetailsTab", "Module tab");
            public static readonly AnchorLink LaunchSettings = new SectionLink("SolutionPage", "LaunchSettings", "Launch Settings");
            public static readonly AnchorLink GitExpander = new SectionLink("SolutionPage", "GitExpander", "Git");
            public static readonly AnchorLink DiscoveryTab = new SectionLink("SolutionPage", "DiscoveryTab", "Discovery tab");
            /// <summary>
            /// UsingsTab and UsagesTab also exist under NamespacesPage. The page key keeps them
            /// apart.
            /// </summary>
            public static readonly AnchorLink UsingsTab = new SectionLink("SolutionPage", "UsingsTab", "Usings tab");
            public static readonly AnchorLink UsagesTab = new SectionLink("SolutionPage", "UsagesTab", "Usages tab");
            public static readonly AnchorLink NamespacesTab = new SectionLink("SolutionPage", "NamespacesTab", "Namespaces tab");
            public static readonly AnchorLink TranslationsTab = new SectionLink("SolutionPage", "TranslationsTab", "Translations tab");
            public static readonly AnchorLink ConfigurationTab = new SectionLink("SolutionPage", "ConfigurationTab", "Configuration tab");
            public static readonly AnchorLink AlSettings = new SectionLink("SolutionPage", "AlSettings", "AL Settings");
            /// <summary>
            /// The id and the text both read "Directory App Props" in different forms: no spaces in
            /// the id, spaces in the text.
            /// </summary>
            public static readonly AnchorLink DirectoryAppProps = new SectionLink("SolutionPage", "DirectoryAppProps", "Directory App Props");
            public static readonly AnchorLink Related = new SectionLink("SolutionPage", "Related", "Related");
        }
    }

    /// <summary>
    /// The three anchors are AnchorLink values for controls, and there is no Related entry, unlike
    /// most pages.
    /// </summary>
    public static class ObjectsPage
    {
        /// <summary>
        /// The summary names the objects panel and the outline, which have their own page classes,
        /// ObjectsPanel and OutlinePanel.
        /// </summary>
        public static readonly PageLink Link = new(
            "ObjectsPage",
            "Objects page",
            "The Prism for AL Objects page brings together the objects panel, view selector, outline, navigation history, namespace display and translation language."
        );

        public static class Anchors
        {
            public static readonly AnchorLink NavigationArrows = new AnchorLink("ObjectsPage", "NavigationArrows", "Navigation arrows");
            public static readonly AnchorLink ViewSelectorButtons = new AnchorLink("ObjectsPage", "ViewSelectorButtons", "View selector buttons");
            public static readonly AnchorLink LanguageSelector = new AnchorLink("ObjectsPage", "LanguageSelector", "Language selector");
        }
    }

    /// <summary>
    /// The anchors cover rows, browsing, searching, filter status, two popups, expanded view,
    /// context menus, two menu items, what is remembered and two task sections, then Related.
    /// </summary>
    public static class ObjectsPanel
    {
        public static readonly PageLink Link = new(
            "ObjectsPanel",
            "Objects panel",
            "Find AL objects in the Prism for AL objects panel: group by module, namespace, folder or type, search by name, number, namespace or folder, filter by type, bookmark or ObsoleteState, and show details in columns."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Rows = new SectionLink("ObjectsPanel", "Rows", "Rows");
            public static readonly AnchorLink Browsing = new SectionLink("ObjectsPanel", "Browsing", "Browsing");
            public static readonly AnchorLink Searching = new SectionLink("ObjectsPanel", "Searching", "Searching");
            /// <summary>
            /// "N" and "M" in the text are literal letters. No value is formatted into these
            /// strings anywhere in this file.
            /// </summary>
            public static readonly AnchorLink FilterStatus = new SectionLink("ObjectsPanel", "FilterStatus", "Showing N of M and Clear filter");
            /// <summary>
            /// The ids end in "Dialogue" while the texts say "popup". The second one is "Group by
            /// popup" though its id names settings.
            /// </summary>
            public static readonly AnchorLink ObjectsPanelFilterDialogue = new SectionLink("ObjectsPanel", "ObjectsPanelFilterDialogue", "Filter popup");
            public static readonly AnchorLink ObjectsPanelSettingsDialogue = new SectionLink("ObjectsPanel", "ObjectsPanelSettingsDialogue", "Group by popup");
            public static readonly AnchorLink ExpandedView = new SectionLink("ObjectsPanel", "ExpandedView", "Expanded view");
            public static readonly AnchorLink ModuleContextMenu = new SectionLink("ObjectsPanel", "ModuleContextMenu", "Module context menu");
            public static readonly AnchorLink GroupContextMenu = new SectionLink("ObjectsPanel", "GroupContextMenu", "Namespace and folder context menu");
            public static readonly AnchorLink ObjectContextMenu = new SectionLink("ObjectsPanel", "ObjectContextMenu", "Object context menu");
            /// <summary>
            /// Two AnchorLink entries for menu items sit among SectionLink entries, after
            /// ObjectContextMenu.
            /// </summary>
            public static readonly AnchorLink FindBuiltInFunctionUsagesMenuItem = new AnchorLink("ObjectsPanel", "FindBuiltInFunctionUsagesMenuItem", "Find Built-in Function Usages…");
            public static readonly AnchorLink GoToObjectInVsCodeMenuItem = new AnchorLink("ObjectsPanel", "GoToObjectInVsCodeMenuItem", "Go To Object Definition in Visual Studio Code");
            public static readonly AnchorLink WhatPrismRemembers = new SectionLink("ObjectsPanel", "WhatPrismRemembers", "What Prism remembers");
            public static readonly AnchorLink BrowseANamespace = new SectionLink("ObjectsPanel", "BrowseANamespace", "Browse the objects of one namespace");
            public static readonly AnchorLink ListPagesWithSourceTables = new SectionLink("ObjectsPanel", "ListPagesWithSourceTables", "List pages with their source tables");
            public static readonly AnchorLink Related = new SectionLink("ObjectsPanel", "Related", "Related");
        }
    }

    /// <summary>
    /// Every anchor is a SectionLink. The list follows the summary: search, selection, menus,
    /// filters, presets, node types, access, extension changes, display and search syntax, then
    /// task sections and Related.
    /// </summary>
    public static class OutlinePanel
    {
        public static readonly PageLink Link = new(
            "OutlinePanel",
            "Outline panel",
            "Navigate an AL object's declarations in the Prism for AL outline, with search, presets, node types, procedure access and display options remembered per object type."
        );

        public static class Anchors
        {
            /// <summary>
            /// As on the objects panel, "X" and "Y" in the text are literal letters, not slots
            /// filled by code here.
            /// </summary>
            public static readonly AnchorLink Search = new SectionLink("OutlinePanel", "Search", "Search and Showing X of Y");
            public static readonly AnchorLink PinnedRows = new SectionLink("OutlinePanel", "PinnedRows", "Selection and pinned rows");
            public static readonly AnchorLink ContextMenus = new SectionLink("OutlinePanel", "ContextMenus", "Context menus");
            public static readonly AnchorLink FilterDialogue = new SectionLink("OutlinePanel", "FilterDialogue", "Filter and display");
            public static readonly AnchorLink Presets = new SectionLink("OutlinePanel", "Presets", "Presets");
            public static readonly AnchorLink NodeTypes = new SectionLink("OutlinePanel", "NodeTypes", "Node types");
            public static readonly AnchorLink AccessAndObsolete = new SectionLink("OutlinePanel", "AccessAndObsolete", "Procedure access and obsolete members");
            public static readonly AnchorLink ExtensionChanges = new SectionLink("OutlinePanel", "ExtensionChanges", "Only changes from extensions");
            /// <summary>
            /// The id "SettingsDialogue" and the text "Display and search syntax" differ.
            /// </summary>
            public static readonly AnchorLink SettingsDialogue = new SectionLink("OutlinePanel", "SettingsDialogue", "Display and search syntax");
            /// <summary>
            /// The id "RememberedFilters" has the text "What Prism remembers", the same text as
            /// ObjectsPanel.Anchors.WhatPrismRemembers under a different id and key.
            /// </summary>
            public static readonly AnchorLink RememberedFilters = new SectionLink("OutlinePanel", "RememberedFilters", "What Prism remembers");
            public static readonly AnchorLink OverloadedProcedures = new SectionLink("OutlinePanel", "OverloadedProcedures", "Overloaded procedures");
            public static readonly AnchorLink ShowFieldsOnly = new SectionLink("OutlinePanel", "ShowFieldsOnly", "Show only the fields of a table");
            public static readonly AnchorLink ShowApiSurface = new SectionLink("OutlinePanel", "ShowApiSurface", "See what a codeunit offers other objects");
            public static readonly AnchorLink Related = new SectionLink("OutlinePanel", "Related", "Related");
        }
    }

    /// <summary>
    /// SectionLink headings come first and Related is not last: a blank line separates them from a
    /// block of AnchorLink menu items. One of those items, GoToLineInVsCodeMenuItem, is also read
    /// by WorkspaceWindow.Anchors.
    /// </summary>
    public static class ObjectView
    {
        public static readonly PageLink Link = new(
            "ObjectView",
            "Object view",
            "The Prism for AL object view shows an AL object with semantic coloring, immediate insights, event markers, inlined XLIFF translations and context menus on every declaration."
        );

        public static class Anchors
        {
            /// <summary>
            /// The first anchors match the summary's topics: coloring, immediate insights and event
            /// markers. The inlined translations anchor comes further down.
            /// </summary>
            public static readonly AnchorLink SemanticColoring = new SectionLink("ObjectView", "SemanticColoring", "Semantic coloring");
            public static readonly AnchorLink ImmediateInsights = new SectionLink("ObjectView", "ImmediateInsights", "Immediate insights");
            public static readonly AnchorLink EventMarkers = new SectionLink("ObjectView", "EventMarkers", "Event publishers and subscribers");
            public static readonly AnchorLink NavigationAndHistory = new SectionLink("ObjectView", "NavigationAndHistory", "Navigation and history");
            public static readonly AnchorLink DefaultDeclarationContextMenu = new SectionLink("ObjectView", "DefaultDeclarationContextMenu", "Declaration context menu");
            public static readonly AnchorLink ProcedureContextMenu = new SectionLink("ObjectView", "ProcedureContextMenu", "Procedure context menu");
            public static readonly AnchorLink ReturnValueContextMenu = new SectionLink("ObjectView", "ReturnValueContextMenu", "Return variable context menu");
            public static readonly AnchorLink UsedGlobalVariables = new SectionLink("ObjectView", "UsedGlobalVariables", "Used global variables");
            /// <summary>
            /// The id "TransferFieldsMapping" and the text "Code call context menus" do not match.
            /// TransferFieldsWindow is a separate page class.
            /// </summary>
            public static readonly AnchorLink TransferFieldsMapping = new SectionLink("ObjectView", "TransferFieldsMapping", "Code call context menus");
            /// <summary>
            /// The id "BackgroundContextMenu" has the text "Line context menu".
            /// </summary>
            public static readonly AnchorLink BackgroundContextMenu = new SectionLink("ObjectView", "BackgroundContextMenu", "Line context menu");
            public static readonly AnchorLink CodeSectionContextMenu = new SectionLink("ObjectView", "CodeSectionContextMenu", "Code section context menu");
            public static readonly AnchorLink SelectAndCopyCode = new SectionLink("ObjectView", "SelectAndCopyCode", "Select and copy code");
            public static readonly AnchorLink InlinedXliffTranslations = new SectionLink("ObjectView", "InlinedXliffTranslations", "Inlined XLIFF translations");
            /// <summary>
            /// Related is followed by more entries here, so "last anchor" cannot be taken to mean
            /// Related on this page.
            /// </summary>
            public static readonly AnchorLink Related = new SectionLink("ObjectView", "Related", "Related");

            public static readonly AnchorLink DeclarationSectionShortcuts = new AnchorLink("ObjectView", "DeclarationSectionShortcuts", "Declaration section shortcuts");
            public static readonly AnchorLink ReachableEventPublishers = new AnchorLink("ObjectView", "ReachableEventPublishers", "Reachable event publishers");
            public static readonly AnchorLink FindUsagesMenuItem = new AnchorLink("ObjectView", "FindUsagesMenuItem", "Find Usages");
            /// <summary>
            /// This value is shared by WorkspaceWindow.Anchors.GoToLineInVsCodeMenuItem, so
            /// changing these strings changes what that field holds as well.
            /// </summary>
            public static readonly AnchorLink GoToLineInVsCodeMenuItem = new AnchorLink("ObjectView", "GoToLineInVsCodeMenuItem", "Go to Line in Visual Studio Code");
            public static readonly AnchorLink FindInboundFlowMenuItem = new AnchorLink("ObjectView", "FindInboundFlowMenuItem", "Find Inbound Flow");
            public static readonly AnchorLink FindOutboundFlowMenuItem = new AnchorLink("ObjectView", "FindOutboundFlowMenuItem", "Find Outbound Flow");
            /// <summary>
            /// ShowInbound/ShowOutboundProceduralFlowMenuItem open the graph described by the
            /// ProceduralFlowGraphWindow page. Their texts spell "Flow-Graph" with a hyphen.
            /// </summary>
            public static readonly AnchorLink ShowInboundProceduralFlowMenuItem = new AnchorLink("ObjectView", "ShowInboundProceduralFlowMenuItem", "Show Inbound Procedural Flow-Graph");
            public static readonly AnchorLink ShowOutboundProceduralFlowMenuItem = new AnchorLink("ObjectView", "ShowOutboundProceduralFlowMenuItem", "Show Outbound Procedural Flow-Graph");
            public static readonly AnchorLink FindInboundUserActionsMenuItem = new AnchorLink("ObjectView", "FindInboundUserActionsMenuItem", "Find Inbound User Actions");
            public static readonly AnchorLink FindOutboundEventPublishersMenuItem = new AnchorLink("ObjectView", "FindOutboundEventPublishersMenuItem", "Find Outbound Event Publishers");
            /// <summary>
            /// One text ends with "…" and the next has none. The ellipsis belongs to the text, not
            /// the id.
            /// </summary>
            public static readonly AnchorLink GenerateEventSubscriberCodeMenuItem = new AnchorLink("ObjectView", "GenerateEventSubscriberCodeMenuItem", "Generate Event Subscriber Code…");
            public static readonly AnchorLink CopyDefaultEventSubscriberCodeMenuItem = new AnchorLink("ObjectView", "CopyDefaultEventSubscriberCodeMenuItem", "Copy Default Event Subscriber Code to Clipboard");
            public static readonly AnchorLink FindLocalUsagesMenuItem = new AnchorLink("ObjectView", "FindLocalUsagesMenuItem", "Find Local Usages");
            public static readonly AnchorLink CopyCodeToNewWindowMenuItem = new AnchorLink("ObjectView", "CopyCodeToNewWindowMenuItem", "Copy Code to New Window");
            public static readonly AnchorLink CopyCodeToClipboardMenuItem = new AnchorLink("ObjectView", "CopyCodeToClipboardMenuItem", "Copy Code to Clipboard");
            /// <summary>
            /// The last three entries differ only by where or how code is copied: to a new window,
            /// to the clipboard, or to the clipboard without context.
            /// </summary>
            public static readonly AnchorLink CopyCodeToClipboardNoContextMenuItem = new AnchorLink("ObjectView", "CopyCodeToClipboardNoContextMenuItem", "Copy Code to Clipboard without Context");
        }
    }

    /// <summary>
    /// The anchors cover the extension's side, changed properties, moved controls, inherited
    /// procedures and the order of changes, then Related. The summary ties that order to module
    /// dependencies.
    /// </summary>
    public static class ExtendedView
    {
        public static readonly PageLink Link = new(
            "ExtendedView",
            "Extended view",
            "The Prism for AL extended view inlines items added by extensions into the base object, applied in the topological order of module dependencies."
        );

        public static class Anchors
        {
            /// <summary>
            /// The id "TheExtension" and the text "The extension's side" differ. The apostrophe is
            /// part of the text only.
            /// </summary>
            public static readonly AnchorLink TheExtension = new SectionLink("ExtendedView", "TheExtension", "The extension's side");
            public static readonly AnchorLink ChangedProperties = new SectionLink("ExtendedView", "ChangedProperties", "Changed properties and table relations");
            public static readonly AnchorLink MovedControls = new SectionLink("ExtendedView", "MovedControls", "Moved controls and actions");
            public static readonly AnchorLink InheritedProcedures = new SectionLink("ExtendedView", "InheritedProcedures", "Inherited procedures");
            public static readonly AnchorLink OrderOfChanges = new SectionLink("ExtendedView", "OrderOfChanges", "Order of changes");
            public static readonly AnchorLink Related = new SectionLink("ExtendedView", "Related", "Related");
        }
    }

    /// <summary>
    /// Three SectionLink anchors: going to a position, selecting and copying, and Related.
    /// </summary>
    public static class SourceView
    {
        /// <summary>
        /// The title here is "Source view", while the summary speaks of a Source tab.
        /// </summary>
        public static readonly PageLink Link = new(
            "SourceView",
            "Source view",
            "The Prism for AL Source tab shows an AL object as read-only text: open it, go to a declaration or a character position, and copy selected text."
        );

        public static class Anchors
        {
            /// <summary>
            /// GoToPosition here is a section of the source page, and WorkspaceWindow has
            /// GoToPositionMenuItem and GoToPositionWindow under its own key.
            /// </summary>
            public static readonly AnchorLink GoToPosition = new SectionLink("SourceView", "GoToPosition", "Go to a declaration or position");
            public static readonly AnchorLink SelectAndCopy = new SectionLink("SourceView", "SelectAndCopy", "Select and copy text");
            public static readonly AnchorLink Related = new SectionLink("SourceView", "Related", "Related");
        }
    }

    /// <summary>
    /// The key "DependencyView" and the title "Dependencies tab" differ. Row menu items are
    /// AnchorLink entries listed after the RowContextMenu heading.
    /// </summary>
    public static class DependencyView
    {
        public static readonly PageLink Link = new(
            "DependencyView",
            "Dependencies tab",
            "Switch between the objects that use the current object and those it uses in Prism for AL, filter by name, id and dependency kind, and drill into where each dependency occurs."
        );

        public static class Anchors
        {
            /// <summary>
            /// The id "Direction" and the text "Used by and Uses" differ.
            /// </summary>
            public static readonly AnchorLink Direction = new SectionLink("DependencyView", "Direction", "Used by and Uses");
            public static readonly AnchorLink Filtering = new SectionLink("DependencyView", "Filtering", "Filtering");
            public static readonly AnchorLink TheList = new SectionLink("DependencyView", "TheList", "The list");
            public static readonly AnchorLink GroupByObjectType = new SectionLink("DependencyView", "GroupByObjectType", "Group by object type");
            public static readonly AnchorLink DependencyKinds = new SectionLink("DependencyView", "DependencyKinds", "Kinds of dependency");
            public static readonly AnchorLink RowContextMenu = new SectionLink("DependencyView", "RowContextMenu", "Opening objects and the row menu");
            /// <summary>
            /// The five row menu entries carry the exact menu wording in their texts, including the
            /// "…" endings where a text has them.
            /// </summary>
            public static readonly AnchorLink RowMenuShowWhereItUses = new AnchorLink("DependencyView", "RowMenuShowWhereItUses", "Show where it uses this object…");
            public static readonly AnchorLink RowMenuShowWhereThisUses = new AnchorLink("DependencyView", "RowMenuShowWhereThisUses", "Show where this object uses it…");
            public static readonly AnchorLink RowMenuGoToObject = new AnchorLink("DependencyView", "RowMenuGoToObject", "Go to object");
            public static readonly AnchorLink RowMenuFindAllUsages = new AnchorLink("DependencyView", "RowMenuFindAllUsages", "Find all usages of this object…");
            public static readonly AnchorLink RowMenuCopyPrismPath = new AnchorLink("DependencyView", "RowMenuCopyPrismPath", "Copy Prism Path to Clipboard");
            /// <summary>
            /// Task sections come after the menu items: seeing where objects depend on each other,
            /// finding a table's pages and opening in a new window.
            /// </summary>
            public static readonly AnchorLink SeeWhereObjectsDepend = new SectionLink("DependencyView", "SeeWhereObjectsDepend", "See where one object uses another");
            public static readonly AnchorLink FindPagesOfTable = new SectionLink("DependencyView", "FindPagesOfTable", "Find the pages of a table");
            /// <summary>
            /// OpenInNewWindow is a section of this page. ObjectDependencyWindow is the separate
            /// page key for that window.
            /// </summary>
            public static readonly AnchorLink OpenInNewWindow = new SectionLink("DependencyView", "OpenInNewWindow", "Open it in a new window");
            public static readonly AnchorLink Related = new SectionLink("DependencyView", "Related", "Related");
        }
    }

    /// <summary>
    /// Three SectionLink anchors: sharing a fragment, what the copy holds, and Related.
    /// </summary>
    public static class CodeFragmentWindow
    {
        public static readonly PageLink Link = new(
            "CodeFragmentWindow",
            "Code fragment window",
            "Keep or share code fragments in the Prism for AL code fragment window, with a link back to the original procedure or trigger, notes and copy to clipboard."
        );

        public static class Anchors
        {
            public static readonly AnchorLink ShareFragment = new SectionLink("CodeFragmentWindow", "ShareFragment", "Share a piece of code");
            /// <summary>
            /// The id "CopyFormat" and the text "What the copy holds" differ.
            /// </summary>
            public static readonly AnchorLink CopyFormat = new SectionLink("CodeFragmentWindow", "CopyFormat", "What the copy holds");
            public static readonly AnchorLink Related = new SectionLink("CodeFragmentWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover the event and element, options, the rec requirement, the generated source,
    /// copying without the window, and Related.
    /// </summary>
    public static class EventSubscriberSourceGenerator
    {
        public static readonly PageLink Link = new(
            "EventSubscriberSourceGenerator",
            "Event subscriber source generator",
            "Generate the AL code of an event subscriber in Prism for AL for an event, a table or page trigger event, a field or a page action, with its prefix, skip and temporary record options."
        );

        public static class Anchors
        {
            public static readonly AnchorLink EventAndElement = new SectionLink("EventSubscriberSourceGenerator", "EventAndElement", "Event and element");
            public static readonly AnchorLink Options = new SectionLink("EventSubscriberSourceGenerator", "Options", "Options");
            /// <summary>
            /// The only AnchorLink on this page, listed after the Options heading.
            /// </summary>
            public static readonly AnchorLink RecRequirement = new AnchorLink("EventSubscriberSourceGenerator", "RecRequirement", "Rec requirement");
            public static readonly AnchorLink EventSubscriberSource = new SectionLink("EventSubscriberSourceGenerator", "EventSubscriberSource", "Event subscriber source");
            /// <summary>
            /// The text matches ObjectView.Anchors.CopyDefaultEventSubscriberCodeMenuItem, the menu
            /// item that does this copy, which is keyed "ObjectView".
            /// </summary>
            public static readonly AnchorLink CopyDefaultCode = new SectionLink("EventSubscriberSourceGenerator", "CopyDefaultCode", "Copy the default code without the window");
            public static readonly AnchorLink Related = new SectionLink("EventSubscriberSourceGenerator", "Related", "Related");
        }
    }

    /// <summary>
    /// Every anchor is a SectionLink. They cover search, scope, results, type chips, preview,
    /// menus, keyboard and a task section, then Related.
    /// </summary>
    public static class FreeTextSearchWindow
    {
        public static readonly PageLink Link = new(
            "FreeTextSearchWindow",
            "Free text search window",
            "Search AL source line by line with wildcards in Prism for AL, in this object, the filtered objects or all objects, with object type chips, a code preview and copyable results."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Searching = new SectionLink("FreeTextSearchWindow", "Searching", "Searching");
            /// <summary>
            /// The text lists the three scope values "This, Filtered, All" as literal words. This
            /// file defines no such values itself.
            /// </summary>
            public static readonly AnchorLink Scope = new SectionLink("FreeTextSearchWindow", "Scope", "Scope: This, Filtered, All");
            public static readonly AnchorLink Results = new SectionLink("FreeTextSearchWindow", "Results", "Results");
            public static readonly AnchorLink TypeChips = new SectionLink("FreeTextSearchWindow", "TypeChips", "Object type chips");
            public static readonly AnchorLink Preview = new SectionLink("FreeTextSearchWindow", "Preview", "Preview");
            /// <summary>
            /// ContextMenus is also an OutlinePanel id, and Keyboard also a UniversalSearch id. The
            /// key settles which page an entry belongs to.
            /// </summary>
            public static readonly AnchorLink ContextMenus = new SectionLink("FreeTextSearchWindow", "ContextMenus", "Context menus and pins");
            public static readonly AnchorLink Keyboard = new SectionLink("FreeTextSearchWindow", "Keyboard", "Keyboard shortcuts");
            public static readonly AnchorLink FindCodeInFilteredObjects = new SectionLink("FreeTextSearchWindow", "FindCodeInFilteredObjects", "Find a code pattern in some objects");
            public static readonly AnchorLink Related = new SectionLink("FreeTextSearchWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The summary names the Ctrl+T shortcut. The anchors include syntax, results, preview,
    /// actions, keyboard, a group of task sections and Behavior, with Related last.
    /// </summary>
    public static class UniversalSearch
    {
        public static readonly PageLink Link = new(
            "UniversalSearch",
            "Universal Search",
            "Find AL objects, members, Prism Paths, commands and pages in Prism for AL from one Ctrl+T box, with filter tokens, grouping, actions and a source preview."
        );

        public static class Anchors
        {
            public static readonly AnchorLink OpeningIt = new SectionLink("UniversalSearch", "OpeningIt", "Opening Universal Search");
            /// <summary>
            /// The only AnchorLink on this page, listed after the OpeningIt heading.
            /// WorkspaceWindow has SearchEverywhere under its own key.
            /// </summary>
            public static readonly AnchorLink SearchEverywhere = new AnchorLink("UniversalSearch", "SearchEverywhere", "Search Everywhere");
            public static readonly AnchorLink SearchAndResults = new SectionLink("UniversalSearch", "SearchAndResults", "Search box and results");
            public static readonly AnchorLink BeforeYouType = new SectionLink("UniversalSearch", "BeforeYouType", "Before you type");
            public static readonly AnchorLink QuerySyntax = new SectionLink("UniversalSearch", "QuerySyntax", "Query syntax");
            public static readonly AnchorLink Prefixes = new SectionLink("UniversalSearch", "Prefixes", "Prefixes");
            /// <summary>
            /// The text says "Names, ids and types" while the id is "NamesAndIds".
            /// </summary>
            public static readonly AnchorLink NamesAndIds = new SectionLink("UniversalSearch", "NamesAndIds", "Names, ids and types");
            public static readonly AnchorLink PastedForms = new SectionLink("UniversalSearch", "PastedForms", "Pasted forms");
            public static readonly AnchorLink FilterTokens = new SectionLink("UniversalSearch", "FilterTokens", "Filter tokens");
            public static readonly AnchorLink ModesAndKinds = new SectionLink("UniversalSearch", "ModesAndKinds", "Search modes and kinds");
            public static readonly AnchorLink Results = new SectionLink("UniversalSearch", "Results", "Results and grouping");
            public static readonly AnchorLink Preview = new SectionLink("UniversalSearch", "Preview", "Preview");
            /// <summary>
            /// PreviewInsightButtons and PreviewUnusedMembers carry a Preview prefix in the id that
            /// their texts drop.
            /// </summary>
            public static readonly AnchorLink PreviewInsightButtons = new SectionLink("UniversalSearch", "PreviewInsightButtons", "Insight buttons");
            public static readonly AnchorLink PreviewUnusedMembers = new SectionLink("UniversalSearch", "PreviewUnusedMembers", "Unused members");
            public static readonly AnchorLink OpeningResults = new SectionLink("UniversalSearch", "OpeningResults", "Opening results and actions");
            public static readonly AnchorLink Pinning = new SectionLink("UniversalSearch", "Pinning", "Pinning into a window");
            public static readonly AnchorLink Keyboard = new SectionLink("UniversalSearch", "Keyboard", "Keyboard shortcuts");
            public static readonly AnchorLink StatusMessages = new SectionLink("UniversalSearch", "StatusMessages", "Status messages");
            /// <summary>
            /// The task sections start here. Each text is an instruction, such as "Open an object
            /// by name or number", not a heading name.
            /// </summary>
            public static readonly AnchorLink OpenAnObject = new SectionLink("UniversalSearch", "OpenAnObject", "Open an object by name or number");
            public static readonly AnchorLink FindAFieldByName = new SectionLink("UniversalSearch", "FindAFieldByName", "Find a field by name across tables");
            public static readonly AnchorLink FindProcedures = new SectionLink("UniversalSearch", "FindProcedures", "Find procedures by name");
            public static readonly AnchorLink FindEventPublishers = new SectionLink("UniversalSearch", "FindEventPublishers", "Find event publishers");
            public static readonly AnchorLink GoToAPrismPath = new SectionLink("UniversalSearch", "GoToAPrismPath", "Go to a Prism Path");
            public static readonly AnchorLink RunACommand = new SectionLink("UniversalSearch", "RunACommand", "Run a menu command from the keyboard");
            public static readonly AnchorLink CopyResults = new SectionLink("UniversalSearch", "CopyResults", "Copy a list of results to a spreadsheet");
            /// <summary>
            /// Behavior comes after the task sections and before Related.
            /// </summary>
            public static readonly AnchorLink Behavior = new SectionLink("UniversalSearch", "Behavior", "Behavior");
            public static readonly AnchorLink Related = new SectionLink("UniversalSearch", "Related", "Related");
        }
    }

    /// <summary>
    /// Only a Link, no Anchors class, so sections of this page cannot be addressed here.
    /// WorkspaceWindow.Anchors.ViewModuleGraph is the menu item that names it.
    /// </summary>
    public static class ModuleGraphPage
    {
        public static readonly PageLink Link = new(
            "ModuleGraphPage",
            "Module graph page",
            "Visualize a workspace's module dependencies as a graph in Prism for AL, with layout options and annotations for degree, location and version constraints."
        );
    }

    /// <summary>
    /// Two anchors: Errors and Related. The id "Errors" has the longer text "Files with errors".
    /// </summary>
    public static class DiscoveryPage
    {
        /// <summary>
        /// The summary mentions app.json and .app files. These are literal file names in the text;
        /// no path is built from them here.
        /// </summary>
        public static readonly PageLink Link = new(
            "DiscoveryPage",
            "Discovery page",
            "See which app.json and .app package files Prism for AL considered while loading a workspace, which were included or ignored, and which failed and why."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Errors = new SectionLink("DiscoveryPage", "Errors", "Files with errors");
            public static readonly AnchorLink Related = new SectionLink("DiscoveryPage", "Related", "Related");
        }
    }

    /// <summary>
    /// Four tab anchors and Related. The tab ids repeat ids used on SolutionPage and are told apart
    /// by the "NamespacesPage" key.
    /// </summary>
    public static class NamespacesPage
    {
        public static readonly PageLink Link = new(
            "NamespacesPage",
            "Namespaces page",
            "Explore AL namespaces in Prism for AL: each namespace's objects and metrics, and which namespaces it uses or is used by, with the evidence."
        );

        public static class Anchors
        {
            public static readonly AnchorLink MetricsTab = new SectionLink("NamespacesPage", "MetricsTab", "Metrics tab");
            public static readonly AnchorLink ObjectsTab = new SectionLink("NamespacesPage", "ObjectsTab", "Objects tab");
            public static readonly AnchorLink UsingsTab = new SectionLink("NamespacesPage", "UsingsTab", "Usings tab");
            public static readonly AnchorLink UsagesTab = new SectionLink("NamespacesPage", "UsagesTab", "Usages tab");
            public static readonly AnchorLink Related = new SectionLink("NamespacesPage", "Related", "Related");
        }
    }

    /// <summary>
    /// Only Related is anchored. The key is the longest in this catalogue to repeat on every line
    /// of an Anchors class.
    /// </summary>
    public static class NamespaceUsageDetailsWindow
    {
        public static readonly PageLink Link = new(
            "NamespaceUsageDetailsWindow",
            "Namespace usage details window",
            "See the evidence for a dependency between two AL namespaces in Prism for AL, as pairs of source and target objects, and find each usage."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Related = new SectionLink("NamespaceUsageDetailsWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The summary lists five reports, and CommandLineInterface has a section per report under its
    /// own key. This page's anchors cover which reports are available, how to run them, and the
    /// unavailable case.
    /// </summary>
    public static class ReportsPage
    {
        public static readonly PageLink Link = new(
            "ReportsPage",
            "Reports page",
            "Run Prism for AL reports on a workspace: solution metrics, object dependencies, unreferenced objects, OnPrem usages and parse errors."
        );

        public static class Anchors
        {
            public static readonly AnchorLink AvailableReports = new SectionLink("ReportsPage", "AvailableReports", "Available reports");
            public static readonly AnchorLink RunReports = new SectionLink("ReportsPage", "RunReports", "Run reports");
            public static readonly AnchorLink UnavailableReports = new SectionLink("ReportsPage", "UnavailableReports", "When a report is unavailable");
            public static readonly AnchorLink Related = new SectionLink("ReportsPage", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover status, starting and stopping, graph detail and metrics, then Related.
    /// </summary>
    public static class CodeGraphPage
    {
        public static readonly PageLink Link = new(
            "CodeGraphPage",
            "Code graph page",
            "Start or stop the Prism for AL code graph that features such as immediate insights need, follow its progress, and see its graph detail and metrics."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Status = new SectionLink("CodeGraphPage", "Status", "Status");
            public static readonly AnchorLink StartAndStop = new SectionLink("CodeGraphPage", "StartAndStop", "Start and stop the code graph");
            /// <summary>
            /// The text "Graph detail" is also the text of HomePage.Anchors.FullGraphCheckbox, so
            /// the text does not identify the entry.
            /// </summary>
            public static readonly AnchorLink GraphDetail = new SectionLink("CodeGraphPage", "GraphDetail", "Graph detail");
            public static readonly AnchorLink Metrics = new SectionLink("CodeGraphPage", "Metrics", "Metrics");
            public static readonly AnchorLink Related = new SectionLink("CodeGraphPage", "Related", "Related");
        }
    }

    /// <summary>
    /// Distinct from the McpServer page further down. This key is "McpServerPage", and its anchors
    /// cover the port, the configuration popup, capabilities and tools.
    /// </summary>
    public static class McpServerPage
    {
        public static readonly PageLink Link = new(
            "McpServerPage",
            "MCP Server page",
            "The MCP Server page of the workspace window: run Prism's HTTP MCP server for the open workspace and copy the configuration your agent needs."
        );

        public static class Anchors
        {
            /// <summary>
            /// The text names port, status and heartbeat, more than the id "PortAndStatus" states.
            /// </summary>
            public static readonly AnchorLink PortAndStatus = new SectionLink("McpServerPage", "PortAndStatus", "Port, status and heartbeat");
            /// <summary>
            /// The text quotes the file name "mcp.json" literally.
            /// </summary>
            public static readonly AnchorLink ConfigPopup = new SectionLink("McpServerPage", "ConfigPopup", "The mcp.json popup");
            public static readonly AnchorLink PageSections = new SectionLink("McpServerPage", "PageSections", "Capabilities and command lines");
            public static readonly AnchorLink Tools = new SectionLink("McpServerPage", "Tools", "Tools and resources");
            public static readonly AnchorLink Related = new SectionLink("McpServerPage", "Related", "Related");
        }
    }

    /// <summary>
    /// Three SectionLink anchors: a file menu, an object menu, and Related.
    /// </summary>
    public static class FileExplorerWindow
    {
        public static readonly PageLink Link = new(
            "FileExplorerWindow",
            "File explorer window",
            "Browse the files that make up a Prism for AL workspace, from cached packages to .al files and the objects in them, with file and object context menus."
        );

        public static class Anchors
        {
            public static readonly AnchorLink FileContextMenu = new SectionLink("FileExplorerWindow", "FileContextMenu", "File context menu");
            /// <summary>
            /// The id starts with "AlObject", while the text writes "AL object".
            /// </summary>
            public static readonly AnchorLink AlObjectContextMenu = new SectionLink("FileExplorerWindow", "AlObjectContextMenu", "AL object context menu");
            public static readonly AnchorLink Related = new SectionLink("FileExplorerWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The four tab anchors match the error kinds in the summary, followed by copying details and
    /// Related.
    /// </summary>
    public static class DiagnosticsPage
    {
        public static readonly PageLink Link = new(
            "DiagnosticsPage",
            "Diagnostics page",
            "Review the module, compilation unit and code graph errors Prism for AL found while loading a workspace or building the code graph, and copy the details."
        );

        public static class Anchors
        {
            public static readonly AnchorLink OverviewTab = new SectionLink("DiagnosticsPage", "OverviewTab", "Overview tab");
            public static readonly AnchorLink ModulesTab = new SectionLink("DiagnosticsPage", "ModulesTab", "Modules tab");
            public static readonly AnchorLink CompilationUnitsTab = new SectionLink("DiagnosticsPage", "CompilationUnitsTab", "Compilation units tab");
            /// <summary>
            /// The text writes "CodeGraph" as one word, while the other tab texts use separate
            /// words such as "Compilation units tab".
            /// </summary>
            public static readonly AnchorLink CodeGraphTab = new SectionLink("DiagnosticsPage", "CodeGraphTab", "CodeGraph tab");
            public static readonly AnchorLink CopyDiagnosticInfo = new SectionLink("DiagnosticsPage", "CopyDiagnosticInfo", "Copy an error's details");
            public static readonly AnchorLink Related = new SectionLink("DiagnosticsPage", "Related", "Related");
        }
    }

    /// <summary>
    /// Three anchors: method groups, one task section and Related.
    /// </summary>
    public static class BuiltInFunctionUsagesWindow
    {
        public static readonly PageLink Link = new(
            "BuiltInFunctionUsagesWindow",
            "Built-in function usages window",
            "Find where selected built-in methods are called on an object in Prism for AL, with table methods grouped by Read, Insert, Modify and Delete."
        );

        public static class Anchors
        {
            /// <summary>
            /// The id "Groups" has the text "Method groups". The summary names four groups: Read,
            /// Insert, Modify and Delete.
            /// </summary>
            public static readonly AnchorLink Groups = new SectionLink("BuiltInFunctionUsagesWindow", "Groups", "Method groups");
            public static readonly AnchorLink FindWhereATableIsWritten = new SectionLink("BuiltInFunctionUsagesWindow", "FindWhereATableIsWritten", "Find where a table is written");
            public static readonly AnchorLink Related = new SectionLink("BuiltInFunctionUsagesWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Results, menu and two filters come before a task section, two copy anchors and Related.
    /// </summary>
    public static class UsagesWindow
    {
        public static readonly PageLink Link = new(
            "UsagesWindow",
            "Usages window",
            "Find usages of an AL declaration in Prism for AL, with grouped results, pinning, text filters, and filters for field assignment and temporary records."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Results = new SectionLink("UsagesWindow", "Results", "Results");
            public static readonly AnchorLink RowContextMenu = new SectionLink("UsagesWindow", "RowContextMenu", "Row context menu");
            /// <summary>
            /// The id doubles the word, "FieldFilterFilter", while the text is "Field filter".
            /// References must use the doubled id as written.
            /// </summary>
            public static readonly AnchorLink FieldFilterFilter = new SectionLink("UsagesWindow", "FieldFilterFilter", "Field filter");
            public static readonly AnchorLink TemporaryRecordFilter = new SectionLink("UsagesWindow", "TemporaryRecordFilter", "Temporary record filter");
            public static readonly AnchorLink FindWhereAFieldIsWritten = new SectionLink("UsagesWindow", "FindWhereAFieldIsWritten", "Find where a field is written");
            /// <summary>
            /// SharingResults is the heading "Copy the results". The AnchorLink CopyToClipboard
            /// after it names the button, and UsingPrismForAL has its own CopyToClipboard under a
            /// different key.
            /// </summary>
            public static readonly AnchorLink SharingResults = new SectionLink("UsagesWindow", "SharingResults", "Copy the results");
            public static readonly AnchorLink CopyToClipboard = new AnchorLink("UsagesWindow", "CopyToClipboard", "Copy results to Clipboard");
            public static readonly AnchorLink Related = new SectionLink("UsagesWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Two anchors and no Related entry. ShortestPath is a SectionLink and FlowFilterDropDown an
    /// AnchorLink.
    /// </summary>
    public static class FlowsWindow
    {
        public static readonly PageLink Link = new(
            "FlowsWindow",
            "Flows window",
            "Explore inbound and outbound flows in the Prism for AL Flows window, filter to user actions, event publishers or RIMD operations, and find shortest paths."
        );

        public static class Anchors
        {
            public static readonly AnchorLink ShortestPath = new SectionLink("FlowsWindow", "ShortestPath", "Shortest path");
            /// <summary>
            /// The id capitalizes "DropDown" while the text writes "dropdown".
            /// </summary>
            public static readonly AnchorLink FlowFilterDropDown = new AnchorLink("FlowsWindow", "FlowFilterDropDown", "Flow filter dropdown");
        }
    }

    /// <summary>
    /// ShowOptions, LayoutOptions, NodeContextMenu and SaveTheGraph also appear as ids under
    /// ExploreTableRelationsWindow. Only the page key separates them.
    /// </summary>
    public static class ProceduralFlowGraphWindow
    {
        public static readonly PageLink Link = new(
            "ProceduralFlowGraphWindow",
            "Procedural flow graph window",
            "Visualize the inbound or outbound procedural flow of a procedure or trigger in Prism for AL as a graph you can search, lay out and save as a PNG."
        );

        public static class Anchors
        {
            public static readonly AnchorLink ShowOptions = new SectionLink("ProceduralFlowGraphWindow", "ShowOptions", "Show options");
            public static readonly AnchorLink LayoutOptions = new SectionLink("ProceduralFlowGraphWindow", "LayoutOptions", "Layout options");
            public static readonly AnchorLink NodeContextMenu = new SectionLink("ProceduralFlowGraphWindow", "NodeContextMenu", "Node context menu");
            /// <summary>
            /// The id "HighlightPartsOfTheGraph" and its text say the same thing in the same words.
            /// </summary>
            public static readonly AnchorLink HighlightPartsOfTheGraph = new SectionLink("ProceduralFlowGraphWindow", "HighlightPartsOfTheGraph", "Highlight parts of the graph");
            public static readonly AnchorLink SaveTheGraph = new SectionLink("ProceduralFlowGraphWindow", "SaveTheGraph", "Save the graph");
            public static readonly AnchorLink Related = new SectionLink("ProceduralFlowGraphWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover toolbar, cards, options, three menus, the table picker, two task sections,
    /// saving, and Related.
    /// </summary>
    public static class ExploreTableRelationsWindow
    {
        public static readonly PageLink Link = new(
            "ExploreTableRelationsWindow",
            "Explore table relations window",
            "Explore a table's relations in Prism for AL as a diagram, adding inbound and outbound related tables step by step, and save it as a PNG."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Toolbar = new SectionLink("ExploreTableRelationsWindow", "Toolbar", "Toolbar");
            public static readonly AnchorLink TableCards = new SectionLink("ExploreTableRelationsWindow", "TableCards", "Table cards");
            public static readonly AnchorLink ShowOptions = new SectionLink("ExploreTableRelationsWindow", "ShowOptions", "Show options");
            public static readonly AnchorLink LayoutOptions = new SectionLink("ExploreTableRelationsWindow", "LayoutOptions", "Layout options");
            /// <summary>
            /// The id says "Node" while the text says "Card". The same id under
            /// ProceduralFlowGraphWindow has the text "Node context menu".
            /// </summary>
            public static readonly AnchorLink NodeContextMenu = new SectionLink("ExploreTableRelationsWindow", "NodeContextMenu", "Card context menu");
            public static readonly AnchorLink EdgeContextMenu = new SectionLink("ExploreTableRelationsWindow", "EdgeContextMenu", "Relation context menu");
            /// <summary>
            /// The id "SelectedNodeContextMenu" has the text "Objects panel", which matches neither
            /// the id nor the ObjectsPanel page key.
            /// </summary>
            public static readonly AnchorLink SelectedNodeContextMenu = new SectionLink("ExploreTableRelationsWindow", "SelectedNodeContextMenu", "Objects panel");
            public static readonly AnchorLink TablePicker = new SectionLink("ExploreTableRelationsWindow", "TablePicker", "Choosing related tables");
            public static readonly AnchorLink FindTheCodeBehindARelation = new SectionLink("ExploreTableRelationsWindow", "FindTheCodeBehindARelation", "Find the code behind a relation");
            public static readonly AnchorLink KeepTheGraphReadable = new SectionLink("ExploreTableRelationsWindow", "KeepTheGraphReadable", "Keep the graph readable");
            public static readonly AnchorLink SaveTheGraph = new SectionLink("ExploreTableRelationsWindow", "SaveTheGraph", "Save the graph");
            public static readonly AnchorLink Related = new SectionLink("ExploreTableRelationsWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Two anchors: the object header and Related. The summary names Ctrl+Shift+D as one way to
    /// open it.
    /// </summary>
    public static class ObjectDependencyWindow
    {
        /// <summary>
        /// The title says "Object dependencies window" while the key is "ObjectDependencyWindow",
        /// singular.
        /// </summary>
        public static readonly PageLink Link = new(
            "ObjectDependencyWindow",
            "Object dependencies window",
            "Open the Prism for AL Dependencies tab of the current object in a window of its own, from the tab's menu, the View menu or Ctrl+Shift+D."
        );

        public static class Anchors
        {
            public static readonly AnchorLink ObjectHeader = new SectionLink("ObjectDependencyWindow", "ObjectHeader", "Object header");
            public static readonly AnchorLink Related = new SectionLink("ObjectDependencyWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover choosing the source table, the two tables, mapping icons, filters, a task
    /// section and Related.
    /// </summary>
    public static class TransferFieldsWindow
    {
        /// <summary>
        /// The summary says fields are matched by field number across every extension in the
        /// workspace. That is text for readers; no matching happens in this file.
        /// </summary>
        public static readonly PageLink Link = new(
            "TransferFieldsWindow",
            "Transfer fields window",
            "View the TransferFields mapping between two tables in Prism for AL, matched by field number and including fields from every extension in the workspace."
        );

        public static class Anchors
        {
            public static readonly AnchorLink SelectSourceTable = new SectionLink("TransferFieldsWindow", "SelectSourceTable", "Select source table");
            public static readonly AnchorLink Tables = new SectionLink("TransferFieldsWindow", "Tables", "Source and target tables");
            public static readonly AnchorLink Icons = new SectionLink("TransferFieldsWindow", "Icons", "Mapping icons");
            public static readonly AnchorLink Filters = new SectionLink("TransferFieldsWindow", "Filters", "Filters");
            public static readonly AnchorLink CheckATransferFields = new SectionLink("TransferFieldsWindow", "CheckATransferFields", "Check a TransferFields before adding a field");
            public static readonly AnchorLink Related = new SectionLink("TransferFieldsWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// Three anchors: operation columns, a table menu and Related. The key begins "Rimd", like the
    /// Glossary id.
    /// </summary>
    public static class RimdOverviewWindow
    {
        public static readonly PageLink Link = new(
            "RimdOverviewWindow",
            "RIMD overview window",
            "View which tables a procedure or trigger reads, inserts, modifies or deletes in Prism for AL."
        );

        public static class Anchors
        {
            /// <summary>
            /// The id "Columns" has the text "Operation columns". The operations are the read,
            /// insert, modify and delete named in the summary.
            /// </summary>
            public static readonly AnchorLink Columns = new SectionLink("RimdOverviewWindow", "Columns", "Operation columns");
            public static readonly AnchorLink TableContextMenu = new SectionLink("RimdOverviewWindow", "TableContextMenu", "Table context menu");
            public static readonly AnchorLink Related = new SectionLink("RimdOverviewWindow", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover install, commands, one AnchorLink for a command, the MCP server, settings,
    /// and Related.
    /// </summary>
    public static class PrismForALConnector
    {
        public static readonly PageLink Link = new(
            "PrismForALConnector",
            "Prism for AL Connector",
            "Install Prism for AL Connector for Visual Studio Code to jump from any line of AL code to Prism, and to give GitHub Copilot agent mode Prism's MCP server."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Install = new SectionLink("PrismForALConnector", "Install", "Install");
            /// <summary>
            /// The id "ViewInPrismForAL" has the text "Commands". The AnchorLink after it names one
            /// of those commands.
            /// </summary>
            public static readonly AnchorLink ViewInPrismForAL = new SectionLink("PrismForALConnector", "ViewInPrismForAL", "Commands");
            public static readonly AnchorLink OpenWorkspace = new AnchorLink("PrismForALConnector", "OpenWorkspace", "Open workspace in Prism for AL");
            /// <summary>
            /// "McpServer" is also an id under Glossary and Troubleshooting and the key of a page
            /// class below. This one is keyed "PrismForALConnector".
            /// </summary>
            public static readonly AnchorLink McpServer = new SectionLink("PrismForALConnector", "McpServer", "MCP server");
            public static readonly AnchorLink Settings = new SectionLink("PrismForALConnector", "Settings", "Settings");
            public static readonly AnchorLink Related = new SectionLink("PrismForALConnector", "Related", "Related");
        }
    }

    /// <summary>
    /// The key string "FullSolutionDownload" is also an anchor id under Glossary. There it is the
    /// second argument, here the first.
    /// </summary>
    public static class FullSolutionDownload
    {
        public static readonly PageLink Link = new(
            "FullSolutionDownload",
            "Full Solution Download",
            "Download all apps from a Business Central sandbox with Visual Studio Code using the Full Solution Download app, then open them in Prism for AL."
        );

        public static class Anchors
        {
            /// <summary>
            /// "Install" is also an id under PrismForALConnector. The text "Install the app" and
            /// the "FullSolutionDownload" key separate it.
            /// </summary>
            public static readonly AnchorLink Install = new SectionLink("FullSolutionDownload", "Install", "Install the app");
            public static readonly AnchorLink DownloadFullSolution = new SectionLink("FullSolutionDownload", "DownloadFullSolution", "Download a full solution");
            public static readonly AnchorLink Related = new SectionLink("FullSolutionDownload", "Related", "Related");
        }
    }

    /// <summary>
    /// Keyed "McpServer", unlike McpServerPage. The anchors are about getting an agent started,
    /// instructing it and what it can ask.
    /// </summary>
    public static class McpServer
    {
        public static readonly PageLink Link = new(
            "McpServer",
            "MCP server",
            "Connect an AI coding agent to Prism for AL over MCP, tell it to use Prism, and the questions it can answer."
        );

        public static class Anchors
        {
            public static readonly AnchorLink GetStarted = new SectionLink("McpServer", "GetStarted", "Get started with an agent");
            /// <summary>
            /// The id "InstructYourAgent" and the text "Tell your agent to use Prism" differ in
            /// wording.
            /// </summary>
            public static readonly AnchorLink InstructYourAgent = new SectionLink("McpServer", "InstructYourAgent", "Tell your agent to use Prism");
            public static readonly AnchorLink FirstQuestions = new SectionLink("McpServer", "FirstQuestions", "What you can ask");
            public static readonly AnchorLink Related = new SectionLink("McpServer", "Related", "Related");
        }
    }

    /// <summary>
    /// The anchors cover workspaces, the report command, one section per report, license commands,
    /// the cache, the open command, the server commands and exit codes, then Related.
    /// </summary>
    public static class CommandLineInterface
    {
        /// <summary>
        /// The summary names the command "prism-al" literally.
        /// Troubleshooting.Anchors.CommandNotRecognized quotes the same name in its text.
        /// </summary>
        public static readonly PageLink Link = new(
            "CommandLineInterface",
            "Command-line interface",
            "Run Prism for AL from the command line with prism-al: reports, license status and installation, the package cache, the open command and the MCP server, with every option and exit code."
        );

        public static class Anchors
        {
            public static readonly AnchorLink Workspaces = new SectionLink("CommandLineInterface", "Workspaces", "Help and workspaces");
            public static readonly AnchorLink ReportOptions = new SectionLink("CommandLineInterface", "ReportOptions", "Report command");
            /// <summary>
            /// The five report sections match the report list in the ReportsPage summary, each
            /// under this page's own key.
            /// </summary>
            public static readonly AnchorLink SolutionMetricsReport = new SectionLink("CommandLineInterface", "SolutionMetricsReport", "Solution metrics report");
            public static readonly AnchorLink ObjectDependenciesReport = new SectionLink("CommandLineInterface", "ObjectDependenciesReport", "Object dependencies report");
            public static readonly AnchorLink UnreferencedObjectsReport = new SectionLink("CommandLineInterface", "UnreferencedObjectsReport", "Unreferenced objects report");
            public static readonly AnchorLink OnPremUsagesReport = new SectionLink("CommandLineInterface", "OnPremUsagesReport", "OnPrem usages report");
            public static readonly AnchorLink ParseErrorsReport = new SectionLink("CommandLineInterface", "ParseErrorsReport", "Parse errors report");
            public static readonly AnchorLink LicenseCommand = new SectionLink("CommandLineInterface", "LicenseCommand", "License command");
            public static readonly AnchorLink LicenseInstallCommand = new SectionLink("CommandLineInterface", "LicenseInstallCommand", "License install command");
            public static readonly AnchorLink PackageCacheCommand = new SectionLink("CommandLineInterface", "PackageCacheCommand", "Package cache command");
            public static readonly AnchorLink OpenCommand = new SectionLink("CommandLineInterface", "OpenCommand", "Open command");
            public static readonly AnchorLink McpServerCommands = new SectionLink("CommandLineInterface", "McpServerCommands", "MCP server commands");
            /// <summary>
            /// ExitCodes is the last section before Related. No exit code values are defined in
            /// this file.
            /// </summary>
            public static readonly AnchorLink ExitCodes = new SectionLink("CommandLineInterface", "ExitCodes", "Exit codes");
            public static readonly AnchorLink Related = new SectionLink("CommandLineInterface", "Related", "Related");
        }
    }

    /// <summary>
    /// The title "What Prism sends, and where" does not resemble the key "DataFlows". References
    /// use the key.
    /// </summary>
    public static class DataFlows
    {
        public static readonly PageLink Link = new(
            "DataFlows",
            "What Prism sends, and where",
            "Every flow of data between Prism for AL and anything outside it: what reaches Vallavan, Microsoft, your Business Central and your AI provider, and what you control."
        );

        public static class Anchors
        {
            /// <summary>
            /// The id "WhatYouControl" matches its text except for spacing and case.
            /// </summary>
            public static readonly AnchorLink WhatYouControl = new SectionLink("DataFlows", "WhatYouControl", "What you control");
            public static readonly AnchorLink Related = new SectionLink("DataFlows", "Related", "Related");
        }
    }

    /// <summary>
    /// SectionLink headings for each problem area are followed by AnchorLink entries. The
    /// Configuration heading is followed by configuration entries, and the McpServer heading by
    /// entries whose texts quote literal error names.
    /// </summary>
    public static class Troubleshooting
    {
        public static readonly PageLink Link = new(
            "Troubleshooting",
            "Troubleshooting",
            "Fix common Prism for AL problems: unresolved modules, ignored packages, parse errors, opening from Business Central, navigation, the license and the MCP server."
        );

        public static class Anchors
        {
            /// <summary>
            /// The problem areas start with modules, packages and parse errors, then opening from
            /// Business Central and sign-in.
            /// </summary>
            public static readonly AnchorLink UnresolvedModules = new SectionLink("Troubleshooting", "UnresolvedModules", "Unresolved modules");
            public static readonly AnchorLink PackagesIgnored = new SectionLink("Troubleshooting", "PackagesIgnored", "Packages ignored when opening folder");
            public static readonly AnchorLink ParseErrors = new SectionLink("Troubleshooting", "ParseErrors", "Parse errors");
            /// <summary>
            /// The text "Open from BC" is the same text as
            /// OpenFromBcWindow.Anchors.ReDownloadConfirmation. Texts are not unique across pages.
            /// </summary>
            public static readonly AnchorLink OpenFromBC = new SectionLink("Troubleshooting", "OpenFromBC", "Open from BC");
            public static readonly AnchorLink EntraSignIn = new SectionLink("Troubleshooting", "EntraSignIn", "Entra ID sign-in");
            public static readonly AnchorLink EntraIdCustomerAdminConsent = new AnchorLink("Troubleshooting", "EntraIdCustomerAdminConsent", "");
            /// <summary>
            /// OnPremConnectionErrors and OnlineConnectionErrors split connection errors by
            /// deployment, and DownloadFailed covers the download step.
            /// </summary>
            public static readonly AnchorLink OnPremConnectionErrors = new SectionLink("Troubleshooting", "OnPremConnectionErrors", "On-premises connection errors");
            public static readonly AnchorLink OnlineConnectionErrors = new SectionLink("Troubleshooting", "OnlineConnectionErrors", "Online connection errors");
            public static readonly AnchorLink DownloadFailed = new SectionLink("Troubleshooting", "DownloadFailed", "Download failed");
            public static readonly AnchorLink Configuration = new SectionLink("Troubleshooting", "Configuration", "Configuration");
            public static readonly AnchorLink PowershellOdataServicesConfig = new AnchorLink("Troubleshooting", "PowershellOdataServicesConfig", "");
            public static readonly AnchorLink GetOdataConfigCode = new AnchorLink("Troubleshooting", "GetOdataConfigCode", "");
            public static readonly AnchorLink PowershellDeveloperServicesConfig = new AnchorLink("Troubleshooting", "PowershellDeveloperServicesConfig", "");
            public static readonly AnchorLink GetDeveloperConfigCode = new AnchorLink("Troubleshooting", "GetDeveloperConfigCode", "");
            public static readonly AnchorLink PowershellApiV2Config = new AnchorLink("Troubleshooting", "PowershellApiV2Config", "");
            public static readonly AnchorLink GetApiV2ConfigCode = new AnchorLink("Troubleshooting", "GetApiV2ConfigCode", "");
            /// <summary>
            /// NavigationInaccurate and InvalidLicense are standalone headings between the
            /// configuration entries and the McpServer group.
            /// </summary>
            public static readonly AnchorLink NavigationInaccurate = new SectionLink("Troubleshooting", "NavigationInaccurate", "Navigation inaccurate");
            public static readonly AnchorLink InvalidLicense = new SectionLink("Troubleshooting", "InvalidLicense", "Invalid license");
            public static readonly AnchorLink McpServer = new SectionLink("Troubleshooting", "McpServer", "MCP server");
            /// <summary>
            /// The AnchorLink entries from here on describe symptoms. The text "403 Forbidden" and
            /// the error names in later texts are plain strings that nothing checks.
            /// </summary>
            public static readonly AnchorLink CannotConnect = new AnchorLink("Troubleshooting", "CannotConnect", "The agent cannot connect");
            public static readonly AnchorLink Forbidden = new AnchorLink("Troubleshooting", "Forbidden", "The server answers 403 Forbidden");
            public static readonly AnchorLink PortInUse = new AnchorLink("Troubleshooting", "PortInUse", "The port is in use");
            /// <summary>
            /// The text quotes two error names, workspace_reloading and graph_service_loading,
            /// under the single id IndexNotReady.
            /// </summary>
            public static readonly AnchorLink IndexNotReady = new AnchorLink("Troubleshooting", "IndexNotReady", "Calls fail with workspace_reloading or graph_service_loading");
            public static readonly AnchorLink GraphNotStarted = new AnchorLink("Troubleshooting", "GraphNotStarted", "Calls fail with graph_service_unavailable");
            public static readonly AnchorLink NotLicensed = new AnchorLink("Troubleshooting", "NotLicensed", "Calls fail with feature_not_licensed");
            public static readonly AnchorLink StdioRefused = new AnchorLink("Troubleshooting", "StdioRefused", "A stdio server does not start");
            /// <summary>
            /// The text quotes the command name "prism-al", the same literal used in the
            /// CommandLineInterface summary.
            /// </summary>
            public static readonly AnchorLink CommandNotRecognized = new AnchorLink("Troubleshooting", "CommandNotRecognized", "prism-al is not recognized");
            /// <summary>
            /// The id "AgentIgnoresPrism" and the text "The agent searches the AL files" describe
            /// the same problem from two sides: the id states the cause, the text the symptom.
            /// </summary>
            public static readonly AnchorLink AgentIgnoresPrism = new AnchorLink("Troubleshooting", "AgentIgnoresPrism", "The agent searches the AL files");
        }
    }
}
