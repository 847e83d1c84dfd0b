/*
 * TypeScript-marked request and response pair; the response carries a release date that stays at
 * DateTime.MinValue until a date is assigned.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Common.Messages
{
    [TypeScriptMessage]
    public class GetReleaseDateRequest : AbstractMessage
    {
		public GetReleaseDateRequest() { }
	}

	[TypeScriptMessage]
	public class GetReleaseDateResponse : AbstractMessage
	{
		public GetReleaseDateResponse() 
		{
            ReleaseDate = DateTime.MinValue;
		}
		public DateTime ReleaseDate { get; set; }
	}
}
