/*
 * Represents one notice inside a type group of a KitchenMessage: its type, its text and its
 * printer-ready items. The constructor copies the items into a list, so the BuildPreparationItems
 * query runs once and later reads see a fixed list.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class MessagePreparationItem
    {
        private readonly string text;
        private readonly PreparationType preparationType;
        private readonly IEnumerable<PrinterPreparationItem> items;

        public MessagePreparationItem(PreparationType preparationType, string text,
            IEnumerable<PrinterPreparationItem> items)
        {
            this.text = text;
            this.preparationType = preparationType;
            this.items = items.ToList();
        }

        public PreparationType PreparationType => preparationType;

        public string Text => text;

        public IEnumerable<PrinterPreparationItem> Items => items;
    }
}
