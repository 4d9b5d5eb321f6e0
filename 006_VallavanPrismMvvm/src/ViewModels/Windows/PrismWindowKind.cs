/*
 * Identifies each window kind. Members are numbered from zero in declared order, so inserting one
 * shifts every later value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public enum PrismWindowKind
{
    /// <summary>
    /// NavigationWindow is zero and therefore the value of an unset PrismWindowKind.
    /// </summary>
    NavigationWindow,
    MainWindow,
    WorkspaceWindow,
    ExceptionMessageWindow,
    WorkspaceLoaderWindow,
    GoToPositionWindow,
    GoToPrismPathWindow,
    TableNodePickerWindow,
    FeedbackWindow,
    TrialLicenseRequestWindow,
    ProceduralGraphWindow,
    TransferFieldsWindow,
    ExploreTableRelationsWindow,
    ExploreFileProviderWindow,
    ExploreOutlineWindow,
    ActivationWindow,
    WindowsAdjustmentWindow,
    CodeFragmentWindow,
    ObjectDependencyWindow,
    UploadToAzureWindow,
    GenerateRdfGraphWindow,
    SparqlWindow,
    ProgressWindow,
    DesignWindow,
    OpenFromServiceWindow,
    ConnectToServiceWindow,
    DownloadSymbolsProgressWindow,
    MessageWindow,
    EventSubscriberSourceGeneratorWindow,
    PackagesInUseWindow,
    SearchPaletteWindow,
    FeatureUsageWindow,
}
