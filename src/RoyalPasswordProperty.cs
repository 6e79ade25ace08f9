namespace TaltaBex
{
    /// <summary>
    /// A string property whose metadata is flagged as a password, and which is always registered as
    /// a credential.
    /// </summary>
    public class RoyalPasswordProperty : RoyalProperty<string>
    {
        /* Constructors */
        /// <summary>
        /// NOTE: do not use this constructor in derived classes. This class is specifically designed
        /// to also handle Inherit Parent Properties. The second constructor must be used when instantiating
        /// RoyalProperties in derived classes in order for Inherit Parent Behavior to work
        /// </summary>
        public RoyalPasswordProperty(string name)
            : base(name, true)
        {
            _propertyInfo.IsPasswordProperty = true;
        }

        public RoyalPasswordProperty(string name, RoyalProperty<bool> inheritfromParentProperty)
            : base(name, inheritfromParentProperty, true)
        {
            // The password flag is set after the base constructor, so it overrides whatever the
            // base leaves in the property info.
            _propertyInfo.IsPasswordProperty = true;
        }
    }
}
