/*
 * Treats a code-graph writer and the writers it wraps as one chain. The chain is the writer
 * itself, followed by the Inner of each IOuterCodeGraphWriter in turn, outermost first. Lookups by
 * type return the first match in that order. DescribeWriterChain renders the chain as runtime type
 * names, and FindWriter puts that text into the exception it throws when no writer matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using Vallavan.Basis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


namespace Vallavan.Graph
{
    [AutoOpen]
    public static partial class Typex_ICodeGraphWriterStack
    {
        /// <summary>
        /// Joins the type names in chain order, e.g. A wrapping B gives "A |&gt; B". Generic types
        /// show the Name form with a backtick and arity.
        /// </summary>
        public static string DescribeWriterChain(ICodeGraphWriter a)
        {
            string separator = " |> ";
            FSharpFunc<ICodeGraphWriter, string> mapping = WriterTypeNameFunction.Instance;
            return string.Join(separator, SeqModule.Map<ICodeGraphWriter, string>(mapping, EnumerateWriterChain(a)));
        }

        internal static string dsg(ICodeGraphWriter a) => DescribeWriterChain(a);

        /// <summary>
        /// Returns the outermost writer of the requested type. When nothing matches, the result is
        /// null, which is F# None.
        /// </summary>
        public static FSharpOption<TWriter> TryFindWriter<TWriter>(ICodeGraphWriter a)
            where TWriter : ICodeGraphWriter
        {
            return SeqModule.TryPick<ICodeGraphWriter, TWriter>(WriterTypeTest<TWriter>.Instance, EnumerateWriterChain(a));
        }

        public static TWriter FindWriter<TWriter>(ICodeGraphWriter a)
            where TWriter : ICodeGraphWriter
        {
            var r_1 = Typex_ICodeGraphWriterStack.TryFindWriter<TWriter>(a);
            // An F# option of None is represented as null.
            if (r_1 == null)
            {
                var typeName = TypeNameHelper.prettyPrintType(typeof(TWriter));
                throw new Exception(
                    $@"Could not find CodeGraphWriter of specific type {typeName}; instead found {Typex_ICodeGraphWriterStack.DescribeWriterChain(a)}");
            }
            return r_1.Value;
        }

        /// <summary>
        /// Lazily yields the writer and then recurses into Inner for as long as writers implement
        /// IOuterCodeGraphWriter. An Inner chain that loops back on itself would never end.
        /// </summary>
        internal static IEnumerable<ICodeGraphWriter> EnumerateWriterChain(ICodeGraphWriter writer)
        {
            yield return writer;
            if (writer is IOuterCodeGraphWriter w)
            {
                foreach (var inner in Typex_ICodeGraphWriterStack.EnumerateWriterChain(w.Inner))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// Maps a writer to its runtime type's short Name for the chain description.
        /// </summary>
        [Serializable]
        internal sealed class WriterTypeNameFunction : FSharpFunc<ICodeGraphWriter, string>
        {
            [DebuggerNonUserCode]
            internal WriterTypeNameFunction()
                : base()
            {
            }

            public override string Invoke(ICodeGraphWriter w)
            {
                return w.GetType().Name;
            }

            internal static readonly WriterTypeNameFunction Instance =
                new WriterTypeNameFunction();
        }

        /// <summary>
        /// Wraps a writer in Some only when it is an instance of TWriter, which is the picker that
        /// TryFindWriter uses.
        /// </summary>
        [Serializable]
        internal sealed class WriterTypeTest<TWriter> : FSharpFunc<ICodeGraphWriter, FSharpOption<TWriter>>
            where TWriter : ICodeGraphWriter
        {
            [DebuggerNonUserCode]
            internal WriterTypeTest()
                : base()
            {
            }

            public override FSharpOption<TWriter> Invoke(ICodeGraphWriter writer)
            {
                // A null writer fails this type test and yields None.
                if (Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<TWriter>(writer))
                {
                    return FSharpOption<TWriter>.Some((TWriter)writer);
                }
                return null;
            }

            internal static readonly WriterTypeTest<TWriter> Instance =
                new WriterTypeTest<TWriter>();
        }
    }
}
