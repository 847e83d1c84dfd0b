/*
 * Empty blocking request with an empty reply; unlike the request, the reply carries no
 * TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ClearWorkplaceDataCacheRequest : AbstractMessage
{
}

public class ClearWorkplaceDataCacheResponse : AbstractMessage
{
}
