/*
 * Holds the application-wide settings as an object whose public properties are thin typed wrappers
 * over the base class's property storage, not over fields of their own. Each getter and setter
 * passes a matching underscore-prefixed descriptor to GetPropertyValue or SetPropertyValue. The
 * constructor calls InitializeProperties once the base constructor has run. Numbered helpers map
 * custom field numbers onto the named CustomFieldName properties. Password generator options are
 * copied into and out of a separate value object, while the ad-hoc MRU list and the hidden object
 * type list are written back as whole arrays whenever they change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    public partial class RoyalApplicationSetting : RoyalBase
    {
        public const string ObjectTypeName = "RoyalApplicationSetting";
        public const string ObjectTypeFullName = "Application Settings";
        public const string ObjectTypeShortName = "Application Settings";
        public override string ObjectType { get { return ObjectTypeName; } }
        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }
        /// <summary>
        /// Appends this type's name to whatever the base reports. For example, a base value of
        /// "RoyalBase" yields "RoyalBase/RoyalApplicationSetting".
        /// </summary>
        public override string ObjectTypeHirachy { get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; } }
        public override bool CanAdvancedEdit { get { return true; } }
        public override bool CanEdit { get { return true; } }

        /// <summary>
        /// Static, so this one dictionary is shared by every instance of the class rather than
        /// being held per object.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties;
        /// <summary>
        /// Also static and shared across instances, like AllProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties;

        public RoyalApplicationSetting(RoyalStore royalStore) : base(royalStore)
        {
            // Runs only after the base constructor has received the store, so property setup can
            // rely on the base object already existing.
            InitializeProperties();
        }

        #region BEHAVIOR
        /// <summary>
        /// Like every wrapper in this class, this reads and writes through the descriptor of the
        /// same name with a leading underscore. The generic argument decides the stored type, and
        /// nothing is cached locally.
        /// </summary>
        public bool TrackNavigationSelectionInTabBar
        {
            get { return this.GetPropertyValue<bool>(_TrackNavigationSelectionInTabBar); }
            set { SetPropertyValue(_TrackNavigationSelectionInTabBar, value); }
        }
        public bool TrackTabSelectionInNavigation
        {
            get { return this.GetPropertyValue<bool>(_TrackTabSelectionInNavigation); }
            set { SetPropertyValue(_TrackTabSelectionInNavigation, value); }
        }
        public bool AutoFocus
        {
            get { return this.GetPropertyValue<bool>(_AutoFocus); }
            set { SetPropertyValue(_AutoFocus, value); }
        }
        public bool ExternalWindowSelectDashboard
        {
            get { return this.GetPropertyValue<bool>(_ExternalWindowSelectDashboard); }
            set { SetPropertyValue(_ExternalWindowSelectDashboard, value); }
        }
        /// <summary>
        /// The int-valued modes are stored as raw numbers. No range or enum check happens here, so
        /// the setter accepts any int.
        /// </summary>
        public int ConnectAllInFolderBehavior
        {
            get { return this.GetPropertyValue<int>(_ConnectAllInFolderBehavior); }
            set { SetPropertyValue(_ConnectAllInFolderBehavior, value); }
        }
        public int MouseDoubleClickModeActive
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeActive); }
            set { SetPropertyValue(_MouseDoubleClickModeActive, value); }
        }
        public int MouseDoubleClickModeInactive
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeInactive); }
            set { SetPropertyValue(_MouseDoubleClickModeInactive, value); }
        }
        public int MouseDoubleClickModeConnectionTabs
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeConnectionTabs); }
            set { SetPropertyValue(_MouseDoubleClickModeConnectionTabs, value); }
        }
        public int CloseTabActivationMode
        {
            get { return this.GetPropertyValue<int>(_CloseTabActivationMode); }
            set { SetPropertyValue(_CloseTabActivationMode, value); }
        }
        public bool DontCloseTabOnRemoteDisconnect
        {
            get { return this.GetPropertyValue<bool>(_DontCloseTabOnRemoteDisconnect); }
            set { SetPropertyValue(_DontCloseTabOnRemoteDisconnect, value); }
        }
        public bool DisableExternalWindowDrag
        {
            get { return this.GetPropertyValue<bool>(_DisableExternalWindowDrag); }
            set { SetPropertyValue(_DisableExternalWindowDrag, value); }
        }
        public int MouseDoubleClickModeTasks
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeTasks); }
            set { SetPropertyValue(_MouseDoubleClickModeTasks, value); }
        }
        public int MouseDoubleClickModeCredentials
        {
            get { return this.GetPropertyValue<int>(_MouseDoubleClickModeCredentials); }
            set { SetPropertyValue(_MouseDoubleClickModeCredentials, value); }
        }
        public bool AllowBackgroundConnect
        {
            get { return this.GetPropertyValue<bool>(_AllowBackgroundConnect); }
            set { SetPropertyValue(_AllowBackgroundConnect, value); }
        }
        public int OverrideApplyMode
        {
            get { return this.GetPropertyValue<int>(_OverrideApplyMode); }
            set { SetPropertyValue(_OverrideApplyMode, value); }
        }
        public bool PMStartListenerOnLaunch
        {
            get { return this.GetPropertyValue<bool>(_PMStartListenerOnLaunch); }
            set { SetPropertyValue(_PMStartListenerOnLaunch, value); }
        }
        /// <summary>
        /// Stored like the other ints, with no port-range validation in this class.
        /// </summary>
        public int PMListenerPort
        {
            get { return this.GetPropertyValue<int>(_PMListenerPort); }
            set { SetPropertyValue(_PMListenerPort, value); }
        }
        public int PMAuthenticationTimeout
        {
            get { return this.GetPropertyValue<int>(_PMAuthenticationTimeout); }
            set { SetPropertyValue(_PMAuthenticationTimeout, value); }
        }
        #endregion

        #region CUSTOM FIELDS
        /// <summary>
        /// Custom field names 1 through 9 are declared in this block. Numbered access to all of
        /// them goes through GetCustomFieldName and SetCustomFieldName.
        /// </summary>
        public string CustomFieldName1
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName1); }
            set { SetPropertyValue(_CustomFieldName1, value); }
        }
        public string CustomFieldName2
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName2); }
            set { SetPropertyValue(_CustomFieldName2, value); }
        }
        public string CustomFieldName3
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName3); }
            set { SetPropertyValue(_CustomFieldName3, value); }
        }
        public string CustomFieldName4
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName4); }
            set { SetPropertyValue(_CustomFieldName4, value); }
        }
        public string CustomFieldName5
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName5); }
            set { SetPropertyValue(_CustomFieldName5, value); }
        }
        public string CustomFieldName6
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName6); }
            set { SetPropertyValue(_CustomFieldName6, value); }
        }
        public string CustomFieldName7
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName7); }
            set { SetPropertyValue(_CustomFieldName7, value); }
        }
        public string CustomFieldName8
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName8); }
            set { SetPropertyValue(_CustomFieldName8, value); }
        }
        public string CustomFieldName9
        {
            get { return this.GetPropertyValue<string>(_CustomFieldName9); }
            set { SetPropertyValue(_CustomFieldName9, value); }
        }
        #endregion
        #region PASSWORD GENERATOR SETTINGS
        /// <summary>
        /// The getter builds a fresh settings object each time, so changing a property on the
        /// returned object does not change the stored settings. Callers must assign the modified
        /// object back through the setter.
        /// </summary>
        public RoyalPasswordGeneratorSettings PasswordGeneratorSettings
        {
            get
            {
                return
                    new RoyalPasswordGeneratorSettings
                        {
                            Length = PasswordGeneratorLength,
                            IncludeUpperCaseLetters = PasswordGeneratorIncludeUpperCaseLetters,
                            IncludeDigits = PasswordGeneratorIncludeDigits,
                            IncludeSymbols = PasswordGeneratorIncludeSymbols,
                            AvoidAmbiguousCharacters = PasswordGeneratorAvoidAmbiguousCharacters,
                        };
            }
            set
            {
                // The value must not be null, because its members are read directly. Each field is
                // copied through its own wrapper property, so every option is stored separately.
                PasswordGeneratorLength = value.Length;
                PasswordGeneratorIncludeUpperCaseLetters = value.IncludeUpperCaseLetters;
                PasswordGeneratorIncludeDigits = value.IncludeDigits;
                PasswordGeneratorIncludeSymbols = value.IncludeSymbols;
                PasswordGeneratorAvoidAmbiguousCharacters = value.AvoidAmbiguousCharacters;
            }
        }
        #endregion

        #region GET AND SET METHODS

        /// <summary>
        /// Maps 1–20 onto the matching property. Any other number, such as 0, -1 or 21, returns
        /// string.Empty rather than throwing, so callers cannot tell an out-of-range number from an
        /// empty name.
        /// </summary>
        public string GetCustomFieldName(int customFieldNumber)
        {
            switch (customFieldNumber)
            {
                case 1: return CustomFieldName1;
                case 2: return CustomFieldName2;
                case 3: return CustomFieldName3;
                case 4: return CustomFieldName4;
                case 5: return CustomFieldName5;
                case 6: return CustomFieldName6;
                case 7: return CustomFieldName7;
                case 8: return CustomFieldName8;
                case 9: return CustomFieldName9;
                case 10: return CustomFieldName10;
                case 11: return CustomFieldName11;
                case 12: return CustomFieldName12;
                case 13: return CustomFieldName13;
                case 14: return CustomFieldName14;
                case 15: return CustomFieldName15;
                case 16: return CustomFieldName16;
                case 17: return CustomFieldName17;
                case 18: return CustomFieldName18;
                case 19: return CustomFieldName19;
                case 20: return CustomFieldName20;
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Numbers outside 1–20 match no case and are silently ignored, so nothing is stored and no
        /// error is raised.
        /// </summary>
        public void SetCustomFieldName(int customFieldNumber, string name)
        {
            switch (customFieldNumber)
            {
                case 1: CustomFieldName1 = name; break;
                case 2: CustomFieldName2 = name; break;
                case 3: CustomFieldName3 = name; break;
                case 4: CustomFieldName4 = name; break;
                case 5: CustomFieldName5 = name; break;
                case 6: CustomFieldName6 = name; break;
                case 7: CustomFieldName7 = name; break;
                case 8: CustomFieldName8 = name; break;
                case 9: CustomFieldName9 = name; break;
                case 10: CustomFieldName10 = name; break;
                case 11: CustomFieldName11 = name; break;
                case 12: CustomFieldName12 = name; break;
                case 13: CustomFieldName13 = name; break;
                case 14: CustomFieldName14 = name; break;
                case 15: CustomFieldName15 = name; break;
                case 16: CustomFieldName16 = name; break;
                case 17: CustomFieldName17 = name; break;
                case 18: CustomFieldName18 = name; break;
                case 19: CustomFieldName19 = name; break;
                case 20: CustomFieldName20 = name; break;
            }
        }
        #endregion

        #region ADHOC MRU
        // allow direct list handling of the ad-hoc MRU, so ordering can be changed in the future, without having to modify every source code occurance
        public RoyalRecentlyUsedList<string> AdHocMRU
        {
            get
            {
                // Created on first access only. Its contents and capacity are seeded from the
                // stored MRUAdHoc array and MRUAdHocCount at that moment.
                if (m_adHocMRU == null)
                {
                    m_adHocMRU = new RoyalRecentlyUsedList<string>(MRUAdHocCount, MRUAdHoc);
                    // The handler is attached inside the null guard, so it is subscribed only once
                    // for the life of the list.
                    m_adHocMRU.CollectionModified += AdHocMRU_CollectionModified;
                }
                return m_adHocMRU;
            }
        }
        private RoyalRecentlyUsedList<string> m_adHocMRU = null;

        public void SetAdHocMRUCapacity(int capacity)
        {
            // Goes through the AdHocMRU getter, so the list is created first if it does not exist
            // yet.
            AdHocMRU.Capacity = capacity;
        }

        private void AdHocMRU_CollectionModified(object sender, EventArgs e)
        {
            // Copies the whole list back into the MRUAdHoc setting on every modification, so the
            // stored array follows the list's current order and contents.
            MRUAdHoc = AdHocMRU.ToArray();
        }
        #endregion

        #region HIDDEN OBJECTS
        public bool IsObjectTypeHidden(string objectTypeName)
        {
            // The stored array is copied into a new list on each call. Contains uses default
            // string equality, which is ordinal and case-sensitive, so "Folder" and "folder" count
            // as different types.
            return HiddenObjectTypes.ToList().Contains(objectTypeName);
        }

        public void SetObjectTypeHidden(string objectTypeName, bool isHidden)
        {
            List<string> list = HiddenObjectTypes.ToList();
            // The Contains check keeps a name from being added twice when it is already hidden.
            if (isHidden == true && !list.Contains(objectTypeName)) list.Add(objectTypeName);
            // List.Remove drops only the first matching entry.
            if (isHidden == false && list.Contains(objectTypeName)) list.Remove(objectTypeName);
            // The array is reassigned even when nothing changed, so the setting is written on
            // every call.
            HiddenObjectTypes = list.ToArray();
        }
        #endregion
    }
}
