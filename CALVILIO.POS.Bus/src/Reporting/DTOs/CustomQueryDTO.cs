/*
 * Full definition of a custom query: group, guid, name, admin visibility, installation types,
 * required module names, resources, parameters, columns, row styles, SQL text, description and PDF
 * orientation. Every array and string starts empty, ShowInAdmin starts true and the orientation
 * starts as Landscape. CustomQueryInMenuDTO repeats the first five of these fields.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryDTO
    {
        public CustomQueryDTO()
        {
            this.Group = string.Empty;
            this.Guid = string.Empty;
            this.Name = string.Empty;
            this.ShowInAdmin = true;
            this.InstallationTypes = new InstallationType[]{};
            this.RequiredModules = new string[] { };
            this.Resources = new CustomQueryResourceDTO[]{};
            this.Params = new CustomQueryParamDTO[]{};
            this.Columns = new CustomQueryColumnDTO[]{};
            this.RowStyles = new CustomQueryRowStyleDTO[]{};
            // The query is held as plain text. Its inputs are described separately in Params, and
            // its output layout is described in Columns and RowStyles.
            this.Sql = string.Empty;
            this.Description = string.Empty;
            this.PDFOrientation = PDFOrientation.Landscape;
        }

        public string Group{ get; set; }

        public string Guid{ get; set; }

        public string Name{ get; set; }

        public bool ShowInAdmin{ get; set; }

        public InstallationType[] InstallationTypes { get; set; }

        public string[] RequiredModules { get; set; }

        public CustomQueryResourceDTO[] Resources{ get; set; }

        public CustomQueryParamDTO[] Params{ get; set; }

        public CustomQueryColumnDTO[] Columns{ get; set; }

        public CustomQueryRowStyleDTO[] RowStyles{ get; set;}

        public string Sql{ get; set;}

        public string Description{ get; set; }

        public PDFOrientation PDFOrientation { get; set; }
    }
}
