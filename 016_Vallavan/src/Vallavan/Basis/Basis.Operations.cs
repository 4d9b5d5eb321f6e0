namespace Vallavan.Basis {
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A ticker based on a Stopwatch.
    /// </summary>
    public sealed class Ticker(TimeSpan interval, long start, TimeSpan last) {
        /// <summary>
        /// The elapsed time is measured from start, a Stopwatch timestamp. last is an offset from
        /// that start, not a timestamp of its own.
        /// </summary>
        internal TimeSpan interval = interval;
        internal long start = start;
        internal TimeSpan last = last;

        /// <summary>
        /// Has it been the interval since the last tick.
        /// </summary>
        public bool HasTicked =>
            Stopwatch.GetElapsedTime(this.start) - last >= this.interval;

        /// <summary>
        /// Move the ticker forward to the last tick.
        /// </summary>
        public void Reset() =>
            this.last = Stopwatch.GetElapsedTime(start);

        /// <summary>
        /// Check if there has been another tick, and if so update the last tick.
        /// </summary>
        public bool IsNext() {
            // last moves to the current elapsed time and not to last plus interval, so lateness is
            // never made up. With a 1s interval checked at 1.4s, the next tick is due at 2.4s.
            var x = this;
            if (x.HasTicked) {
                this.last = Stopwatch.GetElapsedTime(start);
                return true;
            }
            else {
                return false;
            }
        }
    }
}
