/*
 * Builds a fixed, nested catalogue of links to help pages and to spots inside them. Each page is a
 * nested static class with one PageLink, and every such class except ReferenceManual also has an
 * Anchors class of links to named spots on that page. Every link is built from the shared Learn
 * resource plus string keys and a title; page links also carry a one-sentence description. Callers
 * read entries as CalLearnPages.Page.Link or CalLearnPages.Page.Anchors.Name. All fields are
 * static readonly and are set by type initializers, so nothing can change them after they are
 * first read.
 */
namespace Vallavan.Site.SharedNavigation;

/// <summary>
/// Static, so it is never instantiated; it only groups the nested page classes. To add a page, add
/// another nested static class that copies the pattern below: a Link built from Learn, a page key,
/// a title and a description, then an optional Anchors class whose entries repeat that same page
/// key as their second argument.
/// </summary>
public static class CalLearnPages {
  /// <summary>
  /// The one resource object that every link in this class gets as its first argument, so changing
  /// this initializer changes the resource passed to all of them. Nested classes may read it even
  /// though it is private. Reading it from a nested initializer forces CalLearnPages to be
  /// initialized first, so no link is ever built with a null Learn unless Resources.CalLearn itself
  /// is null.
  /// </summary>
  private static readonly PageResource Learn = Resources.CalLearn;

  /// <summary>
  /// Five anchors, all built as SectionLink. The page key literal "GettingStarted" appears six
  /// times: once in Link and once in each anchor. The copies are separate strings, so renaming the
  /// page means editing all six by hand; the compiler will not catch a copy left behind.
  /// </summary>
  public static class GettingStarted {
    /// <summary>
    /// Target-typed new creates a PageLink from the declared field type. The arguments are
    /// resource, page key, title and description. Anchor entries use a different order: resource,
    /// page key, anchor key and title. So the third argument is a title for a page but a key for an
    /// anchor, and the two cannot be swapped between the two kinds of entry.
    /// </summary>
    public static readonly PageLink Link =
      new(Learn,
          "GettingStarted",
          "Getting started",
          "Install Prism for C/AL, activate a licence, and open your first object store: a folder of exported C/AL objects, a text file or a mirror of a NAV database.");

    /// <summary>
    /// The fields are declared as AnchorLink, but most entries are created with an explicit new
    /// SectionLink. The type has to be spelled out because a target-typed new would build a plain
    /// AnchorLink. Callers see only AnchorLink's members unless they cast.
    /// </summary>
    public static class Anchors {
      public static readonly AnchorLink DownloadAndInstall = new SectionLink(Learn, "GettingStarted", "DownloadAndInstall", "Install Prism for C/AL");
      public static readonly AnchorLink ActivateLicense = new SectionLink(Learn, "GettingStarted", "ActivateLicense", "Activate a license");
      public static readonly AnchorLink OpenYourFirstObjectStore = new SectionLink(Learn, "GettingStarted", "OpenYourFirstObjectStore", "Open your first object store");
      /// <summary>
      /// The key and the title need not share wording: the key reads "BrowseYourCode", but the
      /// title asks how to find where a field is used. Rewording the title leaves the field name
      /// and the key unchanged, so code that reads this field keeps compiling.
      /// </summary>
      public static readonly AnchorLink BrowseYourCode = new SectionLink(Learn, "GettingStarted", "BrowseYourCode", "Find where a field is used");
      public static readonly AnchorLink NextSteps = new SectionLink(Learn, "GettingStarted", "NextSteps", "Next steps");
    }
  }

  /// <summary>
  /// Ten anchors, all SectionLink and all keyed "Installation". In each entry, the key string is
  /// spelled exactly like its field name.
  /// </summary>
  public static class Installation {
    public static readonly PageLink Link =
      new(Learn,
          "Installation",
          "Installation",
          "Install Prism for C/AL on Windows or Windows Server from its MSIX package: what it installs, the command-line tool, and which NAV versions Prism for C/AL reads.");

    public static class Anchors {
      public static readonly AnchorLink InstallPrismForCAL = new SectionLink(Learn, "Installation", "InstallPrismForCAL", "Install Prism for C/AL");
      public static readonly AnchorLink WindowsServer2019And2022 = new SectionLink(Learn, "Installation", "WindowsServer2019And2022", "Install on Windows Server 2019–2022");
      public static readonly AnchorLink WindowsServer2016 = new SectionLink(Learn, "Installation", "WindowsServer2016", "Install on Windows Server 2016");
      public static readonly AnchorLink SegoeFluentIcons = new SectionLink(Learn, "Installation", "SegoeFluentIcons", "Install the Segoe Fluent Icons font");
      public static readonly AnchorLink Package = new SectionLink(Learn, "Installation", "Package", "What the package installs");
      /// <summary>
      /// The key "License" is also used by HomePage and by Troubleshooting. These are different
      /// objects because each passes its own page key as the second argument, so the shared anchor
      /// key causes no clash between the fields.
      /// </summary>
      public static readonly AnchorLink License = new SectionLink(Learn, "Installation", "License", "License");
      public static readonly AnchorLink WindowsRequirements = new SectionLink(Learn, "Installation", "WindowsRequirements", "Windows requirements");
      public static readonly AnchorLink CommandLineTool = new SectionLink(Learn, "Installation", "CommandLineTool", "Command-line tool");
      public static readonly AnchorLink NavVersions = new SectionLink(Learn, "Installation", "NavVersions", "NAV versions");
      /// <summary>
      /// "Related" is the last anchor on most pages that have an Anchors class. The same anchor key
      /// recurs under different page keys, so it is the page key and anchor key together that tell
      /// these entries apart.
      /// </summary>
      public static readonly AnchorLink Related = new SectionLink(Learn, "Installation", "Related", "Related");
    }
  }

  /// <summary>
  /// Eleven anchors, all SectionLink. The blank line after ObjectFilterSyntax starts a run made of
  /// Shortcuts followed by three narrower shortcut entries. On pages such as HomePage and
  /// SettingsPage, sub-items that follow a section are built as AnchorLink, but here they are
  /// SectionLink too, so changing the type of one entry does not change how the others in the run
  /// are built.
  /// </summary>
  public static class UsingPrismForCAL {
    public static readonly PageLink Link =
      new(Learn,
          "UsingPrismForCAL",
          "Using Prism for C/AL",
          "Working in Prism for C/AL: the dark and light themes, context menus, the object filter syntax, keyboard shortcuts, copying code and showing or hiding panels.");

    public static class Anchors {
      public static readonly AnchorLink Theme = new SectionLink(Learn, "UsingPrismForCAL", "Theme", "Dark and light theme");
      public static readonly AnchorLink ContextMenusTooltips = new SectionLink(Learn, "UsingPrismForCAL", "ContextMenusTooltips", "Context menus and tooltips");
      /// <summary>
      /// The title here is shorter than the key ("Filter syntax" against "ObjectFilterSyntax").
      /// Only the key string goes in as the anchor key; the title is a separate argument.
      /// </summary>
      public static readonly AnchorLink ObjectFilterSyntax = new SectionLink(Learn, "UsingPrismForCAL", "ObjectFilterSyntax", "Filter syntax");

      public static readonly AnchorLink Shortcuts = new SectionLink(Learn, "UsingPrismForCAL", "Shortcuts", "Keyboard shortcuts");
      /// <summary>
      /// Three entries share the word Shortcuts in their keys, each with a different prefix. Their
      /// titles ("Main window", "Workspace window", "Panels, searches and dialogs") hold no such
      /// word, so the key is the only place that links them to the Shortcuts entry above.
      /// </summary>
      public static readonly AnchorLink MainWindowShortcuts = new SectionLink(Learn, "UsingPrismForCAL", "MainWindowShortcuts", "Main window");
      public static readonly AnchorLink WorkspaceWindowShortcuts = new SectionLink(Learn, "UsingPrismForCAL", "WorkspaceWindowShortcuts", "Workspace window");
      public static readonly AnchorLink PanelShortcuts = new SectionLink(Learn, "UsingPrismForCAL", "PanelShortcuts", "Panels, searches and dialogs");
      public static readonly AnchorLink CopyingCode = new SectionLink(Learn, "UsingPrismForCAL", "CopyingCode", "Copy code lines");
      /// <summary>
      /// The key is "CollapsingPanels" and the title is only "Panels". MainWindow has no key of
      /// that name, and ObjectsPage uses "Panels" as its key, so these are distinct entries.
      /// </summary>
      public static readonly AnchorLink CollapsingPanels = new SectionLink(Learn, "UsingPrismForCAL", "CollapsingPanels", "Panels");
      public static readonly AnchorLink Dialogs = new SectionLink(Learn, "UsingPrismForCAL", "Dialogs", "Dialogs");
      public static readonly AnchorLink Related = new SectionLink(Learn, "UsingPrismForCAL", "Related", "Related");
    }
  }

  /// <summary>
  /// The one page class without an Anchors class. Code that writes
  /// CalLearnPages.ReferenceManual.Anchors will not compile. Linking to a spot on this page first
  /// needs an Anchors class added on the pattern of the other pages, with "ReferenceManual" as the
  /// second argument of each entry.
  /// </summary>
  public static class ReferenceManual {
    public static readonly PageLink Link =
      new(Learn,
          "ReferenceManual",
          "Reference manual",
          "Reference for every Prism for C/AL window and page, from the main window and object stores to search, reports, mirrors, table relations, the MCP server and the command line.");
  }

  /// <summary>
  /// Twenty-six anchors, all plain AnchorLink and none SectionLink, in alphabetical order of key
  /// from ControlPanel to WorkspaceWindow. There is no Related entry. No initializer reads another
  /// field, so declaration order changes nothing at run time; keeping the alphabetical order just
  /// makes the next term easy to place.
  /// </summary>
  public static class Glossary {
    public static readonly PageLink Link =
      new(Learn,
          "Glossary",
          "Glossary",
          "Definitions of Prism for C/AL terms such as object store, file store, directory store, mirror, object index, Prism path and design area.");

