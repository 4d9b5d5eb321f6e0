/*
 * Models the loader stages as a tagged union: an integer tag per case, a StartFiles case that
 * carries the file count, and shared singleton Nullary instances for all other stages. Because the
 * constructor is private, only the nested classes can derive, so Tag always holds one of the Tags
 * constants. Callers should branch on Tag or IsStartFiles and not on reference equality.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.TDB2
{
    /// <summary>
    /// The stage the triple loader reports: the number of files it starts on, each file done, the
    /// three index builds, indexing, and done.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class TDB2LoaderStatus
    {
        public static class Tags
        {
            public const int StartFiles = 0;
            public const int Files = 1;
            public const int StartIndexSPO = 2;
            public const int StartIndexPOS = 3;
            public const int StartIndexOSP = 4;
            public const int Indexing = 5;
            public const int Done = 6;
        }

        readonly int tag;

        /// <summary>
        /// Private, so the nested StartFiles and Nullary are the only possible subclasses.
        /// </summary>
        TDB2LoaderStatus(int tag) => this.tag = tag;

        public int Tag => tag;

        public sealed class StartFiles : TDB2LoaderStatus
        {
            internal readonly int _fileCount;

            internal StartFiles(int fileCount) : base(Tags.StartFiles) => _fileCount = fileCount;

            public int fileCount => _fileCount;
        }

        /// <summary>
        /// One instance per stage, created once in the static properties below, so two Files values
        /// are always the same object.
        /// </summary>
        sealed class Nullary : TDB2LoaderStatus
        {
            internal Nullary(int tag) : base(tag)
            {
            }
        }

        /// <summary>
        /// Creates a new object on every call, and no Equals is overridden, so two StartFiles
        /// values with the same count are not equal by reference.
        /// </summary>
        public static TDB2LoaderStatus NewStartFiles(int fileCount) => new StartFiles(fileCount);

        public static TDB2LoaderStatus Files { get; } = new Nullary(Tags.Files);
        public static TDB2LoaderStatus StartIndexSPO { get; } = new Nullary(Tags.StartIndexSPO);
        public static TDB2LoaderStatus StartIndexPOS { get; } = new Nullary(Tags.StartIndexPOS);
        public static TDB2LoaderStatus StartIndexOSP { get; } = new Nullary(Tags.StartIndexOSP);
        public static TDB2LoaderStatus Indexing { get; } = new Nullary(Tags.Indexing);
        public static TDB2LoaderStatus Done { get; } = new Nullary(Tags.Done);

        public bool IsStartFiles => tag == Tags.StartFiles;

        /// <summary>
        /// Any tag not listed, including Done, prints as "Done"; StartFiles prints its count, for
        /// example "StartFiles 12".
        /// </summary>
        public override string ToString() => tag switch
        {
            Tags.StartFiles => $"StartFiles {((StartFiles)this)._fileCount}",
            Tags.Files => "Files",
            Tags.StartIndexSPO => "StartIndexSPO",
            Tags.StartIndexPOS => "StartIndexPOS",
            Tags.StartIndexOSP => "StartIndexOSP",
            Tags.Indexing => "Indexing",
            _ => "Done",
        };
    }
}
