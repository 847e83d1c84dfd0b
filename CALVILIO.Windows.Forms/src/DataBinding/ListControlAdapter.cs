/*
 * Wraps a ComboBox or ListBox so the binders can set items, selection and display member through
 * one object. The items are kept in the adapter's own list, which is also the control's
 * DataSource. Combo boxes are switched to DropDownList style so the user can only pick listed
 * entries, not type free text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.DataBinding
{
    internal class ListControlAdapter
    {
        private readonly ListControl control;
        private List<Object> items;

        internal ListControlAdapter(ListControl control)
        {
            this.control = control;
            items = new List<object>();
            Configure(control);
        }

        internal ListControl Control
        {
            get { return control; }
        }

        /// <summary>
        /// Only ComboBox and ListBox expose SelectedItem; any other ListControl makes this getter
        /// throw.
        /// </summary>
        internal Object SelectedItem
        {
            get
            {
                if (control is ComboBox)
                {
                    return ((ComboBox)control).SelectedItem;
                }
                if (control is ListBox)
                {
                    return ((ListBox)control).SelectedItem;
                }
                throw new ArgumentException("El control no hereda de ListControl");
            }
        }

        internal IEnumerable<Object> Items
        {
            get { return items; }
            set
            {
                // The incoming sequence is copied into a new list; the getter returns that same
                // list, which ListControlBinder casts back to List<object>.
                items = new List<object>(value);
                control.DataSource = items;
            }
        }

        internal int SelectedIndex
        {
            set { control.SelectedIndex = value; }
        }

        public String DisplayMember
        {
            set { control.DisplayMember = value; }
        }

        private static void Configure(ListControl control)
        {
            if (control is ComboBox)
            {
                var cb = (ComboBox)control;
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }
    }
}
