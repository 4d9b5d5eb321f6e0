/*
 * Represents the graph data an activation works from as a two-case union: a Triples case holding
 * one directory path, or an AppFiles case holding an application directory, a service id, an index
 * and an optional triple directory. Outside the assembly, instances come only from NewTriples and
 * NewAppFiles, because the constructors are internal. Tag, IsTriples and IsAppFiles tell the cases
 * apart. Equality and hashing are structural: both look at the case first, then at that case's
 * fields.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server
{
    /// <summary>Graph data an activation works from: prepared triples or application files to index.</summary>
    [Serializable]
    public abstract class GraphServerServiceActivationGraphData : IEquatable<GraphServerServiceActivationGraphData>
    {
        /// <summary>
        /// Constant added in every Combine step. A Triples value hashes to this plus its path hash,
        /// because Combine(0, v) adds nothing from the running hash.
        /// </summary>
        private const int HashSeed = -1640531527;

        internal GraphServerServiceActivationGraphData()
        {
        }

        public static GraphServerServiceActivationGraphData NewTriples(string _tripleDirectoryPath)
        {
            return new Triples(_tripleDirectoryPath);
        }

        public static GraphServerServiceActivationGraphData NewAppFiles(string _appDirectoryPath, CodeGraphServiceId _serviceId, WorkspaceCodeGraphIndex item3, FSharpOption<string> _tripleDirectoryPath)
        {
            return new AppFiles(_appDirectoryPath, _serviceId, item3, _tripleDirectoryPath);
        }

        public bool IsTriples => this is Triples;

        public bool IsAppFiles => this is AppFiles;

        /// <summary>
        /// Any instance that is not AppFiles gets 0, so Triples is 0; Equals relies on this number
        /// to reject mixed cases.
        /// </summary>
        public int Tag => this is AppFiles ? 1 : 0;

        /// <summary>
        /// Mixes one field hash into the running hash by adding two shifted copies of the running
        /// hash. With hash 1 the shifts give 64 + 0, so Combine(1, v) is HashSeed + v + 64.
        /// </summary>
        private static int Combine(int hash, int value)
        {
            return HashSeed + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// AppFiles starts from 1 and Triples from 0, so the two cases are seeded differently.
        /// AppFiles folds its fields in reverse order of declaration, optional triple path first. A
        /// null path or option adds 0.
        /// </summary>
        public sealed override int GetHashCode()
        {
            if (this is Triples triples)
            {
                return Combine(0, triples.tripleDirectoryPath?.GetHashCode() ?? 0);
            }

            var appFiles = (AppFiles)this;
            int hash = 1;
            hash = Combine(hash, appFiles.tripleDirectoryPath?.GetHashCode() ?? 0);
            hash = Combine(hash, EqualityComparer<WorkspaceCodeGraphIndex>.Default.GetHashCode(appFiles.Item3));
            hash = Combine(hash, EqualityComparer<CodeGraphServiceId>.Default.GetHashCode(appFiles.serviceId));
            hash = Combine(hash, appFiles.appDirectoryPath?.GetHashCode() ?? 0);
            return hash;
        }

        public bool Equals(GraphServerServiceActivationGraphData obj)
        {
            // Once the tags match, both sides are the same case, which makes the casts below
            // valid.
            if (obj is null || Tag != obj.Tag)
            {
                return false;
            }

            if (this is Triples triples && obj is Triples otherTriples)
            {
                return string.Equals(triples.tripleDirectoryPath, otherTriples.tripleDirectoryPath);
            }

            var appFiles = (AppFiles)this;
            var otherAppFiles = (AppFiles)obj;
            // The optional triple path is compared with object.Equals, which accepts a null on
            // either side.
            return string.Equals(appFiles.appDirectoryPath, otherAppFiles.appDirectoryPath)
                && EqualityComparer<CodeGraphServiceId>.Default.Equals(appFiles.serviceId, otherAppFiles.serviceId)
                && EqualityComparer<WorkspaceCodeGraphIndex>.Default.Equals(appFiles.Item3, otherAppFiles.Item3)
                && object.Equals(appFiles.tripleDirectoryPath, otherAppFiles.tripleDirectoryPath);
        }

        public sealed override bool Equals(object obj)
        {
            return obj is GraphServerServiceActivationGraphData other && Equals(other);
        }

        /// <summary>Graph data already available as triples.</summary>
        [Serializable]
        public class Triples : GraphServerServiceActivationGraphData
        {
            private readonly string _tripleDirectoryPath;

            internal Triples(string _tripleDirectoryPath)
            {
                this._tripleDirectoryPath = _tripleDirectoryPath;
            }

            public string tripleDirectoryPath => _tripleDirectoryPath;
        }

        /// <summary>Graph data produced by indexing an application directory.</summary>
        [Serializable]
        public class AppFiles : GraphServerServiceActivationGraphData
        {
            private readonly string _appDirectoryPath;
            private readonly CodeGraphServiceId _serviceId;
            private readonly WorkspaceCodeGraphIndex _index;
            private readonly FSharpOption<string> _tripleDirectoryPath;

            internal AppFiles(string _appDirectoryPath, CodeGraphServiceId _serviceId, WorkspaceCodeGraphIndex item3, FSharpOption<string> _tripleDirectoryPath)
            {
                this._appDirectoryPath = _appDirectoryPath;
                this._serviceId = _serviceId;
                _index = item3;
                this._tripleDirectoryPath = _tripleDirectoryPath;
            }

            public string appDirectoryPath => _appDirectoryPath;

            public CodeGraphServiceId serviceId => _serviceId;

            public WorkspaceCodeGraphIndex Item3 => _index;

            public FSharpOption<string> tripleDirectoryPath => _tripleDirectoryPath;
        }
    }
}