    public static class Anchors {
      /// <summary>
      /// The title "Control Panel" is the same text as the title of the MainWindow page link,
      /// although that page's key is "MainWindow". Keys and titles are separate arguments, so
      /// matching titles do not make the two entries related in code.
      /// </summary>
      public static readonly AnchorLink ControlPanel = new AnchorLink(Learn, "Glossary", "ControlPanel", "Control Panel");
      public static readonly AnchorLink DesignArea = new AnchorLink(Learn, "Glossary", "DesignArea", "Design area");
      public static readonly AnchorLink DevelopmentEnvironment = new AnchorLink(Learn, "Glossary", "DevelopmentEnvironment", "Development environment");
      public static readonly AnchorLink DirectoryStore = new AnchorLink(Learn, "Glossary", "DirectoryStore", "Directory store");
      public static readonly AnchorLink FileStore = new AnchorLink(Learn, "Glossary", "FileStore", "File store");
      public static readonly AnchorLink FindUsages = new AnchorLink(Learn, "Glossary", "FindUsages", "Find Usages");
      public static readonly AnchorLink Granule = new AnchorLink(Learn, "Glossary", "Granule", "Granule");
      public static readonly AnchorLink LimitedFeatures = new AnchorLink(Learn, "Glossary", "LimitedFeatures", "Limited features");
      /// <summary>
      /// This field has the same name as the sibling page class CalLearnPages.McpServer. Inside
      /// Glossary.Anchors the bare name McpServer means this field, so new code here that needs the
      /// page class must write CalLearnPages.McpServer. The same holds for the ObjectView,
      /// UniversalSearch and WorkspaceWindow fields below.
      /// </summary>
      public static readonly AnchorLink McpServer = new AnchorLink(Learn, "Glossary", "McpServer", "MCP server");
      public static readonly AnchorLink MenuSuiteLayer = new AnchorLink(Learn, "Glossary", "MenuSuiteLayer", "MenuSuite layer");
      public static readonly AnchorLink Mirror = new AnchorLink(Learn, "Glossary", "Mirror", "Mirror");
      public static readonly AnchorLink NavAdapter = new AnchorLink(Learn, "Glossary", "NavAdapter", "NAV adapter");
      public static readonly AnchorLink ObjectIndex = new AnchorLink(Learn, "Glossary", "ObjectIndex", "Object index");
      public static readonly AnchorLink ObjectStore = new AnchorLink(Learn, "Glossary", "ObjectStore", "Object store");
      public static readonly AnchorLink ObjectView = new AnchorLink(Learn, "Glossary", "ObjectView", "Object view");
      public static readonly AnchorLink Outline = new AnchorLink(Learn, "Glossary", "Outline", "Outline");
      /// <summary>
      /// "ParseError" is also an anchor key on the ObjectView page, where it is built as a
      /// SectionLink instead. The two entries differ in page key and in runtime type.
      /// </summary>
      public static readonly AnchorLink ParseError = new AnchorLink(Learn, "Glossary", "ParseError", "Parse error");
      /// <summary>
      /// The anchor key "PostUpdateHook" also appears on SettingsPage and MirrorsPage, each time
      /// under its own page key.
      /// </summary>
      public static readonly AnchorLink PostUpdateHook = new AnchorLink(Learn, "Glossary", "PostUpdateHook", "Post-update hook");
      public static readonly AnchorLink PrismPath = new AnchorLink(Learn, "Glossary", "PrismPath", "Prism Path");
      public static readonly AnchorLink ServiceTier = new AnchorLink(Learn, "Glossary", "ServiceTier", "Service tier");
      public static readonly AnchorLink Synchronization = new AnchorLink(Learn, "Glossary", "Synchronization", "Synchronization");
      public static readonly AnchorLink SystemFunction = new AnchorLink(Learn, "Glossary", "SystemFunction", "System function");
      public static readonly AnchorLink TrialLicense = new AnchorLink(Learn, "Glossary", "TrialLicense", "Trial license");
      public static readonly AnchorLink UniversalSearch = new AnchorLink(Learn, "Glossary", "UniversalSearch", "Universal Search");
      public static readonly AnchorLink VersionList = new AnchorLink(Learn, "Glossary", "VersionList", "Version List");
      public static readonly AnchorLink WorkspaceWindow = new AnchorLink(Learn, "Glossary", "WorkspaceWindow", "Workspace window");
    }
  }

  /// <summary>
  /// The page key is "MainWindow", but the title passed to the link is "Control Panel", so
  /// searching the keys for the title text finds nothing. All seven anchors are SectionLink.
  /// </summary>
  public static class MainWindow {
    public static readonly PageLink Link =
      new(Learn,
          "MainWindow",
          "Control Panel",
          "The Prism for C/AL main window: its pages, menus, notifications and the theme.");

