/*
 * A user control that lets the user build a list of column filters for a typed DataGridView and
 * combine them into one specification. Each added ColumnFilterControl is attached to the grid,
 * kept in filterControls and stacked vertically by UpdateLayout, which also resizes this control
 * and moves the three links below the last filter. Applying raises ApplyFilter only when every
 * filter is valid, and callers then read GetSpecification, which ANDs together the specifications
 * of all filters. Removing one or all filters disposes them and re-applies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static CALVILIO.Common.Loc;
using CALVILIO.Common.Specification;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
    public class GridFilterControl<T> : UserControl where T : class
    {
        private const int HeightWithoutAnyFilter = 40;

        public GridFilterControl()
        {
            InitializeComponent();
            lblFilterOptions.Text = MSG.UI_FilterOptions;
            lnkAddFilter.Text = MSG.UI_AddFilter;
            lnkRemoveAllFilters.Text = MSG.UI_RemoveAllFilters;
            lnkApplyFilter.Text = MSG.UI_ApplyFilter;
            filterControls = new List<ColumnFilterControl<T>>();
        }

        public event Action ApplyFilter;
        public event Action AllFiltersRemoved;

        private readonly List<ColumnFilterControl<T>> filterControls;
        private DataGridView<T> dataGridView;

        /// <summary>
        /// Already added filters are attached again so they follow the new grid; filters added
        /// later attach to whichever grid is stored here.
        /// </summary>
        public void AttachTo(DataGridView<T> dataGridView)
        {
            this.dataGridView = dataGridView;
            foreach (ColumnFilterControl<T> c in filterControls)
            {
                c.AttachTo(dataGridView);
            }
        }

        /// <summary>
        /// Filters whose description is null or empty are left out, so with three filters of which
        /// one is blank the array holds two entries.
        /// </summary>
        public string[] GetFiltersDescription()
        {
            return
                filterControls.Select(control => new {control, description = control.GetFilterDescription()})
                    .Where(b => !string.IsNullOrEmpty(b.description))
                    .Select(b => b.description)
                    .ToArray();
        }

        public ISpecification<T> GetSpecification()
        {
            // The combination starts from a NullSpecification, so with no filters the result is
            // that NullSpecification itself.
            SpecificationBase<T> specification = new NullSpecification<T>();
            foreach (ColumnFilterControl<T> filterControl in filterControls)
            {
                specification = specification.And(filterControl.GetSpecification());
            }
            return specification;
        }

        private void OnAddFilter(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ColumnFilterControl<T> filterControl = new ColumnFilterControl<T>();
            filterControl.Left = 4;
            filterControl.AttachTo(dataGridView);
            filterControl.RemoveFilter += OnRemoveFilterControl;
            filterControls.Add(filterControl);
            Controls.Add(filterControl);
            UpdateLayout();
        }

        /// <summary>
        /// Removing one filter re-applies the remaining filters before the layout closes the gap it
        /// leaves.
        /// </summary>
        private void OnRemoveFilterControl(ColumnFilterControl<T> filterControl)
        {
            filterControls.Remove(filterControl);
            Controls.Remove(filterControl);
            filterControl.Dispose();
            OnApplyFilter(null, null);
            UpdateLayout();
        }

        /// <summary>
        /// Assumes all filters have the height of the first one. For example, two filters 25 pixels
        /// high give 40 + 2 × (25 + 4) = 98. Filters are placed from top 22 with 4 pixels between
        /// them, and the links end up at the next free top.
        /// </summary>
        private void UpdateLayout()
        {
            int height = 0;
            if (filterControls.Count > 0)
            {
                height += filterControls.Count*(filterControls[0].Height + 4);
            }

            Height = HeightWithoutAnyFilter + height;

            int top = 22;
            for (int i = 0; i < filterControls.Count; i++)
            {
                ColumnFilterControl<T> control = filterControls[i];
                control.Top = top;
                top += control.Height + 4;
                Controls.Add(control);
            }

            lnkAddFilter.Top = lnkApplyFilter.Top = lnkRemoveAllFilters.Top = top;
        }

        /// <summary>
        /// ApplyFilter is raised only if every filter reports IsValidFilter; an empty list counts
        /// as valid.
        /// </summary>
        private void OnApplyFilter(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool success = true;
            foreach (ColumnFilterControl<T> columnFilterControl in filterControls)
            {
                success &= columnFilterControl.IsValidFilter;
            }

            if (success && ApplyFilter != null)
            {
                ApplyFilter();
            }
        }

        public void RemoveAllFilters()
        {
            OnRemoveAllFilters(null, null);
        }

        /// <summary>
        /// The order matters: the list is cleared and laid out before applying, so ApplyFilter
        /// handlers see no filters, and AllFiltersRemoved is raised last.
        /// </summary>
        private void OnRemoveAllFilters(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (ColumnFilterControl<T> filterControl in filterControls)
            {
                filterControl.Dispose();
            }

            filterControls.Clear();
            UpdateLayout();
            OnApplyFilter(sender, e);

            if (AllFiltersRemoved != null)
            {
                AllFiltersRemoved();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private LinkLabel lnkAddFilter;
        private LinkLabel lnkApplyFilter;
        private Label lblFilterOptions;
        private LinkLabel lnkRemoveAllFilters;

        private void InitializeComponent()
        {
            lnkAddFilter = new LinkLabel();
            lnkApplyFilter = new LinkLabel();
            lblFilterOptions = new Label();
            lnkRemoveAllFilters = new LinkLabel();
            SuspendLayout();
            // 
            // lnkAddFilter
            // 
            lnkAddFilter.ActiveLinkColor = Color.Blue;
            lnkAddFilter.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left));
            lnkAddFilter.Location = new Point(4, 22);
            lnkAddFilter.Name = "lnkAddFilter";
            lnkAddFilter.Size = new Size(84, 13);
            lnkAddFilter.TabIndex = 1;
            lnkAddFilter.TabStop = true;
            lnkAddFilter.Text = "Añadir filtro";
            lnkAddFilter.VisitedLinkColor = Color.Blue;
            lnkAddFilter.LinkClicked += OnAddFilter;
            // 
            // lnkApplyFilter
            // 
            lnkApplyFilter.ActiveLinkColor = Color.Blue;
            lnkApplyFilter.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left));
            lnkApplyFilter.Location = new Point(92, 22);
            lnkApplyFilter.Name = "lnkApplyFilter";
            lnkApplyFilter.Size = new Size(80, 13);
            lnkApplyFilter.TabIndex = 2;
            lnkApplyFilter.TabStop = true;
            lnkApplyFilter.Text = "Aplicar filtro";
            lnkApplyFilter.VisitedLinkColor = Color.Blue;
            lnkApplyFilter.LinkClicked += OnApplyFilter;
            // 
            // lblFilterOptions
            // 
            lblFilterOptions.AutoSize = true;
            lblFilterOptions.Location = new Point(4, 2);
            lblFilterOptions.Name = "lblFilterOptions";
            lblFilterOptions.Size = new Size(107, 13);
            lblFilterOptions.TabIndex = 3;
            lblFilterOptions.Text = "Opciones de Filtrado:";
            // 
            // lnkRemoveAllFilters
            // 
            lnkRemoveAllFilters.ActiveLinkColor = Color.Blue;
            lnkRemoveAllFilters.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left));
            lnkRemoveAllFilters.Location = new Point(356, 22);
            lnkRemoveAllFilters.Name = "lnkRemoveAllFilters";
            lnkRemoveAllFilters.Size = new Size(104, 13);
            lnkRemoveAllFilters.TabIndex = 4;
            lnkRemoveAllFilters.TabStop = true;
            lnkRemoveAllFilters.Text = "Eliminar todos";
            lnkRemoveAllFilters.TextAlign = ContentAlignment.TopRight;
            lnkRemoveAllFilters.VisitedLinkColor = Color.Blue;
            lnkRemoveAllFilters.LinkClicked += OnRemoveAllFilters;
            // 
            // GridFilterControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(lnkRemoveAllFilters);
            Controls.Add(lblFilterOptions);
            Controls.Add(lnkApplyFilter);
            Controls.Add(lnkAddFilter);
            Name = "GridFilterControl";
            Size = new Size(465, HeightWithoutAnyFilter);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
