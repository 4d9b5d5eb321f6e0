/*
 * Constructors for two access-control types. An expression pairs two tokens under a set operator;
 * a source starts with an empty control set and a token built over it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis.Cleanup;

namespace Vallavan.Basis
{
    public sealed partial class AccessControlTokenExpression
    {
        internal AccessControlTokenExpression(SetOperator @operator, IAccessControlToken token1, IAccessControlToken token2)
        {
            this.@operator = @operator;
            this.token1 = token1;
            this.token2 = token2;
        }
    }

    public sealed partial class AccessControlTokenSource
    {
        /// <summary>A source that allows nothing yet; its token shares the source's set.</summary>
        internal AccessControlTokenSource(string name, ILogger logger)
        {
            this.name = name;
            this.logger = logger;
            // For a name Import, the descriptor reads AccessControlTokenSource{Import}.
            this.descriptor = "AccessControlTokenSource{" + name + "}";
            this.usage = new ResourceTracker<AccessControlTokenSource>();
            this.controls = new FSharpRef<FSharpSet<AccessControl>>(SetModule.Empty<AccessControl>());
            // The ref cell is created before the token because the token holds the same cell, so a
            // set stored into it later is also seen through the token.
            this.token = new AccessControlToken(name, this.controls);
        }
    }
}
