/*
 * Defines the report-writer contracts: a base contract for writing a header and a trailer, one
 * extension that writes object dependencies, and one that writes usages through paired Start and
 * Stop calls for target objects and target sites, with source sites written singly. An abstract
 * XML writer implements the base contract and holds the output writer and two progress flags.
 */
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.Index;
using Vallavan.Semantics;
using Vallavan.Workspace;
using System;
using System.Xml;

namespace Vallavan.Prism.Reporting
{
    public interface IObjectDependencyWriter : IPrismReportWriter
    {
        void WriteObjectDependency(Triple<ObjectGraphNode, ObjectDependencyKind> p);
    }

    public interface IPrismReportWriter
    {
        void WriteHeader(PrismReportHeader header);

        void WriteTrailer();
    }

    public interface IUsageWriter : IPrismReportWriter
    {
        void WriteTargetObjectStart(QualifiedObjectReference reference);

        void WriteTargetSiteStart(DeclarationReference reference);

        void WriteSourceSite(Link site);

        void WriteTargetSiteStop();

        void WriteTargetObjectStop();
    }

    [Serializable]
    public abstract partial class XmlReportWriter : IPrismReportWriter
    {
        /// <summary>
        /// default! only silences nullable warnings, so writer and exportType stay null until
        /// assigned.
        /// </summary>
        internal XmlWriter writer = default!;
        internal string exportType = default!;

        /// <summary>
        /// Both flags start false, because default for bool is false.
        /// </summary>
        internal bool isHeaderWritten = default!;
        internal bool isTrailerWritten = default!;
    }
}
