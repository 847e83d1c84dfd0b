/*
 * Builds a blank digital menu for the editor without saving it. A new DigitalMenu is stamped with
 * a generated machine id and mapped to its edition DTO, and the DTO receives localized terms and
 * conditions before it is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus;

public class CreateDigitalMenuHandler : AutoCommitMessageHandler<CreateDigitalMenuRequest>
{
    private readonly IMapper<DigitalMenu, DigitalMenuForEditionDTO> mapper;
    private readonly IMachineIdGenerator machineIdGenerator;//USED IN Process method

    public CreateDigitalMenuHandler(IMapper<DigitalMenu, DigitalMenuForEditionDTO> mapper, IMachineIdGenerator machineIdGenerator)
    {
        this.mapper = mapper;
        this.machineIdGenerator = machineIdGenerator;
    }

    protected override AbstractMessage Process(CreateDigitalMenuRequest request)
    {
        var digitalMenu = new DigitalMenu(machineIdGenerator.Generate());
        var digitalMenuDto = mapper.Map(digitalMenu);
        // The terms text is set after mapping, so it replaces whatever the mapper put in that
        // property.
        digitalMenuDto.TermsAndConditions = Localize.Text(Res.Msg.MGS_TERMS_AND_CONDITIONS_FOR_DIGITAL_MENU);

        return new CreateDigitalMenuResponse { Data = digitalMenuDto };
    }
}
