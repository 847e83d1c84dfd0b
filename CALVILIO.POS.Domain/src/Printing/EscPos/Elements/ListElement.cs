/*
 * A list of template elements that is itself a template element, so a header or footer can hold
 * several elements and render them as one block. Every IList member forwards to a private List,
 * and BuildTemplate walks that list in index order, calling each element's BuildTemplate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
  public class ListElement : IList<ITemplateElement>, ITemplateElement
  {
    /// <summary>
    /// Assigned once in the constructor and readonly, so every member works on the same list for
    /// the object's lifetime.
    /// </summary>
    private readonly IList<ITemplateElement> inner;

    public ListElement()
    {
      inner = new List<ITemplateElement>();
    }

    public bool Equals(ListElement obj)
    {
      // Element comparison is left to the StrictEquals extension applied to both inner lists.
      return inner.StrictEquals(obj.inner);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      // This is an exact type check, so a subclass instance never compares equal here.
      if (obj.GetType() != typeof(ListElement))
      {
        return false;
      }
      return Equals((ListElement)obj);
    }

    public override int GetHashCode()
    {
      // Returns the hash code of the inner list object itself.
      return inner == null ? 0 : inner.GetHashCode();
    }

    public string BuildTemplate()
    {
      var builder = new StringBuilder();
      // AppendLine puts a line break after each element's text. For example, two elements
      // rendering "A" and "B" yield "A", a newline, "B", a newline. An empty list yields an empty
      // string.
      foreach (var element in this)
      {
        builder.AppendLine(element.BuildTemplate());
      }
      return builder.ToString();
    }

    #region IList members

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
      // An index outside 0 to Count - 1 throws from the inner List.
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
