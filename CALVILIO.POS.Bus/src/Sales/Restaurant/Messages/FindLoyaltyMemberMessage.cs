/*
 * Request/response pair that looks up a loyalty program member by a string member id, which starts
 * empty. The response holds the member in a DTO created by the constructor, so it is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class FindLoyaltyMemberRequest : AbstractMessage
{
    public FindLoyaltyMemberRequest()
    {
        MemberId = "";
    }

    public string MemberId { get; set; }
}

[TypeScriptMessage]
public class FindLoyaltyMemberResponse : AbstractMessage
{
    public FindLoyaltyMemberResponse()
    {
        LoyaltyMember = new LoyaltyProgramMemberDTO();
    }

    public LoyaltyProgramMemberDTO LoyaltyMember { get; set; }
}
