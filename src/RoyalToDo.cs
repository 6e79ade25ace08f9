/*
 * Defines a to-do object with a single numeric status field, backed by a static descriptor whose
 * default is the not-started value. InitializeProperties merges that descriptor once with
 * RoyalBase's maps into per-type statics and registers them on every instance. The overrides make
 * to-dos editable leaf objects that never connect. Delete, duplicate and rename are refused for
 * default-setting or plugin-override instances.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalToDo : RoyalBase
    {
        /* To-Do Properties */

        private static readonly RoyalProperty<int> _Status = new RoyalProperty<int>(
        name: "Status",
        isCredential: false)
        {
            DefaultValue = (int)RoyalToDoStatusTypes.NotStarted,
            Category = "General", FriendlyName = "Status", SortOrder = 10, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Stored as an int; callers compare it against RoyalToDoStatusTypes values cast to int,
        /// the same cast used for the default.
        /// </summary>
        public int Status
        {
            get
            { return GetPropertyValue(_Status); }

            set
            { SetPropertyValue(_Status, value); }
        }


        /*Properties*/
        private static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            {"Status", _Status},
        };
        /// <summary>
        /// Per-type merged map hiding RoyalBase.AllProperties. It stays null until the first
        /// InitializeProperties call.
        /// </summary>
        protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /* Password Properties */ // <-- FR: Password Management
        private static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
        };
        /// <summary>
        /// Ends up equal to RoyalBase's password entries, because no local password fields are
        /// declared.
        /// </summary>
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /* Types */
        public const string ObjectTypeName = "RoyalToDo";
        public const string ObjectTypeFullName = "To-Do";
        public const string ObjectTypeShortName = "To-Do";

        /// <summary>
        /// The first call builds and caches the merged maps; every call registers the cached maps
        /// on the instance, after the base setup has run.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            //If first base class to be initalized as part of a derived class, then load up the properties. Else subsequent base classes take advantage of static properties.
            if (AllProperties == null)
            {
                // Requires RoyalBase.AllProperties to be non-null, since the dictionary copy
                // constructor throws on null.
                Dictionary<string, RoyalPropertyBase> iProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPropertyBase> iKeyValuePair in LocalProperties.ToList())
                {
                    // Overwrites by key, so a local "Status" would replace a base entry of that
                    // name.
                    iProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                AllProperties = iProperties;
            }
            // Unconditional, so cached builds still replace what base.InitializeProperties
            // registered.
            RegisteredProperties = AllProperties;

            /* Password Properties */  // <-- FR: Password Management
            if (PasswordProperties == null)
            {
                Dictionary<string, RoyalPasswordProperty> iPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPasswordProperty> iKeyValuePair in LocalPasswordProperties.ToList())
                {
                    iPasswordProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                PasswordProperties = iPasswordProperties;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }

        /* Constructors */
        public RoyalToDo(RoyalStore royalStore)
            : base(royalStore)
        {
            // Called after the base constructor so the to-do maps are the final registration.
            InitializeProperties();
        }

        /* Property Overrides*/
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        public override string ObjectType => ObjectTypeName;
        /// <summary>
        /// For a base path "B", this yields "B/RoyalToDo".
        /// </summary>
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/" + ObjectTypeName;

        public override bool CanAddConnection => false;
        public override bool CanAddFolder => false;
        public override bool CanAddConfigElement => false;
        public override bool CanAdvancedEdit => true;
        public override bool CanConnect => false;

        /// <summary>
        /// False for default-setting or plugin-override instances, true otherwise; CanDuplicate and
        /// CanRename use the same test.
        /// </summary>
        public override bool CanDelete
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                else
                    return true;
            }
        }
        public override bool CanDuplicate
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                else
                    return true;
            }
        }

        public override bool CanEdit => true;
        public override bool CanHaveChildren => false;

        public override bool CanRename
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                else
                    return true;
            }
        }
        public override bool CanSort => false;

        public override bool HasChildren => false;

        /// <summary>
        /// Always reads false. Assignments are forwarded to the base property, but this getter
        /// never returns them.
        /// </summary>
        public override bool IsConnected
        {
            get { return false; }
            set { base.IsConnected = value; }
        }
    }
}
