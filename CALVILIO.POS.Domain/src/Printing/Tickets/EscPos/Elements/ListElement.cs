/*
 * Ordered container of template elements that is itself a template element, so headers and footers
 * can group elements and render them with one call. Every IList member forwards to a private List.
 * BuildTemplate renders the children in list order, each followed by a line break. Equality
 * compares the children through StrictEquals, while GetHashCode returns the inner list object's
 * own hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements
{
    public class ListElement : IList<ITemplateElement>, ITemplateElement
    {
        private readonly IList<ITemplateElement> inner;

        public ListElement()
        {
            inner = new List<ITemplateElement>();
        }

        /// <summary>
        /// obj.inner is read without a null check, so obj must not be null here; the object
        /// overload filters null and other types first.
        /// </summary>
        public bool Equals(ListElement obj)
        {
           return inner.StrictEquals(obj.inner);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ListElement)) return false;
            return Equals((ListElement)obj);
        }

        public override int GetHashCode()
        {
            if(inner == null) return 0;

            return inner.GetHashCode();
        }

        public string BuildTemplate()
        {
            var builder = new StringBuilder();

            // Enumerating this walks inner in insertion order. AppendLine adds Environment.NewLine
            // after each child, so two children produce two newline-terminated chunks.
            foreach(var element in this)
            {
                builder.AppendLine(element.BuildTemplate());
            }

            return builder.ToString();
        }

        #region IList<ITemplateElement> Members

        public IEnumerator<ITemplateElement> GetEnumerator()
        {
            return inner.GetEnumerator();
        }

        public void Add(ITemplateElement item)
        {
            inner.Add(item);
        }

        public void Clear()
        {
            inner.Clear();
        }

        public bool Contains(ITemplateElement item)
        {
            return inner.Contains(item);
        }

        public void CopyTo(ITemplateElement[] array, int arrayIndex)
        {
            inner.CopyTo(array, arrayIndex);
        }

        public bool Remove(ITemplateElement item)
        {
            return inner.Remove(item);
        }

        public int Count
        {
            get { return inner.Count; }
        }

        public bool IsReadOnly
        {
            // Forwards the List<T> flag, which is false, so callers may add and remove elements.
            get { return inner.IsReadOnly; }
        }

        public int IndexOf(ITemplateElement item)
        {
            return inner.IndexOf(item);
        }

        public void Insert(int index, ITemplateElement item)
        {
            inner.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            inner.RemoveAt(index);
        }

        public ITemplateElement this[int index]
        {
            get { return inner[index]; }
            set { inner[index] = value; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
