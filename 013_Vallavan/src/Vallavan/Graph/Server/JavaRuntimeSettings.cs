using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// How the Java runtime of the graph server's loader or server process is run: the Java
    /// executable (null for the one installed with the program, PrismEnv.JavaExe), the maximum heap
    /// in megabytes (-Xmx) and whether the debug agent is attached (PrismEnv.JavaDebugArgs).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class JavaRuntimeSettings : IEquatable<JavaRuntimeSettings>
    {
        internal readonly string javaExecutable;
        internal readonly FSharpOption<uint> maxHeapMegabytes;
        internal readonly bool enableDebugging;

        public JavaRuntimeSettings(string javaExecutable, FSharpOption<uint> maxHeapMegabytes, bool enableDebugging)
        {
            this.javaExecutable = javaExecutable;
            this.maxHeapMegabytes = maxHeapMegabytes;
            this.enableDebugging = enableDebugging;
        }

        public string JavaExecutable => javaExecutable;

        public FSharpOption<uint> MaxHeapMegabytes => maxHeapMegabytes;

        public bool EnableDebugging => enableDebugging;

        /// <summary>The executable to run: the setting's, else the given default.</summary>
        public static string executableOf(FSharpOption<JavaRuntimeSettings> settings, string defaultExecutable) =>
            settings is not null && !string.IsNullOrEmpty(settings.Value.javaExecutable) ? settings.Value.javaExecutable : defaultExecutable;

        /// <summary>The JVM options the settings ask for, ahead of the -jar argument.</summary>
        public static IEnumerable<string> jvmArguments(FSharpOption<JavaRuntimeSettings> settings)
        {
            if (settings is null) yield break;
            if (settings.Value.maxHeapMegabytes is not null)
                yield return "-Xmx" + settings.Value.maxHeapMegabytes.Value + "m";
            if (settings.Value.enableDebugging)
                yield return Vallavan.Basis.PrismEnv.JavaDebugArgs;
        }

        public bool Equals(JavaRuntimeSettings obj) =>
            obj is not null && javaExecutable == obj.javaExecutable && Equals(maxHeapMegabytes, obj.maxHeapMegabytes) && enableDebugging == obj.enableDebugging;

        public override bool Equals(object obj) => obj is JavaRuntimeSettings other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(javaExecutable, maxHeapMegabytes, enableDebugging);
    }
}
