/*
 * Two fieldless messages form a request and reply; the request alone is tagged with IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class AwakeUploadWorkplaceDataRequest : AbstractMessage
{
}

[TypeScriptMessage]
public class AwakeUploadWorkplaceDataResponse : AbstractMessage
{
}
