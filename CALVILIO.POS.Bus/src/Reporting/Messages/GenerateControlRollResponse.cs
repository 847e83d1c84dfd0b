/*
 * Response that holds the generated control roll as raw bytes. Data is an empty array rather than
 * null by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GenerateControlRollResponse : AbstractMessage
{
	public GenerateControlRollResponse()
	{
		Data = Array.Empty<Byte>();
	}

	public Byte[] Data { get; set; }
}
