/*
 * Finds the sale centers usable by a given POS group. It looks up the group's workplace id and
 * keeps each sale center that is either valid for all POS groups or linked to any group in that
 * same workplace. Matching is by workplace, not by the group itself. For example, if group G1 is
 * in workplace 5, a sale center linked only to G2, also in workplace 5, is still returned for G1.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class GetSaleCenterForPosGroupHandler : AutoCommitMessageHandler<GetSaleCenterForPosGroupRequest>
    {
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IMapper<SaleCenter, SaleCenterInListDTO> mapper;

        public GetSaleCenterForPosGroupHandler(IPosGroupRepository posGroupRepository, 
                                               ISaleCenterRepository saleCenterRepository, 
                                               IMapper<SaleCenter, SaleCenterInListDTO> mapper)
        {
            this.posGroupRepository = posGroupRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSaleCenterForPosGroupRequest request)
        {
            // The requested group is looked up and only its workplace id is kept for the filter.
            var workplaceId = posGroupRepository.FindById(request.PosGroupId).Workplace.Id;

            // The filter runs in memory over the full result of `FindAll`. The final `ToArray` in
            // the response is what runs both the filter and the mapping.
            var saleCenters = this.saleCenterRepository.FindAll()
                                   .Where(sc => sc.ValidForAllPosGroups 
                                                || sc.ValidPosGroups.Any(gp => gp.Workplace.Id == workplaceId));

            return new GetSaleCenterForPosGroupResponse
            {
                SaleCenters = saleCenters.Select(mapper.Map).ToArray()
            };
        }
    }
}
