/*
 * Pairs two empty messages whose type alone is the signal; only the request sets IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class AwakeDownloadWorkplaceDataRequest : AbstractMessage
{
}

[TypeScriptMessage]
public class AwakeDownloadWorkplaceDataResponse : AbstractMessage
{
}
