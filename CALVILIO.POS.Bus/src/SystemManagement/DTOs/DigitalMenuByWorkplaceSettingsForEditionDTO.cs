/*
 * Carries, for an editing screen, one pairing of a workplace with a digital menu plus free extra
 * text. The constructor fills every member with a new empty object or an empty string, so none
 * starts null. Instances are held in the Settings array of
 * SmartMenuWorkplaceGroupSettingsForEditionDTO.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    public class DigitalMenuByWorkplaceSettingsForEditionDTO
    {

        public  DigitalMenuByWorkplaceSettingsForEditionDTO()
        {
            this.Workplace = new WorkplaceInListDTO();
            this.DigitalMenu = new DigitalMenuInListDTO();
            this.AdditionalInfo = String.Empty;
        }

        public WorkplaceInListDTO Workplace
        {
            get;
            set;
        }
        public DigitalMenuInListDTO DigitalMenu
        {
            get;
            set;
        }
        public string AdditionalInfo
        {
            get;
            set;
        }
    }
}
