/*
 * Orders two McpInstanceState values, first by union case tag and then by the case's own fields.
 * PrismUnsupported compares by server version, HostStopped by readiness, and HostServing by port
 * and then readiness. Any other case compares equal once the tags match. Compare and CompareCore
 * apply the same ordering case by case and return the same results; Compare also fetches the
 * generic comparer in each case that has fields.
 */
namespace Vallavan.PrismCmd.Support
{
    internal static class McpInstanceStateComparer
    {
        /// <summary>
        /// Reads _tag from both arguments before anything else, so a null _this or obj throws
        /// NullReferenceException rather than sorting first or last.
        /// </summary>
        internal static int Compare(Vallavan.PrismCmd.McpInstanceState _this, Vallavan.PrismCmd.McpInstanceState obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            var tag1 = _this._tag;
            var tag2 = obj._tag;
            if ((tag1 == tag2))
            {
                switch (_this.Tag)
                {
                    case 1:
                        {
                            var source = (Vallavan.PrismCmd.McpInstanceState.PrismUnsupported)_this;
                            var target = (Vallavan.PrismCmd.McpInstanceState.PrismUnsupported)obj;
                            var comparer = Microsoft.FSharp.Core.LanguagePrimitives.@GenericComparer;
                            var sv1 = source._serverVersion;
                            var sv2 = target._serverVersion;
                            // The expression (a > b) - (a < b) yields only -1, 0 or 1 and cannot
                            // overflow the way a plain subtraction could; versions 2 and 5 give 0
                            // - 1 = -1.
                            var re = ((sv1 > sv2) ? 1 : 0) - ((sv1 < sv2) ? 1 : 0);
                            return re;
                        }
                    case 3:
                        {
                            var source = (Vallavan.PrismCmd.McpInstanceState.HostStopped)_this;
                            var target = (Vallavan.PrismCmd.McpInstanceState.HostStopped)obj;
                            var comparer = Microsoft.FSharp.Core.LanguagePrimitives.@GenericComparer;
                            var iR1 = source._isReady;
                            var ir2 = target._isReady;
                            // Converts true to 1 and false to 0, so a state that is not ready
                            // sorts before one that is ready: false against true gives 0 - 1 = -1.
                            var re = (iR1 ? 1 : 0) - (ir2 ? 1 : 0);
                            return re;
                        }
                    case 4:
                        {
                            var source = (Vallavan.PrismCmd.McpInstanceState.HostServing)_this;
                            var target = (Vallavan.PrismCmd.McpInstanceState.HostServing)obj;
                            var comparer = Microsoft.FSharp.Core.LanguagePrimitives.@GenericComparer;
                            var port1 = source._port;
                            var port2 = target._port;
                            // Port is the primary key for HostServing; ports 8080 and 443 give 1 -
                            // 0 = 1, and the readiness flag is never consulted in that case.
                            var re = ((port1 > port2) ? 1 : 0) - ((port1 < port2) ? 1 : 0);
                            if ((re < 0))
                            {
                                return re;
                            }
                            else if ((re > 0))
                            {
                                return re;
                            }
                            else
                            {
                                // This branch is reached only on equal ports. Readiness then
                                // breaks the tie: port 5000 ready against port 5000 not ready
                                // gives 1.
                                var comparer2 = Microsoft.FSharp.Core.LanguagePrimitives.@GenericComparer;
                                var isR1 = source._isReady;
                                var isR2 = target._isReady;
                                var re1 = (isR1 ? 1 : 0) - (isR2 ? 1 : 0);
                                return re1;
                            }
                        }
                    // Cases without fields, such as tags 0 and 2, are equal whenever their tags
                    // match.
                    default:
                        return 0;
                }
            }
            else
            {
                // Returns the raw tag difference, not a normalised sign, so tags 4 and 1 give 3;
                // callers must test only whether the result is below, above or equal to zero.
                return tag1 - tag2;
            }
        }

        /// <summary>
        /// Gives the same ordering and results as Compare, including the tag-difference magnitude
        /// and the null behaviour, but without the generic comparer lookups.
        /// </summary>
        internal static int CompareCore(Vallavan.PrismCmd.McpInstanceState _this, Vallavan.PrismCmd.McpInstanceState objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            var tag1 = _this._tag;
            var tag2 = objTemp._tag;
            if ((tag1 == tag2))
            {
                switch (_this.Tag)
                {
                    case 1:
                        {
                            var source = (Vallavan.PrismCmd.McpInstanceState.PrismUnsupported)_this;
                            var target = (Vallavan.PrismCmd.McpInstanceState.PrismUnsupported)objTemp;
                            var sv1 = source._serverVersion;
                            var sv2 = target._serverVersion;
                            var re = ((sv1 > sv2) ? 1 : 0) - ((sv1 < sv2) ? 1 : 0);
                            return re;
                        }
                    case 3:
                        {
                            var source = (Vallavan.PrismCmd.McpInstanceState.HostStopped)_this;
                            var target = (Vallavan.PrismCmd.McpInstanceState.HostStopped)objTemp;
                            var iR1 = source._isReady;
                            var ir2 = target._isReady;
                            var re = (iR1 ? 1 : 0) - (ir2 ? 1 : 0);
                            return re;
                        }
                    case 4:
                        {
                            var source = (Vallavan.PrismCmd.McpInstanceState.HostServing)_this;
                            var target = (Vallavan.PrismCmd.McpInstanceState.HostServing)objTemp;
                            var port1 = source._port;
                            var port2 = target._port;
                            var re = ((port1 > port2) ? 1 : 0) - ((port1 < port2) ? 1 : 0);
                            if ((re < 0))
                            {
                                return re;
                            }
                            else if ((re > 0))
                            {
                                return re;
                            }
                            else
                            {
                                var isR1 = source._isReady;
                                var isR2 = target._isReady;
                                var re1 = (isR1 ? 1 : 0) - (isR2 ? 1 : 0);
                                return re1;
                            }
                        }
                    default:
                        return 0;
                }
            }
            else
            {
                return tag1 - tag2;
            }
        }
    }
}
