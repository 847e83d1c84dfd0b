/*
 * Holds a named button-layout configuration for a POS screen: four ordered lists of action Guids
 * (quick, common, other and select-location) plus layout numbers such as product group rows, pager
 * mode, value button size and row and column counts for the main and sale-location views.
 * Subclasses supply the POS type and decide through SetActions how the four lists are filled,
 * using the protected list setters, which refill the existing lists in place. Name and
 * NumberOfProductGroupRows validate their input with Check.Require, while the other settings
 * accept any value.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Domain.Display
{
    public abstract class ActionDisplayProfile : LogicalDeletionEntity<ActionDisplayProfile>
    {
        private string name;
        private ValueButtonSize valueButtonSize;
        /// <summary>
        /// The four list fields are readonly and created once in the constructor, and their
        /// contents change only through UpdateList, so the same list instances live for the whole
        /// object.
        /// </summary>
        private readonly IList<Guid> quickActions;
        private readonly IList<Guid> commonActions;
        private readonly IList<Guid> otherActions;
        private readonly IList<Guid> selectLocationActions;
        private int numberOfProductGroupRows;
        private PagerMode pagerMode;
        /// <summary>
        /// The four button row and column counts get no value in the constructor, so they start at
        /// 0 until set.
        /// </summary>
        private int mainViewActionButtonRows;
        private int mainViewActionButtonColumns;
        private int selectSaleLocationViewActionButtonRows;
        private int selectSaleLocationViewActionButtonColumns;


        public abstract CALVILIO.POS.Common.Restaurant.PosType Type { get; }
        public abstract void SetActions(
            IEnumerable<Guid> selectLocationActions,
            IEnumerable<Guid> quickActions,
            IEnumerable<Guid> commonActions,
            IEnumerable<Guid> otherActions);

        /// <summary>
        /// Name starts empty here, which the Name setter itself would reject; the other defaults
        /// are 3 product group rows, small value buttons and the external pager bar.
        /// </summary>
        protected ActionDisplayProfile()
        {
            this.name = string.Empty;
            this.numberOfProductGroupRows = 3;
            this.valueButtonSize = ValueButtonSize.Small;
            this.quickActions = new List<Guid>();
            this.pagerMode = PagerMode.ExternalBar;
            this.commonActions = new List<Guid>();
            this.otherActions = new List<Guid>();
            this.selectLocationActions = new List<Guid>();
        }

        /// <summary>
        /// This is a plain cast to a subclass, so asking for a type the object is not throws
        /// InvalidCastException rather than returning null.
        /// </summary>
        public virtual T As<T>()
            where T : ActionDisplayProfile
        {
            return (T)this;
        }

        public virtual string Name
        {
            get { return this.name; }
            set
            {
                Check.Require(!string.IsNullOrEmpty(value), "El nombre no puede ser nulo o vacío");
                this.name = value;
            }
        }

        public virtual int NumberOfProductGroupRows
        {
            get { return this.numberOfProductGroupRows; }
            set
            {
                // The check tests the incoming value, so only values within 1 to 3 are accepted.
                Check.Require(value >= 1 && value <= 3,
                    "El número de filas de grupos de productos debe estar entre 1 y 3");
                this.numberOfProductGroupRows = value;
            }
        }

        /// <summary>
        /// The getter hands out the list object itself, typed as IEnumerable, so callers see later
        /// SetActions changes without reading the property again.
        /// </summary>
        public virtual IEnumerable<Guid> QuickActions
        {
            get { return this.quickActions; }
            protected set { UpdateList(this.quickActions, value); }
        }

        public virtual IEnumerable<Guid> CommonActions
        {
            get { return this.commonActions; }
            protected set { UpdateList(this.commonActions, value); }
        }

        public virtual IEnumerable<Guid> OtherActions
        {
            get { return this.otherActions; }
            protected set { UpdateList(this.otherActions, value); }
        }

        public virtual IEnumerable<Guid> SelectLocationActions
        {
            get { return this.selectLocationActions; }
            protected set { UpdateList(this.selectLocationActions, value); }
        }

        public virtual ValueButtonSize ValueButtonSize
        {
            get { return this.valueButtonSize; }
            set { this.valueButtonSize = value; }
        }

        public virtual PagerMode PagerMode
        {
            get { return this.pagerMode; }
            set { this.pagerMode = value; }
        }

        public virtual int MainViewActionButtonRows
        {
            get { return this.mainViewActionButtonRows; }
            set { this.mainViewActionButtonRows = value; }
        }

        public virtual int MainViewActionButtonColumns
        {
            get { return this.mainViewActionButtonColumns; }
            set { this.mainViewActionButtonColumns = value; }
        }

        public virtual int SelectSaleLocationViewActionButtonRows
        {
            get { return this.selectSaleLocationViewActionButtonRows; }
            set { this.selectSaleLocationViewActionButtonRows = value; }
        }

        public virtual int SelectSaleLocationViewActionButtonColumns
        {
            get { return this.selectSaleLocationViewActionButtonColumns; }
            set { this.selectSaleLocationViewActionButtonColumns = value; }
        }

        /// <summary>
        /// Clears the target and then appends the new Guids in the order given, so
        /// UpdateList(quickActions, [a, b]) leaves exactly a, b whatever was there before.
        /// </summary>
        static void UpdateList(ICollection<Guid> list, IEnumerable<Guid> value)
        {
            list.Clear();
            value.Each(list.Add);
        }

        public override string ToString()
        {
            return $"Configuración de Botones/{Id}: {Name}";
        }
    }
}
