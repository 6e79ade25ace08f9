/*
 * Defines a link object that points at another stored object through a mode and a Guid. Each is
 * backed by a static descriptor that the typed properties pass to the base accessors.
 * InitializeProperties merges the two descriptors once into a per-type static map from RoyalBase's
 * map and registers it on every instance. LinkedObject resolves the target through the store, but
 * only in object mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalLink : RoyalBase
    {
        /* Link Properties */

        private static readonly RoyalProperty<int> _LinkMode = new RoyalProperty<int>(
        name: "LinkMode",
        isCredential: false)
        {
            DefaultValue = (int)RoyalLinkModeTypes.Object,
            Category = "General", FriendlyName = "Link Mode", SortOrder = 10, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Stored as an int and compared against the RoyalLinkModeTypes values cast to int. The
        /// default is the Object mode, so a new link resolves through LinkedObject.
        /// </summary>
        public int LinkMode
        {
            get
            { return GetPropertyValue(_LinkMode); }

            set
            { SetPropertyValue(_LinkMode, value); }
        }

        private static readonly RoyalProperty<Guid> _LinkedObjectID = new RoyalProperty<Guid>(
        name: "LinkedObjectID",
        isCredential: false)
        {
            DefaultValue = Guid.Empty,
            Category = "General", FriendlyName = "Linked Object ID", SortOrder = 20, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        /// <summary>
        /// The default Guid.Empty is what LinkedObject passes to the store until a target is
        /// assigned.
        /// </summary>
        public Guid LinkedObjectID
        {
            get
            { return GetPropertyValue(_LinkedObjectID); }

            set
            { SetPropertyValue(_LinkedObjectID, value); }
        }

        /*Properties*/
        private static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            {"LinkMode", _LinkMode},
            {"LinkedObjectID",_LinkedObjectID},
        };
        /// <summary>
        /// Per-type merged map that hides RoyalBase.AllProperties. It is null until the first
        /// InitializeProperties call and shared by all links afterwards.
        /// </summary>
        protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /* Password Properties */ // <-- FR: Password Management
        private static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
        };
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /* Types */
        public const string ObjectTypeName = "RoyalLink";
        public const string ObjectTypeFullName = "Link";
        public const string ObjectTypeShortName = "Link";

        /// <summary>
        /// The first call copies RoyalBase's maps and overlays the local entries by key; later
        /// calls reuse the cached statics. Every call then registers them on the instance.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            //If first base class to be initalized as part of a derived class, then load up the properties. Else subsequent base classes take advantage of static properties.
            if (AllProperties == null)
            {
                // The copy constructor throws if RoyalBase.AllProperties is null, so the base map
                // must exist before a link is constructed.
                Dictionary<string, RoyalPropertyBase> iProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPropertyBase> iKeyValuePair in LocalProperties.ToList())
                {
                    iProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                AllProperties = iProperties;
            }
            // Unconditional, so the link map replaces whatever base.InitializeProperties
            // registered.
            RegisteredProperties = AllProperties;

            /* Password Properties */ // <-- FR: Password Management
            if (PasswordProperties == null)
            {
                // Seeded from RoyalBase.PasswordProperties; with no local password fields, the
                // result equals the base set.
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
        public RoyalLink(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        /* Property Overrides*/
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/" + ObjectTypeName;

        /// <summary>
        /// Lookup happens on every read and nothing is cached. With ObjectScopes.ExcludeTrashcan,
        /// the store searches outside the trashcan. For example, LinkMode Object with an ID set
        /// returns the store's result for that ID, while any other mode returns null without
        /// touching the store.
        /// </summary>
        public RoyalBase LinkedObject
        {
            get
            {
                if (LinkMode == (int)RoyalLinkModeTypes.Object)
                {
                    return Store.GetObjectByID(LinkedObjectID, ObjectScopes.ExcludeTrashcan);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
