/*
 * Enumerates KnownActionArea values. Each union case from
 * Vallavan.Basis.Reflection.getAllUnionCases is yielded as it is, except the case whose Tag is 10,
 * which is replaced by NewIndexed(4) through NewIndexed(20). KnownActionAreaSequence is a
 * resumable state machine: GenerateNext stores each item in current and returns 1, or returns 0
 * when done. State records where to resume, and Close and CheckClose read the same State to
 * dispose whichever enumerators are still open.
 */
namespace App.NameResolution
{
    internal static class KnownActionAreaSequences
    {
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal sealed class KnownActionAreaSequence : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<Vallavan.Index.KnownActionArea>
        {
            /// <summary>
            /// Enumerator over all union cases. It is opened on the first GenerateNext and disposed
            /// by Finish or Close.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<Vallavan.Index.KnownActionArea> cases;

            /// <summary>
            /// Enumerator over 4 to 20 that is open only while the tag-10 case is being expanded;
            /// it is null otherwise.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<int> indexes;

            /// <summary>
            /// The states are: 0 not started, 1 scanning cases, 2 indexes just opened, 3 last item
            /// was indexed, 4 last item was a plain case, 5 finished.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int State;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Index.KnownActionArea current;

            public KnownActionAreaSequence(System.Collections.Generic.IEnumerator<Vallavan.Index.KnownActionArea> cases, System.Collections.Generic.IEnumerator<int> indexes, int state, Vallavan.Index.KnownActionArea current) {
                this.cases = cases;
                this.indexes = indexes;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Resumes according to State. State 3 tries the next index before going back to the
            /// case loop, 4 continues the case loop, 5 returns 0 again without doing any work, and
            /// 0 opens the case enumerator.
            /// </summary>
            public override int GenerateNext(ref System.Collections.Generic.IEnumerable<Vallavan.Index.KnownActionArea> next) {
                switch (State)
                {
                    case 1:
                        return Finish();
                    case 2:
                        ReleaseIndexes();
                        break;
                    case 3:
                        if (TryYieldIndexed())
                        {
                            return 1;
                        }
                        ReleaseIndexes();
                        break;
                    case 4:
                        break;
                    case 5:
                        this.current = default(Vallavan.Index.KnownActionArea);
                        return 0;
                    default:
                        cases = Vallavan.Basis.Reflection.getAllUnionCases<Vallavan.Index.KnownActionArea>().GetEnumerator();
                        State = 1;
                        break;
                }
                while (cases.MoveNext())
                {
                    Vallavan.Index.KnownActionArea area = cases.Current;
                    if (area.Tag != 10)
                    {
                        State = 4;
                        current = area;
                        return 1;
                    }
                    // RangeInt32(4, 1, 20) runs from 4 to 20 inclusive in steps of 1, so 17
                    // indexed values stand in for this one case.
                    indexes = Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(4, 1, 20).GetEnumerator();
                    State = 2;
                    if (TryYieldIndexed())
                    {
                        return 1;
                    }
                    // If the range yields nothing, the indexes are released and scanning moves on
                    // to the next case.
                    ReleaseIndexes();
                }
                return Finish();
            }

            private bool TryYieldIndexed() {
                if (!indexes.MoveNext())
                {
                    return false;
                }
                State = 3;
                // State 3 makes the next GenerateNext call continue with this same range.
                current = Vallavan.Index.KnownActionArea.NewIndexed(indexes.Current);
                return true;
            }

            /// <summary>
            /// State returns to 1 before disposing, so Close will not dispose indexes a second
            /// time.
            /// </summary>
            private void ReleaseIndexes() {
                State = 1;
                Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(indexes);
                indexes = null;
            }

            private int Finish() {
                State = 5;
                Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(cases);
                cases = null;
                this.current = default(Vallavan.Index.KnownActionArea);
                return 0;
            }

            /// <summary>
            /// Each branch advances State before calling Dispose, so a throwing Dispose still lets
            /// the loop reach 5. Only the last exception caught is rethrown, after both enumerators
            /// have been handled. In state 0 nothing is disposed.
            /// </summary>
            public override void Close() {
                System.Exception ex = null;
                while (State != 5)
                {
                    try
                    {
                        switch (State)
                        {
                            case 2:
                            case 3:
                                State = 1;
                                Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(indexes);
                                goto case 1;
                            case 1:
                            case 4:
                                State = 5;
                                Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(cases);
                                break;
                        }
                        State = 5;
                        this.current = default(Vallavan.Index.KnownActionArea);
                    }
                    catch (System.Exception obj)
                    {
                        ex = obj;
                    }
                }
                if (ex != null)
                    throw ex;
            }

            /// <summary>
            /// True only between the first GenerateNext and the finish, which is the span in which
            /// enumerators may be open.
            /// </summary>
            public override bool CheckClose {
                get {
                    switch (State)
                    {
                        case 0:
                        case 5:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            public override Vallavan.Index.KnownActionArea LastGenerated {
                [System.Diagnostics.DebuggerNonUserCode]
                get {
                    return current;
                }
            }

            /// <summary>
            /// Each fresh enumerator starts in state 0 with no open enumerators, so separate
            /// enumerations do not share progress.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            public override System.Collections.Generic.IEnumerator<Vallavan.Index.KnownActionArea> GetFreshEnumerator() {
                return new KnownActionAreaSequence(null, null, 0, default(Vallavan.Index.KnownActionArea));
            }
        }
    }
}
