/*
 * Creates or updates a price list from an edition DTO. The entity is found or built, then its
 * name, ticket type and POS groups are copied from the DTO. It is saved, and its translatable name
 * is stored under a key built from its Id. A save audit event with the list's details is
 * registered last.
 */
using System;
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class SavePriceListHandler : AutoCommitMessageHandler<SavePriceListRequest>
  {
    private readonly IPriceListRepository repository;
    private readonly IPosGroupRepository posGroupRepository;
    private readonly IAuditEventDAO auditory;
    private readonly ITranslatableStringDAO translatableStringDAO;

    public SavePriceListHandler(IPriceListRepository repository, IAuditEventDAO auditory, IPosGroupRepository posGroupRepository, ITranslatableStringDAO translatableStringDAO)
    {
      this.repository = repository;
      this.auditory = auditory;
      this.posGroupRepository = posGroupRepository;
      this.translatableStringDAO = translatableStringDAO;
    }

    protected override AbstractMessage Process(SavePriceListRequest message)
    {
      PriceList priceList = GetSpecialPriceList(message.Data);

      repository.Save(priceList);
      // Placed after Save so the key is built from the Id of the saved entity; the lambda assigns
      // the string it receives to priceList.Name.
      translatableStringDAO.Save(DBTranslationKeys.PriceListName(priceList.Id), message.Data.Name, x => priceList.Name = x);

      auditory.Register(Audit.Event(AuditEventType.SpecialPriceList_Save, message).Text(Msg.MSG_PRICE_LIST_SAVED, Audit.String(priceList)).Details(Audit.Details(priceList)));

      return new SavePriceListResponse();
    }

    private PriceList GetSpecialPriceList(PriceListForEditionDTO dto)
    {
      // Id 0 marks a new list; any other Id loads the existing entity, which is then updated in
      // place.
      PriceList priceList = dto.Id == 0 ? new PriceList() : repository.FindById(dto.Id);

      // Only the trimmed DefaultValue goes onto the entity; the whole translatable name is stored
      // separately through translatableStringDAO.
      priceList.Name = dto.Name.DefaultValue.Trim();
      priceList.TicketType = dto.TicketType;

      // Ids that no longer resolve are dropped, so a DTO naming groups 3 and 7, where 7 is gone,
      // yields only group 3.
      PosGroup[] groups =
        dto.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id))
          .Where(x => x != null)
          .ToArray();

      priceList.ValidForAllPosGroups = dto.ValidForAllPosGroups;
      // Clearing before adding replaces the set, so groups removed in the editor disappear instead
      // of accumulating.
      priceList.ClearPosGroups();
      priceList.AddPosGroups(groups);

      return priceList;
    }
  }
}
