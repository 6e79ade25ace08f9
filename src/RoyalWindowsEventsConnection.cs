/*
 * Defines the Windows events view object type, whose fourteen settings of its own cap the number
 * of records and filter the events shown by log, level, event ID and time range, plus a CIM
 * switch. Each setting is a static descriptor with its default, category, display name and order,
 * and the typed properties hand those descriptors to the base to read and write values. The
 * descriptors are merged once with the base management tables into static dictionaries shared by
 * every instance. Filter modes, levels and units are stored as plain integer codes.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TaltaBex
{
    public class RoyalWindowsEventsConnection : RoyalManagementConnection
    {
        public const string ObjectTypeName = "RoyalWindowsEventsConnection";
        public const string ObjectTypeFullName = "Windows Events View";
        public const string ObjectTypeShortName = "Windows Events View";

        /// <summary>
        /// Default 0; this descriptor is in Advanced while the filter settings below are in Filter,
        /// so its SortOrder of 30 shares a value with FilterIDMode across different categories.
        /// </summary>
        private static readonly RoyalProperty<int> _MaxRecords = new RoyalProperty<int>("MaxRecords")
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Max. Records",
            SortOrder = 30
        };
        /// <summary>
        /// The only string setting here, defaulting to "All" rather than to a number, so it is read
        /// and written as a string.
        /// </summary>
        private static readonly RoyalProperty<string> _FilterLog = new RoyalProperty<string>("FilterLog")
        {
            DefaultValue = "All",
            Category = "Filter",
            FriendlyName = "Event Log",
            SortOrder = 10
        };
        /// <summary>
        /// Filter descriptors take SortOrder values that rise in declaration order, from 10 for the
        /// log through 100 for the upper time bound: log, level, ID mode, the two IDs, then the
        /// time range fields.
        /// </summary>
        private static readonly RoyalProperty<int> _FilterLevel = new RoyalProperty<int>("FilterLevel")
        {
            DefaultValue = 0,
            Category = "Filter",
            FriendlyName = "Event Level",
            SortOrder = 20
        };
        /// <summary>
        /// Mode and the two IDs are independent values here; nothing in this class ties FilterID1
        /// and FilterID2 to the mode.
        /// </summary>
        private static readonly RoyalProperty<int> _FilterIDMode = new RoyalProperty<int>("FilterIDMode")
        {
            DefaultValue = 0,
            Category = "Filter",
            FriendlyName = "Event ID Filter",
            SortOrder = 30
        };
        private static readonly RoyalProperty<int> _FilterID1 = new RoyalProperty<int>("FilterID1")
        {
            DefaultValue = 0,
            Category = "Filter",
            FriendlyName = "Event ID 1",
            SortOrder = 40
        };
        private static readonly RoyalProperty<int> _FilterID2 = new RoyalProperty<int>("FilterID2")
        {
            DefaultValue = 0,
            Category = "Filter",
            FriendlyName = "Event ID 2",
            SortOrder = 50
        };
        private static readonly RoyalProperty<int> _FilterTimeRangeMode = new RoyalProperty<int>("FilterTimeRangeMode")
        {
            DefaultValue = 0,
            Category = "Filter",
            FriendlyName = "Time Range",
            SortOrder = 60
        };
        /// <summary>
        /// The relative range is split into a count, default 2, and a unit code, default 1, stored
        /// as separate integers.
        /// </summary>
        private static readonly RoyalProperty<int> _FilterTimeRangeRelativeValue = new RoyalProperty<int>("FilterTimeRangeRelativeValue")
        {
            DefaultValue = 2,
            Category = "Filter",
            FriendlyName = "Relative Time Range Value",
            SortOrder = 70
        };
        private static readonly RoyalProperty<int> _FilterTimeRangeRelativeUnit = new RoyalProperty<int>("FilterTimeRangeRelativeUnit")
        {
            DefaultValue = 1,
            Category = "Filter",
            FriendlyName = "Relative Time Range Unit",
            SortOrder = 80
        };
        /// <summary>
        /// Each specific bound has its own enabled flag, default false, stored apart from the date
        /// it governs, so a date keeps its value while its flag is off.
        /// </summary>
        private static readonly RoyalProperty<bool> _FilterTimeRangeSpecificDateTimeFromEnabled = new RoyalProperty<bool>("FilterTimeRangeSpecificDateTimeFromEnabled")
        {
            DefaultValue = false,
            Category = "Filter",
            FriendlyName = "Specific Time Range From Enabled",
            SortOrder = 85
        };
        /// <summary>
        /// DateTime.Now is evaluated once, when the static field is initialized, so the default is
        /// the moment this class was first initialized rather than when each object is created; the
        /// From and To defaults are read a moment apart in declaration order.
        /// </summary>
        private static readonly RoyalProperty<DateTime> _FilterTimeRangeSpecificDateTimeFrom = new RoyalProperty<DateTime>("FilterTimeRangeSpecificDateTimeFrom")
        {
            DefaultValue = DateTime.Now,
            Category = "Filter",
            FriendlyName = "Specific Time Range From",
            SortOrder = 90
        };
        private static readonly RoyalProperty<bool> _FilterTimeRangeSpecificDateTimeToEnabled = new RoyalProperty<bool>("FilterTimeRangeSpecificDateTimeToEnabled")
        {
            DefaultValue = false,
            Category = "Filter",
            FriendlyName = "Specific Time Range To Enabled",
            SortOrder = 95
        };
        private static readonly RoyalProperty<DateTime> _FilterTimeRangeSpecificDateTimeTo = new RoyalProperty<DateTime>("FilterTimeRangeSpecificDateTimeTo")
        {
            DefaultValue = DateTime.Now,
            Category = "Filter",
            FriendlyName = "Specific Time Range To",
            SortOrder = 100
        };
        /// <summary>
        /// A separate descriptor from the UseCIM ones in the processes and services classes, though
        /// it uses the same key; its SortOrder 100 is in General, apart from
        /// FilterTimeRangeSpecificDateTimeTo's 100 in Filter.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseCIM = new RoyalProperty<bool>("UseCIM")
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "Use CIM",
            SortOrder = 100
        };


        /// <summary>
        /// Fourteen entries, one per descriptor above, each keyed by the name that descriptor was
        /// created with.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>()
            {
                {"MaxRecords",_MaxRecords},
                {"FilterLog",_FilterLog},
                {"FilterLevel",_FilterLevel},
                {"FilterIDMode",_FilterIDMode},
                {"FilterID1",_FilterID1},
                {"FilterID2",_FilterID2},
                {"FilterTimeRangeMode",_FilterTimeRangeMode},
                {"FilterTimeRangeRelativeValue",_FilterTimeRangeRelativeValue},
                {"FilterTimeRangeRelativeUnit",_FilterTimeRangeRelativeUnit},
                {"FilterTimeRangeSpecificDateTimeFromEnabled",_FilterTimeRangeSpecificDateTimeFromEnabled},
                {"FilterTimeRangeSpecificDateTimeFrom",_FilterTimeRangeSpecificDateTimeFrom},
                {"FilterTimeRangeSpecificDateTimeToEnabled",_FilterTimeRangeSpecificDateTimeToEnabled},
                {"FilterTimeRangeSpecificDateTimeTo",_FilterTimeRangeSpecificDateTimeTo},
                {"UseCIM",_UseCIM}
            };
        /// <summary>
        /// Null until InitializeProperties first runs; it hides the base table of the same name, so
        /// the merge names RoyalManagementConnection.AllProperties explicitly.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        public RoyalWindowsEventsConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Runs after the base constructor so the instance is registered with this class's
            // merged dictionaries.
            InitializeProperties();
        }

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalWindowsEventsConnection";

        /// <summary>
        /// Sits between terminal services at 5100 and processes at 5300.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 5200;


        /***** PROPERTIES *****************************************************/
        public int MaxRecords
        {
            get { return GetPropertyValue<int>(_MaxRecords); }
            set { SetPropertyValue(_MaxRecords, value); }
        }
        public string FilterLog
        {
            // Each accessor names the same type parameter as its descriptor: string here, DateTime
            // for the date bounds, int or bool elsewhere.
            get { return GetPropertyValue<string>(_FilterLog); }
            set { SetPropertyValue(_FilterLog, value); }
        }
        public int FilterLevel
        {
            get { return GetPropertyValue<int>(_FilterLevel); }
            set { SetPropertyValue(_FilterLevel, value); }
        }
        public int FilterIDMode
        {
            get { return GetPropertyValue<int>(_FilterIDMode); }
            set { SetPropertyValue(_FilterIDMode, value); }
        }
        public int FilterID1
        {
            get { return GetPropertyValue<int>(_FilterID1); }
            set { SetPropertyValue(_FilterID1, value); }
        }
        public int FilterID2
        {
            get { return GetPropertyValue<int>(_FilterID2); }
            set { SetPropertyValue(_FilterID2, value); }
        }
        public int FilterTimeRangeMode
        {
            get { return GetPropertyValue<int>(_FilterTimeRangeMode); }
            set { SetPropertyValue(_FilterTimeRangeMode, value); }
        }
        public int FilterTimeRangeRelativeValue
        {
            get { return GetPropertyValue<int>(_FilterTimeRangeRelativeValue); }
            set { SetPropertyValue(_FilterTimeRangeRelativeValue, value); }
        }
        public int FilterTimeRangeRelativeUnit
        {
            get { return GetPropertyValue<int>(_FilterTimeRangeRelativeUnit); }
            set { SetPropertyValue(_FilterTimeRangeRelativeUnit, value); }
        }
        public bool FilterTimeRangeSpecificDateTimeFromEnabled
        {
            get { return GetPropertyValue<bool>(_FilterTimeRangeSpecificDateTimeFromEnabled); }
            set { SetPropertyValue(_FilterTimeRangeSpecificDateTimeFromEnabled, value); }
        }
        public DateTime FilterTimeRangeSpecificDateTimeFrom
        {
            get { return GetPropertyValue<DateTime>(_FilterTimeRangeSpecificDateTimeFrom); }
            set { SetPropertyValue(_FilterTimeRangeSpecificDateTimeFrom, value); }
        }
        public bool FilterTimeRangeSpecificDateTimeToEnabled
        {
            get { return GetPropertyValue<bool>(_FilterTimeRangeSpecificDateTimeToEnabled); }
            set { SetPropertyValue(_FilterTimeRangeSpecificDateTimeToEnabled, value); }
        }
        public DateTime FilterTimeRangeSpecificDateTimeTo
        {
            get { return GetPropertyValue<DateTime>(_FilterTimeRangeSpecificDateTimeTo); }
            set { SetPropertyValue(_FilterTimeRangeSpecificDateTimeTo, value); }
        }
        public bool UseCIM
        {
            get { return GetPropertyValue<bool>(_UseCIM); }
            set { SetPropertyValue(_UseCIM, value); }
        }
        /*******************************************************************/


        protected override void InitializeProperties()
        {
            // The base runs first so its setup completes before its tables are copied.
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // Indexer assignment copies the fourteen local descriptors over the base copy,
                    // replacing any base entry with the same key instead of throwing.
                    properties[prop.Key] = prop.Value;
                }
                AllProperties = properties;
            }
            // After the first construction every instance gets the same shared dictionary object.
            RegisteredProperties = AllProperties;
            if (PasswordProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);

                // LocalPasswordProperties is empty, so the password table is a copy of the base
                // password table.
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
