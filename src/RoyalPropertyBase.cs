/*
 * Holds the metadata of one object property, such as name, display name, category, sort order,
 * flags, value type and default. Most of it is kept in a PropertyInfo created by the constructor;
 * IsCredential, SkipIsModifiedCheck and InheritFromParentProperty live on this object. CompareTo
 * orders descriptors by category, then sort order, then the common-field flag, then display name.
 */
using System;

namespace TaltaBex
{
    public class RoyalPropertyBase : IComparable, IComparable<RoyalPropertyBase>
    {
        /// <summary>
        /// Created in the constructor, so every metadata accessor below can dereference it.
        /// </summary>
        protected PropertyInfo _propertyInfo;
        private bool _defaultValueSet = false;
        private object _defaultValue = null;

        public PropertyInfo GetPropertyInfo()
        {
            return _propertyInfo;
        }

        /// <summary>
        /// Allow for sorting based on Category --> Property SortOrder --> IsCommonField.
        /// If these are all equal then do a final sort based on the
        /// display name field (FriendlyName) alphabetically
        /// </summary>
        public int CompareTo(object obj)
        {
            // An argument that is not a RoyalPropertyBase becomes null through the as cast and so
            // compares as 1, placing this instance after it.
            return CompareTo(obj as RoyalPropertyBase);
        }

        /// <summary>
        /// Sort using same delegate as the other sorting method.
        /// </summary>
        public int CompareTo(RoyalPropertyBase other)
        {
            // Each key is consulted only when all earlier keys tie. For example, two General
            // entries with SortOrder 10 and 20 return a negative value at the SortOrder step.
            int rval;
            if (other == null)
            {
                return 1;
            }

            // Calls CompareTo on this instance's Category, so it throws if Category was never set;
            // FriendlyName has the same need further down.
            rval = Category.CompareTo(other.Category);
            if (rval == 0)
            {
                rval = SortOrder.CompareTo(other.SortOrder);
                if (rval == 0)
                {
                    // bool.CompareTo orders false before true, so a non-common field sorts ahead
                    // of a common one with equal category and order.
                    rval = IsCommonField.CompareTo(other.IsCommonField);
                    if (rval == 0)
                    {
                        rval = FriendlyName.CompareTo(other.FriendlyName);
                    }
                }
            }

            return rval;
        }

        /* Properties */
        public string Name
        {
            get
            {
                return _propertyInfo.Name;
            }

            set
            {
                _propertyInfo.Name = value;
            }
        }

        public string FriendlyName
        {
            get
            {
                return _propertyInfo.FriendlyName;
            }

            set
            {
                _propertyInfo.FriendlyName = value;
            }
        }

        public int SortOrder
        {
            get
            {
                return _propertyInfo.SortOrder;
            }

            set
            {
                _propertyInfo.SortOrder = value;
            }
        }

        public string Category
        {
            get
            {
                return _propertyInfo.Category;
            }

            set
            {
                _propertyInfo.Category = value;
            }
        }

        public bool IsCommonField
        {
            get
            {
                return _propertyInfo.IsCommonField;
            }

            set
            {
                _propertyInfo.IsCommonField = value;
            }
        }

        public bool IsIdReferenceField
        {
            get
            {
                return _propertyInfo.IsIdReferenceField;
            }
            set
            {
                _propertyInfo.IsIdReferenceField = value;
            }
        }

        public bool IsHiddenProperty
        {
            get
            {
                return _propertyInfo.IsHiddenProperty;
            }

            set
            {
                _propertyInfo.IsHiddenProperty = value;
            }
        }

        public Type Type
        {
            get
            {
                return _propertyInfo.Type;
            }

            set
            {
                _propertyInfo.Type = value;
            }
        }

        /// <summary>
        /// Returns null until a value is assigned. After assignment it returns exactly that value,
        /// including an explicit null.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                if (!_defaultValueSet)
                {
                    return null;
                }
                return _defaultValue;
            }

            set
            {
                _defaultValueSet = true;
                _defaultValue = value;
            }
        }

        public bool IsCredential
        {
            get; set;
        }

        public bool SkipIsModifiedCheck
        {
            get; set;
        }

        public RoyalProperty<bool> InheritFromParentProperty
        {
            get; set;
        }

        /// <summary>
        /// Protected, so only derived descriptor types can construct one. Every other metadata
        /// field starts at its type default until an object initializer sets it.
        /// </summary>
        protected RoyalPropertyBase(string name, bool isCredential = false)
        {
            _propertyInfo = new PropertyInfo
            {   
                Name = name,
            };
            IsCredential = isCredential;
        }
    }
}
