/*
 * A BindingList that can be sorted by one or more property paths. Sort orders the backing List<T>
 * in place, using a comparison that reads values through PropertyNavigator, and then raises a
 * Reset ListChanged so bound controls redraw every row. ApplySortCore, reached through the
 * IBindingList sorting path, records the PropertyDescriptor and sorts by its Name. RemoveSortCore
 * only clears the recorded sort state. Direction and the sorted flag are written from inside the
 * comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using CALVILIO.Common.System.Impl;

namespace CALVILIO.Windows.Forms.DataBinding
{
	/// <summary>
	/// Class extended of BindingList who can be sorted
	/// </summary>
	public class SortableBindingList<TElement> : BindingList<TElement>
	{
		private bool isSorted;
		private ListSortDirection listSortDirection;
		private PropertyDescriptor propertyDescriptor;

		public SortableBindingList(IEnumerable<TElement> enumerable)
		{
			if (enumerable == null)
			{
				throw new ArgumentNullException("enumerable");
			}

			// A null source is rejected above; an empty one leaves the list empty.
			AddRange(enumerable);
		}

		protected virtual void AddRange(IEnumerable<TElement> enumerable)
		{
			foreach (var element in enumerable)
			{
				Add(element);
			}
		}

		/// <summary>
		/// True if sorting is supported
		/// </summary>
		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		/// <summary>
		/// True if Sort() was called and no RemoveSort()
		/// </summary>
		protected override bool IsSortedCore
		{
			get { return isSorted; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return propertyDescriptor; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return listSortDirection; }
		}

		public void Sort(string propertyPath, ListSortDirection direction)
		{
			Sort(new[] {propertyPath}, direction);
		}

		public void Sort(string[] propertyPaths, ListSortDirection direction)
		{
			// The cast holds because the parameterless base constructor backs the list with a
			// List<T>, so sorting that list reorders the bound items directly.
			List<TElement> items = (List<TElement>)Items;
			Cache<TElement, object> firstValueCache = new Cache<TElement, object>();

			Comparison<TElement> comparer = delegate(TElement t1, TElement t2)
			{
				// Save the sort direction
				this.listSortDirection = direction;

				// Direction and the sorted flag are set from inside the comparison, on each call
				// the sort makes.
				isSorted = true;

				// The same instance compares equal without reading any property.
				if ((object)t1 == (object)t2)
				{
					return 0;
				}

				// e.g. Descending with primary values 3 and 5: Comparer gives -1, times -1 is 1,
				// so the element holding 3 sorts after the one holding 5.
				int dirEffect = direction == ListSortDirection.Ascending ? 1 : -1;

				// Primary values are fetched through firstValueCache keyed by element, while later
				// paths are read again by CompareBy on every comparison.
				object primaryFirst = firstValueCache.Get(t1, x => PropertyNavigator.Create(typeof(TElement), propertyPaths[0]).GetValue(t1));
				object primarySecond = firstValueCache.Get(t2, x => PropertyNavigator.Create(typeof(TElement), propertyPaths[0]).GetValue(t2));

				// Comparer.Default puts null before any value and throws ArgumentException when
				// neither value implements IComparable.
				int result = dirEffect * Comparer.Default.Compare(primaryFirst, primarySecond);
				if (result != 0)	
				{
					return result;	//Si el primario ya determina orden, retornar
				}

				// Later paths only break ties left by the primary path, checked in the order
				// given.
				for (int i = 1; i < propertyPaths.Length; i++)
				{
					// If order not determined, check the rest
					result = CompareBy(propertyPaths[i], t1, t2);
					if (result != 0)
					{
						return result;
					}
				}
				
				// If order not determined
				return 0;
			};

			// After the in-place sort, the Reset event with index -1 tells bound controls that the
			// whole list changed.
			items.Sort(comparer);

			// Forzar todos los controles a actualizarse
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		private static int CompareBy(string propertyPath, TElement t1, TElement t2)
		{
			// The path is resolved anew on each call, once per comparison that reaches this path.
			PropertyNavigator propertyNavigator = PropertyNavigator.Create(typeof(TElement), propertyPath);

			object value1 = propertyNavigator.GetValue(t1);
			object value2 = propertyNavigator.GetValue(t2);

			return Comparer.Default.Compare(value1, value2);
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			// Save the sort property
			propertyDescriptor = prop;

			// prop.Name becomes a one-element path, so a sort started from a grid header orders by
			// that single property.
			Sort(prop.Name, direction);
		}

		protected override void RemoveSortCore()
		{
			// Forget current property and direction
			isSorted = false;
			// The base properties give back the unsorted defaults, no property and Ascending, and
			// the items keep their current order.
			propertyDescriptor = base.SortPropertyCore;

			listSortDirection = base.SortDirectionCore;
		}
	}
}
