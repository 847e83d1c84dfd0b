/*
 * Lists a SmartMenu workplace group settings record by integer Id and name, starting at zero and
 * empty. It carries none of the per-workplace entries of the editing DTO.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    public class SmartMenuWorkplaceGroupSettingsInListDTO : IWithIdentity
    {
        public SmartMenuWorkplaceGroupSettingsInListDTO()
        {
            this.Id = 0;
            this.Name = String.Empty;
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
    }
}
