/*
 * Two status values, Ok and Busy; Ok is the default value.
 */
using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

public enum PrismForALStatus
{
    Ok,

    Busy
}
