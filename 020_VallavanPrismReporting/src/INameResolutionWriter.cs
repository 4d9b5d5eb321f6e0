namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// The target of a name resolution report: the header, then one call per resolved name, then
    /// the trailer.
    /// </summary>
    public interface INameResolutionWriter : IPrismReportWriter
    {
        void WriteNameResolution(NameResolutionReport.NameResolutionResult result);
    }
}
