/*
 * Holds the ASCII logo text that SelviTo.PrismAscii exposes, plus an exit status field. The static
 * constructor builds the logo once, from a literal passed through Typex_String.Dedented and then
 * trimmed at the end. main sets ExitStatus back to 0 when the program starts.
 */
namespace CommandDefinitions
{
    internal static class LogoAssets
    {
        /// <summary>
        /// Set once by the static constructor and read by SelviTo.PrismAscii.
        /// </summary>
        internal static readonly string AsciiLogo;

        /// <summary>
        /// main resets this to 0 first thing on every run.
        /// </summary>
        internal static int ExitStatus = 0;

        static LogoAssets()
        {
            // TrimEnd removes the trailing line break and indentation of the literal, so
            // renderPrismFrame gets no blank final row.
            AsciiLogo = global::Vallavan.Basis.Typex_String.Dedented("\r\n                            ..\r\n                           .,:,.\r\n                         ..:lol:.\r\n                        .,collllc'.\r\n                       .;llc,';clc,.\r\n                     .':ll:.  .':ll:.\r\n                    .,llc,.     .;ll:'.\r\n                   .:ll:'.  ...  .'clc,.\r\n                 .'cll;.  .':l:..  .;cc;.\r\n                .;clc,.  .;llllc,.  .,:c;'.\r\n              ..:ll:.. .':lc:;:cc;.  ..;:;'.\r\n             .,clc;.  .;clc'...,:c:'.  .,;;,..\r\n            .;clc'. ..:lc;.    ..;::,.  ..,,,..\r\n          ..:ll;.  .,ccc,.  ...  .';;,..  .','..\r\n         .,clc,. ..;cc;.. .';:,.. ..,,,..  ..''..\r\n        .;cl:'. .':c:,.  .,;;;;;'.  .',,'.  ...'...\r\n      .':lc;.  .;cc;.. ..,;;,',,,'.  ..''...  ..''..\r\n     .,ccc,. ..;::,.  .',;,.. ..','..  ......  ...'..\r\n     .'''..  ..''..   .....    ......   .....   ......\r\n    ").TrimEnd();
        }
    }
}
