/*
 * PropertyComparer orders objects of T by the value of one property read through a
 * PropertyDescriptor, comparing values with Comparer<PropertyType>.Default obtained by reflection
 * and multiplying the result by +1 or -1 for the sort direction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuareTix.MeteoSynModul
{
    public class PropertyComparer<T>
        : IComparer<T>
    {
        private readonly IComparer comparer;
        private PropertyDescriptor propertyDescriptor;
        private int reverse;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            propertyDescriptor = property;
            Type comparerForPropertyType = typeof(Comparer<>).MakeGenericType(property.PropertyType);
            // Fetches the static Default property of the closed Comparer<> type; it is picked once
            // here for this property's type and is not rebuilt by SetPropertyAndDirection.
            comparer = (IComparer)comparerForPropertyType.InvokeMember("Default", System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.GetProperty, null, null, null);
            SetListSortDirection(direction);
        }

        #region IComparer<T> Members

        /// <summary>
        /// Values are boxed and go through the non-generic IComparer, where null sorts before any
        /// non-null value. Ascending, 3 vs 5 gives a negative result; descending, the sign flips so
        /// 5 comes first.
        /// </summary>
        public int Compare(T x, T y)
        {
            return reverse * comparer.Compare(
                propertyDescriptor.GetValue(x), 
                propertyDescriptor.GetValue(y));
        }
        #endregion

        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            propertyDescriptor = descriptor;
        }

        private void SetListSortDirection(ListSortDirection direction)
        {
            reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            this.SetPropertyDescriptor(descriptor);
            this.SetListSortDirection(direction);
        }
    }
}
