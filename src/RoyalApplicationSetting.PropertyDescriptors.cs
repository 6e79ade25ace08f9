/*
 * Defines the static descriptors for the application-level settings of RoyalApplicationSetting,
 * each a RoyalProperty carrying a storage key, a typed default, a category, a display label, a
 * sort position and a set of flags. The descriptors are built once during type initialization and
 * then indexed by key in LocalProperties; the one password-typed descriptor is also indexed in
 * LocalPasswordProperties, so both maps hold the same object. C# runs static field initializers in
 * textual order within a file, which is why both maps are declared after all the fields they
 * reference. Keys inside each map must be unique, because the collection initializer calls Add and
 * a repeated key would throw during type initialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace TaltaBex
{
    public partial class RoyalApplicationSetting : RoyalBase
    {
        #region Properties

        #region RoyalType Properties

        /// <summary>
        /// Like the other descriptors below, this is a static readonly field built once during type
        /// initialization, and the name passed to the constructor is the same text later used as
        /// its LocalProperties key. SortOrder 10 puts it first in the Behavior category, and the
        /// steps of ten that follow leave room to insert new entries between neighbours without
        /// renumbering. Every descriptor in this file sets IsCommonField, IsIdReferenceField and
        /// SkipIsModifiedCheck to false; only IsHiddenProperty varies from entry to entry.
        /// </summary>
        private static readonly RoyalProperty<bool> _TrackNavigationSelectionInTabBar = new RoyalProperty<bool>(
            "TrackNavigationSelectionInTabBar")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Track Navigation tree selection in tab bar",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Pairs with the previous descriptor, with the two key words in reverse order; both
        /// default to true. SortOrder 20 keeps the two adjacent in Behavior, so a maintainer
        /// changing one of them will find the other immediately above it.
        /// </summary>
        private static readonly RoyalProperty<bool> _TrackTabSelectionInNavigation = new RoyalProperty<bool>(
            "TrackTabSelectionInNavigation")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Track tab selection in Navigation tree",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A bool defaulting to true, like the two tracking options before it. SortOrder 30 keeps
        /// it third in Behavior, and the key carries no category prefix, so the key alone does not
        /// show which group it belongs to.
        /// </summary>
        private static readonly RoyalProperty<bool> _AutoFocus = new RoyalProperty<bool>(
            "AutoFocus")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Automatically focus active connections",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The first Behavior entry that defaults to false, after three that default to true. At
        /// SortOrder 40 it closes the first run of Behavior entries, which counts 10, 20, 30, 40,
        /// 50 before the double-click block jumps to 110.
        /// </summary>
        private static readonly RoyalProperty<bool> _ExternalWindowSelectDashboard = new RoyalProperty<bool>(
            "ExternalWindowSelectDashboard")
            {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "External Window: Select Dashboard",
                SortOrder = 40,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Typed int rather than bool, so it holds one of several numbered choices instead of an
        /// on/off flag; what each number means is decided by code that reads it, and 0 is the
        /// starting choice. SortOrder 50 is the last of the 10–50 run.
        /// </summary>
        private static readonly RoyalProperty<int> _ConnectAllInFolderBehavior = new RoyalProperty<int>(
            "ConnectAllInFolderBehavior")
            {
                DefaultValue = 0,
                Category = "Behavior",
                FriendlyName = "Connect / Disconnect all in Folder",
                SortOrder = 50,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Starts the double-click block at SortOrder 110. The active and inactive variants both
        /// default to 2 while the connection-tab variant defaults to 4, so the three int modes in
        /// this block do not share one starting value.
        /// </summary>
        private static readonly RoyalProperty<int> _MouseDoubleClickModeActive = new RoyalProperty<int>(
            "MouseDoubleClickModeActive")
            {
                DefaultValue = 2,
                Category = "Behavior",
                FriendlyName = "Double Click: Active Connection",
                SortOrder = 110,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Shares default 2 with the active-connection variant, yet is a separate key, so the two
        /// can be stored and changed independently. SortOrder 120 places it ten above its
        /// counterpart at 110.
        /// </summary>
        private static readonly RoyalProperty<int> _MouseDoubleClickModeInactive = new RoyalProperty<int>(
            "MouseDoubleClickModeInactive")
            {
                DefaultValue = 2,
                Category = "Behavior",
                FriendlyName = "Double Click: Inactive Connection",
                SortOrder = 120,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The only double-click mode that defaults to 4. These int modes are not checked against
        /// an allowed set in this declaration, so a changed default has to stay within whatever
        /// numbers the reading code understands.
        /// </summary>
        private static readonly RoyalProperty<int> _MouseDoubleClickModeConnectionTabs = new RoyalProperty<int>(
            "MouseDoubleClickModeConnectionTabs")
            {
                DefaultValue = 4,
                Category = "Behavior",
                FriendlyName = "Double Click: Connection Tab",
                SortOrder = 130,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Another int choice defaulting to 0, at SortOrder 140. Together with the bool entries at
        /// 150 and 155 it forms a small group of tab-closing options that sits after the three
        /// double-click modes.
        /// </summary>
        private static readonly RoyalProperty<int> _CloseTabActivationMode = new RoyalProperty<int>(
            "CloseTabActivationMode")
            {
                DefaultValue = 0,
                Category = "Behavior",
                FriendlyName = "Tab Close Action",
                SortOrder = 140,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The key is phrased negatively while the label reads positively, yet both describe the
        /// same true state, so the value should not be inverted when shown. Defaulting to false
        /// means this option starts off.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontCloseTabOnRemoteDisconnect = new RoyalProperty<bool>(
            "DontCloseTabOnRemoteDisconnect")
            {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "Keep remotely disconnected tabs open",
                SortOrder = 150,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 155 falls between 150 and the 210 of the next entry, so this option sorts
        /// immediately after the remote-disconnect option without any existing entry being
        /// renumbered.
        /// </summary>
        private static readonly RoyalProperty<bool> _DisableExternalWindowDrag = new RoyalProperty<bool>(
            "DisableExternalWindowDrag")
            {
                DefaultValue = false,
                Category = "Behavior",
                FriendlyName = "Disable tab drag to external window",
                SortOrder = 155,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens a second double-click block at 210, apart from the 110–130 block used for
        /// connections. Its default of 2 matches the active and inactive connection modes.
        /// </summary>
        private static readonly RoyalProperty<int> _MouseDoubleClickModeTasks = new RoyalProperty<int>(
            "MouseDoubleClickModeTasks")
            {
                DefaultValue = 2,
                Category = "Behavior",
                FriendlyName = "Double Click: Tasks",
                SortOrder = 210,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Default 3 differs from the other double-click modes (2, 2, 4 and 2), so credentials
        /// start with a mode number of their own. SortOrder 220 keeps it right after the tasks
        /// variant.
        /// </summary>
        private static readonly RoyalProperty<int> _MouseDoubleClickModeCredentials = new RoyalProperty<int>(
            "MouseDoubleClickModeCredentials")
            {
                DefaultValue = 3,
                Category = "Behavior",
                FriendlyName = "Double Click: Credentials",
                SortOrder = 220,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true and starts a third block in Behavior at SortOrder 310. The label ties
        /// it to holding the Shift key; the descriptor itself only stores the bool.
        /// </summary>
        private static readonly RoyalProperty<bool> _AllowBackgroundConnect = new RoyalProperty<bool>(
            "AllowBackgroundConnect")
            {
                DefaultValue = true,
                Category = "Behavior",
                FriendlyName = "Background connect when holding the Shift key",
                SortOrder = 310,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The last Behavior entry, at SortOrder 320, and another int choice defaulting to 0. Its
        /// one-word label is less specific than the key, so searching the code by key is the more
        /// reliable way to find its readers.
        /// </summary>
        private static readonly RoyalProperty<int> _OverrideApplyMode = new RoyalProperty<int>(
           "OverrideApplyMode")
           {
               DefaultValue = 0,
               Category = "Behavior",
               FriendlyName = "Overrides",
               SortOrder = 320,

               IsCommonField = false,
               IsIdReferenceField = false,
               IsHiddenProperty = false,
               SkipIsModifiedCheck = false,
           };

        /// <summary>
        /// First of three entries under Browser Extension, where SortOrder restarts at 10. Because
        /// several categories reuse 10, 20 and so on, a SortOrder only gives a unique position when
        /// read together with its Category.
        /// </summary>
        private static readonly RoyalProperty<bool> _PMStartListenerOnLaunch = new RoyalProperty<bool>(
            "PMStartListenerOnLaunch")
            {
                DefaultValue = true,
                Category = "Browser Extension",
                FriendlyName = "Enable Browser Extensions",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Stored as a plain int. A TCP port must lie between 0 and 65535; the default 54890 does,
        /// but this declaration does not bound values assigned later.
        /// </summary>
        private static readonly RoyalProperty<int> _PMListenerPort = new RoyalProperty<int>(
            "PMListenerPort")
            {
                DefaultValue = 54890,
                Category = "Browser Extension",
                FriendlyName = "Browser Extensions Port",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to 300, with no unit stated in the descriptor. Any code that converts it to a
        /// time span has to agree on one unit with whatever writes it.
        /// </summary>
        private static readonly RoyalProperty<int> _PMAuthenticationTimeout = new RoyalProperty<int>(
            "PMAuthenticationTimeout")
            {
                DefaultValue = 300,
                Category = "Browser Extension",
                FriendlyName = "Browser Extension Authentication Timeout",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Caption for the first of twenty custom fields. Captions 1 to 20 use SortOrder 10 to 200
        /// in steps of ten, so caption n sits at n × 10; here 1 × 10 = 10. The empty-string
        /// default, not null, means string members can be called on the default without a null
        /// check.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName1 = new RoyalProperty<string>(
            "CustomFieldName1")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 1",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Second caption, at 2 × 10 = 20. The constructor name, the FriendlyName number and the
        /// dictionary key all carry 2, matching the CustomField2 entry listed in the CommonFields
        /// default further down.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName2 = new RoyalProperty<string>(
            "CustomFieldName2")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 2",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Third caption at SortOrder 30. Like the other captions it starts empty, so nothing is
        /// shown for this field until a caption is assigned.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName3 = new RoyalProperty<string>(
            "CustomFieldName3")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 3",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Fourth caption, at 4 × 10 = 40. Keeping the numeric suffix in the key, the label and the
        /// dictionary entry in step is what ties it to the CustomField4 name in CommonFields.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName4 = new RoyalProperty<string>(
            "CustomFieldName4")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 4",
                SortOrder = 40,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Fifth caption at SortOrder 50. The captions are not hidden, so all twenty appear as
        /// ordinary entries of the Custom Fields category.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName5 = new RoyalProperty<string>(
            "CustomFieldName5")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 5",
                SortOrder = 50,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Sixth caption at 6 × 10 = 60. Adding a caption 21 would mean a new descriptor at
        /// SortOrder 210, a matching dictionary entry, and a CustomField21 name if it is to appear
        /// in CommonFields.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName6 = new RoyalProperty<string>(
            "CustomFieldName6")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 6",
                SortOrder = 60,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Seventh caption at SortOrder 70, with an empty default like its siblings; an empty
        /// string still has Length 0 rather than being absent.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName7 = new RoyalProperty<string>(
            "CustomFieldName7")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 7",
                SortOrder = 70,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Eighth caption, at 8 × 10 = 80. Its dictionary key CustomFieldName8 must stay distinct
        /// from every other key, or the LocalProperties initializer would throw when the type is
        /// first used.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName8 = new RoyalProperty<string>(
            "CustomFieldName8")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 8",
                SortOrder = 80,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Ninth caption at SortOrder 90, the last one-digit suffix. From caption 10 onward the
        /// suffix has two digits, but SortOrder keeps the numeric order since it is an int and not
        /// text.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName9 = new RoyalProperty<string>(
            "CustomFieldName9")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 9",
                SortOrder = 90,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Tenth caption at 10 × 10 = 100. Sorting these keys as text would put CustomFieldName10
        /// before CustomFieldName2; SortOrder 100 avoids that by ordering them numerically.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName10 = new RoyalProperty<string>(
            "CustomFieldName10")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 10",
                SortOrder = 100,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Eleventh caption at SortOrder 110. Within Custom Fields these numbers do not clash with
        /// the 110 used in Behavior, because the two entries belong to different categories.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName11 = new RoyalProperty<string>(
            "CustomFieldName11")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 11",
                SortOrder = 110,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Twelfth caption, at 12 × 10 = 120, paired with the CustomField12 name in the
        /// CommonFields default.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName12 = new RoyalProperty<string>(
            "CustomFieldName12")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 12",
                SortOrder = 120,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Thirteenth caption at SortOrder 130, keeping the steps of ten used for all twenty
        /// captions.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName13 = new RoyalProperty<string>(
            "CustomFieldName13")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 13",
                SortOrder = 130,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Fourteenth caption at 14 × 10 = 140. Its default is string.Empty, the same as every
        /// other caption in this run.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName14 = new RoyalProperty<string>(
            "CustomFieldName14")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 14",
                SortOrder = 140,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Fifteenth caption at SortOrder 150; like its siblings it is a visible, non-hidden entry
        /// of type string.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName15 = new RoyalProperty<string>(
            "CustomFieldName15")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 15",
                SortOrder = 150,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Sixteenth caption, at 16 × 10 = 160. The numeric suffix in the key, the label and
        /// CommonFields all read 16.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName16 = new RoyalProperty<string>(
            "CustomFieldName16")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 16",
                SortOrder = 160,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Seventeenth caption at SortOrder 170; the steps of ten leave room for nine new entries
        /// between it and its neighbours without renumbering.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName17 = new RoyalProperty<string>(
            "CustomFieldName17")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 17",
                SortOrder = 170,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Eighteenth caption, at 18 × 10 = 180, with an empty starting caption.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName18 = new RoyalProperty<string>(
            "CustomFieldName18")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 18",
                SortOrder = 180,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Nineteenth caption at SortOrder 190, matching the CustomField19 entry in the
        /// CommonFields default.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName19 = new RoyalProperty<string>(
            "CustomFieldName19")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 19",
                SortOrder = 190,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The twentieth and last caption, at 20 × 10 = 200, which closes the Custom Fields
        /// category. CommonFields lists CustomField1 to CustomField20, the same range these
        /// captions cover.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomFieldName20 = new RoyalProperty<string>(
            "CustomFieldName20")
            {
                DefaultValue = string.Empty,
                Category = "Custom Fields",
                FriendlyName = "Caption of Custom Field 20",
                SortOrder = 200,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int choice defaulting to 3 that opens the General category at SortOrder 10. It shares
        /// the label of the entry at 25, so the key is the only thing that tells the two apart.
        /// </summary>
        private static readonly RoyalProperty<int> _AutoStartDocumentMode = new RoyalProperty<int>(
            "AutoStartDocumentMode")
            {
                DefaultValue = 3,
                Category = "General",
                FriendlyName = "Application Start",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A string array whose default is an empty array rather than null, so a loop over the
        /// default runs zero times instead of failing. SortOrder 20 places it between the
        /// start-mode choice at 10 and the flag at 25.
        /// </summary>
        private static readonly RoyalProperty<string[]> _AutoStartDocumentList = new RoyalProperty<string[]>(
            "AutoStartDocumentList")
            {
                DefaultValue = new string[] {},
                Category = "General",
                FriendlyName = "A list of files Royal TS will open when it starts",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Carries the same label as the entry at SortOrder 10, and SortOrder 25 places it after
        /// the document list at 20 and before the dashboard flag at 30. Like the other negatively
        /// named flags, false is its starting state.
        /// </summary>
        private static readonly RoyalProperty<bool> _DoNotShowGettingStartedPageOnStartup = new RoyalProperty<bool>(
            "DoNotShowGettingStartedPageOnStartup")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Application Start",
                SortOrder = 25,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A negatively named bool that starts false. SortOrder 30 closes the group of start-up
        /// options in General before the jump to 90.
        /// </summary>
        private static readonly RoyalProperty<bool> _DoNotCreateDashboardOnStartup = new RoyalProperty<bool>(
            "DoNotCreateDashboardOnStartup")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Don't create the Dashboard tab",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden even though its category is General, so the category alone does not decide
        /// whether an entry is shown. The default is DateTime.MinValue, the smallest DateTime, so
        /// any recorded time compares as later than it. In LocalProperties this entry is listed
        /// after the update checks rather than in its declaration position, which is harmless since
        /// map order does not come from declaration order.
        /// </summary>
        private static readonly RoyalProperty<DateTime> _SoftwareMaintenanceCheckTimeStamp = new RoyalProperty<DateTime>(
            "SoftwareMaintenanceCheckTimeStamp")
            {
                DefaultValue = DateTime.MinValue,
                Category = "General",
                FriendlyName = "Timestamp of last software maintenance check",
                SortOrder = 90,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 10 at SortOrder 110; together with the path at 120 it forms the
        /// backup group of General.
        /// </summary>
        private static readonly RoyalProperty<int> _AutoBackupGen = new RoyalProperty<int>(
            "AutoBackupGen")
            {
                DefaultValue = 10,
                Category = "General",
                FriendlyName = "Backup History",
                SortOrder = 110,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The default is the literal text %temp%, stored unexpanded; turning it into a real
        /// directory needs an expansion step such as Environment.ExpandEnvironmentVariables in
        /// whatever code uses it. Logging uses the same literal for its two directories.
        /// </summary>
        private static readonly RoyalProperty<string> _AutoBackupPath = new RoyalProperty<string>(
            "AutoBackupPath")
            {
                DefaultValue = "%temp%",
                Category = "General",
                FriendlyName = "Backup Path",
                SortOrder = 120,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 130. The semicolon in the label is part of the stored
        /// text, so it appears exactly as written wherever the label is shown.
        /// </summary>
        private static readonly RoyalProperty<bool> _ConfirmClose = new RoyalProperty<bool>(
            "ConfirmClose")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Application Close; Show a warning for active connections",
                SortOrder = 130,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Starts the update-check group at SortOrder 210 and defaults to true. The groups 210–250
        /// pair each normal check with a beta variant that defaults to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _CheckForUpdatesOnStartup = new RoyalProperty<bool>(
            "CheckForUpdatesOnStartup")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Check for Updates",
                SortOrder = 210,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false, so beta releases are excluded unless this is turned on. SortOrder 220
        /// keeps it directly after the general update check at 210.
        /// </summary>
        private static readonly RoyalProperty<bool> _CheckForBetaUpdates = new RoyalProperty<bool>(
            "CheckForBetaUpdates")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Check for Updates: Include Beta Releases",
                SortOrder = 220,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A second update check defaulting to true, at SortOrder 230, with its own beta variant
        /// following at 240.
        /// </summary>
        private static readonly RoyalProperty<bool> _CheckForServerUpdates = new RoyalProperty<bool>(
            "CheckForServerUpdates")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Check for Royal Server Updates",
                SortOrder = 230,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false like the other beta option at 220, keeping the pattern of normal check
        /// true, beta check false.
        /// </summary>
        private static readonly RoyalProperty<bool> _CheckForServerBetaUpdates = new RoyalProperty<bool>(
            "CheckForServerBetaUpdates")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Check for Royal Server Updates: Include Beta Releases",
                SortOrder = 240,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The last update check at SortOrder 250; unlike the two checks before it, it has no beta
        /// variant next to it.
        /// </summary>
        private static readonly RoyalProperty<bool> _CheckForPlugInUpdates = new RoyalProperty<bool>(
            "CheckForPlugInUpdates")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Check for Plugin Updates",
                SortOrder = 250,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the ad hoc group at SortOrder 310 and defaults to true. The enabled flag and the
        /// identifier text follow at 320 and 330.
        /// </summary>
        private static readonly RoyalProperty<bool> _AutoRemoveAdHocWhenDisconnected = new RoyalProperty<bool>(
            "AutoRemoveAdHocWhenDisconnected")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Remove Ad Hoc connection after closing the tab",
                SortOrder = 310,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 320. It pairs with the identifier text at 330: this bool
        /// switches the identifier on or off, and the text says what it is.
        /// </summary>
        private static readonly RoyalProperty<bool> _AdHocIdentifierEnabled = new RoyalProperty<bool>(
            "AdHocIdentifierEnabled")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Use Ad Hoc Identifier",
                SortOrder = 320,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The default begins with a space, making it 9 characters: space, parenthesis, the two
        /// words with a space between, closing parenthesis. If the text is placed straight after a
        /// name, that leading space is what separates the two.
        /// </summary>
        private static readonly RoyalProperty<string> _AdHocIdentifierString = new RoyalProperty<string>(
            "AdHocIdentifierString")
            {
                DefaultValue = " (Ad Hoc)",
                Category = "General",
                FriendlyName = "Ad Hoc connection identifier",
                SortOrder = 330,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 410, starting a group that the two keyboard-hook flags
        /// continue at 420 and 421.
        /// </summary>
        private static readonly RoyalProperty<bool> _MinimizeToSysTray = new RoyalProperty<bool>(
            "MinimizeToSysTray")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Minimize to Notification Area (Systray)",
                SortOrder = 410,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 420; the next entry at 421 extends it to other
        /// applications.
        /// </summary>
        private static readonly RoyalProperty<bool> _DeepKeyboardHook = new RoyalProperty<bool>(
            "DeepKeyboardHook")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Enable Deep Keyboard Hooks",
                SortOrder = 420,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 421 is one above the base hook at 420, which keeps this narrower option
        /// directly under it without shifting anything else. It also starts false.
        /// </summary>
        private static readonly RoyalProperty<bool> _DeepKeyboardHookForExternalApps = new RoyalProperty<bool>(
            "DeepKeyboardHookForExternalApps")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Enable Deep Keyboard Hooks for External Apps as well.",
                SortOrder = 421,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The window geometry group runs from 510 to 515 in steps of one. Width and height default
        /// to 999 and 743, ints with no unit stated in this declaration.
        /// </summary>
        private static readonly RoyalProperty<int> _WindowWidth = new RoyalProperty<int>(
            "WindowWidth")
            {
                DefaultValue = 999,
                Category = "General",
                FriendlyName = "Window Width",
                SortOrder = 510,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Height defaults to 743 at SortOrder 511, right after width at 510; the two are stored as
        /// separate ints rather than one size value.
        /// </summary>
        private static readonly RoyalProperty<int> _WindowHeight = new RoyalProperty<int>(
            "WindowHeight")
            {
                DefaultValue = 743,
                Category = "General",
                FriendlyName = "Window Height",
                SortOrder = 511,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Top edge defaults to 25 at SortOrder 512; with left also at 25, the default places the
        /// window the same distance from both edges.
        /// </summary>
        private static readonly RoyalProperty<int> _PositionTop = new RoyalProperty<int>(
            "PositionTop")
            {
                DefaultValue = 25,
                Category = "General",
                FriendlyName = "Window Top Position",
                SortOrder = 512,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Left edge defaults to 25 at SortOrder 513, matching the top default so the two offsets
        /// are equal by default.
        /// </summary>
        private static readonly RoyalProperty<int> _PositionLeft = new RoyalProperty<int>(
            "PositionLeft")
            {
                DefaultValue = 25,
                Category = "General",
                FriendlyName = "Window Left Position",
                SortOrder = 513,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 514. The width, height and position defaults above are
        /// still kept, so the stored geometry is available independently of this flag.
        /// </summary>
        private static readonly RoyalProperty<bool> _WindowMaximized = new RoyalProperty<bool>(
            "WindowMaximized")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Window Maximized",
                SortOrder = 514,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 1 at SortOrder 515, the last of the window geometry entries.
        /// </summary>
        private static readonly RoyalProperty<int> _ScreenId = new RoyalProperty<int>(
            "ScreenId")
            {
                DefaultValue = 1,
                Category = "General",
                FriendlyName = "The screen id (display) where Royal TS was open last time. For multimonitor setups",
                SortOrder = 515,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to -1 at SortOrder 516, although the label speaks of a delay in milliseconds. A
        /// negative number is not a delay in itself, so code reading this has to give -1 its own
        /// meaning.
        /// </summary>
        private static readonly RoyalProperty<int> _PanelSlideInDelay = new RoyalProperty<int>(
            "PanelSlideInDelay")
            {
                DefaultValue = -1,
                Category = "General",
                FriendlyName = "The delay in ms until the panel slides in",
                SortOrder = 516,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 250, while the entry at 518 stores a zoom level as a double
        /// defaulting to 0.66. The two keys hold different types and scales, so a value cannot be
        /// copied from one to the other as is.
        /// </summary>
        private static readonly RoyalProperty<int> _OverviewZoomLevelWin = new RoyalProperty<int>(
            "OverviewZoomLevelWin")
            {
                DefaultValue = 250,
                Category = "General",
                FriendlyName = "Zoom level for Overview page (on Windows)",
                SortOrder = 517,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A double, unlike the int zoom level at 517; 0.66 has no exact binary representation, so
        /// comparisons with it are safer with a tolerance than with ==.
        /// </summary>
        private static readonly RoyalProperty<double> _OverviewZoomLevel = new RoyalProperty<double>(
            "OverviewZoomLevel")
            {
                DefaultValue = 0.66,
                Category = "General",
                FriendlyName = "Zoom level for Overview page",
                SortOrder = 518,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Starts a new General group at SortOrder 610 and defaults to false, so the tab it names
        /// starts out visible.
        /// </summary>
        private static readonly RoyalProperty<bool> _OverviewHidden = new RoyalProperty<bool>(
            "OverviewHidden")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Hide Overview tab",
                SortOrder = 610,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int choice defaulting to 2 at SortOrder 620; the number is chosen from options
        /// defined by the code that reads it.
        /// </summary>
        private static readonly RoyalProperty<int> _SuperStartPageBehavior = new RoyalProperty<int>(
            "SuperStartPageBehavior")
            {
                DefaultValue = 2,
                Category = "General",
                FriendlyName = "Start Page Behavior",
                SortOrder = 620,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 630, the last entry of the 610–630 group.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowWindowListAlphabetically = new RoyalProperty<bool>(
            "ShowWindowListAlphabetically")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Show Window List Alphabetically",
                SortOrder = 630,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An empty string by default at SortOrder 700. The label names an executable path; this
        /// descriptor holds only the text and does not check that any file exists there.
        /// </summary>
        private static readonly RoyalProperty<string> _KeePassPath = new RoyalProperty<string>(
            "KeePassPath")
            {
                DefaultValue = string.Empty,
                Category = "General",
                FriendlyName = "Path to the keepass exe",
                SortOrder = 700,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden, and with a FriendlyName equal to its key, unlike the visible path entry at 700
        /// that it follows at 701. The default is an empty array, so the list has Length 0 until
        /// entries are added.
        /// </summary>
        private static readonly RoyalProperty<string[]> _KeePassKeyFiles = new RoyalProperty<string[]>(
            "KeePassKeyFiles")
            {
                DefaultValue = new string[] {},
                Category = "General",
                FriendlyName = "KeePassKeyFiles",
                SortOrder = 701,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 750. The label limits it to macOS, yet the descriptor is
        /// declared for every platform alongside the rest.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowToolbar = new RoyalProperty<bool>(
            "ShowToolbar")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Show Toolbar (macOS)",
                SortOrder = 750,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 760. The label gives the two states: true shows the
        /// ribbon, false collapses it.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowRibbon = new RoyalProperty<bool>(
            "ShowRibbon")
            {
                DefaultValue = true,
                Category = "General",
                FriendlyName = "Shows the ribbon if true. Ribbon is collapsed if false",
                SortOrder = 760,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 770, the last General entry; the label limits it to
        /// macOS.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseExtendedFullScreen = new RoyalProperty<bool>(
            "UseExtendedFullScreen")
            {
                DefaultValue = false,
                Category = "General",
                FriendlyName = "Whether to maximize screen real estate when entering full screen or not (macOS only)",
                SortOrder = 770,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the Hidden category: every entry there is hidden, has SortOrder 0 and uses its key
        /// as its FriendlyName. With all SortOrder values equal, these numbers give no order among
        /// Hidden entries. This one is an int defaulting to 1.
        /// </summary>
        private static readonly RoyalProperty<int> _ColorScheme = new RoyalProperty<int>(
            "ColorScheme")
            {
                DefaultValue = 1,
                Category = "Hidden",
                FriendlyName = "ColorScheme",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A hidden string with a non-empty default; its key carries a V3 suffix while the next
        /// entry stores an unsuffixed skin name with its own, different default.
        /// </summary>
        private static readonly RoyalProperty<string> _SkinNameV3 = new RoyalProperty<string>(
            "SkinNameV3")
            {
                DefaultValue = "Royal TS",
                Category = "Hidden",
                FriendlyName = "SkinNameV3",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Kept alongside the V3 entry above as a separate key with its own default, so the two
        /// values do not overwrite each other.
        /// </summary>
        private static readonly RoyalProperty<string> _SkinName = new RoyalProperty<string>(
            "SkinName")
            {
                DefaultValue = "Office 2010 Silver",
                Category = "Hidden",
                FriendlyName = "SkinName",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A hidden string that starts empty. Its value is only text here; loading anything it
        /// names happens elsewhere.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomSecurityInterfaceLibrary = new RoyalProperty<string>(
            "CustomSecurityInterfaceLibrary")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CustomSecurityInterfaceLibrary",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden layout text defaulting to empty, stored separately from the unsuffixed
        /// ToolbarLayout key below.
        /// </summary>
        private static readonly RoyalProperty<string> _ToolbarLayoutV3 = new RoyalProperty<string>(
            "ToolbarLayoutV3")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ToolbarLayoutV3",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The unsuffixed toolbar layout, empty by default and independent of the V3 entry above.
        /// </summary>
        private static readonly RoyalProperty<string> _ToolbarLayout = new RoyalProperty<string>(
            "ToolbarLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ToolbarLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A hidden int defaulting to 0; paired with the visible start-page choice in General, it
        /// stores a number rather than a mode.
        /// </summary>
        private static readonly RoyalProperty<int> _SuperStartPageLastVersion = new RoyalProperty<int>(
            "SuperStartPageLastVersion")
            {
                DefaultValue = 0,
                Category = "Hidden",
                FriendlyName = "SuperStartPageLastVersion",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// First of a trio repeated for several grids: a layout string defaulting to empty, a
        /// keep-filter bool defaulting to false, and a best-fit bool defaulting to true. This trio
        /// is for the secure gateway grid.
        /// </summary>
        private static readonly RoyalProperty<string> _SecureGatewayGridLayout = new RoyalProperty<string>(
            "SecureGatewayGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "SecureGatewayGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the secure gateway grid trio; false by default, the same starting
        /// value used in every such trio.
        /// </summary>
        private static readonly RoyalProperty<bool> _SecureGatewayGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "SecureGatewayGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "SecureGatewayGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the secure gateway grid trio; true by default, as in every grid trio
        /// here.
        /// </summary>
        private static readonly RoyalProperty<bool> _SecureGatewayGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "SecureGatewayGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "SecureGatewayGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden ribbon layout text, empty by default. The ResetRibbon flag that follows is a
        /// separate bool and does not clear this string by itself in this declaration.
        /// </summary>
        private static readonly RoyalProperty<string> _RibbonLayout = new RoyalProperty<string>(
            "RibbonLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "RibbonLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// First of five hidden reset flags, each defaulting to false, so no reset is pending in a
        /// fresh configuration.
        /// </summary>
        private static readonly RoyalProperty<bool> _ResetRibbon = new RoyalProperty<bool>(
            "ResetRibbon")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetRibbon",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A reset flag defaulting to false; the key alone tells it apart from the other four,
        /// since its FriendlyName only repeats the key.
        /// </summary>
        private static readonly RoyalProperty<bool> _ResetQAT = new RoyalProperty<bool>(
            "ResetQAT")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetQAT",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A reset flag defaulting to false, stored as a key of its own next to the MRU lists and
        /// counts below.
        /// </summary>
        private static readonly RoyalProperty<bool> _ResetMRU = new RoyalProperty<bool>(
            "ResetMRU")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetMRU",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A reset flag defaulting to false, separate from the dock and toolbar layout strings
        /// stored under their own keys.
        /// </summary>
        private static readonly RoyalProperty<bool> _ResetLayout = new RoyalProperty<bool>(
            "ResetLayout")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The last of the five reset flags, also false by default. Each of the five is its own
        /// key, so setting this one does not change the other four values here.
        /// </summary>
        private static readonly RoyalProperty<bool> _ResetAll = new RoyalProperty<bool>(
            "ResetAll")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ResetAll",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A single string, not an array, even though the key speaks of a list; any list has to be
        /// packed into and parsed from one text value.
        /// </summary>
        private static readonly RoyalProperty<string> _PropertiesGridExpandedCategoryList = new RoyalProperty<string>(
            "PropertiesGridExpandedCategoryList")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "PropertiesGridExpandedCategoryList",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The first MRU pair: an array of entries defaulting to empty, and a count defaulting to
        /// 10 at 1305. The count is a separate int and does not limit the array length by itself.
        /// </summary>
        private static readonly RoyalProperty<string[]> _MRUFolders = new RoyalProperty<string[]>(
            "MRUFolders")
            {
                DefaultValue = new string[] { },
                Category = "Hidden",
                FriendlyName = "MRUFolders",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to 10. The same default is used for the folder, file and ad hoc lists.
        /// </summary>
        private static readonly RoyalProperty<int> _MRUFolderCount = new RoyalProperty<int>(
            "MRUFolderCount")
            {
                DefaultValue = 10,
                Category = "Hidden",
                FriendlyName = "MRUFolderCount",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Array half of the file MRU pair, defaulting to empty, so there are no recent files until
        /// entries are added.
        /// </summary>
        private static readonly RoyalProperty<string[]> _MRUFiles = new RoyalProperty<string[]>(
            "MRUFiles")
            {
                DefaultValue = new string[] { },
                Category = "Hidden",
                FriendlyName = "MRUFiles",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Count half of the file MRU pair, defaulting to 10 like the folder and ad hoc counts.
        /// </summary>
        private static readonly RoyalProperty<int> _MRUFileCount = new RoyalProperty<int>(
            "MRUFileCount")
            {
                DefaultValue = 10,
                Category = "Hidden",
                FriendlyName = "MRUFileCount",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Array half of the ad hoc MRU pair; its default empty array has Length 0, so there is
        /// nothing to read until entries are added.
        /// </summary>
        private static readonly RoyalProperty<string[]> _MRUAdHoc = new RoyalProperty<string[]>(
            "MRUAdHoc")
            {
                DefaultValue = new string[] { },
                Category = "Hidden",
                FriendlyName = "MRUAdHoc",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Count half of the ad hoc MRU pair, default 10, the last of the three MRU pairs.
        /// </summary>
        private static readonly RoyalProperty<int> _MRUAdHocCount = new RoyalProperty<int>(
            "MRUAdHocCount")
            {
                DefaultValue = 10,
                Category = "Hidden",
                FriendlyName = "MRUAdHocCount",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the management endpoint grid trio, empty by default.
        /// </summary>
        private static readonly RoyalProperty<string> _ManagementEndpointGridLayout = new RoyalProperty<string>(
            "ManagementEndpointGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ManagementEndpointGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the management endpoint grid trio, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _ManagementEndpointGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "ManagementEndpointGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ManagementEndpointGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the management endpoint grid trio, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _ManagementEndpointGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "ManagementEndpointGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "ManagementEndpointGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A hidden string that starts empty; an empty value gives the reader no earlier type to
        /// return to.
        /// </summary>
        private static readonly RoyalProperty<string> _LastUsedAdHocType = new RoyalProperty<string>(
            "LastUsedAdHocType")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "LastUsedAdHocType",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the key sequence task grid trio, empty by default. The context grid has
        /// a separate trio just below, so the two grids keep separate layouts.
        /// </summary>
        private static readonly RoyalProperty<string> _KeySequenceTaskGridLayout = new RoyalProperty<string>(
            "KeySequenceTaskGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the key sequence task grid, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceTaskGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "KeySequenceTaskGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the key sequence task grid, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceTaskGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "KeySequenceTaskGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the key sequence task context grid, stored apart from the plain key
        /// sequence task grid above.
        /// </summary>
        private static readonly RoyalProperty<string> _KeySequenceTaskContextGridLayout = new RoyalProperty<string>(
            "KeySequenceTaskContextGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskContextGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the key sequence task context grid, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the key sequence task context grid, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceTaskContextGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "KeySequenceTaskContextGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "KeySequenceTaskContextGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A string array defaulting to empty, stored beside the single DockLayoutV4 string that
        /// follows; the V4 layout is split across these two keys.
        /// </summary>
        private static readonly RoyalProperty<string[]> _DockLayoutV4Items = new RoyalProperty<string[]>(
            "DockLayoutV4Items")
            {
                DefaultValue = new string[] { },
                Category = "Hidden",
                FriendlyName = "DockLayoutV4Items",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// V4 dock layout text, empty by default, kept apart from the V3 and unsuffixed dock
        /// layouts below.
        /// </summary>
        private static readonly RoyalProperty<string> _DockLayoutV4 = new RoyalProperty<string>(
            "DockLayoutV4")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DockLayoutV4",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// V3 dock layout text, empty by default; it has its own key, so writing the V4 entry does
        /// not touch it.
        /// </summary>
        private static readonly RoyalProperty<string> _DockLayoutV3 = new RoyalProperty<string>(
            "DockLayoutV3")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DockLayoutV3",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The unsuffixed dock layout, the third dock layout key, also empty by default.
        /// </summary>
        private static readonly RoyalProperty<string> _DockLayout = new RoyalProperty<string>(
            "DockLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DockLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The details grid has four entries instead of three: the usual layout, keep-filter and
        /// best-fit, plus a subfolder flag. This is its layout string, empty by default.
        /// </summary>
        private static readonly RoyalProperty<string> _DetailsGridLayout = new RoyalProperty<string>(
            "DetailsGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "DetailsGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the details grid, false by default like every grid's.
        /// </summary>
        private static readonly RoyalProperty<bool> _DetailsGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "DetailsGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "DetailsGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The extra flag of the details grid, defaulting to false. No other grid in this file has
        /// a matching entry.
        /// </summary>
        private static readonly RoyalProperty<bool> _DetailsGridIncludeItemsFromAllSubfolders = new RoyalProperty<bool>(
            "DetailsGridIncludeItemsFromAllSubfolders")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "DetailsGridIncludeItemsFromAllSubfolders",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the details grid, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DetailsGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "DetailsGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "DetailsGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the credential grid trio, empty by default.
        /// </summary>
        private static readonly RoyalProperty<string> _CredentialGridLayout = new RoyalProperty<string>(
            "CredentialGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CredentialGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the credential grid, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "CredentialGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "CredentialGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the credential grid, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "CredentialGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "CredentialGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The default lists 22 names: Name, Description, and CustomField1 to CustomField20, which
        /// matches the twenty caption descriptors in the Custom Fields category. If a caption is
        /// added or removed there, this list has to change too for the two to stay in step. Despite
        /// the key, this descriptor sets IsCommonField to false, like every other entry here.
        /// </summary>
        private static readonly RoyalProperty<string[]> _CommonFields = new RoyalProperty<string[]>(
            "CommonFields")
            {
                DefaultValue = new string[] {"Name", "Description", "CustomField1", "CustomField2", "CustomField3", "CustomField4", "CustomField5", "CustomField6", "CustomField7", "CustomField8", "CustomField9", "CustomField10", "CustomField11", "CustomField12", "CustomField13", "CustomField14", "CustomField15", "CustomField16", "CustomField17", "CustomField18", "CustomField19", "CustomField20"},
                Category = "Hidden",
                FriendlyName = "CommonFields",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the command task grid trio, empty by default.
        /// </summary>
        private static readonly RoyalProperty<string> _CommandTaskGridLayout = new RoyalProperty<string>(
            "CommandTaskGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CommandTaskGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the command task grid, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _CommandTaskGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "CommandTaskGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "CommandTaskGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the command task grid, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _CommandTaskGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "CommandTaskGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "CommandTaskGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the command task context grid, separate from the command task grid
        /// above.
        /// </summary>
        private static readonly RoyalProperty<string> _CommandTaskContextGridLayout = new RoyalProperty<string>(
            "CommandTaskContextGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "CommandTaskContextGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the command task context grid, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _CommandTaskContextGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "CommandTaskContextGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "CommandTaskContextGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Best-fit flag of the command task context grid, true by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _CommandTaskContextGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "CommandTaskContextGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "CommandTaskContextGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Stored as a string, not a number, so comparing two values as text would not follow
        /// numeric order once the lengths differ. Its default is a fixed ten-digit string.
        /// </summary>
        private static readonly RoyalProperty<string> _ApplicationVersionFromLastWrite = new RoyalProperty<string>(
            "ApplicationVersionFromLastWrite")
            {
                DefaultValue = "1000010101",
                Category = "Hidden",
                FriendlyName = "ApplicationVersionFromLastWrite",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Layout string of the active tunnels grid trio, empty by default.
        /// </summary>
        private static readonly RoyalProperty<string> _ActiveTunnelsGridLayout = new RoyalProperty<string>(
            "ActiveTunnelsGridLayout")
            {
                DefaultValue = string.Empty,
                Category = "Hidden",
                FriendlyName = "ActiveTunnelsGridLayout",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Keep-filter flag of the active tunnels grid, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _ActiveTunnelsGridKeepFilterAfterSelectionHasChanged = new RoyalProperty<bool>(
            "ActiveTunnelsGridKeepFilterAfterSelectionHasChanged")
            {
                DefaultValue = false,
                Category = "Hidden",
                FriendlyName = "ActiveTunnelsGridKeepFilterAfterSelectionHasChanged",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        private static readonly RoyalProperty<bool> _ActiveTunnelsGridAutomaticallyBestFitAllColumns = new RoyalProperty<bool>(
            "ActiveTunnelsGridAutomaticallyBestFitAllColumns")
            {
                DefaultValue = true,
                Category = "Hidden",
                FriendlyName = "ActiveTunnelsGridAutomaticallyBestFitAllColumns",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Typed long, so the value can exceed the int range of about 2.1 billion. The L suffix
        /// makes the default literal a long directly; 0 means no value has been set.
        /// </summary>
        private static readonly RoyalProperty<long> _VersionToSkip = new RoyalProperty<long>(
            "VersionToSkip")
            {
                DefaultValue = 0L,
                Category = "Hidden",
                FriendlyName = "VersionToSkip",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int in the Logging category that is nonetheless hidden and at SortOrder 0, so it
        /// sorts ahead of the visible logging entries that start at 10. Its default is 2, while the
        /// per-output levels further down default to -1.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingLevel = new RoyalProperty<int>(
            "LoggingLevel")
            {
                DefaultValue = 2,
                Category = "Logging",
                FriendlyName = "LoggingLevel",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// First visible logging entry, at SortOrder 10, defaulting to true. The file logging group
        /// runs from 10 to 100 and is followed by Event Log at 110–130, console at 210–230 and
        /// trace file at 310–350.
        /// </summary>
        private static readonly RoyalProperty<bool> _LoggingUseStandardLogging = new RoyalProperty<bool>(
            "LoggingUseStandardLogging")
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Enable Internal Logging",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to -1, the same starting value as the event log, console and trace file levels,
        /// and unlike the hidden LoggingLevel default of 2.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingLevelFile = new RoyalProperty<int>(
            "LoggingLevelFile")
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Internal Logging Level",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int mode defaulting to 0. It works with the threshold at 40 and the unit at 50, so
        /// the three together decide one rule and should be changed together.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingSaveToFileMode = new RoyalProperty<int>(
            "LoggingSaveToFileMode")
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Save to File Mode",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to 60. The number only gains a meaning together with the unit entry at
        /// SortOrder 50, whose default is 0.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingSaveToFileThreshold = new RoyalProperty<int>(
            "LoggingSaveToFileThreshold")
            {
                DefaultValue = 60,
                Category = "Logging",
                FriendlyName = "Save to File Threshold",
                SortOrder = 40,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Unit for the save threshold above, an int defaulting to 0; the threshold 60 is read in
        /// whatever unit this number selects.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingSaveToFileUnit = new RoyalProperty<int>(
            "LoggingSaveToFileUnit")
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Save to File Unit",
                SortOrder = 50,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Starts a mode–threshold–unit triple for new log files at 60–80, built like the
        /// save-to-file triple at 30–50; all three default to 0.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingCreateNewFileMode = new RoyalProperty<int>(
            "LoggingCreateNewFileMode")
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Create new File Mode",
                SortOrder = 60,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to 0, unlike the save threshold's 60, so the two triples start with different
        /// thresholds.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingCreateNewFileThreshold = new RoyalProperty<int>(
            "LoggingCreateNewFileThreshold")
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Create new File Threshold",
                SortOrder = 70,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Unit of the new-file threshold, an int defaulting to 0 at SortOrder 80.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingCreateNewFileUnit = new RoyalProperty<int>(
            "LoggingCreateNewFileUnit")
            {
                DefaultValue = 0,
                Category = "Logging",
                FriendlyName = "Create new File Unit",
                SortOrder = 80,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The literal %temp%, the same unexpanded text used for the backup path and the trace file
        /// directory. It needs expanding before use as a real path.
        /// </summary>
        private static readonly RoyalProperty<string> _LoggingFilePath = new RoyalProperty<string>(
            "LoggingFilePath")
            {
                DefaultValue = "%temp%",
                Category = "Logging",
                FriendlyName = "Log Directory",
                SortOrder = 90,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A fixed file name ending in .rtsl; it is kept apart from the directory at SortOrder 90,
        /// so the full path is built by joining the two.
        /// </summary>
        private static readonly RoyalProperty<string> _LoggingFileName = new RoyalProperty<string>(
            "LoggingFileName")
            {
                DefaultValue = "RoyalTSLog.rtsl",
                Category = "Logging",
                FriendlyName = "Logfile Name",
                SortOrder = 100,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A bool defaulting to true at SortOrder 110, which starts the event log group.
        /// </summary>
        private static readonly RoyalProperty<bool> _LoggingUseWindowsEventLog = new RoyalProperty<bool>(
            "LoggingUseWindowsEventLog")
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Enable Logging to the Windows Event Log",
                SortOrder = 110,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to -1 like the other per-output levels; SortOrder 120 places it between the
        /// event log switch and template.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingLevelWindowsEventLog = new RoyalProperty<int>(
            "LoggingLevelWindowsEventLog")
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Event Log Logging Level",
                SortOrder = 120,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// One long template made by joining string constants, which the compiler folds into a
        /// single constant. The {0} markers recur after every line; if it is filled by composite
        /// formatting, each {0} receives the same argument, and any literal brace added later would
        /// need doubling. Tokens wrapped in dollar signs, such as $Message$ and $Action$, are left
        /// as plain text in this string.
        /// </summary>
        private static readonly RoyalProperty<string> _LoggingEventLogTemplate = new RoyalProperty<string>(
            "LoggingEventLogTemplate")
            {
                DefaultValue = "$Message${0}{0}"
                              + "Details:{0}"
                              + "$Details${0}{0}"
                              + "More Information:{0}"
                              + "Local User: $LocalUser${0}"
                              + "Local Host: $LocalHost${0}"
                              + "Remote User: $RemoteUser${0}"
                              + "URI: $RemoteURI${0}"
                              + "Action: $Action${0}"
                              + "Object ID:$ObjectID${0}"
                              + "Object Display Name: $ObjectDisplayName${0}"
                              + "Object Type: $ObjectType${0}"
                              + "{0}"
                              + "Plugin ID: $PluginID${0}"
                              + "Plugin Name: $PluginName${0}"
                              + "Plugin Version: $PluginVersion$",
                Category = "Logging",
                FriendlyName = "Event Log Template",
                SortOrder = 130,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Typed int, not bool, even though the label reads like a switch and the event log switch
        /// at 110 is a bool. Its default is -1, so the reader has to handle a three-or-more-valued
        /// number here.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingUseConsoleLogging = new RoyalProperty<int>(
            "LoggingUseConsoleLogging")
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Enable Logging to the Console",
                SortOrder = 210,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Console logging level, defaulting to -1 at SortOrder 220, between the console switch and
        /// the color option.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingLevelConsole = new RoyalProperty<int>(
            "LoggingLevelConsole")
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Console Logging Level",
                SortOrder = 220,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A bool defaulting to true at SortOrder 230, the last console entry.
        /// </summary>
        private static readonly RoyalProperty<bool> _LoggingConsoleLoggingUseColors = new RoyalProperty<bool>(
            "LoggingConsoleLoggingUseColors")
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Use Console Color Output",
                SortOrder = 230,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Like the console switch, this is an int defaulting to -1 rather than a bool, starting
        /// the trace file group at 310.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingUseTraceFileLogging = new RoyalProperty<int>(
            "LoggingUseTraceFileLogging")
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Enable Logging to a Trace File",
                SortOrder = 310,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Trace file level, defaulting to -1 like the other per-output levels.
        /// </summary>
        private static readonly RoyalProperty<int> _LoggingLevelTraceFile = new RoyalProperty<int>(
            "LoggingLevelTraceFile")
            {
                DefaultValue = -1,
                Category = "Logging",
                FriendlyName = "Trace File Logging Level",
                SortOrder = 320,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Another unexpanded %temp% default, separate from the main log directory at SortOrder 90,
        /// so trace and log files can live in different places.
        /// </summary>
        private static readonly RoyalProperty<string> _LoggingTraceFilePath = new RoyalProperty<string>(
            "LoggingTraceFilePath")
            {
                DefaultValue = "%temp%",
                Category = "Logging",
                FriendlyName = "Trace File Directory",
                SortOrder = 330,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A second fixed .rtsl file name, different from the main log name, so the two files do
        /// not collide when both directories are left at %temp%.
        /// </summary>
        private static readonly RoyalProperty<string> _LoggingTraceFileName = new RoyalProperty<string>(
            "LoggingTraceFileName")
            {
                DefaultValue = "RoyalTSTrace.rtsl",
                Category = "Logging",
                FriendlyName = "Trace File Name",
                SortOrder = 340,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A bool defaulting to true at SortOrder 350, the last logging entry.
        /// </summary>
        private static readonly RoyalProperty<bool> _LoggingTraceFileOverrideOnStart = new RoyalProperty<bool>(
            "LoggingTraceFileOverrideOnStart")
            {
                DefaultValue = true,
                Category = "Logging",
                FriendlyName = "Overwrite File on Application Start",
                SortOrder = 350,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the Messages category at SortOrder 800 rather than 10; from here the entries count
        /// up by one to 827. Each is a visible bool defaulting to false with its key as
        /// FriendlyName, so none has a separate readable label.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowTypingClipboardTextVeryLongWarning = new RoyalProperty<bool>(
            "DontShowTypingClipboardTextVeryLongWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowTypingClipboardTextVeryLongWarning",
                SortOrder = 800,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 801, one after the previous message flag. False by default, so the hint is not
        /// suppressed until something sets this flag.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowTaskContextHint = new RoyalProperty<bool>(
            "DontShowTaskContextHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowTaskContextHint",
                SortOrder = 801,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 802, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowTaskAssignmentHint = new RoyalProperty<bool>(
            "DontShowTaskAssignmentHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowTaskAssignmentHint",
                SortOrder = 802,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 803. Like its neighbours it is a plain bool and carries no record of
        /// when it was set.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowSharedDocumentCredentialWarning = new RoyalProperty<bool>(
            "DontShowSharedDocumentCredentialWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowSharedDocumentCredentialWarning",
                SortOrder = 803,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 804, false by default; the five assignment hints in this block are
        /// separate keys and are set independently.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowSecureGatewayAssignmentHint = new RoyalProperty<bool>(
            "DontShowSecureGatewayAssignmentHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowSecureGatewayAssignmentHint",
                SortOrder = 804,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 805, false by default, so the failure message is shown until this flag
        /// is set.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowRDPConnectionFailMessage = new RoyalProperty<bool>(
            "DontShowRDPConnectionFailMessage")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowRDPConnectionFailMessage",
                SortOrder = 805,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 806, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowPropertiesPaletteHint = new RoyalProperty<bool>(
            "DontShowPropertiesPaletteHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowPropertiesPaletteHint",
                SortOrder = 806,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 807, paired by name with the download info flag at 808; they are
        /// separate keys.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowOverviewInfo = new RoyalProperty<bool>(
            "DontShowOverviewInfo")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowOverviewInfo",
                SortOrder = 807,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 808, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowOverviewDownloadInfo = new RoyalProperty<bool>(
            "DontShowOverviewDownloadInfo")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowOverviewDownloadInfo",
                SortOrder = 808,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 809, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowMoveObjectWarning = new RoyalProperty<bool>(
            "DontShowMoveObjectWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMoveObjectWarning",
                SortOrder = 809,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 810, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowMixedTypeBulkEditWarning = new RoyalProperty<bool>(
            "DontShowMixedTypeBulkEditWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMixedTypeBulkEditWarning",
                SortOrder = 810,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 811, another assignment hint kept under its own key.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowManagementEndpointAssignmentHint = new RoyalProperty<bool>(
            "DontShowManagementEndpointAssignmentHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowManagementEndpointAssignmentHint",
                SortOrder = 811,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 812, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowKeepassMessage = new RoyalProperty<bool>(
            "DontShowKeepassMessage")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowKeepassMessage",
                SortOrder = 812,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 813, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowFolderActionWarning = new RoyalProperty<bool>(
            "DontShowFolderActionWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowFolderActionWarning",
                SortOrder = 813,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 814, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowFileConversionMessage = new RoyalProperty<bool>(
            "DontShowFileConversionMessage")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowFileConversionMessage",
                SortOrder = 814,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 815, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowEncryptionInfo = new RoyalProperty<bool>(
            "DontShowEncryptionInfo")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowEncryptionInfo",
                SortOrder = 815,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 816, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowDuplicateNameWarning = new RoyalProperty<bool>(
            "DontShowDuplicateNameWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowDuplicateNameWarning",
                SortOrder = 816,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 817, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowDashboardIntroduction = new RoyalProperty<bool>(
            "DontShowDashboardIntroduction")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowDashboardIntroduction",
                SortOrder = 817,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 818, false by default; one of the assignment hints alongside those at
        /// 802, 804 and 811.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowCredentialAssignmentHint = new RoyalProperty<bool>(
            "DontShowCredentialAssignmentHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowCredentialAssignmentHint",
                SortOrder = 818,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 819, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowColorSettingInfo = new RoyalProperty<bool>(
            "DontShowColorSettingInfo")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowColorSettingInfo",
                SortOrder = 819,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 820, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowClearLogWarning = new RoyalProperty<bool>(
            "DontShowClearLogWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowClearLogWarning",
                SortOrder = 820,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 821, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowActiveTunnelsHint = new RoyalProperty<bool>(
            "DontShowActiveTunnelsHint")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowActiveTunnelsHint",
                SortOrder = 821,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 822; it and the screenshot flag at 823 are separate keys, so turning one
        /// off leaves the other as it was.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowActivateForTypingClipboardWarning = new RoyalProperty<bool>(
            "DontShowActivateForTypingClipboardWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowActivateForTypingClipboardWarning",
                SortOrder = 822,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 823, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowActivateForScreenshotWarning = new RoyalProperty<bool>(
            "DontShowActivateForScreenshotWarning")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowActivateForScreenshotWarning",
                SortOrder = 823,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 824, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowDocumentModifiedNotification = new RoyalProperty<bool>(
            "DontShowDocumentModifiedNotification")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowDocumentModifiedNotification",
                SortOrder = 824,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 825, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowRestoreConnectionsDialog = new RoyalProperty<bool>(
            "DontShowRestoreConnectionsDialog")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowRestoreConnectionsDialog",
                SortOrder = 825,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Message flag at 826, false by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowMajorUpgradeNotification = new RoyalProperty<bool>(
            "DontShowMajorUpgradeNotification")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMajorUpgradeNotification",
                SortOrder = 826,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The last message flag, at 827. A new flag would follow at 828 to keep the one-step
        /// sequence unbroken.
        /// </summary>
        private static readonly RoyalProperty<bool> _DontShowMaintenanceExtensionNotification = new RoyalProperty<bool>(
            "DontShowMaintenanceExtensionNotification")
            {
                DefaultValue = false,
                Category = "Messages",
                FriendlyName = "DontShowMaintenanceExtensionNotification",
                SortOrder = 827,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the Password Generator category with an int length defaulting to 12. Nothing in
        /// this declaration sets a minimum or maximum, so a stored length of 0 or a negative number
        /// would not be rejected here.
        /// </summary>
        private static readonly RoyalProperty<int> _PasswordGeneratorLength = new RoyalProperty<int>(
            "PasswordGeneratorLength")
            {
                DefaultValue = 12,
                Category = "Password Generator",
                FriendlyName = "Password Generator Length",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 20. With lowercase letters not listed as an option, the
        /// four character-set flags are upper case, symbols, digits and the ambiguity filter.
        /// </summary>
        private static readonly RoyalProperty<bool> _PasswordGeneratorIncludeUpperCaseLetters = new RoyalProperty<bool>(
            "PasswordGeneratorIncludeUpperCaseLetters")
            {
                DefaultValue = true,
                Category = "Password Generator",
                FriendlyName = "Password Generator Include Uppercase Letters",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false, so symbols start out excluded while upper case and digits start
        /// included.
        /// </summary>
        private static readonly RoyalProperty<bool> _PasswordGeneratorIncludeSymbols = new RoyalProperty<bool>(
            "PasswordGeneratorIncludeSymbols")
            {
                DefaultValue = false,
                Category = "Password Generator",
                FriendlyName = "Password Generator Include Symbols",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 40, completing the character-set choices.
        /// </summary>
        private static readonly RoyalProperty<bool> _PasswordGeneratorIncludeDigits = new RoyalProperty<bool>(
            "PasswordGeneratorIncludeDigits")
            {
                DefaultValue = true,
                Category = "Password Generator",
                FriendlyName = "Password Generator Include Digits",
                SortOrder = 40,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 50, the last Password Generator entry; unlike the three
        /// before it, it narrows the character set instead of widening it.
        /// </summary>
        private static readonly RoyalProperty<bool> _PasswordGeneratorAvoidAmbiguousCharacters = new RoyalProperty<bool>(
            "PasswordGeneratorAvoidAmbiguousCharacters")
            {
                DefaultValue = true,
                Category = "Password Generator",
                FriendlyName = "Password Generator Avoid Ambiguous Characters",
                SortOrder = 50,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the Plugins category; all three entries there are hidden string arrays at
        /// SortOrder 0 that default to empty arrays. Windows and macOS keep separate lists under
        /// the Win and OSX keys.
        /// </summary>
        private static readonly RoyalProperty<string[]> _PlugInAssignmentWin = new RoyalProperty<string[]>(
            "PlugInAssignmentWin")
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "PlugInAssignmentWin",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The macOS counterpart of the Windows list above, a separate key, so each platform keeps
        /// its own entries.
        /// </summary>
        private static readonly RoyalProperty<string[]> _PlugInAssignmentOSX = new RoyalProperty<string[]>(
            "PlugInAssignmentOSX")
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "PlugInAssignmentOSX",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A hidden string array defaulting to empty, so no type is hidden until entries are added.
        /// </summary>
        private static readonly RoyalProperty<string[]> _HiddenObjectTypes = new RoyalProperty<string[]>(
            "HiddenObjectTypes")
            {
                DefaultValue = new string[] {},
                Category = "Plugins",
                FriendlyName = "HiddenObjectTypes",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens Proxy Server with a bool defaulting to false; the server, port, username and
        /// password at 20–50 only come into play when this is on.
        /// </summary>
        private static readonly RoyalProperty<bool> _ProxyEnabled = new RoyalProperty<bool>(
            "ProxyEnabled")
            {
                DefaultValue = false,
                Category = "Proxy Server",
                FriendlyName = "Use a Proxy Server",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An empty string by default. The host is stored as text and is not checked here as a
        /// valid name or address.
        /// </summary>
        private static readonly RoyalProperty<string> _ProxyServer = new RoyalProperty<string>(
            "ProxyServer")
            {
                DefaultValue = string.Empty,
                Category = "Proxy Server",
                FriendlyName = "Proxy Server",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int port defaulting to 8080, within the 0–65535 port range. Like the browser
        /// extension port, this declaration does not bound later values.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyPort = new RoyalProperty<int>(
            "ProxyPort")
            {
                DefaultValue = 8080,
                Category = "Proxy Server",
                FriendlyName = "Port",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Username as a plain string, empty by default; unlike the password at 2720 it uses the
        /// ordinary generic string property type.
        /// </summary>
        private static readonly RoyalProperty<string> _ProxyUsername = new RoyalProperty<string>(
            "ProxyUsername")
            {
                DefaultValue = string.Empty,
                Category = "Proxy Server",
                FriendlyName = "Username",
                SortOrder = 40,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The only RoyalPasswordProperty here, rather than RoyalProperty&lt;string&gt;. It is
        /// placed in both LocalProperties and LocalPasswordProperties, so the two maps share this
        /// one object, and a change made through either map is seen through the other.
        /// </summary>
        private static readonly RoyalPasswordProperty _ProxyPassword = new RoyalPasswordProperty(
            "ProxyPassword")
            {
                DefaultValue = string.Empty,
                Category = "Proxy Server",
                FriendlyName = "Password",
                SortOrder = 50,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The empty default is, according to the label, how the Pictures folder is selected, so an
        /// empty string here means the default folder and not a missing value.
        /// </summary>
        private static readonly RoyalProperty<string> _ScreenshotFolder = new RoyalProperty<string>(
            "ScreenshotFolder")
            {
                DefaultValue = string.Empty,
                Category = "Screenshots",
                FriendlyName = "Use Custom Folder (leave empty for Pictures folder)",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to 0, which the label gives as full size. A positive value limits the size, and
        /// this declaration does not rule out negative values.
        /// </summary>
        private static readonly RoyalProperty<int> _ScreenshotMaxSize = new RoyalProperty<int>(
            "ScreenshotMaxSize")
            {
                DefaultValue = 0,
                Category = "Screenshots",
                FriendlyName = "Limit Screenshot Size (0 for full size)",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens Search Options at SortOrder 10; only the navigation search defaults to true, while
        /// the task, credential and to-do searches default to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowNavigationTreeSearch = new RoyalProperty<bool>(
            "ShowNavigationTreeSearch")
            {
                DefaultValue = true,
                Category = "Search Options",
                FriendlyName = "Show Navigation Panel Search",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 20.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTaskTreeSearch = new RoyalProperty<bool>(
            "ShowTaskTreeSearch")
            {
                DefaultValue = false,
                Category = "Search Options",
                FriendlyName = "Show Tasks Panel Search",
                SortOrder = 20,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 30.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowCredentialTreeSearch = new RoyalProperty<bool>(
            "ShowCredentialTreeSearch")
            {
                DefaultValue = false,
                Category = "Search Options",
                FriendlyName = "Show Credential Panel Search",
                SortOrder = 30,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 35 places it after the credential search at 30 without shifting any entry, and
        /// it ends Search Options.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTodoItemsTreeSearch = new RoyalProperty<bool>(
            "ShowTodoItemsTreeSearch")
            {
                DefaultValue = false,
                Category = "Search Options",
                FriendlyName = "Show Todo Items Panel Search",
                SortOrder = 35,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Its default is a SortArgument with three criterion–direction pairs: first by object type
        /// ascending, then by name ascending, with the third criterion set to SortCriteria.None.
        /// Two objects of the same type therefore fall back to their names. This is the only
        /// descriptor in Sort Options.
        /// </summary>
        private static readonly RoyalProperty<RoyalStore.SortArgument> _SortDefaultCriteria =
            new RoyalProperty<RoyalStore.SortArgument>(
                "SortDefaultCriteria")
                {
                      DefaultValue = new RoyalStore.SortArgument
                                         {
                                             SortCriteria1 = RoyalStore.SortCriteria.ObjectType,
                                             SortDirection1 = RoyalStore.SortDirection.Ascending,
                                             SortCriteria2 = RoyalStore.SortCriteria.Name,
                                             SortDirection2 = RoyalStore.SortDirection.Ascending,
                                             SortCriteria3 = RoyalStore.SortCriteria.None,
                                             SortDirection3 = RoyalStore.SortDirection.Ascending,
                                         },
                    Category = "Sort Options",
                    FriendlyName = "Default Sort Settings",
                    SortOrder = 10,

                    IsCommonField = false,
                    IsIdReferenceField = false,
                    IsHiddenProperty = false,
                    SkipIsModifiedCheck = false,
                };

        /// <summary>
        /// An int defaulting to 5 and the only entry in Tab Scan. The unit is not given in this
        /// declaration, so code reading it must agree on one with the code that writes it.
        /// </summary>
        private static readonly RoyalProperty<int> _TabScanInterval =
            new RoyalProperty<int>(
                "TabScanInterval")
            {
                DefaultValue = 5,
                Category = "Tab Scan",
                FriendlyName = "Tab Scan Interval",
                SortOrder = 10,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden string in Troubleshooting, empty by default; it pairs with the email entry that
        /// follows.
        /// </summary>
        private static readonly RoyalProperty<string> _ErrorReportingName = new RoyalProperty<string>(
            "ErrorReportingName")
            {
                DefaultValue = string.Empty,
                Category = "Troubleshooting",
                FriendlyName = "ErrorReportingName",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden string, empty by default. The text is not checked as an email address in this
        /// declaration.
        /// </summary>
        private static readonly RoyalProperty<string> _ErrorReportingEmail = new RoyalProperty<string>(
            "ErrorReportingEmail")
            {
                DefaultValue = string.Empty,
                Category = "Troubleshooting",
                FriendlyName = "ErrorReportingEmail",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens User Interface with an int defaulting to 0 at SortOrder 0. Five entries in this
        /// category share SortOrder 0, so those numbers alone give no order among them.
        /// </summary>
        private static readonly RoyalProperty<int> _UIThemeMac = new RoyalProperty<int>(
            "UIThemeMac")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "UI Theme on macOS",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden color text defaulting to empty; the key has suffix 2 but is declared before the
        /// suffix-1 entry, which does not matter, since both sort at 0.
        /// </summary>
        private static readonly RoyalProperty<string> _SkinMaskColor2 = new RoyalProperty<string>(
            "SkinMaskColor2")
            {
                DefaultValue = string.Empty,
                Category = "User Interface",
                FriendlyName = "Skin Mask Color 2",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden color text defaulting to empty; the two mask colors are independent keys.
        /// </summary>
        private static readonly RoyalProperty<string> _SkinMaskColor1 = new RoyalProperty<string>(
            "SkinMaskColor1")
            {
                DefaultValue = string.Empty,
                Category = "User Interface",
                FriendlyName = "Skin Mask Color 1",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden color text defaulting to empty, the third of the skin color strings.
        /// </summary>
        private static readonly RoyalProperty<string> _SkinFormGlowColor = new RoyalProperty<string>(
            "SkinFormGlowColor")
            {
                DefaultValue = string.Empty,
                Category = "User Interface",
                FriendlyName = "Skin Form Glow Color",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Hidden int defaulting to 0, the last of the SortOrder 0 entries in User Interface.
        /// </summary>
        private static readonly RoyalProperty<int> _CredentialPickerMode = new RoyalProperty<int>(
            "CredentialPickerMode")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "CredentialPickerMode",
                SortOrder = 0,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The visible User Interface entries start here at SortOrder 100. This one defaults to
        /// true, while the folder name option at 110 defaults to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowDescriptionInWindowTitle = new RoyalProperty<bool>(
            "ShowDescriptionInWindowTitle")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show the Description in the main window title",
                SortOrder = 100,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 110, so by default only the description is added to the
        /// window title.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowParentFolderNameInWindowTitle = new RoyalProperty<bool>(
            "ShowParentFolderNameInWindowTitle")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show the Folder Name in the main window title",
                SortOrder = 110,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 115 fits between 110 and 120 without renumbering; defaults to true.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTooltipsInForms = new RoyalProperty<bool>(
            "ShowTooltipsInForms")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tooltips in Dialogs",
                SortOrder = 115,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 120.
        /// </summary>
        private static readonly RoyalProperty<bool> _AllowAnimations = new RoyalProperty<bool>(
            "AllowAnimations")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Allow Animations",
                SortOrder = 120,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 130.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowStatusBar = new RoyalProperty<bool>(
            "ShowStatusBar")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show the Status Bar",
                SortOrder = 130,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 140, so scaling is left enabled by default.
        /// </summary>
        private static readonly RoyalProperty<bool> _DisableDisplayScalingOnHighDpiSettings = new RoyalProperty<bool>(
            "DisableDisplayScalingOnHighDpiSettings")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Disable Display Scaling on High DPI Settings",
                SortOrder = 140,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int rather than a bool, defaulting to 1 at SortOrder 150, so it can hold more than
        /// two states.
        /// </summary>
        private static readonly RoyalProperty<int> _AllowFormGlass = new RoyalProperty<int>(
            "AllowFormGlass")
            {
                DefaultValue = 1,
                Category = "User Interface",
                FriendlyName = "Form Glass",
                SortOrder = 150,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to an empty string at SortOrder 200. The key expects a two-letter language
        /// code; an empty value means no language has been chosen.
        /// </summary>
        private static readonly RoyalProperty<string> _TwoLetterISOLanguageName = new RoyalProperty<string>(
            "TwoLetterISOLanguageName")
            {
                DefaultValue = string.Empty,
                Category = "User Interface",
                FriendlyName = "Language",
                SortOrder = 200,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the tab group at SortOrder 300 and defaults to true.
        /// </summary>
        private static readonly RoyalProperty<bool> _ActiveTabBold = new RoyalProperty<bool>(
            "ActiveTabBold")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Display active tab caption bold",
                SortOrder = 300,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 310.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTaskbarThumbnails = new RoyalProperty<bool>(
            "ShowTaskbarThumbnails")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Enable Taskbar Thumbnails",
                SortOrder = 310,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 320; the external-window counterpart at 705 is a separate
        /// key with its own value.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTabBar = new RoyalProperty<bool>(
            "ShowTabBar")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tabs",
                SortOrder = 320,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 330, independent of the tree coloring option at 450.
        /// </summary>
        private static readonly RoyalProperty<bool> _ColorizeTab = new RoyalProperty<bool>(
            "ColorizeTab")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Use colors in Tabs",
                SortOrder = 330,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 340. The border size at 350 is stored whether or not this
        /// is on.
        /// </summary>
        private static readonly RoyalProperty<bool> _ColorizeConnection = new RoyalProperty<bool>(
            "ColorizeConnection")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show colorized border",
                SortOrder = 340,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 2 at SortOrder 350; the label calls it a border size and no unit is
        /// given here.
        /// </summary>
        private static readonly RoyalProperty<int> _ConnectionBorderPadding = new RoyalProperty<int>(
            "ConnectionBorderPadding")
            {
                DefaultValue = 2,
                Category = "User Interface",
                FriendlyName = "Border Size",
                SortOrder = 350,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 351 begins a run stepping by one up to 353; this int mode defaults to 0.
        /// </summary>
        private static readonly RoyalProperty<int> _TabSizeMode = new RoyalProperty<int>(
            "TabSizeMode")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "Tab Size Mode",
                SortOrder = 351,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 0 at SortOrder 352. Whether 0 means no limit is left to the reading
        /// code, since this declaration gives it no special meaning.
        /// </summary>
        private static readonly RoyalProperty<int> _MaxTabSize = new RoyalProperty<int>(
            "MaxTabSize")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "Maximum Tab Size",
                SortOrder = 352,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 353, the last of the tab size run.
        /// </summary>
        private static readonly RoyalProperty<bool> _TabMultiLine = new RoyalProperty<bool>(
            "TabMultiLine")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Tab Multi-Line",
                SortOrder = 353,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 360; the label limits it to macOS.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowConnectionTypeInTabTooltip = new RoyalProperty<bool>(
            "ShowConnectionTypeInTabTooltip")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Show Connection Type in Tab Tooltip (macOS)",
                SortOrder = 360,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Opens the search-inclusion group at 400; only the URI option defaults to true, while
        /// description, folders, notes and favorites-only default to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _IncludeUriInTreeSearch = new RoyalProperty<bool>(
            "IncludeUriInTreeSearch")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Include URI in search",
                SortOrder = 400,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 410.
        /// </summary>
        private static readonly RoyalProperty<bool> _IncludeDescriptionInTreeSearch = new RoyalProperty<bool>(
            "IncludeDescriptionInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include Description in search",
                SortOrder = 410,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 420.
        /// </summary>
        private static readonly RoyalProperty<bool> _IncludeFoldersInTreeSearch = new RoyalProperty<bool>(
            "IncludeFoldersInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include Folders in search",
                SortOrder = 420,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 430.
        /// </summary>
        private static readonly RoyalProperty<bool> _IncludeNotesInTreeSearch = new RoyalProperty<bool>(
            "IncludeNotesInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include Notes in search",
                SortOrder = 430,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 435 fits between 430 and 440 without shifting others. This flag narrows the
        /// search rather than widening it, unlike the include options before it.
        /// </summary>
        private static readonly RoyalProperty<bool> _IncludeOnlyFavoritesInTreeSearch = new RoyalProperty<bool>(
            "IncludeOnlyFavoritesInTreeSearch")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Include only Favorites in search",
                SortOrder = 435,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 440.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTooltipsInTree = new RoyalProperty<bool>(
            "ShowTooltipsInTree")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tooltips in the Navigation tree",
                SortOrder = 440,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 450, independent of the tab coloring option.
        /// </summary>
        private static readonly RoyalProperty<bool> _ColorizeTree = new RoyalProperty<bool>(
            "ColorizeTree")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Use colors in the Navigation tree",
                SortOrder = 450,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 455 sits between 450 and 460; defaults to true.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowFavoriteIndicator = new RoyalProperty<bool>(
            "ShowFavoriteIndicator")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Shows an indicator for favorites",
                SortOrder = 455,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 460.
        /// </summary>
        private static readonly RoyalProperty<bool> _ForceTreeLines = new RoyalProperty<bool>(
            "ForceTreeLines")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Always show lines in the Navigation tree",
                SortOrder = 460,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 470; the list counterpart at 500 is a separate key.
        /// </summary>
        private static readonly RoyalProperty<bool> _TreePixelScrolling = new RoyalProperty<bool>(
            "TreePixelScrolling")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Enable Pixel-Scrolling in Navigation",
                SortOrder = 470,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A double defaulting to 9.0, while the macOS tree font size at 490 is an int defaulting
        /// to 0. The two keys have different types, so a value cannot move between them without
        /// conversion.
        /// </summary>
        private static readonly RoyalProperty<double> _TreeFontSize = new RoyalProperty<double>(
            "TreeFontSize")
            {
                DefaultValue = 9.0,
                Category = "User Interface",
                FriendlyName = "Font Size in Navigation Tree",
                SortOrder = 480,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 0, unlike the double 9.0 used for the other tree font size; the
        /// reading code decides what 0 means here.
        /// </summary>
        private static readonly RoyalProperty<int> _TreeFontSizeOSX = new RoyalProperty<int>(
            "TreeFontSizeOSX")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "Font Size in Navigation Tree on macOS",
                SortOrder = 490,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 495 fits between 490 and 500; defaults to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _TreeFontBold = new RoyalProperty<bool>(
            "TreeFontBold")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Render tree view items bold",
                SortOrder = 495,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to true at SortOrder 500, matching the tree's pixel scrolling default.
        /// </summary>
        private static readonly RoyalProperty<bool> _GridPixelScrolling = new RoyalProperty<bool>(
            "GridPixelScrolling")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Enable Pixel-Scrolling in Lists",
                SortOrder = 500,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// A double defaulting to 9.0 at SortOrder 510, the same type and default as the tree font
        /// size.
        /// </summary>
        private static readonly RoyalProperty<double> _GridFontSize = new RoyalProperty<double>(
            "GridFontSize")
            {
                DefaultValue = 9.0,
                Category = "User Interface",
                FriendlyName = "Font Size in Lists",
                SortOrder = 510,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Jumps to SortOrder 700 and defaults to false; the group from 700 to 730 covers windows
        /// and the document list.
        /// </summary>
        private static readonly RoyalProperty<bool> _ResizeWindowToSessionSize = new RoyalProperty<bool>(
            "ResizeWindowToSessionSize")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Resize Window To Session Size",
                SortOrder = 700,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// SortOrder 705 fits between 700 and 710; defaults to true, like the main tab bar option.
        /// </summary>
        private static readonly RoyalProperty<bool> _ShowTabBarInExternalWindows = new RoyalProperty<bool>(
            "ShowTabBarInExternalWindows")
            {
                DefaultValue = true,
                Category = "User Interface",
                FriendlyName = "Show Tab Bar in External Windows",
                SortOrder = 705,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int position defaulting to 0 at SortOrder 710.
        /// </summary>
        private static readonly RoyalProperty<int> _DocumentsListPosition = new RoyalProperty<int>(
            "DocumentsListPosition")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "Document List Position",
                SortOrder = 710,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Defaults to false at SortOrder 720.
        /// </summary>
        private static readonly RoyalProperty<bool> _AutoHideDocumentsList = new RoyalProperty<bool>(
            "AutoHideDocumentsList")
            {
                DefaultValue = false,
                Category = "User Interface",
                FriendlyName = "Auto Hide Document List",
                SortOrder = 720,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// An int defaulting to 0 at SortOrder 730, the last descriptor before the maps.
        /// </summary>
        private static readonly RoyalProperty<int> _ActiveSuperView = new RoyalProperty<int>(
            "ActiveSuperView")
            {
                DefaultValue = 0,
                Category = "User Interface",
                FriendlyName = "Active Super View",
                SortOrder = 730,

                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Maps each key to its descriptor, built when the type is initialized. It must stay after
        /// all the fields above, because static initializers run in textual order within this file
        /// and a field declared later would still be null when read here. The collection
        /// initializer calls Add for each pair, so a repeated key throws and stops the type from
        /// initializing. Dictionary does not promise any enumeration order, so display order should
        /// come from Category and SortOrder, not from the order written here.
        /// </summary>
        public static Dictionary<string, RoyalPropertyBase> LocalProperties
            = new Dictionary<string, RoyalPropertyBase>
                  {
                      {
                          "TrackNavigationSelectionInTabBar",
                          _TrackNavigationSelectionInTabBar
                          },
                      {
                          "TrackTabSelectionInNavigation",
                          _TrackTabSelectionInNavigation
                          },
                      {
                          "AutoFocus",
                          _AutoFocus
                          },
                      {
                          "ExternalWindowSelectDashboard",
                          _ExternalWindowSelectDashboard
                          },
                      {
                          "ConnectAllInFolderBehavior",
                          _ConnectAllInFolderBehavior
                          },
                      {
                          "MouseDoubleClickModeActive",
                          _MouseDoubleClickModeActive
                          },
                      {
                          "MouseDoubleClickModeInactive",
                          _MouseDoubleClickModeInactive
                          },
                      {
                          "MouseDoubleClickModeConnectionTabs",
                          _MouseDoubleClickModeConnectionTabs
                          },
                      {
                          "CloseTabActivationMode",
                          _CloseTabActivationMode
                          },
                      {
                          "DontCloseTabOnRemoteDisconnect",
                          _DontCloseTabOnRemoteDisconnect
                          },
                      {
                          "DisableExternalWindowDrag",
                          _DisableExternalWindowDrag
                          },
                      {
                          "MouseDoubleClickModeTasks",
                          _MouseDoubleClickModeTasks
                          },
                      {
                          "MouseDoubleClickModeCredentials",
                          _MouseDoubleClickModeCredentials
                          },
                      {
                          "AllowBackgroundConnect",
                          _AllowBackgroundConnect
                          },
                      {
                          "OverrideApplyMode",
                          _OverrideApplyMode
                          },
                      {
                          "PMStartListenerOnLaunch",
                          _PMStartListenerOnLaunch
                          },
                      {
                          "PMListenerPort",
                          _PMListenerPort
                          },
                      {
                          "PMAuthenticationTimeout",
                          _PMAuthenticationTimeout
                          },
                      {
                          "CustomFieldName1",
                          _CustomFieldName1
                          },
                      {
                          "CustomFieldName2",
                          _CustomFieldName2
                          },
                      {
                          "CustomFieldName3",
                          _CustomFieldName3
                          },
                      {
                          "CustomFieldName4",
                          _CustomFieldName4
                          },
                      {
                          "CustomFieldName5",
                          _CustomFieldName5
                          },
                      {
                          "CustomFieldName6",
                          _CustomFieldName6
                          },
                      {
                          "CustomFieldName7",
                          _CustomFieldName7
                          },
                      {
                          "CustomFieldName8",
                          _CustomFieldName8
                          },
                      {
                          "CustomFieldName9",
                          _CustomFieldName9
                          },
                      {
                          "CustomFieldName10",
                          _CustomFieldName10
                          },
                      {
                          "CustomFieldName11",
                          _CustomFieldName11
                          },
                      {
                          "CustomFieldName12",
                          _CustomFieldName12
                          },
                      {
                          "CustomFieldName13",
                          _CustomFieldName13
                          },
                      {
                          "CustomFieldName14",
                          _CustomFieldName14
                          },
                      {
                          "CustomFieldName15",
                          _CustomFieldName15
                          },
                      {
                          "CustomFieldName16",
                          _CustomFieldName16
                          },
                      {
                          "CustomFieldName17",
                          _CustomFieldName17
                          },
                      {
                          "CustomFieldName18",
                          _CustomFieldName18
                          },
                      {
                          "CustomFieldName19",
                          _CustomFieldName19
                          },
                      {
                          "CustomFieldName20",
                          _CustomFieldName20
                          },
                      {
                          "AutoStartDocumentMode",
                          _AutoStartDocumentMode
                          },
                      {
                          "AutoStartDocumentList",
                          _AutoStartDocumentList
                          },
                      {
                          "DoNotShowGettingStartedPageOnStartup",
                          _DoNotShowGettingStartedPageOnStartup
                          },
                      {
                          "DoNotCreateDashboardOnStartup",
                          _DoNotCreateDashboardOnStartup
                          },
                      {
                          "AutoBackupGen",
                          _AutoBackupGen
                          },
                      {
                          "AutoBackupPath",
                          _AutoBackupPath
                          },
                      {
                          "ConfirmClose",
                          _ConfirmClose
                          },
                      {
                          "CheckForUpdatesOnStartup",
                          _CheckForUpdatesOnStartup
                          },
                      {
                          "CheckForBetaUpdates",
                          _CheckForBetaUpdates
                          },
                      {
                          "CheckForServerUpdates",
                          _CheckForServerUpdates
                          },
                      {
                          "CheckForServerBetaUpdates",
                          _CheckForServerBetaUpdates
                          },
                      {
                          "CheckForPlugInUpdates",
                          _CheckForPlugInUpdates
                          },
                      {
                          "SoftwareMaintenanceCheckTimeStamp",
                          _SoftwareMaintenanceCheckTimeStamp
                          },
                      {
                          "AutoRemoveAdHocWhenDisconnected",
                          _AutoRemoveAdHocWhenDisconnected
                          },
                      {
                          "AdHocIdentifierEnabled",
                          _AdHocIdentifierEnabled
                          },
                      {
                          "AdHocIdentifierString",
                          _AdHocIdentifierString
                          },
                      {
                          "MinimizeToSysTray",
                          _MinimizeToSysTray
                          },
                      {
                          "DeepKeyboardHook",
                          _DeepKeyboardHook
                          },
                      {
                          "DeepKeyboardHookForExternalApps",
                          _DeepKeyboardHookForExternalApps
                          },
                      {
                          "WindowWidth",
                          _WindowWidth
                          },
                      {
                          "WindowHeight",
                          _WindowHeight
                          },
                      {
                          "PositionTop",
                          _PositionTop
                          },
                      {
                          "PositionLeft",
                          _PositionLeft
                          },
                      {
                          "WindowMaximized",
                          _WindowMaximized
                          },
                      {
                          "ScreenId",
                          _ScreenId
                          },
                      {
                          "PanelSlideInDelay",
                          _PanelSlideInDelay
                          },
                      {
                          "OverviewZoomLevelWin",
                          _OverviewZoomLevelWin
                          },
                      {
                          "OverviewZoomLevel",
                          _OverviewZoomLevel
                          },
                      {
                          "OverviewHidden",
                          _OverviewHidden
                          },
                      {
                          "SuperStartPageBehavior",
                          _SuperStartPageBehavior
                          },
                      {
                          "ShowWindowListAlphabetically",
                          _ShowWindowListAlphabetically
                          },
                      {
                          "KeePassPath",
                          _KeePassPath
                          },
                      {
                          "KeePassKeyFiles",
                          _KeePassKeyFiles
                          },
                      {
                          "ShowToolbar",
                          _ShowToolbar
                          },
                      {
                          "ShowRibbon",
                          _ShowRibbon
                          },
                      {
                          "UseExtendedFullScreen",
                          _UseExtendedFullScreen
                          },
                      {
                          "ColorScheme",
                          _ColorScheme
                          },
                      {
                          "SkinNameV3",
                          _SkinNameV3
                          },
                      {
                          "SkinName",
                          _SkinName
                          },
                      {
                          "CustomSecurityInterfaceLibrary",
                          _CustomSecurityInterfaceLibrary
                          },
                      {
                          "ToolbarLayoutV3",
                          _ToolbarLayoutV3
                          },
                      {
                          "ToolbarLayout",
                          _ToolbarLayout
                          },
                      {
                          "SuperStartPageLastVersion",
                          _SuperStartPageLastVersion
                          },
                      {
                          "SecureGatewayGridLayout",
                          _SecureGatewayGridLayout
                          },
                      {
                          "SecureGatewayGridKeepFilterAfterSelectionHasChanged",
                          _SecureGatewayGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "SecureGatewayGridAutomaticallyBestFitAllColumns",
                          _SecureGatewayGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "RibbonLayout",
                          _RibbonLayout
                          },
                      {
                          "ResetRibbon",
                          _ResetRibbon
                          },
                      {
                          "ResetQAT",
                          _ResetQAT
                          },
                      {
                          "ResetMRU",
                          _ResetMRU
                          },
                      {
                          "ResetLayout",
                          _ResetLayout
                          },
                      {
                          "ResetAll",
                          _ResetAll
                          },
                      {
                          "PropertiesGridExpandedCategoryList",
                          _PropertiesGridExpandedCategoryList
                          },
                      {
                          "MRUFolders",
                          _MRUFolders
                          },
                      {
                          "MRUFolderCount",
                          _MRUFolderCount
                          },
                      {
                          "MRUFiles",
                          _MRUFiles
                          },
                      {
                          "MRUFileCount",
                          _MRUFileCount
                          },
                      {
                          "MRUAdHoc",
                          _MRUAdHoc
                          },
                      {
                          "MRUAdHocCount",
                          _MRUAdHocCount
                          },
                      {
                          "ManagementEndpointGridLayout",
                          _ManagementEndpointGridLayout
                          },
                      {
                          "ManagementEndpointGridKeepFilterAfterSelectionHasChanged",
                          _ManagementEndpointGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "ManagementEndpointGridAutomaticallyBestFitAllColumns",
                          _ManagementEndpointGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "LastUsedAdHocType",
                          _LastUsedAdHocType
                          },
                      {
                          "KeySequenceTaskGridLayout",
                          _KeySequenceTaskGridLayout
                          },
                      {
                          "KeySequenceTaskGridKeepFilterAfterSelectionHasChanged",
                          _KeySequenceTaskGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "KeySequenceTaskGridAutomaticallyBestFitAllColumns",
                          _KeySequenceTaskGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "KeySequenceTaskContextGridLayout",
                          _KeySequenceTaskContextGridLayout
                          },
                      {
                          "KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged",
                          _KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "KeySequenceTaskContextGridAutomaticallyBestFitAllColumns",
                          _KeySequenceTaskContextGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "DockLayoutV4Items",
                          _DockLayoutV4Items
                          },
                      {
                          "DockLayoutV4",
                          _DockLayoutV4
                          },
                      {
                          "DockLayoutV3",
                          _DockLayoutV3
                          },
                      {
                          "DockLayout",
                          _DockLayout
                          },
                      {
                          "DetailsGridLayout",
                          _DetailsGridLayout
                          },
                      {
                          "DetailsGridKeepFilterAfterSelectionHasChanged",
                          _DetailsGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "DetailsGridIncludeItemsFromAllSubfolders",
                          _DetailsGridIncludeItemsFromAllSubfolders
                          },
                      {
                          "DetailsGridAutomaticallyBestFitAllColumns",
                          _DetailsGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "CredentialGridLayout",
                          _CredentialGridLayout
                          },
                      {
                          "CredentialGridKeepFilterAfterSelectionHasChanged",
                          _CredentialGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "CredentialGridAutomaticallyBestFitAllColumns",
                          _CredentialGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "CommonFields",
                          _CommonFields
                          },
                      {
                          "CommandTaskGridLayout",
                          _CommandTaskGridLayout
                          },
                      {
                          "CommandTaskGridKeepFilterAfterSelectionHasChanged",
                          _CommandTaskGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "CommandTaskGridAutomaticallyBestFitAllColumns",
                          _CommandTaskGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "CommandTaskContextGridLayout",
                          _CommandTaskContextGridLayout
                          },
                      {
                          "CommandTaskContextGridKeepFilterAfterSelectionHasChanged",
                          _CommandTaskContextGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "CommandTaskContextGridAutomaticallyBestFitAllColumns",
                          _CommandTaskContextGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "ApplicationVersionFromLastWrite",
                          _ApplicationVersionFromLastWrite
                          },
                      {
                          "ActiveTunnelsGridLayout",
                          _ActiveTunnelsGridLayout
                          },
                      {
                          "ActiveTunnelsGridKeepFilterAfterSelectionHasChanged",
                          _ActiveTunnelsGridKeepFilterAfterSelectionHasChanged
                          },
                      {
                          "ActiveTunnelsGridAutomaticallyBestFitAllColumns",
                          _ActiveTunnelsGridAutomaticallyBestFitAllColumns
                          },
                      {
                          "VersionToSkip",
                          _VersionToSkip
                          },
                      {
                          "LoggingLevel",
                          _LoggingLevel
                          },
                      {
                          "LoggingUseStandardLogging",
                          _LoggingUseStandardLogging
                          },
                      {
                          "LoggingLevelFile",
                          _LoggingLevelFile
                          },
                      {
                          "LoggingSaveToFileMode",
                          _LoggingSaveToFileMode
                          },
                      {
                          "LoggingSaveToFileThreshold",
                          _LoggingSaveToFileThreshold
                          },
                      {
                          "LoggingSaveToFileUnit",
                          _LoggingSaveToFileUnit
                          },
                      {
                          "LoggingCreateNewFileMode",
                          _LoggingCreateNewFileMode
                          },
                      {
                          "LoggingCreateNewFileThreshold",
                          _LoggingCreateNewFileThreshold
                          },
                      {
                          "LoggingCreateNewFileUnit",
                          _LoggingCreateNewFileUnit
                          },
                      {
                          "LoggingFilePath",
                          _LoggingFilePath
                          },
                      {
                          "LoggingFileName",
                          _LoggingFileName
                          },
                      {
                          "LoggingUseWindowsEventLog",
                          _LoggingUseWindowsEventLog
                          },
                      {
                          "LoggingLevelWindowsEventLog",
                          _LoggingLevelWindowsEventLog
                          },
                      {
                          "LoggingEventLogTemplate",
                          _LoggingEventLogTemplate
                          },
                      {
                          "LoggingUseConsoleLogging",
                          _LoggingUseConsoleLogging
                          },
                      {
                          "LoggingLevelConsole",
                          _LoggingLevelConsole
                          },
                      {
                          "LoggingConsoleLoggingUseColors",
                          _LoggingConsoleLoggingUseColors
                          },
                      {
                          "LoggingUseTraceFileLogging",
                          _LoggingUseTraceFileLogging
                          },
                      {
                          "LoggingLevelTraceFile",
                          _LoggingLevelTraceFile
                          },
                      {
                          "LoggingTraceFilePath",
                          _LoggingTraceFilePath
                          },
                      {
                          "LoggingTraceFileName",
                          _LoggingTraceFileName
                          },
                      {
                          "LoggingTraceFileOverrideOnStart",
                          _LoggingTraceFileOverrideOnStart
                          },
                      {
                          "DontShowTypingClipboardTextVeryLongWarning",
                          _DontShowTypingClipboardTextVeryLongWarning
                          },
                      {
                          "DontShowTaskContextHint",
                          _DontShowTaskContextHint
                          },
                      {
                          "DontShowTaskAssignmentHint",
                          _DontShowTaskAssignmentHint
                          },
                      {
                          "DontShowSharedDocumentCredentialWarning",
                          _DontShowSharedDocumentCredentialWarning
                          },
                      {
                          "DontShowSecureGatewayAssignmentHint",
                          _DontShowSecureGatewayAssignmentHint
                          },
                      {
                          "DontShowRDPConnectionFailMessage",
                          _DontShowRDPConnectionFailMessage
                          },
                      {
                          "DontShowPropertiesPaletteHint",
                          _DontShowPropertiesPaletteHint
                          },
                      {
                          "DontShowOverviewInfo",
                          _DontShowOverviewInfo
                          },
                      {
                          "DontShowOverviewDownloadInfo",
                          _DontShowOverviewDownloadInfo
                          },
                      {
                          "DontShowMoveObjectWarning",
                          _DontShowMoveObjectWarning
                          },
                      {
                          "DontShowMixedTypeBulkEditWarning",
                          _DontShowMixedTypeBulkEditWarning
                          },
                      {
                          "DontShowManagementEndpointAssignmentHint",
                          _DontShowManagementEndpointAssignmentHint
                          },
                      {
                          "DontShowKeepassMessage",
                          _DontShowKeepassMessage
                          },
                      {
                          "DontShowFolderActionWarning",
                          _DontShowFolderActionWarning
                          },
                      {
                          "DontShowFileConversionMessage",
                          _DontShowFileConversionMessage
                          },
                      {
                          "DontShowEncryptionInfo",
                          _DontShowEncryptionInfo
                          },
                      {
                          "DontShowDuplicateNameWarning",
                          _DontShowDuplicateNameWarning
                          },
                      {
                          "DontShowDashboardIntroduction",
                          _DontShowDashboardIntroduction
                          },
                      {
                          "DontShowCredentialAssignmentHint",
                          _DontShowCredentialAssignmentHint
                          },
                      {
                          "DontShowColorSettingInfo",
                          _DontShowColorSettingInfo
                          },
                      {
                          "DontShowClearLogWarning",
                          _DontShowClearLogWarning
                          },
                      {
                          "DontShowActiveTunnelsHint",
                          _DontShowActiveTunnelsHint
                          },
                      {
                          "DontShowActivateForTypingClipboardWarning",
                          _DontShowActivateForTypingClipboardWarning
                          },
                      {
                          "DontShowActivateForScreenshotWarning",
                          _DontShowActivateForScreenshotWarning
                          },
                      {
                          "DontShowDocumentModifiedNotification",
                          _DontShowDocumentModifiedNotification
                          },
                      {
                          "DontShowRestoreConnectionsDialog",
                          _DontShowRestoreConnectionsDialog
                          },
                      {
                          "DontShowMajorUpgradeNotification",
                          _DontShowMajorUpgradeNotification
                          },
                      {
                          "DontShowMaintenanceExtensionNotification",
                          _DontShowMaintenanceExtensionNotification
                          },
                      {
                          "PasswordGeneratorLength",
                          _PasswordGeneratorLength
                          },
                      {
                          "PasswordGeneratorIncludeUpperCaseLetters",
                          _PasswordGeneratorIncludeUpperCaseLetters
                          },
                      {
                          "PasswordGeneratorIncludeSymbols",
                          _PasswordGeneratorIncludeSymbols
                          },
                      {
                          "PasswordGeneratorIncludeDigits",
                          _PasswordGeneratorIncludeDigits
                          },
                      {
                          "PasswordGeneratorAvoidAmbiguousCharacters",
                          _PasswordGeneratorAvoidAmbiguousCharacters
                          },
                      {
                          "PlugInAssignmentWin",
                          _PlugInAssignmentWin
                          },
                      {
                          "PlugInAssignmentOSX",
                          _PlugInAssignmentOSX
                          },
                      {
                          "HiddenObjectTypes",
                          _HiddenObjectTypes
                          },
                      {
                          "ProxyEnabled",
                          _ProxyEnabled
                          },
                      {
                          "ProxyServer",
                          _ProxyServer
                          },
                      {
                          "ProxyPort",
                          _ProxyPort
                          },
                      {
                          "ProxyUsername",
                          _ProxyUsername
                          },
                      {
                          "ProxyPassword",
                          _ProxyPassword
                          },
                      {
                          "ScreenshotFolder",
                          _ScreenshotFolder
                          },
                      {
                          "ScreenshotMaxSize",
                          _ScreenshotMaxSize
                          },
                      {
                          "ShowNavigationTreeSearch",
                          _ShowNavigationTreeSearch
                          },
                      {
                          "ShowTaskTreeSearch",
                          _ShowTaskTreeSearch
                          },
                      {
                          "ShowCredentialTreeSearch",
                          _ShowCredentialTreeSearch
                          },
                      {
                          "ShowTodoItemsTreeSearch",
                          _ShowTodoItemsTreeSearch
                          },
                      {
                          "SortDefaultCriteria",
                          _SortDefaultCriteria
                          },
                      {
                          "TabScanInterval",
                          _TabScanInterval
                          },
                      {
                          "ErrorReportingName",
                          _ErrorReportingName
                          },
                      {
                          "ErrorReportingEmail",
                          _ErrorReportingEmail
                          },
                      {
                          "UIThemeMac",
                          _UIThemeMac
                          },
                      {
                          "SkinMaskColor2",
                          _SkinMaskColor2
                          },
                      {
                          "SkinMaskColor1",
                          _SkinMaskColor1
                          },
                      {
                          "SkinFormGlowColor",
                          _SkinFormGlowColor
                          },
                      {
                          "CredentialPickerMode",
                          _CredentialPickerMode
                          },
                      {
                          "ShowDescriptionInWindowTitle",
                          _ShowDescriptionInWindowTitle
                          },
                      {
                          "ShowParentFolderNameInWindowTitle",
                          _ShowParentFolderNameInWindowTitle
                          },
                      {
                          "ShowTooltipsInForms",
                          _ShowTooltipsInForms
                          },
                      {
                          "AllowAnimations",
                          _AllowAnimations
                          },
                      {
                          "ShowStatusBar",
                          _ShowStatusBar
                          },
                      {
                          "DisableDisplayScalingOnHighDpiSettings",
                          _DisableDisplayScalingOnHighDpiSettings
                          },
                      {
                          "AllowFormGlass",
                          _AllowFormGlass
                          },
                      {
                          "TwoLetterISOLanguageName",
                          _TwoLetterISOLanguageName
                          },
                      {
                          "ActiveTabBold",
                          _ActiveTabBold
                          },
                      {
                          "ShowTaskbarThumbnails",
                          _ShowTaskbarThumbnails
                          },
                      {
                          "ShowTabBar",
                          _ShowTabBar
                          },
                      {
                          "ColorizeTab",
                          _ColorizeTab
                          },
                      {
                          "ColorizeConnection",
                          _ColorizeConnection
                          },
                      {
                          "ConnectionBorderPadding",
                          _ConnectionBorderPadding
                          },
                      {
                          "TabSizeMode",
                          _TabSizeMode
                          },
                      {
                          "MaxTabSize",
                          _MaxTabSize
                          },
                      {
                          "TabMultiLine",
                          _TabMultiLine
                          },
                      {
                          "ShowConnectionTypeInTabTooltip",
                          _ShowConnectionTypeInTabTooltip
                          },
                      {
                          "IncludeUriInTreeSearch",
                          _IncludeUriInTreeSearch
                          },
                      {
                          "IncludeDescriptionInTreeSearch",
                          _IncludeDescriptionInTreeSearch
                          },
                      {
                          "IncludeFoldersInTreeSearch",
                          _IncludeFoldersInTreeSearch
                          },
                      {
                          "IncludeNotesInTreeSearch",
                          _IncludeNotesInTreeSearch
                          },
                      {
                          "IncludeOnlyFavoritesInTreeSearch",
                          _IncludeOnlyFavoritesInTreeSearch
                          },
                      {
                          "ShowTooltipsInTree",
                          _ShowTooltipsInTree
                          },
                      {
                          "ColorizeTree",
                          _ColorizeTree
                          },
                      {
                          "ShowFavoriteIndicator",
                          _ShowFavoriteIndicator
                          },
                      {
                          "ForceTreeLines",
                          _ForceTreeLines
                          },
                      {
                          "TreePixelScrolling",
                          _TreePixelScrolling
                          },
                      {
                          "TreeFontSize",
                          _TreeFontSize
                          },
                      {
                          "TreeFontSizeOSX",
                          _TreeFontSizeOSX
                          },
                      {
                          "TreeFontBold",
                          _TreeFontBold
                          },
                      {
                          "GridPixelScrolling",
                          _GridPixelScrolling
                          },
                      {
                          "GridFontSize",
                          _GridFontSize
                          },
                      {
                          "ResizeWindowToSessionSize",
                          _ResizeWindowToSessionSize
                          },
                      {
                          "ShowTabBarInExternalWindows",
                          _ShowTabBarInExternalWindows
                          },
                      {
                          "DocumentsListPosition",
                          _DocumentsListPosition
                          },
                      {
                          "AutoHideDocumentsList",
                          _AutoHideDocumentsList
                          },
                      {
                          "ActiveSuperView",
                          _ActiveSuperView
                          }
                  };

        /// <summary>
        /// Holds only the proxy password, under the same key it has in LocalProperties. Both maps
        /// refer to the same static descriptor rather than separate copies, so anything set on it
        /// is seen through either map.
        /// </summary>
        public static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties
            = new Dictionary<string, RoyalPasswordProperty>
                  {
                      {
                          "ProxyPassword",
                          _ProxyPassword
                          }
                  };


        #endregion // RoyalType Properties

        #endregion // Properties
    }
}
