/*
 * Writes the details of symbol indexing exceptions to an ILogWriter using closure classes derived
 * from FSharpFunc<Unit, Unit>. Each class keeps its inputs in public fields that its constructor
 * sets. DetailsWriter writes a "Details:" heading, then gives WithIndent a ModuleWriter for the
 * same exception and writer. ModuleWriter writes the module definition's fields. When a resource
 * exposure policy is present, it in turn gives WithIndent a ResourceExposurePolicyWriter.
 * RedundantPathWriter is separate and reports the two paths and the position range of a redundant
 * object.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;

namespace App.NameResolution;

static class ReportWriters
{
    [Serializable]
    internal sealed class DetailsWriter : FSharpFunc<Unit, Unit>
    {
        public ModuleSymbolIndexingException @this;
        public ILogWriter writer;

        internal DetailsWriter(ModuleSymbolIndexingException @this, ILogWriter writer)
        {
            this.@this = @this;
            this.writer = writer;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Typex_ILogWriter.AppendLine(writer, "Details:");
            Typex_ILogWriter.WithIndent(writer, new ModuleWriter(@this, writer));
            // Returning null is how the F# unit value is represented in C#, so every Invoke here
            // ends this way.
            return null;
        }
    }
    [Serializable]
    internal sealed class ModuleWriter : FSharpFunc<Unit, Unit>
    {
        public ModuleSymbolIndexingException @this;
        public ILogWriter writer;

        internal ModuleWriter(ModuleSymbolIndexingException @this, ILogWriter writer)
        {
            this.@this = @this;
            this.writer = writer;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            writer.WriteEquality("Id", @this.definition.Id);
            writer.Newline();
            writer.WriteEquality("Description", @this.definition.Description);
            writer.Newline();
            // Application is optional and is skipped when null, while Id, Description and
            // ShowMyCode are written for every definition.
            if (@this.definition.Application is not null)
            {
                Typex_ILogWriter.WriteEqualityLine(writer, "Application", @this.definition.Application);
                Typex_ILogWriter.AppendLine(writer, []);
            }
            else { }
            // The PropagateDependencies line is guarded by HasShowMyCode; the ShowMyCode value
            // after it is written either way.
            if (Typex_Module.HasShowMyCode(@this.definition))
                Typex_ILogWriter.AppendLine(writer, "PropagateDependencies");
            else { }
            writer.WriteEquality("ShowMyCode", Typex_Module.ShowMyCode(@this.definition));
            writer.Newline();

            // An F# None option is null, so the pattern fails and the method returns before any
            // policy output; both branches return the same null.
            if (
                @this.definition.ResourceExposurePolicy is FSharpOption<ResourceExposurePolicy> {Value: var policy1}
            )
            {
                Typex_ILogWriter.AppendLine(writer, "ResourceExposurePolicy");
                Typex_ILogWriter.WithIndent(writer, new ResourceExposurePolicyWriter(writer, policy1));
            }
            else return null;

            return null;
        }
    }

    [Serializable]
    internal sealed class ResourceExposurePolicyWriter : FSharpFunc<Unit, Unit>
    {
        public ILogWriter writer;
        public ResourceExposurePolicy policy;

        internal ResourceExposurePolicyWriter(ILogWriter writer, ResourceExposurePolicy policy)
        {
            this.writer = writer;
            this.policy = policy;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Each of the three flags is written only when its option holds a value, so a policy
            // whose flags are all None writes nothing under its heading.
            if (policy.AllowDebugging is FSharpOption<bool> {Value: var value1})
            {
                Typex_ILogWriter.WriteEqualityLine(writer, "AllowDebugging", value1);
                Typex_ILogWriter.AppendLine(writer, []);
            }
            else { }
            if (policy.AllowDownloadingSource is FSharpOption<bool> {Value: var value2})
            {
                Typex_ILogWriter.WriteEqualityLine(writer, "AllowDownloadingSource", value2);
                Typex_ILogWriter.AppendLine(writer, []);
            }
            else { }
            if (policy.IncludeSourceInSymbolFile is FSharpOption<bool> {Value: var value3})
            {
                Typex_ILogWriter.WriteEqualityLine(writer, "IncludeSourceInSymbolFile", value3);
                Typex_ILogWriter.AppendLine(writer, []);
            }
            else return null;
            return null;
        }
    }

    [Serializable]
    internal sealed class RedundantPathWriter : FSharpFunc<Unit, Unit>
    {
        public RedundantObjectSymbolIndexingException @this;
        public ILogWriter writer;

        internal RedundantPathWriter(RedundantObjectSymbolIndexingException @this, ILogWriter writer)
        {
            this.@this = @this;
            this.writer = writer;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Path1 comes from the first object's filestamp, and its start and stop positions are
            // written as Position=, start, ..., stop on one line; Path2 is the redundant path.
            writer.WriteEquality("Path1", @this.alObjectInfo.Filestamp.Path.Name);
            writer.Newline();
            writer.Text("Position=");
            writer.Var("start", @this.alObjectInfo.StartPosition);
            writer.Text("...");
            writer.Var("stop", @this.alObjectInfo.StopPosition);
            writer.Newline();
            writer.WriteEquality("Path2", @this.redundantPath.Name);

            return null;
        }
    }
}
