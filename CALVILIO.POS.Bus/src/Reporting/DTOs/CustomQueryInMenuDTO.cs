/*
 * Short form of a custom query with only Name, Guid, Group, ShowInAdmin and InstallationTypes. It
 * uses the same defaults as CustomQueryDTO: empty strings, true and an empty array.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryInMenuDTO
    {
        public CustomQueryInMenuDTO()
        {
            this.Name = string.Empty;
            this.Guid = string.Empty;
            this.Group = string.Empty;
            this.ShowInAdmin = true;
            this.InstallationTypes = new InstallationType[] { };
        }

        public string Name { get; set; }

        public string Guid { get; set; }
       
        public string Group { get; set; }

        public bool ShowInAdmin { get; set; }

        public InstallationType[] InstallationTypes { get; set; }       
    }
}
