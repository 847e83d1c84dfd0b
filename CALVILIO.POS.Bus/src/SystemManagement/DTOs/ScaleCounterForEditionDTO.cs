/*
 * Holds a scale counter for editing: its name, counter number, scale count, key table dimensions,
 * keys and sections, plus the chosen price list, category and workplace, with Existing* arrays
 * listing the choices for each. The constructor sets every number to zero and every reference to a
 * blank object or empty array.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ScaleCounterForEditionDTO : IWithIdentity
    {
        public ScaleCounterForEditionDTO()
        {
            Id = 0;
            Name = "";
            CounterNumber = 0;
            ScaleCount = 0;
            KeyTables = 0;
            KeyTableRows = 0;
            KeyTableColumns = 0;
            PriceList = new PriceListInListDTO();
            Category = new CategoryInListDTO();
            Category = new CategoryInListDTO();
            ExistingCategories = new CategoryInListDTO[0];
            ExistingPriceLists = new PriceListInListDTO[0];
            Keys = new ScaleKeyDTO[0];
            Workplace = new WorkplaceInListDTO();
            ExistingWorkplaces = new WorkplaceInListDTO[] { };
            Sections = new ScaleSectionDTO[] {};
        }

        public int                  Id                  { get; set; }
        public string               Name                { get; set; }
        public int                  CounterNumber       { get; set; }
        public int                  ScaleCount          { get; set; }
        public PriceListInListDTO   PriceList           { get; set; }
        public CategoryInListDTO    Category            { get; set; }
        public CategoryInListDTO[]   ExistingCategories  { get; set; }
        public PriceListInListDTO[]  ExistingPriceLists { get; set; }
        /// <summary>
        /// KeyTables, KeyTableRows and KeyTableColumns are independent numbers; nothing in this
        /// class ties the length of Keys to them.
        /// </summary>
        public int                  KeyTables           { get; set; }
        public int                  KeyTableRows        { get; set; }
        public int                  KeyTableColumns     { get; set; }

        public ScaleKeyDTO[]        Keys                { get; set; }

        /// <summary>
        /// Workplace starts as a blank WorkplaceInListDTO rather than null, like PriceList and
        /// Category.
        /// </summary>
        public WorkplaceInListDTO   Workplace           { get; set; }
        public WorkplaceInListDTO[]  ExistingWorkplaces  { get; set; }

        public ScaleSectionDTO[]    Sections            { get; set; }
    }
}
