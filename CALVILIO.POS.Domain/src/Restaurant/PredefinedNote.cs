/*
 * A preparation note for sold products, with its text, priority, style, visibility in the POS and
 * digital menu, and a set of product groups it applies to. ValidForAllGroups is a separate flag
 * that the group methods never change.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Restaurant
{

    public class PredefinedNote : LogicalDeletionEntity<PredefinedNote>
    {
        private string text;
        private int priority;

        private readonly ISet<IProductGroup> validGroups;

        /// <summary>
        /// Chains to the text constructor with an empty text.
        /// </summary>
        public PredefinedNote() : this(string.Empty) { }

        public PredefinedNote(string text)
        {
            Check.Require(text != null, "El texto no puede ser nulo");

            this.text = text;
            this.validGroups = new HashSet<IProductGroup>();
            this.ValidForAllGroups = true;
            this.priority = 0;
            // The style is built from the text only here. Changing Text later leaves Style as it
            // was.
            this.Style = new Style(text);
            this.ShowInPos = true;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public IEnumerable<IProductGroup> ValidGroups { get { return validGroups.AsEnumerable(); } }

        public Style Style { get; set; }
        
        public virtual bool ShowInPos { get; set; }
     
        public virtual bool ShowInDigitalMenu { get; set; }

        public void ClearGroups()
        {
            validGroups.Clear();
        }

        /// <summary>
        /// The set ignores groups already present. The list is built before adding, so a lazy
        /// sequence is read once.
        /// </summary>
        public void AddGroups(IEnumerable<IProductGroup> groups)
        {
            validGroups.AddAll(groups.ToList());
        }

        public void RemoveGroups(IEnumerable<IProductGroup> groups)
        {
            validGroups.RemoveAll(groups.ToList());
        }

        /// <summary>
        /// Starts true.
        /// </summary>
        public bool ValidForAllGroups
        {
            get;
            set;
        }
        
        public override string ToString()
        {
            return string.Format("Nota de Preparación/{0}: {1}", Id, Text);
        }
    }
}