    public static class Anchors {
      public static readonly AnchorLink FileMenu = new SectionLink(Learn, "MainWindow", "FileMenu", "File menu");
      public static readonly AnchorLink HelpMenu = new SectionLink(Learn, "MainWindow", "HelpMenu", "Help menu");
      public static readonly AnchorLink Shortcuts = new SectionLink(Learn, "MainWindow", "Shortcuts", "Keyboard shortcuts");
      public static readonly AnchorLink Notifications = new SectionLink(Learn, "MainWindow", "Notifications", "Notifications");
      public static readonly AnchorLink PreviewBuilds = new SectionLink(Learn, "MainWindow", "PreviewBuilds", "Preview builds");
      /// <summary>
      /// This entry has the same title, "Dark and light theme", and the same key, "Theme", as
      /// UsingPrismForCAL.Anchors.Theme. The two differ only in their page key, so a caller must
      /// pick the class that names the page it means.
      /// </summary>
      public static readonly AnchorLink Theme = new SectionLink(Learn, "MainWindow", "Theme", "Dark and light theme");
      public static readonly AnchorLink Related = new SectionLink(Learn, "MainWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Ten anchors in two kinds. The five SectionLink entries are OpenButtons, RecentStores, Version,
  /// License and Related. The five AnchorLink entries each follow the section that their titles
  /// place them under: four Open buttons after OpenButtons, and MissingStore after RecentStores.
  /// </summary>
  public static class HomePage {
    public static readonly PageLink Link =
      new(Learn,
          "HomePage",
          "Home page",
          "The Prism for C/AL Home page: open an object store, reopen a recent one, and see your version, update status and licence.");

    public static class Anchors {
      public static readonly AnchorLink OpenButtons = new SectionLink(Learn, "HomePage", "OpenButtons", "Open buttons");
      /// <summary>
      /// The titles of the four buttons end in a single ellipsis character, not three dots. Text
      /// compared against these titles must use the same character.
      /// </summary>
      public static readonly AnchorLink OpenFileButton = new AnchorLink(Learn, "HomePage", "OpenFileButton", "Open file…");
      public static readonly AnchorLink OpenMirrorButton = new AnchorLink(Learn, "HomePage", "OpenMirrorButton", "Open mirror…");
      public static readonly AnchorLink OpenFolderButton = new AnchorLink(Learn, "HomePage", "OpenFolderButton", "Open folder…");
      public static readonly AnchorLink OpenPrismFolderButton = new AnchorLink(Learn, "HomePage", "OpenPrismFolderButton", "Open Prism folder…");
      public static readonly AnchorLink RecentStores = new SectionLink(Learn, "HomePage", "RecentStores", "Recent object stores");
      public static readonly AnchorLink MissingStore = new AnchorLink(Learn, "HomePage", "MissingStore", "Stores that no longer exist");
      public static readonly AnchorLink Version = new SectionLink(Learn, "HomePage", "Version", "Version");
      public static readonly AnchorLink License = new SectionLink(Learn, "HomePage", "License", "License");
      public static readonly AnchorLink Related = new SectionLink(Learn, "HomePage", "Related", "Related");
    }
  }

  /// <summary>
  /// Forty anchors, set out in blank-line groups. Each group starts with a SectionLink and
  /// continues with AnchorLink entries for the settings under it. Related stands alone at the end,
  /// so there are nine SectionLink and thirty-one AnchorLink entries.
  /// </summary>
  public static class SettingsPage {
    public static readonly PageLink Link =
      new(Learn,
          "SettingsPage",
          "Settings page",
          "Every Prism for C/AL setting: appearance, code, object stores, directory store filters, mirrors, feature usage and experimental features.");

    public static class Anchors {
      /// <summary>
      /// The first group has one section, Mirrors, and five settings under it. Two of them differ
      /// only in the suffix "Input": PostUpdateHook and PostUpdateHookInput.
      /// </summary>
      public static readonly AnchorLink Mirrors = new SectionLink(Learn, "SettingsPage", "Mirrors", "Mirrors");
      public static readonly AnchorLink ObjectComparison = new AnchorLink(Learn, "SettingsPage", "ObjectComparison", "Object comparison");
      public static readonly AnchorLink SynchronizationInterval = new AnchorLink(Learn, "SettingsPage", "SynchronizationInterval", "Synchronization interval");
      public static readonly AnchorLink DatabaseConnectionTimeout = new AnchorLink(Learn, "SettingsPage", "DatabaseConnectionTimeout", "Database connection timeout");
      public static readonly AnchorLink PostUpdateHook = new AnchorLink(Learn, "SettingsPage", "PostUpdateHook", "Post-update hook");
      public static readonly AnchorLink PostUpdateHookInput = new AnchorLink(Learn, "SettingsPage", "PostUpdateHookInput", "Post-update hook input");

      /// <summary>
      /// A two-entry group: the DataAndPrivacy section and one setting, Telemetry, whose title adds
      /// the words "Feature usage".
      /// </summary>
      public static readonly AnchorLink DataAndPrivacy = new SectionLink(Learn, "SettingsPage", "DataAndPrivacy", "Data and privacy");
      public static readonly AnchorLink Telemetry = new AnchorLink(Learn, "SettingsPage", "Telemetry", "Feature usage telemetry");

      /// <summary>
      /// The key reads "DirectoryStoreFilters", but the title is "Unstructured Directory Store".
      /// OpenWorkspaceWindow uses the same key as a plain AnchorLink under its own page key.
      /// </summary>
      public static readonly AnchorLink DirectoryStoreFilters = new SectionLink(Learn, "SettingsPage", "DirectoryStoreFilters", "Unstructured Directory Store");
      public static readonly AnchorLink FileNameInclusionFilter = new AnchorLink(Learn, "SettingsPage", "FileNameInclusionFilter", "File name inclusion filter");
      public static readonly AnchorLink FileNameExclusionFilter = new AnchorLink(Learn, "SettingsPage", "FileNameExclusionFilter", "File name exclusion filter");
      public static readonly AnchorLink DirectoryNameExclusionFilter = new AnchorLink(Learn, "SettingsPage", "DirectoryNameExclusionFilter", "Directory name exclusion filter");

      /// <summary>
      /// This ObjectStore field has the same name as the Glossary anchor but is a SectionLink, and
      /// its page key is "SettingsPage"; only DefaultObjectEncoding sits under it.
      /// </summary>
      public static readonly AnchorLink ObjectStore = new SectionLink(Learn, "SettingsPage", "ObjectStore", "Object Store");
      public static readonly AnchorLink DefaultObjectEncoding = new AnchorLink(Learn, "SettingsPage", "DefaultObjectEncoding", "Default object encoding");

      /// <summary>
      /// The Code section leads five settings. Their keys mix two styles: CodeFont and CodeFontSize
      /// keep the Code prefix, while LineSpacing, RememberCodeLineSelections and
      /// ShowUsedGlobalVariables do not. So the prefix cannot be used to find every member of the
      /// group.
      /// </summary>
      public static readonly AnchorLink Code = new SectionLink(Learn, "SettingsPage", "Code", "Code");
      public static readonly AnchorLink CodeFont = new AnchorLink(Learn, "SettingsPage", "CodeFont", "Font");
      public static readonly AnchorLink CodeFontSize = new AnchorLink(Learn, "SettingsPage", "CodeFontSize", "Font size");
      public static readonly AnchorLink LineSpacing = new AnchorLink(Learn, "SettingsPage", "LineSpacing", "Line spacing");
      public static readonly AnchorLink RememberCodeLineSelections = new AnchorLink(Learn, "SettingsPage", "RememberCodeLineSelections", "Remember code line selections");
      public static readonly AnchorLink ShowUsedGlobalVariables = new AnchorLink(Learn, "SettingsPage", "ShowUsedGlobalVariables", "Show used global variables");

      /// <summary>
      /// Five window-behaviour settings follow this section. Their titles read as switches, so a
      /// title's wording shows which setting is meant.
      /// </summary>
      public static readonly AnchorLink WindowsInGeneral = new SectionLink(Learn, "SettingsPage", "WindowsInGeneral", "Windows in general");
      public static readonly AnchorLink EscapeClosesWindow = new AnchorLink(Learn, "SettingsPage", "EscapeClosesWindow", "Escape closes window");
      public static readonly AnchorLink ShowToolbarButtonLabels = new AnchorLink(Learn, "SettingsPage", "ShowToolbarButtonLabels", "Show toolbar button labels");
      public static readonly AnchorLink OpenWorkspaceWindowMaximized = new AnchorLink(Learn, "SettingsPage", "OpenWorkspaceWindowMaximized", "Open workspace window maximized");
      public static readonly AnchorLink ConfirmClosingObjectStore = new AnchorLink(Learn, "SettingsPage", "ConfirmClosingObjectStore", "Confirm closing object store");
      public static readonly AnchorLink ShowSolutionPage = new AnchorLink(Learn, "SettingsPage", "ShowSolutionPage", "Show Solution page");

      /// <summary>
      /// The smallest settings group: the Rendering section and a single setting under it.
      /// </summary>
      public static readonly AnchorLink Rendering = new SectionLink(Learn, "SettingsPage", "Rendering", "Rendering");
      public static readonly AnchorLink HardwareAcceleratedGraphics = new AnchorLink(Learn, "SettingsPage", "HardwareAcceleratedGraphics", "Hardware-accelerated graphics");

      /// <summary>
      /// This group's title says its settings are kept in other windows, yet its ten AnchorLink
      /// entries still carry "SettingsPage" as their page key. So they point at this page, not at
      /// the windows their titles mention.
      /// </summary>
      public static readonly AnchorLink SettingsElsewhere = new SectionLink(Learn, "SettingsPage", "SettingsElsewhere", "Settings kept in other windows");
      public static readonly AnchorLink ShowPanels = new AnchorLink(Learn, "SettingsPage", "ShowPanels", "Toolbar, Objects, Outline, Status Bar");
      public static readonly AnchorLink ShowObjectNumbers = new AnchorLink(Learn, "SettingsPage", "ShowObjectNumbers", "Object Numbers");
      public static readonly AnchorLink ObjectTypeFilter = new AnchorLink(Learn, "SettingsPage", "ObjectTypeFilter", "Object types");
      /// <summary>
      /// Key and title diverge here: the key is "GranuleFilter", the title "Design area / ID
      /// range". The slash is part of the title text only.
      /// </summary>
      public static readonly AnchorLink GranuleFilter = new AnchorLink(Learn, "SettingsPage", "GranuleFilter", "Design area / ID range");
      public static readonly AnchorLink ObjectSort = new AnchorLink(Learn, "SettingsPage", "ObjectSort", "Topological sort order");
      public static readonly AnchorLink OutlineKinds = new AnchorLink(Learn, "SettingsPage", "OutlineKinds", "Outline kinds and filter");
      public static readonly AnchorLink SolutionCards = new AnchorLink(Learn, "SettingsPage", "SolutionCards", "Hidden Solution cards");
      public static readonly AnchorLink UsagesIncludeDefaults = new AnchorLink(Learn, "SettingsPage", "UsagesIncludeDefaults", "Find usages Include options");
      public static readonly AnchorLink FeedbackReplyTo = new AnchorLink(Learn, "SettingsPage", "FeedbackReplyTo", "Feedback reply address");
      /// <summary>
      /// The last setting before Related. Its key, "McpServerPort", names a port setting and is not
      /// the same as the McpServer field names used on other pages.
      /// </summary>
      public static readonly AnchorLink McpServerPort = new AnchorLink(Learn, "SettingsPage", "McpServerPort", "MCP server port");

      public static readonly AnchorLink Related = new SectionLink(Learn, "SettingsPage", "Related", "Related");
    }
  }

  /// <summary>
  /// The Anchors class holds a single entry, Related, so AboutPage.Anchors.Related is the only spot
  /// on this page that can be reached.
  /// </summary>
  public static class AboutPage {
    public static readonly PageLink Link =
      new(Learn,
          "AboutPage",
          "About page",
          "The Prism for C/AL About page: version, licence holder, third-party notices and support links.");

    public static class Anchors {
      public static readonly AnchorLink Related = new SectionLink(Learn, "AboutPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Seven anchors, all SectionLink. The page title, "Activate license window", does not contain
  /// the key's words in order, so look up the page by its key, "LicenseKeyWindow", not by its
  /// title.
  /// </summary>
  public static class LicenseKeyWindow {
    public static readonly PageLink Link =
      new(Learn,
          "LicenseKeyWindow",
          "Activate license window",
          "Activate, check or undo a Prism for C/AL license key: the preview of what a key installs, and the menu that restores or removes a license.");

    public static class Anchors {
      public static readonly AnchorLink ActivateKey = new SectionLink(Learn, "LicenseKeyWindow", "ActivateKey", "Activate a license key");
      public static readonly AnchorLink KeyPreview = new SectionLink(Learn, "LicenseKeyWindow", "KeyPreview", "Key preview");
      public static readonly AnchorLink RejectedKeys = new SectionLink(Learn, "LicenseKeyWindow", "RejectedKeys", "Rejected keys");
      public static readonly AnchorLink RestoreOrRemove = new SectionLink(Learn, "LicenseKeyWindow", "RestoreOrRemove", "Restore or remove a license");
      public static readonly AnchorLink StatusTexts = new SectionLink(Learn, "LicenseKeyWindow", "StatusTexts", "License status texts");
      /// <summary>
      /// The longest key on this page. Its title speaks of changes while the program runs, a topic
      /// that has no other key here.
      /// </summary>
      public static readonly AnchorLink LicenseChangesWhileRunning = new SectionLink(Learn, "LicenseKeyWindow", "LicenseChangesWhileRunning", "License changes while Prism runs");
      public static readonly AnchorLink Related = new SectionLink(Learn, "LicenseKeyWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Three anchors, all SectionLink: one for sending the request, one for what follows, then
  /// Related.
  /// </summary>
  public static class TrialLicenseWindow {
    public static readonly PageLink Link =
      new(Learn,
          "TrialLicenseWindow",
          "Trial license window",
          "Request a Prism for C/AL trial license key from inside Prism.");

    public static class Anchors {
      public static readonly AnchorLink RequestTrial = new SectionLink(Learn, "TrialLicenseWindow", "RequestTrial", "Request a trial license");
      public static readonly AnchorLink AfterSending = new SectionLink(Learn, "TrialLicenseWindow", "AfterSending", "After you send the request");
      public static readonly AnchorLink Related = new SectionLink(Learn, "TrialLicenseWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Six anchors. SendFailed is the only AnchorLink, placed straight after the SendFeedback section
  /// whose failure case its title describes. The rest are SectionLink.
  /// </summary>
  public static class FeedbackWindow {
    public static readonly PageLink Link =
      new(Learn,
          "FeedbackWindow",
          "Feedback window",
          "Send feedback, a question or a bug report to Vallavan from Prism for C/AL, with a screenshot or a log attached.");

    public static class Anchors {
      public static readonly AnchorLink SendFeedback = new SectionLink(Learn, "FeedbackWindow", "SendFeedback", "Send feedback");
      public static readonly AnchorLink SendFailed = new AnchorLink(Learn, "FeedbackWindow", "SendFailed", "If sending fails");
      public static readonly AnchorLink Attachments = new SectionLink(Learn, "FeedbackWindow", "Attachments", "Attachments");
      public static readonly AnchorLink WhatGetsSent = new SectionLink(Learn, "FeedbackWindow", "WhatGetsSent", "What gets sent");
      /// <summary>
      /// "ErrorWindow" is a key on the feedback page, not a page of its own; there is no nested
      /// class by that name.
      /// </summary>
      public static readonly AnchorLink ErrorWindow = new SectionLink(Learn, "FeedbackWindow", "ErrorWindow", "Error window");
      public static readonly AnchorLink Related = new SectionLink(Learn, "FeedbackWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// The page key is "OpenWorkspaceWindow", but the title is "Opening an object store". Its nine
  /// anchors are SectionLink except DirectoryStoreFilters, which follows the DirectoryStore
  /// section.
  /// </summary>
  public static class OpenWorkspaceWindow {
    public static readonly PageLink Link =
      new(Learn,
          "OpenWorkspaceWindow",
          "Opening an object store",
          "How Prism for C/AL opens an object store: a text file, a folder of object files or a mirror of a NAV database, its encoding and filters, and reloading it.");

    public static class Anchors {
      public static readonly AnchorLink FileStore = new SectionLink(Learn, "OpenWorkspaceWindow", "FileStore", "Open a file store");
      public static readonly AnchorLink DirectoryStore = new SectionLink(Learn, "OpenWorkspaceWindow", "DirectoryStore", "Open a directory store");
      /// <summary>
      /// The same key, "DirectoryStoreFilters", is a SectionLink on SettingsPage but an AnchorLink
      /// here, so the two entries have different runtime types as well as different page keys.
      /// </summary>
      public static readonly AnchorLink DirectoryStoreFilters = new AnchorLink(Learn, "OpenWorkspaceWindow", "DirectoryStoreFilters", "Directory store filters");
      public static readonly AnchorLink MirrorStore = new SectionLink(Learn, "OpenWorkspaceWindow", "MirrorStore", "Open a mirror");
      public static readonly AnchorLink SaveAsDirectory = new SectionLink(Learn, "OpenWorkspaceWindow", "SaveAsDirectory", "Save a store as a directory store");
      public static readonly AnchorLink ObjectEncoding = new SectionLink(Learn, "OpenWorkspaceWindow", "ObjectEncoding", "Object encoding");
      /// <summary>
      /// The key "StartupWindow" and the title "Loading an object store" share no words. Find the
      /// entry by its key, not by its title.
      /// </summary>
      public static readonly AnchorLink StartupWindow = new SectionLink(Learn, "OpenWorkspaceWindow", "StartupWindow", "Loading an object store");
      public static readonly AnchorLink Reload = new SectionLink(Learn, "OpenWorkspaceWindow", "Reload", "Reload an object store");
      public static readonly AnchorLink Related = new SectionLink(Learn, "OpenWorkspaceWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Forty-eight anchors. Two SectionLink entries (NavigationRail and Menus) open the list, then
  /// come forty AnchorLink entries for menus and menu items, then six more SectionLink entries
  /// after the blank line. The menu entries are grouped by menu: File, View, Search, History,
  /// Reports, Help.
  /// </summary>
  public static class WorkspaceWindow {
    public static readonly PageLink Link =
      new(Learn,
          "WorkspaceWindow",
          "Workspace window",
          "The Prism for C/AL workspace window: its navigation rail, menus, toolbar and status bar, and the pages it hosts.");

    public static class Anchors {
      public static readonly AnchorLink NavigationRail = new SectionLink(Learn, "WorkspaceWindow", "NavigationRail", "Navigation rail");
      public static readonly AnchorLink Menus = new SectionLink(Learn, "WorkspaceWindow", "Menus", "Menus");
      /// <summary>
      /// From here on, each menu item's key is its menu name joined to the item name: "FileMenu"
      /// for the menu itself, "FileSaveAs" for an item. Titles show the click path with the ›
      /// character; for example FileSaveAsDefault has the title "File › Save As › Object Text
      /// Directory (Default Structure)…", three levels deep.
      /// </summary>
      public static readonly AnchorLink FileMenu = new AnchorLink(Learn, "WorkspaceWindow", "FileMenu", "File menu");
      public static readonly AnchorLink FileSaveAs = new AnchorLink(Learn, "WorkspaceWindow", "FileSaveAs", "File › Save As");
      public static readonly AnchorLink FileSaveAsDefault = new AnchorLink(Learn, "WorkspaceWindow", "FileSaveAsDefault", "File › Save As › Object Text Directory (Default Structure)…");
      public static readonly AnchorLink FileSaveAsReVision = new AnchorLink(Learn, "WorkspaceWindow", "FileSaveAsReVision", "File › Save As › Object Text Directory (ReVision Structure)…");
      public static readonly AnchorLink FileControlPanel = new AnchorLink(Learn, "WorkspaceWindow", "FileControlPanel", "File › Control Panel…");
      public static readonly AnchorLink FileClose = new AnchorLink(Learn, "WorkspaceWindow", "FileClose", "File › Close");
      public static readonly AnchorLink ViewMenu = new AnchorLink(Learn, "WorkspaceWindow", "ViewMenu", "View menu");
      public static readonly AnchorLink ViewGoToPosition = new AnchorLink(Learn, "WorkspaceWindow", "ViewGoToPosition", "View › Go to position…");
      public static readonly AnchorLink ViewGoToPrismPath = new AnchorLink(Learn, "WorkspaceWindow", "ViewGoToPrismPath", "View › Go to Prism Path…");
      /// <summary>
      /// ViewShow is the submenu entry, and the five ViewShow* keys after it are its items. Each
      /// adds one word to the key and one more › level to the title.
      /// </summary>
      public static readonly AnchorLink ViewShow = new AnchorLink(Learn, "WorkspaceWindow", "ViewShow", "View › Show");
      public static readonly AnchorLink ViewShowToolbar = new AnchorLink(Learn, "WorkspaceWindow", "ViewShowToolbar", "View › Show › Toolbar");
      public static readonly AnchorLink ViewShowObjects = new AnchorLink(Learn, "WorkspaceWindow", "ViewShowObjects", "View › Show › Objects");
      public static readonly AnchorLink ViewShowOutline = new AnchorLink(Learn, "WorkspaceWindow", "ViewShowOutline", "View › Show › Outline");
      public static readonly AnchorLink ViewShowStatusBar = new AnchorLink(Learn, "WorkspaceWindow", "ViewShowStatusBar", "View › Show › Status Bar");
      public static readonly AnchorLink ViewShowObjectNumbers = new AnchorLink(Learn, "WorkspaceWindow", "ViewShowObjectNumbers", "View › Show › Object Numbers");
      public static readonly AnchorLink SearchMenu = new AnchorLink(Learn, "WorkspaceWindow", "SearchMenu", "Search menu");
      /// <summary>
      /// The key "SearchEverywhere" is also an AnchorLink on the UniversalSearch page, with the
      /// plain title "Search Everywhere"; each entry carries its own page key.
      /// </summary>
      public static readonly AnchorLink SearchEverywhere = new AnchorLink(Learn, "WorkspaceWindow", "SearchEverywhere", "Search › Search Everywhere…");
      public static readonly AnchorLink SearchSymbols = new AnchorLink(Learn, "WorkspaceWindow", "SearchSymbols", "Search › Symbols…");
      public static readonly AnchorLink SearchFieldsByName = new AnchorLink(Learn, "WorkspaceWindow", "SearchFieldsByName", "Search › Fields by Name…");
      public static readonly AnchorLink SearchProceduresByName = new AnchorLink(Learn, "WorkspaceWindow", "SearchProceduresByName", "Search › Procedures by Name…");
      public static readonly AnchorLink SearchEventPublishers = new AnchorLink(Learn, "WorkspaceWindow", "SearchEventPublishers", "Search › Event Publishers…");
      public static readonly AnchorLink SearchTextConstants = new AnchorLink(Learn, "WorkspaceWindow", "SearchTextConstants", "Search › Text Constants by Content…");
      /// <summary>
      /// Two keys differ only by the suffix "CurrentObject": SearchCodeLinesCurrentObject and
      /// SearchCodeLines. Their titles differ only by the words in brackets.
      /// </summary>
      public static readonly AnchorLink SearchCodeLinesCurrentObject = new AnchorLink(Learn, "WorkspaceWindow", "SearchCodeLinesCurrentObject", "Search › Code lines (Current Object)…");
      public static readonly AnchorLink SearchCodeLines = new AnchorLink(Learn, "WorkspaceWindow", "SearchCodeLines", "Search › Code lines…");
      /// <summary>
      /// HistoryMenu has no item entries after it; the next key already starts the Reports menu.
      /// </summary>
      public static readonly AnchorLink HistoryMenu = new AnchorLink(Learn, "WorkspaceWindow", "HistoryMenu", "History menu");
      public static readonly AnchorLink ReportsMenu = new AnchorLink(Learn, "WorkspaceWindow", "ReportsMenu", "Reports menu");
      /// <summary>
      /// The three Reports* items here correspond by title to SectionLink entries on ReportsPage.
      /// Those entries use the keys ObjectDependencies, UnreferencedObjects and
      /// DuplicateIdViolations, without the Reports prefix.
      /// </summary>
      public static readonly AnchorLink ReportsObjectDependencies = new AnchorLink(Learn, "WorkspaceWindow", "ReportsObjectDependencies", "Reports › Save Object Dependencies…");
      public static readonly AnchorLink ReportsUnreferencedObjects = new AnchorLink(Learn, "WorkspaceWindow", "ReportsUnreferencedObjects", "Reports › Save Unreferenced Objects…");
      public static readonly AnchorLink ReportsDuplicateIdViolations = new AnchorLink(Learn, "WorkspaceWindow", "ReportsDuplicateIdViolations", "Reports › Save Duplicate Id Violations…");
      public static readonly AnchorLink HelpMenu = new AnchorLink(Learn, "WorkspaceWindow", "HelpMenu", "Help menu");
      public static readonly AnchorLink HelpLearn = new AnchorLink(Learn, "WorkspaceWindow", "HelpLearn", "Help › Learn…");
      public static readonly AnchorLink HelpFeedback = new AnchorLink(Learn, "WorkspaceWindow", "HelpFeedback", "Help › Feedback…");
      /// <summary>
      /// HelpLog is a submenu entry. The five entries after it carry the title prefix "Help › Log",
      /// but their keys start with Help only ("HelpOpenLog", "HelpLogLevelDebug"), so the titles,
      /// not the keys, show they sit under the submenu.
      /// </summary>
      public static readonly AnchorLink HelpLog = new AnchorLink(Learn, "WorkspaceWindow", "HelpLog", "Help › Log");
      public static readonly AnchorLink HelpOpenLog = new AnchorLink(Learn, "WorkspaceWindow", "HelpOpenLog", "Help › Log › Open Log");
      public static readonly AnchorLink HelpOpenSessionLog = new AnchorLink(Learn, "WorkspaceWindow", "HelpOpenSessionLog", "Help › Log › Open Session Log");
      public static readonly AnchorLink HelpLogLevelInformation = new AnchorLink(Learn, "WorkspaceWindow", "HelpLogLevelInformation", "Help › Log › Log Level Information");
      public static readonly AnchorLink HelpLogLevelDebug = new AnchorLink(Learn, "WorkspaceWindow", "HelpLogLevelDebug", "Help › Log › Log Level Debug");
      public static readonly AnchorLink HelpLogLevelVerbose = new AnchorLink(Learn, "WorkspaceWindow", "HelpLogLevelVerbose", "Help › Log › Log Level Verbose");
      public static readonly AnchorLink HelpVersionCheck = new AnchorLink(Learn, "WorkspaceWindow", "HelpVersionCheck", "Help › Version Check");
      public static readonly AnchorLink HelpEnterLicense = new AnchorLink(Learn, "WorkspaceWindow", "HelpEnterLicense", "Help › Enter License…");

      /// <summary>
      /// After the blank line the entries go back to SectionLink, for topics of the whole window
      /// and not single menu items. The key "KeyboardShortcuts" is a different string from the
      /// "Shortcuts" keys used on other pages.
      /// </summary>
      public static readonly AnchorLink KeyboardShortcuts = new SectionLink(Learn, "WorkspaceWindow", "KeyboardShortcuts", "Keyboard shortcuts");
      public static readonly AnchorLink StatusBar = new SectionLink(Learn, "WorkspaceWindow", "StatusBar", "Status bar and notifications");
      public static readonly AnchorLink ResultsWindows = new SectionLink(Learn, "WorkspaceWindow", "ResultsWindows", "Results windows");
      public static readonly AnchorLink HidePanels = new SectionLink(Learn, "WorkspaceWindow", "HidePanels", "Make room for the object view");
      public static readonly AnchorLink ReturnToPlace = new SectionLink(Learn, "WorkspaceWindow", "ReturnToPlace", "Go back to a place you visited");
      public static readonly AnchorLink Related = new SectionLink(Learn, "WorkspaceWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Nineteen anchors. ReloadButton, an AnchorLink, comes first, before any section. Counts and
  /// Cards follow, then ten Card* AnchorLink entries, then five task sections and Related. That
  /// makes eight SectionLink and eleven AnchorLink entries in all.
  /// </summary>
  public static class SolutionPage {
    public static readonly PageLink Link =
      new(Learn,
          "SolutionPage",
          "Solution page",
          "The Prism for C/AL Solution dashboard: health, object types, design areas, version tags, translation coverage, and the largest and recently modified objects.");

    public static class Anchors {
      /// <summary>
      /// The key "ReloadButton" goes with the title "Reload workspace". It opens the list without a
      /// section before it, unlike the sub-items on other pages.
      /// </summary>
      public static readonly AnchorLink ReloadButton = new AnchorLink(Learn, "SolutionPage", "ReloadButton", "Reload workspace");
      public static readonly AnchorLink Counts = new SectionLink(Learn, "SolutionPage", "Counts", "Counts");
      public static readonly AnchorLink Cards = new SectionLink(Learn, "SolutionPage", "Cards", "Cards");
      public static readonly AnchorLink CardObjectTypes = new AnchorLink(Learn, "SolutionPage", "CardObjectTypes", "Object types card");
      public static readonly AnchorLink CardDesignAreas = new AnchorLink(Learn, "SolutionPage", "CardDesignAreas", "Design areas / ID ranges card");
      public static readonly AnchorLink CardHealth = new AnchorLink(Learn, "SolutionPage", "CardHealth", "Health card");
      public static readonly AnchorLink CardVersionTags = new AnchorLink(Learn, "SolutionPage", "CardVersionTags", "Version tags card");
      public static readonly AnchorLink CardVersionTagsByDesignArea = new AnchorLink(Learn, "SolutionPage", "CardVersionTagsByDesignArea", "Version tags by design area card");
      public static readonly AnchorLink CardSource = new AnchorLink(Learn, "SolutionPage", "CardSource", "Source card");
      public static readonly AnchorLink CardRecentlyModified = new AnchorLink(Learn, "SolutionPage", "CardRecentlyModified", "Recently modified card");
      public static readonly AnchorLink CardRecentChanges = new AnchorLink(Learn, "SolutionPage", "CardRecentChanges", "Recent changes card");
      /// <summary>
      /// CardLargestObjects, an AnchorLink with the title "Largest objects card", and
      /// LargestObjects, a SectionLink further down, are two entries with different keys. Choosing
      /// the wrong field gives a link to the other one.
      /// </summary>
      public static readonly AnchorLink CardLargestObjects = new AnchorLink(Learn, "SolutionPage", "CardLargestObjects", "Largest objects card");
      public static readonly AnchorLink CardTranslationCoverage = new AnchorLink(Learn, "SolutionPage", "CardTranslationCoverage", "Translation coverage card");

      public static readonly AnchorLink DrillDown = new SectionLink(Learn, "SolutionPage", "DrillDown", "Drill-down popups");
      public static readonly AnchorLink LargestObjects = new SectionLink(Learn, "SolutionPage", "LargestObjects", "Find the largest custom objects");
      public static readonly AnchorLink FindParseErrors = new SectionLink(Learn, "SolutionPage", "FindParseErrors", "List the objects that failed to parse");
      public static readonly AnchorLink FindMissingTranslations = new SectionLink(Learn, "SolutionPage", "FindMissingTranslations", "Find objects missing a translation");
      /// <summary>
      /// The key is "EditMode", but the title talks of hiding and restoring cards. The CardHealth
      /// and other card keys above are not affected by this entry.
      /// </summary>
      public static readonly AnchorLink EditMode = new SectionLink(Learn, "SolutionPage", "EditMode", "Hide and restore cards");

      public static readonly AnchorLink Related = new SectionLink(Learn, "SolutionPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Six anchors. ErrorsButton is the only AnchorLink, and it follows the Toolbar section that its
  /// title places it under.
  /// </summary>
  public static class ObjectsPage {
    public static readonly PageLink Link =
      new(Learn,
          "ObjectsPage",
          "Objects page",
          "The Prism for C/AL Objects page: the object index, the object view with its Prism, Dependencies and Source tabs, and the outline.");

    public static class Anchors {
      public static readonly AnchorLink Toolbar = new SectionLink(Learn, "ObjectsPage", "Toolbar", "Toolbar");
      public static readonly AnchorLink ErrorsButton = new AnchorLink(Learn, "ObjectsPage", "ErrorsButton", "Errors button");
      public static readonly AnchorLink Tabs = new SectionLink(Learn, "ObjectsPage", "Tabs", "Tabs");
      /// <summary>
      /// The key "HowThePartsLink" is a shortened form of its title, "How the parts work together".
      /// Keep the key as it is written when you refer to it.
      /// </summary>
      public static readonly AnchorLink HowThePartsLink = new SectionLink(Learn, "ObjectsPage", "HowThePartsLink", "How the parts work together");
      public static readonly AnchorLink Panels = new SectionLink(Learn, "ObjectsPage", "Panels", "Resize and hide panels");
      public static readonly AnchorLink Related = new SectionLink(Learn, "ObjectsPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Nine anchors, all SectionLink. "FilterPopup" is also a key on OutlinePanel; the page key keeps
  /// the two entries apart.
  /// </summary>
  public static class ObjectIndexPanel {
    public static readonly PageLink Link =
      new(Learn,
          "ObjectIndexPanel",
          "Object index",
          "The Prism for C/AL object index: search and filter objects, choose columns, and expand the index to fill the window.");

    public static class Anchors {
      public static readonly AnchorLink SearchSyntax = new SectionLink(Learn, "ObjectIndexPanel", "SearchSyntax", "Search syntax");
      public static readonly AnchorLink FilterPopup = new SectionLink(Learn, "ObjectIndexPanel", "FilterPopup", "Filter popup");
      public static readonly AnchorLink FilterStatus = new SectionLink(Learn, "ObjectIndexPanel", "FilterStatus", "Filter status");
      public static readonly AnchorLink Tree = new SectionLink(Learn, "ObjectIndexPanel", "Tree", "Browsing the tree");
      public static readonly AnchorLink SortOrder = new SectionLink(Learn, "ObjectIndexPanel", "SortOrder", "Sort order");
      /// <summary>
      /// The key "ExpandedMode" has the title "Expanded object index", and the page link's
      /// description also mentions expanding the index to fill the window.
      /// </summary>
      public static readonly AnchorLink ExpandedMode = new SectionLink(Learn, "ObjectIndexPanel", "ExpandedMode", "Expanded object index");
      public static readonly AnchorLink ShowCustomObjects = new SectionLink(Learn, "ObjectIndexPanel", "ShowCustomObjects", "List only the custom objects");
      public static readonly AnchorLink ReviewVersionLists = new SectionLink(Learn, "ObjectIndexPanel", "ReviewVersionLists", "Review version lists and dates");
      public static readonly AnchorLink Related = new SectionLink(Learn, "ObjectIndexPanel", "Related", "Related");
    }
  }

  /// <summary>
  /// Thirty-three anchors: thirteen SectionLink and twenty AnchorLink. The AnchorLink keys are
  /// grouped by the menu they belong to through a prefix: ObjectMenu (eight), DeclarationMenu
  /// (two), CodeCallMenu (three), CodeMenu (five) and BlockMenu (two). Each group follows the
  /// section its titles belong to.
  /// </summary>
  public static class ObjectView {
    public static readonly PageLink Link =
      new(Learn,
          "ObjectView",
          "Object view",
          "The Prism for C/AL object view: an object’s declarations and code in the Prism tab, code colors, parse errors, MenuSuite layers, and the Source tab.");

    public static class Anchors {
      /// <summary>
      /// The key "ObjectHeading" has the title "Object context menu". The eight ObjectMenu* entries
      /// after it are the items its title promises.
      /// </summary>
      public static readonly AnchorLink ObjectHeading = new SectionLink(Learn, "ObjectView", "ObjectHeading", "Object context menu");
      public static readonly AnchorLink ObjectMenuFindUsages = new AnchorLink(Learn, "ObjectView", "ObjectMenuFindUsages", "Find Usages");
      public static readonly AnchorLink ObjectMenuFindSystemFunctionUsages = new AnchorLink(Learn, "ObjectView", "ObjectMenuFindSystemFunctionUsages", "Find System Function Usages…");
      public static readonly AnchorLink ObjectMenuExploreTableRelations = new AnchorLink(Learn, "ObjectView", "ObjectMenuExploreTableRelations", "Explore Table Relations");
      public static readonly AnchorLink ObjectMenuShowTransferFieldsMapping = new AnchorLink(Learn, "ObjectView", "ObjectMenuShowTransferFieldsMapping", "Show TransferFields Mapping From…");
      public static readonly AnchorLink ObjectMenuCopyToClipboard = new AnchorLink(Learn, "ObjectView", "ObjectMenuCopyToClipboard", "Copy to Clipboard");
      public static readonly AnchorLink ObjectMenuCopyPrismPath = new AnchorLink(Learn, "ObjectView", "ObjectMenuCopyPrismPath", "Copy Prism Path to Clipboard");
      public static readonly AnchorLink ObjectMenuDesignObject = new AnchorLink(Learn, "ObjectView", "ObjectMenuDesignObject", "Design Object");
      /// <summary>
      /// This title spells "codeline" as one word, while CodeMenuClearSelection and the other code
      /// entries spell code and line apart. Titles are plain strings, so any text that must match a
      /// title has to copy it exactly.
      /// </summary>
      public static readonly AnchorLink ObjectMenuClearCodeLineSelections = new AnchorLink(Learn, "ObjectView", "ObjectMenuClearCodeLineSelections", "Clear codeline selections");

      public static readonly AnchorLink DeclarationGroups = new SectionLink(Learn, "ObjectView", "DeclarationGroups", "Declaration groups");
      public static readonly AnchorLink PrismTab = new SectionLink(Learn, "ObjectView", "PrismTab", "Prism tab");
      /// <summary>
      /// The two DeclarationMenu* entries follow PrismTab, not DeclarationGroups, so they do not
      /// sit directly under the section whose key names declarations.
      /// </summary>
      public static readonly AnchorLink DeclarationMenuFindUsages = new AnchorLink(Learn, "ObjectView", "DeclarationMenuFindUsages", "Find Usages of a declaration");
      public static readonly AnchorLink DeclarationMenuCopyPrismPath = new AnchorLink(Learn, "ObjectView", "DeclarationMenuCopyPrismPath", "Copy Prism Path of a declaration");

      /// <summary>
      /// A SectionLink alone in its blank-line group, with no sub-items. The Glossary builds an
      /// AnchorLink with the same "ParseError" key under its own page key.
      /// </summary>
      public static readonly AnchorLink ParseError = new SectionLink(Learn, "ObjectView", "ParseError", "Parse error panel");

      public static readonly AnchorLink CodeCallMenus = new SectionLink(Learn, "ObjectView", "CodeCallMenus", "Context menus on calls in code");
      public static readonly AnchorLink CodeCallMenuShowFieldMappings = new AnchorLink(Learn, "ObjectView", "CodeCallMenuShowFieldMappings", "Show inter-table field mappings");
      public static readonly AnchorLink CodeCallMenuGoToKey = new AnchorLink(Learn, "ObjectView", "CodeCallMenuGoToKey", "Go to Key Declaration");
      public static readonly AnchorLink CodeCallMenuGoToTrigger = new AnchorLink(Learn, "ObjectView", "CodeCallMenuGoToTrigger", "Go to Trigger Declaration");

      public static readonly AnchorLink CodeLines = new SectionLink(Learn, "ObjectView", "CodeLines", "Selecting and copying code");
      /// <summary>
      /// CodeMenuCopyToClipboard has the title "Copy Code to Clipboard" and
      /// BlockMenuCopyToClipboard the title "Copy code to clipboard". The titles differ only in
      /// case, and the prefixes CodeMenu and BlockMenu keep the two keys and fields distinct.
      /// </summary>
      public static readonly AnchorLink CodeMenuCopyToNewWindow = new AnchorLink(Learn, "ObjectView", "CodeMenuCopyToNewWindow", "Copy Code to New Window");
      public static readonly AnchorLink CodeMenuCopyToClipboard = new AnchorLink(Learn, "ObjectView", "CodeMenuCopyToClipboard", "Copy Code to Clipboard");
      public static readonly AnchorLink CodeMenuCopyWithoutContext = new AnchorLink(Learn, "ObjectView", "CodeMenuCopyWithoutContext", "Copy Code to Clipboard without Context");
      public static readonly AnchorLink CodeMenuOpenInEditor = new AnchorLink(Learn, "ObjectView", "CodeMenuOpenInEditor", "Open Code with Default Text Editor");
      public static readonly AnchorLink CodeMenuClearSelection = new AnchorLink(Learn, "ObjectView", "CodeMenuClearSelection", "Clear Selection");
      public static readonly AnchorLink BlockMenuCopyToNewWindow = new AnchorLink(Learn, "ObjectView", "BlockMenuCopyToNewWindow", "Copy code to new window");
      public static readonly AnchorLink BlockMenuCopyToClipboard = new AnchorLink(Learn, "ObjectView", "BlockMenuCopyToClipboard", "Copy code to clipboard");
      public static readonly AnchorLink ShareCode = new SectionLink(Learn, "ObjectView", "ShareCode", "Send a piece of code to a colleague");
      public static readonly AnchorLink FindLineInDesigner = new SectionLink(Learn, "ObjectView", "FindLineInDesigner", "Find the same line in the development environment");

      /// <summary>
      /// The last group holds four SectionLink entries with no sub-items. Related follows after
      /// another blank line.
      /// </summary>
      public static readonly AnchorLink MenuSuiteLayers = new SectionLink(Learn, "ObjectView", "MenuSuiteLayers", "MenuSuite layers");
      public static readonly AnchorLink SourceTab = new SectionLink(Learn, "ObjectView", "SourceTab", "Source tab");
      public static readonly AnchorLink CodeColors = new SectionLink(Learn, "ObjectView", "CodeColors", "Code colors");
      public static readonly AnchorLink CodeAppearance = new SectionLink(Learn, "ObjectView", "CodeAppearance", "Font and line spacing");

      public static readonly AnchorLink Related = new SectionLink(Learn, "ObjectView", "Related", "Related");
    }
  }

  /// <summary>
  /// Nine anchors, all SectionLink. The description uses a straight apostrophe in "object's", while
  /// the ObjectView description uses a curly one; the strings are kept as written.
  /// </summary>
  public static class OutlinePanel {
    public static readonly PageLink Link =
      new(Learn,
          "OutlinePanel",
          "Outline",
          "The Prism for C/AL outline: an object's declarations, FlowField and FlowFilter marks, and the filter popup with its presets.");

    public static class Anchors {
      public static readonly AnchorLink Search = new SectionLink(Learn, "OutlinePanel", "Search", "Search");
      public static readonly AnchorLink PinnedRows = new SectionLink(Learn, "OutlinePanel", "PinnedRows", "Pinned rows and the row menu");
      public static readonly AnchorLink FilterPopup = new SectionLink(Learn, "OutlinePanel", "FilterPopup", "Filter popup");
      public static readonly AnchorLink Presets = new SectionLink(Learn, "OutlinePanel", "Presets", "Presets");
      public static readonly AnchorLink NodeTypes = new SectionLink(Learn, "OutlinePanel", "NodeTypes", "Node types");
      public static readonly AnchorLink RememberedFilters = new SectionLink(Learn, "OutlinePanel", "RememberedFilters", "Filters per object type");
      public static readonly AnchorLink ShowFieldsOnly = new SectionLink(Learn, "OutlinePanel", "ShowFieldsOnly", "Show only a table's fields and keys");
      public static readonly AnchorLink ShowApiSurface = new SectionLink(Learn, "OutlinePanel", "ShowApiSurface", "Show what a codeunit offers other objects");
      public static readonly AnchorLink Related = new SectionLink(Learn, "OutlinePanel", "Related", "Related");
    }
  }

  /// <summary>
  /// Eleven anchors: six SectionLink and five RowMenu* AnchorLink entries. The RowMenu* entries
  /// follow RowContextMenu, whose title names the row menu.
  /// </summary>
  public static class DependencyView {
    public static readonly PageLink Link =
      new(Learn,
          "DependencyView",
          "Dependencies tab",
          "An object's dependencies in Prism for C/AL: what uses it and what it uses, one direction at a time, filtered by kind of dependency.");

    public static class Anchors {
      public static readonly AnchorLink DependencyKinds = new SectionLink(Learn, "DependencyView", "DependencyKinds", "Kinds of dependency");
      public static readonly AnchorLink RowContextMenu = new SectionLink(Learn, "DependencyView", "RowContextMenu", "Opening objects and the row menu");
      /// <summary>
      /// Two titles differ only in word order: "Show where it uses this object…" and "Show where
      /// this object uses it…". The keys tell them apart as RowMenuShowWhereItUses and
      /// RowMenuShowWhereThisUses.
      /// </summary>
      public static readonly AnchorLink RowMenuShowWhereItUses = new AnchorLink(Learn, "DependencyView", "RowMenuShowWhereItUses", "Show where it uses this object…");
      public static readonly AnchorLink RowMenuShowWhereThisUses = new AnchorLink(Learn, "DependencyView", "RowMenuShowWhereThisUses", "Show where this object uses it…");
      public static readonly AnchorLink RowMenuGoToObject = new AnchorLink(Learn, "DependencyView", "RowMenuGoToObject", "Go to object");
      public static readonly AnchorLink RowMenuFindAllUsages = new AnchorLink(Learn, "DependencyView", "RowMenuFindAllUsages", "Find all usages of this object…");
      public static readonly AnchorLink RowMenuCopyPrismPath = new AnchorLink(Learn, "DependencyView", "RowMenuCopyPrismPath", "Copy Prism Path to Clipboard");

      public static readonly AnchorLink FindPagesOfTable = new SectionLink(Learn, "DependencyView", "FindPagesOfTable", "Find the pages of a table");
      public static readonly AnchorLink FindSubscribers = new SectionLink(Learn, "DependencyView", "FindSubscribers", "Find the event subscribers of an object");

      /// <summary>
      /// The key "WithoutALicense" sits beside Related at the end, after the two task sections
      /// FindPagesOfTable and FindSubscribers.
      /// </summary>
      public static readonly AnchorLink WithoutALicense = new SectionLink(Learn, "DependencyView", "WithoutALicense", "Without a license");
      public static readonly AnchorLink Related = new SectionLink(Learn, "DependencyView", "Related", "Related");
    }
  }

  /// <summary>
  /// Four anchors, all SectionLink. Each key either matches its title's wording or shortens it, for
  /// example "ShareFragment" for "Share code with notes".
  /// </summary>
  public static class CodeFragmentWindow {
    public static readonly PageLink Link =
      new(Learn,
          "CodeFragmentWindow",
          "Code fragment window",
          "Copy C/AL code out of Prism for C/AL into a window of its own, to read beside the object it came from.");

    public static class Anchors {
      public static readonly AnchorLink OpeningTheWindow = new SectionLink(Learn, "CodeFragmentWindow", "OpeningTheWindow", "Opening a code fragment window");
      public static readonly AnchorLink ShareFragment = new SectionLink(Learn, "CodeFragmentWindow", "ShareFragment", "Share code with notes");
      public static readonly AnchorLink CopyFormat = new SectionLink(Learn, "CodeFragmentWindow", "CopyFormat", "What the copy holds");
      public static readonly AnchorLink Related = new SectionLink(Learn, "CodeFragmentWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Twenty-two anchors. SearchEverywhere is the only AnchorLink, placed after the OpeningIt
  /// section; the other twenty-one are SectionLink.
  /// </summary>
  public static class UniversalSearch {
    public static readonly PageLink Link =
      new(Learn,
          "UniversalSearch",
          "Universal Search",
          "Find objects, symbols, members, pages and commands in Prism for C/AL from one Ctrl+T box, with filter tokens and a preview.");

    public static class Anchors {
      public static readonly AnchorLink OpeningIt = new SectionLink(Learn, "UniversalSearch", "OpeningIt", "Opening Universal Search");
      /// <summary>
      /// The same key, "SearchEverywhere", is used on WorkspaceWindow for a menu item. This one is
      /// a separate object under the page key "UniversalSearch".
      /// </summary>
      public static readonly AnchorLink SearchEverywhere = new AnchorLink(Learn, "UniversalSearch", "SearchEverywhere", "Search Everywhere");
      public static readonly AnchorLink SearchAndResults = new SectionLink(Learn, "UniversalSearch", "SearchAndResults", "Search box and results");
      public static readonly AnchorLink BeforeYouType = new SectionLink(Learn, "UniversalSearch", "BeforeYouType", "Before you type");
      public static readonly AnchorLink QuerySyntax = new SectionLink(Learn, "UniversalSearch", "QuerySyntax", "Query syntax");
      public static readonly AnchorLink Prefixes = new SectionLink(Learn, "UniversalSearch", "Prefixes", "Prefixes");
      public static readonly AnchorLink NamesAndIds = new SectionLink(Learn, "UniversalSearch", "NamesAndIds", "Names, ids and types");
      public static readonly AnchorLink PastedForms = new SectionLink(Learn, "UniversalSearch", "PastedForms", "Pasted forms");
      public static readonly AnchorLink FilterTokens = new SectionLink(Learn, "UniversalSearch", "FilterTokens", "Filter tokens");
      public static readonly AnchorLink ModesAndKinds = new SectionLink(Learn, "UniversalSearch", "ModesAndKinds", "Search modes and kinds");
      public static readonly AnchorLink Results = new SectionLink(Learn, "UniversalSearch", "Results", "Results and grouping");
      public static readonly AnchorLink OpeningResults = new SectionLink(Learn, "UniversalSearch", "OpeningResults", "Opening results and actions");
      public static readonly AnchorLink Pinning = new SectionLink(Learn, "UniversalSearch", "Pinning", "Pinning into a window");
      public static readonly AnchorLink Keyboard = new SectionLink(Learn, "UniversalSearch", "Keyboard", "Keyboard shortcuts");
      public static readonly AnchorLink StatusMessages = new SectionLink(Learn, "UniversalSearch", "StatusMessages", "Status messages");
      /// <summary>
      /// The entries from OpenAnObject to CopyResults all have task-style titles. Their keys read
      /// as short verb phrases, unlike the noun keys above them.
      /// </summary>
      public static readonly AnchorLink OpenAnObject = new SectionLink(Learn, "UniversalSearch", "OpenAnObject", "Open an object by name or number");
      public static readonly AnchorLink FindAFieldByName = new SectionLink(Learn, "UniversalSearch", "FindAFieldByName", "Find a field by name across tables");
      public static readonly AnchorLink ListEventPublishers = new SectionLink(Learn, "UniversalSearch", "ListEventPublishers", "List the event publishers of an object");
      public static readonly AnchorLink RunACommand = new SectionLink(Learn, "UniversalSearch", "RunACommand", "Run a menu command from the keyboard");
      public static readonly AnchorLink CopyResults = new SectionLink(Learn, "UniversalSearch", "CopyResults", "Copy a list of results to a spreadsheet");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "UniversalSearch", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "UniversalSearch", "Related", "Related");
    }
  }

  /// <summary>
  /// Eleven anchors. CopyToClipboard and RowMenu are AnchorLink, placed after the Results section,
  /// whose title names the Usages window; the other nine are SectionLink.
  /// </summary>
  public static class UsagesPage {
    public static readonly PageLink Link =
      new(Learn,
          "UsagesPage",
          "Find Usages",
          "Find every usage of a C/AL object, field, procedure, variable or key in Prism for C/AL, and narrow the results.");

    public static class Anchors {
      public static readonly AnchorLink StartingFindUsages = new SectionLink(Learn, "UsagesPage", "StartingFindUsages", "Starting Find Usages");
      public static readonly AnchorLink Results = new SectionLink(Learn, "UsagesPage", "Results", "The Usages window");
      public static readonly AnchorLink CopyToClipboard = new AnchorLink(Learn, "UsagesPage", "CopyToClipboard", "Copy usages");
      /// <summary>
      /// The key "RowMenu" is short. On DependencyView, the row-menu items use the prefix RowMenu
      /// in longer keys, while here the key is the whole word.
      /// </summary>
      public static readonly AnchorLink RowMenu = new AnchorLink(Learn, "UsagesPage", "RowMenu", "Row menu of the results");
      public static readonly AnchorLink FieldFilter = new SectionLink(Learn, "UsagesPage", "FieldFilter", "Field filter");
      public static readonly AnchorLink TemporaryRecordFilter = new SectionLink(Learn, "UsagesPage", "TemporaryRecordFilter", "Temporary record filter");
      public static readonly AnchorLink WhatIsFound = new SectionLink(Learn, "UsagesPage", "WhatIsFound", "What is found");
      public static readonly AnchorLink FindWhereAFieldIsWritten = new SectionLink(Learn, "UsagesPage", "FindWhereAFieldIsWritten", "Find where a field is written");
      public static readonly AnchorLink SharingResults = new SectionLink(Learn, "UsagesPage", "SharingResults", "Share usages with a colleague");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "UsagesPage", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "UsagesPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Twelve anchors. Scope is the only AnchorLink, following the TheWindow section; the rest are
  /// SectionLink.
  /// </summary>
  public static class CodeLinesPage {
    public static readonly PageLink Link =
      new(Learn,
          "CodeLinesPage",
          "Code Lines",
          "Search every line of C/AL code in Prism for C/AL, preview each match in its code, and filter results by object type.");

    public static class Anchors {
      public static readonly AnchorLink Opening = new SectionLink(Learn, "CodeLinesPage", "Opening", "Opening Code Lines");
      public static readonly AnchorLink TheWindow = new SectionLink(Learn, "CodeLinesPage", "TheWindow", "The Code Lines window");
      public static readonly AnchorLink Scope = new AnchorLink(Learn, "CodeLinesPage", "Scope", "Search scope");
      public static readonly AnchorLink Wildcards = new SectionLink(Learn, "CodeLinesPage", "Wildcards", "Wildcards");
      public static readonly AnchorLink ResultsAndPreview = new SectionLink(Learn, "CodeLinesPage", "ResultsAndPreview", "Results and preview");
      public static readonly AnchorLink Status = new SectionLink(Learn, "CodeLinesPage", "Status", "Status messages");
      public static readonly AnchorLink Copying = new SectionLink(Learn, "CodeLinesPage", "Copying", "Copying results");
      public static readonly AnchorLink FindALiteralMessage = new SectionLink(Learn, "CodeLinesPage", "FindALiteralMessage", "Find a message written into code");
      public static readonly AnchorLink FindAChangeMarker = new SectionLink(Learn, "CodeLinesPage", "FindAChangeMarker", "Find the code of a modification by its marker");
      /// <summary>
      /// The key "SearchTheOpenObject" and the WorkspaceWindow key "SearchCodeLinesCurrentObject"
      /// have titles about the same kind of search, but they are different entries on different
      /// pages.
      /// </summary>
      public static readonly AnchorLink SearchTheOpenObject = new SectionLink(Learn, "CodeLinesPage", "SearchTheOpenObject", "Search the code of the open object");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "CodeLinesPage", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "CodeLinesPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Six anchors, all SectionLink. The page title, "System Functions", is much shorter than the
  /// page key "SystemFunctionUsagesPage", which has to appear in full in each anchor.
  /// </summary>
  public static class SystemFunctionUsagesPage {
    public static readonly PageLink Link =
      new(Learn,
          "SystemFunctionUsagesPage",
          "System Functions",
          "Find where C/AL system functions such as DELETE or MODIFYALL are called in Prism for C/AL, optionally on one table.");

    public static class Anchors {
      public static readonly AnchorLink Opening = new SectionLink(Learn, "SystemFunctionUsagesPage", "Opening", "Opening the System Functions window");
      public static readonly AnchorLink ChoosingFunctions = new SectionLink(Learn, "SystemFunctionUsagesPage", "ChoosingFunctions", "The System Functions window");
      public static readonly AnchorLink WhereRecordsAreDeleted = new SectionLink(Learn, "SystemFunctionUsagesPage", "WhereRecordsAreDeleted", "Find where records of a table are deleted");
      public static readonly AnchorLink WhereRecordsAreChanged = new SectionLink(Learn, "SystemFunctionUsagesPage", "WhereRecordsAreChanged", "Find where records of a table are inserted or modified");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "SystemFunctionUsagesPage", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "SystemFunctionUsagesPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Six anchors, all SectionLink. The key "Matching" has the title "Pattern syntax", so look for
  /// the entry by its key, not by its title.
  /// </summary>
  public static class TextConstantsPage {
    public static readonly PageLink Link =
      new(Learn,
          "TextConstantsPage",
          "Text Constants",
          "Find a text constant by its content in Prism for C/AL, such as the error message a user reported, and then its usages.");

    public static class Anchors {
      public static readonly AnchorLink Opening = new SectionLink(Learn, "TextConstantsPage", "Opening", "Opening Text Constants");
      public static readonly AnchorLink TheWindow = new SectionLink(Learn, "TextConstantsPage", "TheWindow", "The Text Constants window");
      public static readonly AnchorLink Matching = new SectionLink(Learn, "TextConstantsPage", "Matching", "Pattern syntax");
      public static readonly AnchorLink FindTheCodeBehindAnError = new SectionLink(Learn, "TextConstantsPage", "FindTheCodeBehindAnError", "Find the code behind an error message");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "TextConstantsPage", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "TextConstantsPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Five anchors, all SectionLink, under the plural key "GoToWindows". GoToPrismPath and
  /// GoToPosition have titles close to those of the WorkspaceWindow menu entries ViewGoToPrismPath
  /// and ViewGoToPosition, but they are different keys on a different page.
  /// </summary>
  public static class GoToWindows {
    public static readonly PageLink Link =
      new(Learn,
          "GoToWindows",
          "Go to path and position",
          "Jump to a Prism path, or to a character position in the open object, in Prism for C/AL.");

    public static class Anchors {
      public static readonly AnchorLink GoToPrismPath = new SectionLink(Learn, "GoToWindows", "GoToPrismPath", "Go to Prism Path");
      public static readonly AnchorLink OpenSharedPath = new SectionLink(Learn, "GoToWindows", "OpenSharedPath", "Go to a Prism path someone sent you");
      public static readonly AnchorLink PrismPathSyntax = new SectionLink(Learn, "GoToWindows", "PrismPathSyntax", "Prism path syntax");
      public static readonly AnchorLink GoToPosition = new SectionLink(Learn, "GoToWindows", "GoToPosition", "Go to position");
      public static readonly AnchorLink Related = new SectionLink(Learn, "GoToWindows", "Related", "Related");
    }
  }

  /// <summary>
  /// Ten anchors, all SectionLink. The three report keys here drop the "Reports" prefix that the
  /// matching WorkspaceWindow menu entries carry.
  /// </summary>
  public static class ReportsPage {
    public static readonly PageLink Link =
      new(Learn,
          "ReportsPage",
          "Reports page",
          "Prism for C/AL reports you can save: object dependencies, unreferenced objects and duplicate ID violations.");

    public static class Anchors {
      public static readonly AnchorLink Opening = new SectionLink(Learn, "ReportsPage", "Opening", "Opening the Reports page");
      public static readonly AnchorLink ThePage = new SectionLink(Learn, "ReportsPage", "ThePage", "The Reports page");
      public static readonly AnchorLink ObjectDependencies = new SectionLink(Learn, "ReportsPage", "ObjectDependencies", "Object dependencies");
      public static readonly AnchorLink UnreferencedObjects = new SectionLink(Learn, "ReportsPage", "UnreferencedObjects", "Unreferenced objects");
      public static readonly AnchorLink DuplicateIdViolations = new SectionLink(Learn, "ReportsPage", "DuplicateIdViolations", "Duplicate ID violations");
      public static readonly AnchorLink OpenAReportInASpreadsheet = new SectionLink(Learn, "ReportsPage", "OpenAReportInASpreadsheet", "Open a report in a spreadsheet");
      public static readonly AnchorLink FindUnusedObjects = new SectionLink(Learn, "ReportsPage", "FindUnusedObjects", "Find objects nothing uses");
      public static readonly AnchorLink CheckDuplicateIdsAfterAMerge = new SectionLink(Learn, "ReportsPage", "CheckDuplicateIdsAfterAMerge", "Check for duplicate IDs after a merge");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "ReportsPage", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "ReportsPage", "Related", "Related");
    }
  }

  /// <summary>
  /// A separate page from the McpServer class further down, with the key "McpServerPage". Its five
  /// anchors are all SectionLink.
  /// </summary>
  public static class McpServerPage {
    public static readonly PageLink Link =
      new(Learn,
          "McpServerPage",
          "MCP Server page",
          "The MCP Server page of the workspace window: run Prism's HTTP MCP server for the open object store and copy the configuration your agent needs.");

    public static class Anchors {
      public static readonly AnchorLink PortAndStatus = new SectionLink(Learn, "McpServerPage", "PortAndStatus", "Port, status and heartbeat");
      /// <summary>
      /// The title names a file, "mcp.json", but the key is "ConfigPopup". Only the title carries
      /// the file name.
      /// </summary>
      public static readonly AnchorLink ConfigPopup = new SectionLink(Learn, "McpServerPage", "ConfigPopup", "The mcp.json popup");
      public static readonly AnchorLink PageSections = new SectionLink(Learn, "McpServerPage", "PageSections", "Capabilities and command lines");
      public static readonly AnchorLink Tools = new SectionLink(Learn, "McpServerPage", "Tools", "Tools");
      public static readonly AnchorLink Related = new SectionLink(Learn, "McpServerPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Twenty-eight anchors. The MirrorList and MirrorDetails sections lead sixteen AnchorLink
  /// entries for single mirror settings; ten SectionLink task and topic entries follow after the
  /// blank line. That makes twelve SectionLink and sixteen AnchorLink entries.
  /// </summary>
  public static class MirrorsPage {
    public static readonly PageLink Link =
      new(Learn,
          "MirrorsPage",
          "Mirrors",
          "Mirror a NAV database in Prism for C/AL: create and open a mirror, choose its service tier, keep it in sync, and run a script after each update.");

    public static class Anchors {
      public static readonly AnchorLink MirrorList = new SectionLink(Learn, "MirrorsPage", "MirrorList", "Mirror list");
      public static readonly AnchorLink MirrorDetails = new SectionLink(Learn, "MirrorsPage", "MirrorDetails", "Mirror settings");
      public static readonly AnchorLink MirrorName = new AnchorLink(Learn, "MirrorsPage", "MirrorName", "Mirror name");
      public static readonly AnchorLink MirrorId = new AnchorLink(Learn, "MirrorsPage", "MirrorId", "Mirror Id");
      public static readonly AnchorLink NavAdapter = new AnchorLink(Learn, "MirrorsPage", "NavAdapter", "NAV adapter");
      /// <summary>
      /// The key "FinSqlPath" goes with a title that is a lower-case file name. Key and title are
      /// unrelated strings that only this pair joins.
      /// </summary>
      public static readonly AnchorLink FinSqlPath = new AnchorLink(Learn, "MirrorsPage", "FinSqlPath", "finsql.exe");
      public static readonly AnchorLink DbServer = new AnchorLink(Learn, "MirrorsPage", "DbServer", "Server");
      public static readonly AnchorLink DbName = new AnchorLink(Learn, "MirrorsPage", "DbName", "Database name");
      public static readonly AnchorLink DbUserName = new AnchorLink(Learn, "MirrorsPage", "DbUserName", "User name");
      public static readonly AnchorLink DbPassword = new AnchorLink(Learn, "MirrorsPage", "DbPassword", "Password");
      public static readonly AnchorLink TrustServerCertificate = new AnchorLink(Learn, "MirrorsPage", "TrustServerCertificate", "Trust server certificate");
      public static readonly AnchorLink ServiceTierServer = new AnchorLink(Learn, "MirrorsPage", "ServiceTierServer", "Server name");
      public static readonly AnchorLink ServiceTierInstance = new AnchorLink(Learn, "MirrorsPage", "ServiceTierInstance", "Instance name");
      public static readonly AnchorLink ManagementPort = new AnchorLink(Learn, "MirrorsPage", "ManagementPort", "Management port");
      public static readonly AnchorLink ObjectIdFilter = new AnchorLink(Learn, "MirrorsPage", "ObjectIdFilter", "Object ID include filter");
      public static readonly AnchorLink VersionListFilter = new AnchorLink(Learn, "MirrorsPage", "VersionListFilter", "Version list exclude filter");
      public static readonly AnchorLink ObjectEncoding = new AnchorLink(Learn, "MirrorsPage", "ObjectEncoding", "Object encoding");
      public static readonly AnchorLink AutomaticSynchronization = new AnchorLink(Learn, "MirrorsPage", "AutomaticSynchronization", "Automatic synchronization");

      /// <summary>
      /// Two keys on this page differ only by a final s: NavAdapter, an AnchorLink in the settings
      /// group, and NavAdapters, a SectionLink topic. Pick the field carefully; both point at this
      /// page.
      /// </summary>
      public static readonly AnchorLink NavAdapters = new SectionLink(Learn, "MirrorsPage", "NavAdapters", "NAV adapters");
      public static readonly AnchorLink MirrorStatus = new SectionLink(Learn, "MirrorsPage", "MirrorStatus", "Mirror status");
      public static readonly AnchorLink CreateMirror = new SectionLink(Learn, "MirrorsPage", "CreateMirror", "Create a mirror");
      public static readonly AnchorLink OpenMirror = new SectionLink(Learn, "MirrorsPage", "OpenMirror", "Open a mirror");
      public static readonly AnchorLink Synchronize = new SectionLink(Learn, "MirrorsPage", "Synchronize", "Synchronize mirrors");
      public static readonly AnchorLink ReInitialize = new SectionLink(Learn, "MirrorsPage", "ReInitialize", "Re-initialize a mirror");
      public static readonly AnchorLink ServiceTier = new SectionLink(Learn, "MirrorsPage", "ServiceTier", "Choose a service tier");
      public static readonly AnchorLink ImportExport = new SectionLink(Learn, "MirrorsPage", "ImportExport", "Export and import mirrors");
      /// <summary>
      /// The key "PostUpdateHook" here is a SectionLink with a task-style title. SettingsPage and
      /// Glossary hold AnchorLink entries with the same key under their own page keys.
      /// </summary>
      public static readonly AnchorLink PostUpdateHook = new SectionLink(Learn, "MirrorsPage", "PostUpdateHook", "Run a script after an update");
      public static readonly AnchorLink Related = new SectionLink(Learn, "MirrorsPage", "Related", "Related");
    }
  }

  /// <summary>
  /// Eleven anchors, all SectionLink. The Behavior entry has the title "Status and progress",
  /// unlike the pages where the key Behavior has the title "Behavior".
  /// </summary>
  public static class ExploreTableRelationsWindow {
    public static readonly PageLink Link =
      new(Learn,
          "ExploreTableRelationsWindow",
          "Explore Table Relations window",
          "Explore the table relations of a C/AL solution as a graph in Prism for C/AL: expand inbound and outbound, exclude tables, and save the graph.");

    public static class Anchors {
      public static readonly AnchorLink Opening = new SectionLink(Learn, "ExploreTableRelationsWindow", "Opening", "Opening Explore Table Relations");
      public static readonly AnchorLink TheGraph = new SectionLink(Learn, "ExploreTableRelationsWindow", "TheGraph", "The graph");
      public static readonly AnchorLink ShowOptions = new SectionLink(Learn, "ExploreTableRelationsWindow", "ShowOptions", "Show options");
      public static readonly AnchorLink Layouts = new SectionLink(Learn, "ExploreTableRelationsWindow", "Layouts", "Layout options");
      public static readonly AnchorLink ContextMenu = new SectionLink(Learn, "ExploreTableRelationsWindow", "ContextMenu", "Graph context menu");
      public static readonly AnchorLink ObjectsPanel = new SectionLink(Learn, "ExploreTableRelationsWindow", "ObjectsPanel", "Objects panel");
      public static readonly AnchorLink FindTheCodeBehindARelation = new SectionLink(Learn, "ExploreTableRelationsWindow", "FindTheCodeBehindARelation", "Find the code behind a table relation");
      public static readonly AnchorLink KeepTheGraphReadable = new SectionLink(Learn, "ExploreTableRelationsWindow", "KeepTheGraphReadable", "Keep the graph readable");
      public static readonly AnchorLink SaveTheGraph = new SectionLink(Learn, "ExploreTableRelationsWindow", "SaveTheGraph", "Save the graph as an image");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "ExploreTableRelationsWindow", "Behavior", "Status and progress");
      public static readonly AnchorLink Related = new SectionLink(Learn, "ExploreTableRelationsWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Eight anchors, all SectionLink. The page title, "Field Transfer Mappings window", shares no
  /// leading word with the page key, "TransferFieldsWindow".
  /// </summary>
  public static class TransferFieldsWindow {
    public static readonly PageLink Link =
      new(Learn,
          "TransferFieldsWindow",
          "Field Transfer Mappings window",
          "Check a C/AL TRANSFERFIELDS between two tables in Prism for C/AL: which fields match by number, which differ in type or length, and which are missing.");

    public static class Anchors {
      public static readonly AnchorLink Opening = new SectionLink(Learn, "TransferFieldsWindow", "Opening", "Opening Field Transfer Mappings");
      public static readonly AnchorLink TheWindow = new SectionLink(Learn, "TransferFieldsWindow", "TheWindow", "The mapping");
      public static readonly AnchorLink Columns = new SectionLink(Learn, "TransferFieldsWindow", "Columns", "Mapping columns");
      public static readonly AnchorLink Icons = new SectionLink(Learn, "TransferFieldsWindow", "Icons", "Mapping icons");
      public static readonly AnchorLink Filters = new SectionLink(Learn, "TransferFieldsWindow", "Filters", "Mapping filter");
      public static readonly AnchorLink CheckATransferFields = new SectionLink(Learn, "TransferFieldsWindow", "CheckATransferFields", "Check a TRANSFERFIELDS between two tables");
      public static readonly AnchorLink Behavior = new SectionLink(Learn, "TransferFieldsWindow", "Behavior", "Behavior");
      public static readonly AnchorLink Related = new SectionLink(Learn, "TransferFieldsWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Two anchors, both SectionLink. The page key, "ObjectDiagnosticsWindow", goes with the title
  /// "Object Errors window", so the key and the title use different words for the same window.
  /// </summary>
  public static class ObjectDiagnosticsWindow {
    public static readonly PageLink Link =
      new(Learn,
          "ObjectDiagnosticsWindow",
          "Object Errors window",
          "The Object Errors window of Prism for C/AL: the objects of a store that failed to parse, and where.");

    public static class Anchors {
      public static readonly AnchorLink UsingTheList = new SectionLink(Learn, "ObjectDiagnosticsWindow", "UsingTheList", "Open and copy errors");
      public static readonly AnchorLink Related = new SectionLink(Learn, "ObjectDiagnosticsWindow", "Related", "Related");
    }
  }

  /// <summary>
  /// Four anchors, all SectionLink. Inside Glossary.Anchors and Troubleshooting.Anchors, the bare
  /// name McpServer means the field declared there, not this class, so it has to be written
  /// CalLearnPages.McpServer in those places.
  /// </summary>
  public static class McpServer {
    public static readonly PageLink Link =
      new(Learn,
          "McpServer",
          "MCP server",
          "Connect an AI agent to Prism for C/AL over MCP, tell it to use Prism, and the questions it can answer.");

    public static class Anchors {
      public static readonly AnchorLink GetStarted = new SectionLink(Learn, "McpServer", "GetStarted", "Get started with an agent");
      public static readonly AnchorLink InstructYourAgent = new SectionLink(Learn, "McpServer", "InstructYourAgent", "Tell your agent to use Prism");
      public static readonly AnchorLink FirstQuestions = new SectionLink(Learn, "McpServer", "FirstQuestions", "What you can ask");
      public static readonly AnchorLink Related = new SectionLink(Learn, "McpServer", "Related", "Related");
    }
  }

  /// <summary>
  /// Eleven anchors: EncodingOption and FilterOptions are AnchorLink, placed after the Workspaces
  /// section, and the other nine are SectionLink.
  /// </summary>
  public static class CommandLineInterface {
    public static readonly PageLink Link =
      new(Learn,
          "CommandLineInterface",
          "Command line",
          "The Prism for C/AL command-line tool: install and check a license, and run the MCP server for an AI agent over HTTP or stdio.");

    public static class Anchors {
      /// <summary>
      /// The key is "Workspaces", but the title is "Help and common options". The two option
      /// entries after it are the only AnchorLink entries on this page.
      /// </summary>
      public static readonly AnchorLink Workspaces = new SectionLink(Learn, "CommandLineInterface", "Workspaces", "Help and common options");
      /// <summary>
      /// The title is an option name written exactly as typed, with two leading hyphens, while the
      /// key is "EncodingOption".
      /// </summary>
      public static readonly AnchorLink EncodingOption = new AnchorLink(Learn, "CommandLineInterface", "EncodingOption", "--encoding");
      public static readonly AnchorLink FilterOptions = new AnchorLink(Learn, "CommandLineInterface", "FilterOptions", "Folder store filters");
      public static readonly AnchorLink LicenseCommand = new SectionLink(Learn, "CommandLineInterface", "LicenseCommand", "license");
      public static readonly AnchorLink LicenseInstallCommand = new SectionLink(Learn, "CommandLineInterface", "LicenseInstallCommand", "license install");
      /// <summary>
      /// Two keys that differ only by "Http" and "Stdio" have titles that name the command as
      /// typed, with hyphens.
      /// </summary>
      public static readonly AnchorLink McpServerHttpCommand = new SectionLink(Learn, "CommandLineInterface", "McpServerHttpCommand", "mcp-server-http");
      public static readonly AnchorLink McpServerStdioCommand = new SectionLink(Learn, "CommandLineInterface", "McpServerStdioCommand", "mcp-server-stdio");
      public static readonly AnchorLink ExitCodes = new SectionLink(Learn, "CommandLineInterface", "ExitCodes", "Exit codes");
      public static readonly AnchorLink InstallLicenseFromScript = new SectionLink(Learn, "CommandLineInterface", "InstallLicenseFromScript", "Install a license from a script");
      public static readonly AnchorLink RunStdioForAgent = new SectionLink(Learn, "CommandLineInterface", "RunStdioForAgent", "Run the MCP server over stdio for an agent");
      public static readonly AnchorLink Related = new SectionLink(Learn, "CommandLineInterface", "Related", "Related");
    }
  }

  /// <summary>
  /// Two anchors, both SectionLink. This is the smallest Anchors class apart from AboutPage and
  /// ObjectDiagnosticsWindow.
  /// </summary>
  public static class DataFlows {
    public static readonly PageLink Link =
      new(Learn,
          "DataFlows",
          "What Prism sends, and where",
          "Every flow of data between Prism for C/AL and anything outside it: what reaches Vallavan, your NAV server and your AI provider, and what you control.");

    public static class Anchors {
      public static readonly AnchorLink WhatYouControl = new SectionLink(Learn, "DataFlows", "WhatYouControl", "What you control");
      public static readonly AnchorLink Related = new SectionLink(Learn, "DataFlows", "Related", "Related");
    }
  }

  /// <summary>
  /// Twenty-four anchors with no Related entry. Four SectionLink topics each lead their own
  /// AnchorLink entries: six under MirrorsAndStores, two under License, four under StartAndDisplay
  /// and eight under McpServer.
  /// </summary>
  public static class Troubleshooting {
    public static readonly PageLink Link =
      new(Learn,
          "Troubleshooting",
          "Troubleshooting",
          "Fix common Prism for C/AL problems: mirrors and object stores, the license, starting Prism, and the MCP server.");

    public static class Anchors {
      public static readonly AnchorLink MirrorsAndStores = new SectionLink(Learn, "Troubleshooting", "MirrorsAndStores", "Mirrors and object stores");
      public static readonly AnchorLink MirrorInitialization = new AnchorLink(Learn, "Troubleshooting", "MirrorInitialization", "A mirror cannot contact a service tier");
      public static readonly AnchorLink ObjectPermissions = new AnchorLink(Learn, "Troubleshooting", "ObjectPermissions", "A mirror cannot export some objects");
      public static readonly AnchorLink ParseErrors = new AnchorLink(Learn, "Troubleshooting", "ParseErrors", "Objects fail to parse");
      public static readonly AnchorLink RecentStoreMissing = new AnchorLink(Learn, "Troubleshooting", "RecentStoreMissing", "A recent object store no longer exists");
      public static readonly AnchorLink StoreNotLoaded = new AnchorLink(Learn, "Troubleshooting", "StoreNotLoaded", "An object store cannot be loaded");
      public static readonly AnchorLink MirrorCommitting = new AnchorLink(Learn, "Troubleshooting", "MirrorCommitting", "A mirror does not open while it commits changes");
      public static readonly AnchorLink License = new SectionLink(Learn, "Troubleshooting", "License", "License");
      public static readonly AnchorLink LicenseKeyRejected = new AnchorLink(Learn, "Troubleshooting", "LicenseKeyRejected", "A license key is rejected");
      public static readonly AnchorLink LimitedFeatures = new AnchorLink(Learn, "Troubleshooting", "LimitedFeatures", "Prism runs with limited features");
      public static readonly AnchorLink StartAndDisplay = new SectionLink(Learn, "Troubleshooting", "StartAndDisplay", "Start-up and display");
      public static readonly AnchorLink AlreadyRunning = new AnchorLink(Learn, "Troubleshooting", "AlreadyRunning", "Prism is already running");
      public static readonly AnchorLink VersionExpired = new AnchorLink(Learn, "Troubleshooting", "VersionExpired", "This version has expired");
      public static readonly AnchorLink DisplayProblems = new AnchorLink(Learn, "Troubleshooting", "DisplayProblems", "Windows draw incorrectly");
      public static readonly AnchorLink ThemeColors = new AnchorLink(Learn, "Troubleshooting", "ThemeColors", "Colors stay in the old theme");
      /// <summary>
      /// This field shares its name with the page class CalLearnPages.McpServer. Within
      /// Troubleshooting.Anchors the bare name means this field, so any entry added here that needs
      /// the page class must qualify it.
      /// </summary>
      public static readonly AnchorLink McpServer = new SectionLink(Learn, "Troubleshooting", "McpServer", "MCP server");
      public static readonly AnchorLink CannotConnect = new AnchorLink(Learn, "Troubleshooting", "CannotConnect", "The agent cannot connect");
      public static readonly AnchorLink Forbidden = new AnchorLink(Learn, "Troubleshooting", "Forbidden", "The server answers 403 Forbidden");
      public static readonly AnchorLink PortInUse = new AnchorLink(Learn, "Troubleshooting", "PortInUse", "The port is in use");
      /// <summary>
      /// The keys of the entries below are short labels ("IndexNotReady", "NotLicensed"), while
      /// their titles quote longer texts. The two are separate arguments and are not derived from
      /// each other.
      /// </summary>
      public static readonly AnchorLink IndexNotReady = new AnchorLink(Learn, "Troubleshooting", "IndexNotReady", "Calls fail with workspace_reloading");
      public static readonly AnchorLink NotLicensed = new AnchorLink(Learn, "Troubleshooting", "NotLicensed", "Calls fail with feature_not_licensed");
      public static readonly AnchorLink DifferentAnswers = new AnchorLink(Learn, "Troubleshooting", "DifferentAnswers", "The agent sees other objects than Prism");
      public static readonly AnchorLink StdioRefused = new AnchorLink(Learn, "Troubleshooting", "StdioRefused", "A stdio server does not start");
      public static readonly AnchorLink AgentIgnoresPrism = new AnchorLink(Learn, "Troubleshooting", "AgentIgnoresPrism", "The agent searches the text files");
    }
  }
}
