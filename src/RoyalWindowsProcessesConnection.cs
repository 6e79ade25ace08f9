/*
 * Defines the Windows processes management object type with two settings of its own: whether to
 * fetch each process's owner and whether to use CIM, both off by default. Static descriptors hold
 * defaults, categories, display names and order, and the two typed properties pass them to the
 * base to read and write. The descriptors are merged once with the base management tables into
 * static dictionaries shared by every instance.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TaltaBex
{
    public class RoyalWindowsProcessesConnection : RoyalManagementConnection
    {
        public const string ObjectTypeName = "RoyalWindowsProcessesConnection";
        public const string ObjectTypeFullName = "Windows Processes Management";
        public const string ObjectTypeShortName = "Windows Processes";

        /// <summary>
        /// Default false; filed under Display Options, while UseCIM below is under General.
        /// </summary>
        private static readonly RoyalProperty<bool> _GetOwner = new RoyalProperty<bool>("GetOwner")
        {
            DefaultValue = false,
            Category = "Display Options",
            FriendlyName = "Get Process Owner",
            SortOrder = 10
        };
        /// <summary>
        /// Its own descriptor object, separate from the UseCIM descriptors declared in the events
        /// and services classes even though the key is the same.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseCIM = new RoyalProperty<bool>("UseCIM")
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "Use CIM",
            SortOrder = 100
        };


        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>()
            {
                {"GetOwner",_GetOwner},
                {"UseCIM",_UseCIM}
            };
        /// <summary>
        /// Stays null until the first instance's InitializeProperties fills it; it hides the base
        /// table of the same name.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        public RoyalWindowsProcessesConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Called once the base constructor has finished, so registration ends on this class's
            // merged tables.
            InitializeProperties();
        }

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalWindowsProcessesConnection";

        public override int RoyalObjectTypeSortOrder => 5300;


        /***** PROPERTIES *****************************************************/
        public bool GetOwner
        {
            get { return GetPropertyValue<bool>(_GetOwner); }
            set { SetPropertyValue(_GetOwner, value); }
        }
        public bool UseCIM
        {
            get { return GetPropertyValue<bool>(_UseCIM); }
            set { SetPropertyValue(_UseCIM, value); }
        }
        /*******************************************************************/


        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // Starts from a copy of the base table and adds GetOwner and UseCIM by
                    // indexer, so a base key of the same name would be overwritten rather than
                    // cause an exception.
                    properties[prop.Key] = prop.Value;
                }
                AllProperties = properties;
            }
            // Every instance after the first reuses the dictionary built on that first call.
            RegisteredProperties = AllProperties;
            if (PasswordProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);

                foreach (var prop in LocalPasswordProperties.ToList())
                {
                    properties[prop.Key] = prop.Value;
                }
                PasswordProperties = properties;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
