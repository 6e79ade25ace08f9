/*
 * Defines a store object that cannot hold children, connections or folders and cannot connect.
 * Rename, delete and duplicate are blocked while it is a default setting or plugin override. The
 * constructor runs InitializeProperties, which builds per-type static property tables once from
 * RoyalBase's tables plus this type's local tables, which are empty here. Every instance's
 * registered tables then point at those shared dictionaries.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalConfigElement : RoyalBase
    {
        public const string ObjectTypeName = "RoyalConfigElement";
        public const string ObjectTypeFullName = "Configuration Element";
        public const string ObjectTypeShortName = "Config Element";

        public RoyalConfigElement(RoyalStore royalStore)
            : base(royalStore)
        {
            // Initialize properties
            InitializeProperties();
        }

        public override string ObjectType
        {
            get { return ObjectTypeName; }
        }

        public override string ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        public override string ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        public override string ObjectTypeHirachy
        {
            // Appends this type's name after a slash to the base path, so a base path P becomes
            // "P/RoyalConfigElement".
            get { return base.ObjectTypeHirachy + @"/" + RoyalConfigElement.ObjectTypeName; }
        }

        public override bool CanAddConnection { get { return false; } }
        public override bool CanAddFolder { get { return false; } }
        public override bool CanAddConfigElement { get { return false; } }
        public override bool CanAdvancedEdit { get { return true; } }
        public override bool CanConnect { get { return false; } }
        /// <summary>
        /// True only when neither IsDefaultSetting nor IsPluginOverride is set. CanDuplicate and
        /// CanRename use the same rule, so built-in entries can be edited but not removed, copied
        /// or renamed.
        /// </summary>
        public override bool CanDelete { get { return !(IsDefaultSetting || IsPluginOverride); } }
        public override bool CanDuplicate { get { return !(IsDefaultSetting || IsPluginOverride); } }
        public override bool CanEdit { get { return true; } }

        public override bool CanHaveChildren { get { return false; } }

        public override bool CanRename
        {
            get { return !(IsDefaultSetting || IsPluginOverride); }
        }

        public override bool CanSort
        {
            get { return false; }
        }

        public override bool HasChildren { get { return false; } }

        public override bool HasSibling
        {
            get { return base.HasSibling; }
        }

        public override bool IsConnected
        {
            // Reading always yields false, even after true was assigned. The setter still forwards
            // the value to the base, so base code reading its own state may see it while callers
            // of this property do not.
            get { return false; }
            set { base.IsConnected = value; }
        }

        /// <summary>
        /// Holds no entries, so the merged AllProperties table ends up as a plain copy of
        /// RoyalBase.AllProperties. This static hides the base field of the same name, which is why
        /// the merge names RoyalBase explicitly.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>();
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /// <summary>
        /// The base call runs first so that RoyalBase's static tables are populated before they are
        /// copied. If RoyalBase.AllProperties were still null, the Dictionary copy constructor
        /// would throw ArgumentNullException.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Base properties already initialized?
            base.InitializeProperties();

            // Add all properties local to this class to static list of AllProperties (if not already existing)
            if (AllProperties == null)
            {
                // Copies rather than reuses the parent table so that local entries can overwrite
                // same-named keys without altering RoyalBase's dictionary. Later changes to the
                // parent table do not reach this copy.
                var properties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);
                foreach (var property in LocalProperties.ToList())
                    properties[property.Key] = property.Value;
                AllProperties = properties;
            }

            // Every instance gets the same dictionary object, so adding to RegisteredProperties on
            // one instance would show up on all of them.
            RegisteredProperties = AllProperties;

            // Initialize password properties dictionary with base property fields
            if (PasswordProperties == null)
            {
                var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);
                foreach (var property in LocalPasswordProperties.ToList())
                    passwordProperties[property.Key] = property.Value;
                PasswordProperties = passwordProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
