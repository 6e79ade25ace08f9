using System;

namespace TaltaBex
{
    /// <summary>
    /// ValueType is recorded as the property's Type so callers can read the value's type without
    /// the generic argument.
    /// </summary>
    public class RoyalProperty<ValueType> : RoyalPropertyBase
    {
        /* Constructors */
        /// <summary>
        /// NOTE: do not use this constructor in derived classes. This class is specifically designed
        /// to also handle Inherit Parent Properties. The second constructor must be used when instantiating
        /// RoyalProperties in derived classes in order for Inherit Parent Behavior to work
        /// </summary>
        public RoyalProperty(string name, bool isCredential = false) : base(name, isCredential)
        {
            Type = typeof(ValueType);
        }

        /// <summary>
        /// Use this constructor in derived classes. It links the property to the bool property that
        /// decides whether the value is inherited from the parent.
        /// </summary>
        public RoyalProperty(string name, RoyalProperty<bool> inheritfromParentProperty, bool isCredential = false)
            : base(name, isCredential)
        {
            Type = typeof(ValueType);
            InheritFromParentProperty = inheritfromParentProperty;
        }
    }

    /// <summary>
    /// The category names shared by the property descriptors of several types.
    /// </summary>
    public static class RoyalProperty
    {
        public const string CATEGORY_GENERAL = "General";
        public const string CATEGORY_SECURITY = "Security";
    }
}
