/*
 * Describes one editable property for display: its name, shown name, category, position and flags,
 * plus a static comparison that orders such descriptors for listing.
 */
using System;

namespace TaltaBex
{
    public class PropertyInfo
    {
        /// <summary>
        /// Orders nulls first (two nulls are equal), then by Category, SortOrder, IsCommonField and
        /// FriendlyName, each consulted only on a tie; bool ordering puts false before true, so
        /// with equal category and order a non-common field precedes a common one.
        /// </summary>
        public static int CompareFunction(PropertyInfo x, PropertyInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            int compareResult = x.Category.CompareTo(y.Category);
            if (compareResult == 0)
            {
                compareResult = x.SortOrder.CompareTo(y.SortOrder);
                if (compareResult == 0)
                {
                    compareResult = x.IsCommonField.CompareTo(y.IsCommonField);
                    if (compareResult == 0)
                        compareResult = x.FriendlyName.CompareTo(y.FriendlyName);
                }

            }
            return compareResult;
        }

        public string Name { get; set; } = string.Empty;
        protected string _friendlyName = string.Empty;
        public string FriendlyName
        {
            // An unset display name falls back to Name.
            get { return _friendlyName == string.Empty ? Name : _friendlyName; }
            set { _friendlyName = value; }
        }
        public string Category { get; set; } = "General";
        public int SortOrder { get; set; }
        public bool IsCommonField { get; set; }
        public bool IsIdReferenceField { get; set; }
        public bool IsHiddenProperty { get; set; }
        public bool IsPasswordProperty { get; set; }
        public Type Type { get; set; }
    }
}
