/*
 * Carries a workplace group's SmartMenu settings for editing. It holds a base digital menu, one
 * DigitalMenuByWorkplaceSettingsForEditionDTO per workplace entry in Settings, and the menus and
 * workplaces offered for selection. Every array and string starts empty, so a new instance has no
 * per-workplace entries.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    public class SmartMenuWorkplaceGroupSettingsForEditionDTO : IWithIdentity
    {
        public SmartMenuWorkplaceGroupSettingsForEditionDTO()
        {
            this.Id = 0;
            this.Name = String.Empty;
            this.BaseDigitalMenu = new DigitalMenuInListDTO();
            this.ExistingDigitalMenus = new DigitalMenuInListDTO[0];
            // Each entry pairs a workplace with a digital menu and extra text. Entries are kept in
            // array order, and this class does not check that workplaces are unique.
            this.Settings = new DigitalMenuByWorkplaceSettingsForEditionDTO[0];
            this.ExistingWorkplaces = new WorkplaceInListDTO[0];
            this.SmartMenuCenter = String.Empty;
            // GroupId is a string and is kept separately from the integer Id.
            this.GroupId = String.Empty;
        }

        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public DigitalMenuInListDTO BaseDigitalMenu
        {
            get;
            set;
        }

        public DigitalMenuInListDTO[] ExistingDigitalMenus
        {
            get;
            set;
        }
        public DigitalMenuByWorkplaceSettingsForEditionDTO[] Settings
        {
            get;
            set;
        }
        public WorkplaceInListDTO[] ExistingWorkplaces
        {
            get;
            set;
        }
        public string SmartMenuCenter
        {
            get;
            set;
        }
        public string GroupId
        {
            get;
            set;
        }
    }
}
