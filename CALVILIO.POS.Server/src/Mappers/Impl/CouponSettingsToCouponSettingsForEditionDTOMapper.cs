/*
 * Builds the coupon settings edit form. It combines the settings' own values with the full lists
 * of POS groups and print templates, so the form can offer every choice as well as the current
 * one.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CouponSettingsToCouponSettingsForEditionDTOMapper : IMapper<CouponSettings, CouponSettingsForEditionDTO>
{
    private readonly IPosGroupRepository posGroupRepository;
    private readonly IMapper<SaleFormat, SaleFormatInListDTO> saleFormatMapper;
    private readonly IMapper<Domain.Restaurant.PosGroup, PosGroupInListDTO> posGroupMapper;
    private readonly ICouponPrintTemplateRepository printTemplateRepository;
    private readonly IMapper<CouponPrintTemplate, CouponPrintTemplateInListDTO> printTemplateMapper;

    public CouponSettingsToCouponSettingsForEditionDTOMapper(
        IMapper<SaleFormat, SaleFormatInListDTO> saleFormatMapper,
        IMapper<Domain.Restaurant.PosGroup, PosGroupInListDTO> posGroupMapper,
        IPosGroupRepository posGroupRepository,
        ICouponPrintTemplateRepository printTemplateRepository, 
        IMapper<CouponPrintTemplate, CouponPrintTemplateInListDTO> printTemplateMapper)
    {
        this.posGroupRepository = posGroupRepository;
        this.printTemplateRepository = printTemplateRepository;
        this.printTemplateMapper = printTemplateMapper;
        this.saleFormatMapper = saleFormatMapper;
        this.posGroupMapper = posGroupMapper;
    }

    /// <summary>
    /// CreatedBy and ConsumedBy stay null when unset, rather than becoming empty objects.
    /// </summary>
    public CouponSettingsForEditionDTO Map(CouponSettings source)
    {
        return new CouponSettingsForEditionDTO
        {
            Id = source.Id,
            Name = source.Name,
            CreatedBy = source.CreatedBy == null ? null : saleFormatMapper.Map(source.CreatedBy),
            ConsumedBy = source.ConsumedBy == null ? null : saleFormatMapper.Map(source.ConsumedBy),
            DurationInDays = source.DurationInDays,
            ValidForAllPosGroups = source.ValidForAllPosGroups,
            ValidPosGroups = source.ValidForAllPosGroups
                ? new PosGroupInListDTO[0]
                : source.ValidPosGroups.Select(pg => posGroupMapper.Map(pg)).ToArray(),
            ExistingPosGroups = posGroupRepository.FindAll().Select(pg => posGroupMapper.Map(pg)).ToArray(),
            PrintTemplate = source.PrintTemplate != null ? printTemplateMapper.Map(printTemplateRepository.FindById(source.PrintTemplate.Id)) : new CouponPrintTemplateInListDTO(),
            ExistingPrintTemplates = printTemplateRepository.FindAll().Select(printTemplateMapper.Map).ToArray()
        };
    }
}
