/*
 * Exposes application settings as typed properties (bool, int, double, string, string array and
 * RoyalStore.SortArgument), each a thin wrapper that reads through GetPropertyValue and writes
 * through SetPropertyValue. Each wrapper uses the underscore-prefixed descriptor of the same name,
 * so none of them keeps a value in a field of its own. InitializeProperties builds the property
 * maps for the class: it runs the base initialization, copies RoyalBase's general and password
 * maps, and overlays this class's local entries on them. It caches each merged map the first time
 * and then publishes it as the registered set. Where a local entry shares a key with a base entry,
 * the local one replaces it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;



namespace TaltaBex
{
    public partial class RoyalApplicationSetting : RoyalBase
    {




        #region database properties

        #region LoggingLevelTraceFile


        /// <summary>
        /// Every property in this region follows this shape: the getter passes its descriptor (here
        /// _LoggingLevelTraceFile) to GetPropertyValue and the setter passes the same descriptor
        /// plus the new value to SetPropertyValue, so reading and writing always go through the
        /// shared base machinery rather than a local field.
        /// </summary>
        public int LoggingLevelTraceFile
        {
            // No cast appears, so GetPropertyValue must yield, for this descriptor, a value
            // implicitly convertible to int; changing the descriptor's type changes what this line
            // compiles against.
            get { return this.GetPropertyValue(_LoggingLevelTraceFile); }
            // The setter does no range or validation check of its own; any int, including zero or
            // a negative number, is passed on unchanged.
            set { this.SetPropertyValue(_LoggingLevelTraceFile, value); }
        }

        #endregion


        #region LoggingTraceFilePath


        /// <summary>
        /// The trace file path and file name are held as two separate strings; these accessors do
        /// not join them, trim them or test that the path exists.
        /// </summary>
        public string LoggingTraceFilePath
        {
            get { return this.GetPropertyValue(_LoggingTraceFilePath); }
            set { this.SetPropertyValue(_LoggingTraceFilePath, value); }
        }

        #endregion


        #region LoggingTraceFileName


        public string LoggingTraceFileName
        {
            get { return this.GetPropertyValue(_LoggingTraceFileName); }
            set { this.SetPropertyValue(_LoggingTraceFileName, value); }
        }

        #endregion


        #region LoggingTraceFileOverrideOnStart


        /// <summary>
        /// Plain bool flag; like the others it has its own descriptor, so setting it leaves the
        /// trace path and name settings untouched.
        /// </summary>
        public bool LoggingTraceFileOverrideOnStart
        {
            get { return this.GetPropertyValue(_LoggingTraceFileOverrideOnStart); }
            set { this.SetPropertyValue(_LoggingTraceFileOverrideOnStart, value); }
        }

        #endregion


        #region DontShowTypingClipboardTextVeryLongWarning


        /// <summary>
        /// The run of DontShow… properties starting here are all bool flags with identical
        /// pass-through accessors; each has its own descriptor, so setting one changes none of the
        /// others.
        /// </summary>
        public bool DontShowTypingClipboardTextVeryLongWarning
        {
            get { return this.GetPropertyValue(_DontShowTypingClipboardTextVeryLongWarning); }
            set { this.SetPropertyValue(_DontShowTypingClipboardTextVeryLongWarning, value); }
        }

        #endregion


        #region DontShowTaskContextHint


        public bool DontShowTaskContextHint
        {
            get { return this.GetPropertyValue(_DontShowTaskContextHint); }
            set { this.SetPropertyValue(_DontShowTaskContextHint, value); }
        }

        #endregion


        #region DontShowTaskAssignmentHint


        public bool DontShowTaskAssignmentHint
        {
            get { return this.GetPropertyValue(_DontShowTaskAssignmentHint); }
            set { this.SetPropertyValue(_DontShowTaskAssignmentHint, value); }
        }

        #endregion


        #region DontShowSharedDocumentCredentialWarning


        /// <summary>
        /// Same pass-through as its neighbours; the bool value is stored as given, with no link to
        /// any credential data.
        /// </summary>
        public bool DontShowSharedDocumentCredentialWarning
        {
            get { return this.GetPropertyValue(_DontShowSharedDocumentCredentialWarning); }
            set { this.SetPropertyValue(_DontShowSharedDocumentCredentialWarning, value); }
        }

        #endregion


        #region DontShowSecureGatewayAssignmentHint


        public bool DontShowSecureGatewayAssignmentHint
        {
            get { return this.GetPropertyValue(_DontShowSecureGatewayAssignmentHint); }
            set { this.SetPropertyValue(_DontShowSecureGatewayAssignmentHint, value); }
        }

        #endregion


        #region DontShowRDPConnectionFailMessage


        /// <summary>
        /// Bool flag; the getter returns whatever SetPropertyValue last received for
        /// _DontShowRDPConnectionFailMessage, as resolved by GetPropertyValue.
        /// </summary>
        public bool DontShowRDPConnectionFailMessage
        {
            get { return this.GetPropertyValue(_DontShowRDPConnectionFailMessage); }
            set { this.SetPropertyValue(_DontShowRDPConnectionFailMessage, value); }
        }

        #endregion


        #region DontShowPropertiesPaletteHint


        public bool DontShowPropertiesPaletteHint
        {
            get { return this.GetPropertyValue(_DontShowPropertiesPaletteHint); }
            set { this.SetPropertyValue(_DontShowPropertiesPaletteHint, value); }
        }

        #endregion


        #region DontShowOverviewInfo


        public bool DontShowOverviewInfo
        {
            get { return this.GetPropertyValue(_DontShowOverviewInfo); }
            set { this.SetPropertyValue(_DontShowOverviewInfo, value); }
        }

        #endregion


        #region DontShowOverviewDownloadInfo


        public bool DontShowOverviewDownloadInfo
        {
            get { return this.GetPropertyValue(_DontShowOverviewDownloadInfo); }
            set { this.SetPropertyValue(_DontShowOverviewDownloadInfo, value); }
        }

        #endregion


        #region DontShowMoveObjectWarning


        public bool DontShowMoveObjectWarning
        {
            get { return this.GetPropertyValue(_DontShowMoveObjectWarning); }
            set { this.SetPropertyValue(_DontShowMoveObjectWarning, value); }
        }

        #endregion


        #region DontShowMixedTypeBulkEditWarning


        public bool DontShowMixedTypeBulkEditWarning
        {
            get { return this.GetPropertyValue(_DontShowMixedTypeBulkEditWarning); }
            set { this.SetPropertyValue(_DontShowMixedTypeBulkEditWarning, value); }
        }

        #endregion


        #region DontShowManagementEndpointAssignmentHint


        public bool DontShowManagementEndpointAssignmentHint
        {
            get { return this.GetPropertyValue(_DontShowManagementEndpointAssignmentHint); }
            set { this.SetPropertyValue(_DontShowManagementEndpointAssignmentHint, value); }
        }

        #endregion


        #region DontShowKeepassMessage


        public bool DontShowKeepassMessage
        {
            get { return this.GetPropertyValue(_DontShowKeepassMessage); }
            set { this.SetPropertyValue(_DontShowKeepassMessage, value); }
        }

        #endregion


        #region DontShowFolderActionWarning


        public bool DontShowFolderActionWarning
        {
            get { return this.GetPropertyValue(_DontShowFolderActionWarning); }
            set { this.SetPropertyValue(_DontShowFolderActionWarning, value); }
        }

        #endregion


        #region DontShowFileConversionMessage


        public bool DontShowFileConversionMessage
        {
            get { return this.GetPropertyValue(_DontShowFileConversionMessage); }
            set { this.SetPropertyValue(_DontShowFileConversionMessage, value); }
        }

        #endregion


        #region DontShowEncryptionInfo


        public bool DontShowEncryptionInfo
        {
            get { return this.GetPropertyValue(_DontShowEncryptionInfo); }
            set { this.SetPropertyValue(_DontShowEncryptionInfo, value); }
        }

        #endregion


        #region DontShowDuplicateNameWarning


        public bool DontShowDuplicateNameWarning
        {
            get { return this.GetPropertyValue(_DontShowDuplicateNameWarning); }
            set { this.SetPropertyValue(_DontShowDuplicateNameWarning, value); }
        }

        #endregion


        #region DontShowDashboardIntroduction


        public bool DontShowDashboardIntroduction
        {
            get { return this.GetPropertyValue(_DontShowDashboardIntroduction); }
            set { this.SetPropertyValue(_DontShowDashboardIntroduction, value); }
        }

        #endregion


        #region DontShowCredentialAssignmentHint


        public bool DontShowCredentialAssignmentHint
        {
            get { return this.GetPropertyValue(_DontShowCredentialAssignmentHint); }
            set { this.SetPropertyValue(_DontShowCredentialAssignmentHint, value); }
        }

        #endregion


        #region DontShowColorSettingInfo


        public bool DontShowColorSettingInfo
        {
            get { return this.GetPropertyValue(_DontShowColorSettingInfo); }
            set { this.SetPropertyValue(_DontShowColorSettingInfo, value); }
        }

        #endregion


        #region DontShowClearLogWarning


        public bool DontShowClearLogWarning
        {
            get { return this.GetPropertyValue(_DontShowClearLogWarning); }
            set { this.SetPropertyValue(_DontShowClearLogWarning, value); }
        }

        #endregion


        #region DontShowActiveTunnelsHint


        public bool DontShowActiveTunnelsHint
        {
            get { return this.GetPropertyValue(_DontShowActiveTunnelsHint); }
            set { this.SetPropertyValue(_DontShowActiveTunnelsHint, value); }
        }

        #endregion


        #region DontShowActivateForTypingClipboardWarning


        public bool DontShowActivateForTypingClipboardWarning
        {
            get { return this.GetPropertyValue(_DontShowActivateForTypingClipboardWarning); }
            set { this.SetPropertyValue(_DontShowActivateForTypingClipboardWarning, value); }
        }

        #endregion


        #region DontShowActivateForScreenshotWarning


        public bool DontShowActivateForScreenshotWarning
        {
            get { return this.GetPropertyValue(_DontShowActivateForScreenshotWarning); }
            set { this.SetPropertyValue(_DontShowActivateForScreenshotWarning, value); }
        }

        #endregion


        #region DontShowDocumentModifiedNotification


        /// <summary>
        /// Another independent bool flag under its own descriptor; nothing in these accessors
        /// groups the notification flags together.
        /// </summary>
        public bool DontShowDocumentModifiedNotification
        {
            get { return this.GetPropertyValue(_DontShowDocumentModifiedNotification); }
            set { this.SetPropertyValue(_DontShowDocumentModifiedNotification, value); }
        }

        #endregion


        #region DontShowRestoreConnectionsDialog


        public bool DontShowRestoreConnectionsDialog
        {
            get { return this.GetPropertyValue(_DontShowRestoreConnectionsDialog); }
            set { this.SetPropertyValue(_DontShowRestoreConnectionsDialog, value); }
        }

        #endregion


        #region DontShowMajorUpgradeNotification


        public bool DontShowMajorUpgradeNotification
        {
            get { return this.GetPropertyValue(_DontShowMajorUpgradeNotification); }
            set { this.SetPropertyValue(_DontShowMajorUpgradeNotification, value); }
        }

        #endregion


        #region DontShowMaintenanceExtensionNotification


        public bool DontShowMaintenanceExtensionNotification
        {
            get { return this.GetPropertyValue(_DontShowMaintenanceExtensionNotification); }
            set { this.SetPropertyValue(_DontShowMaintenanceExtensionNotification, value); }
        }

        #endregion


        #region PasswordGeneratorLength


        /// <summary>
        /// Stored as a plain int with no bounds applied here, so a length of zero or a negative
        /// number passes through the setter unchanged.
        /// </summary>
        public int PasswordGeneratorLength
        {
            get { return this.GetPropertyValue(_PasswordGeneratorLength); }
            set { this.SetPropertyValue(_PasswordGeneratorLength, value); }
        }

        #endregion


        #region PasswordGeneratorIncludeUpperCaseLetters


        /// <summary>
        /// The four character-class options that start here are independent bools under separate
        /// descriptors; these accessors neither reject nor derive any combination of them.
        /// </summary>
        public bool PasswordGeneratorIncludeUpperCaseLetters
        {
            get { return this.GetPropertyValue(_PasswordGeneratorIncludeUpperCaseLetters); }
            set { this.SetPropertyValue(_PasswordGeneratorIncludeUpperCaseLetters, value); }
        }

        #endregion


        #region PasswordGeneratorIncludeSymbols


        public bool PasswordGeneratorIncludeSymbols
        {
            get { return this.GetPropertyValue(_PasswordGeneratorIncludeSymbols); }
            set { this.SetPropertyValue(_PasswordGeneratorIncludeSymbols, value); }
        }

        #endregion


        #region PasswordGeneratorIncludeDigits


        public bool PasswordGeneratorIncludeDigits
        {
            get { return this.GetPropertyValue(_PasswordGeneratorIncludeDigits); }
            set { this.SetPropertyValue(_PasswordGeneratorIncludeDigits, value); }
        }

        #endregion


        #region PasswordGeneratorAvoidAmbiguousCharacters


        /// <summary>
        /// Bool option kept apart from the character-class flags above; setting it changes only its
        /// own descriptor's value.
        /// </summary>
        public bool PasswordGeneratorAvoidAmbiguousCharacters
        {
            get { return this.GetPropertyValue(_PasswordGeneratorAvoidAmbiguousCharacters); }
            set { this.SetPropertyValue(_PasswordGeneratorAvoidAmbiguousCharacters, value); }
        }

        #endregion


        #region PlugInAssignmentWin


        /// <summary>
        /// Windows and OSX plug-in assignments are held as two separate string arrays, each under
        /// its own descriptor.
        /// </summary>
        public string[] PlugInAssignmentWin
        {
            // The getter hands back whatever array GetPropertyValue yields for
            // _PlugInAssignmentWin; this accessor adds no copy of its own.
            get { return this.GetPropertyValue(_PlugInAssignmentWin); }
            set { this.SetPropertyValue(_PlugInAssignmentWin, value); }
        }

        #endregion


        #region PlugInAssignmentOSX


        /// <summary>
        /// Same string array pass-through as the Windows list, under the _PlugInAssignmentOSX
        /// descriptor.
        /// </summary>
        public string[] PlugInAssignmentOSX
        {
            get { return this.GetPropertyValue(_PlugInAssignmentOSX); }
            set { this.SetPropertyValue(_PlugInAssignmentOSX, value); }
        }

        #endregion


        #region HiddenObjectTypes


        /// <summary>
        /// String array setting; a null or empty array is passed to SetPropertyValue as given, with
        /// no check in the setter.
        /// </summary>
        public string[] HiddenObjectTypes
        {
            get { return this.GetPropertyValue(_HiddenObjectTypes); }
            set { this.SetPropertyValue(_HiddenObjectTypes, value); }
        }

        #endregion


        #region ProxyEnabled


        /// <summary>
        /// The proxy switch is stored separately from the server, port and credential settings that
        /// follow; the accessors do not tie them together or clear them when the flag changes.
        /// </summary>
        public bool ProxyEnabled
        {
            get { return this.GetPropertyValue(_ProxyEnabled); }
            set { this.SetPropertyValue(_ProxyEnabled, value); }
        }

        #endregion


        #region ProxyServer


        public string ProxyServer
        {
            get { return this.GetPropertyValue(_ProxyServer); }
            set { this.SetPropertyValue(_ProxyServer, value); }
        }

        #endregion


        #region ProxyPort


        /// <summary>
        /// Port is a plain int, passed through without a range check in this setter.
        /// </summary>
        public int ProxyPort
        {
            get { return this.GetPropertyValue(_ProxyPort); }
            set { this.SetPropertyValue(_ProxyPort, value); }
        }

        #endregion


        #region ProxyUsername


        public string ProxyUsername
        {
            get { return this.GetPropertyValue(_ProxyUsername); }
            set { this.SetPropertyValue(_ProxyUsername, value); }
        }

        #endregion


        #region ProxyPassword


        /// <summary>
        /// Uses the same accessor pair as the other string settings; whether _ProxyPassword also
        /// appears in the password maps merged in InitializeProperties depends on the contents of
        /// LocalPasswordProperties.
        /// </summary>
        public string ProxyPassword
        {
            get { return this.GetPropertyValue(_ProxyPassword); }
            set { this.SetPropertyValue(_ProxyPassword, value); }
        }

        #endregion


        #region ScreenshotFolder


        /// <summary>
        /// Folder path as a string; these accessors do not create, normalise or check the folder.
        /// </summary>
        public string ScreenshotFolder
        {
            get { return this.GetPropertyValue(_ScreenshotFolder); }
            set { this.SetPropertyValue(_ScreenshotFolder, value); }
        }

        #endregion


        #region ScreenshotMaxSize


        /// <summary>
        /// Int size value passed through unchanged; any unit or limit is not applied in this
        /// accessor.
        /// </summary>
        public int ScreenshotMaxSize
        {
            get { return this.GetPropertyValue(_ScreenshotMaxSize); }
            set { this.SetPropertyValue(_ScreenshotMaxSize, value); }
        }

        #endregion


        #region ShowNavigationTreeSearch


        /// <summary>
        /// The four Show…TreeSearch flags starting here are separate bools, one per tree, each
        /// under its own descriptor.
        /// </summary>
        public bool ShowNavigationTreeSearch
        {
            get { return this.GetPropertyValue(_ShowNavigationTreeSearch); }
            set { this.SetPropertyValue(_ShowNavigationTreeSearch, value); }
        }

        #endregion


        #region ShowTaskTreeSearch


        public bool ShowTaskTreeSearch
        {
            get { return this.GetPropertyValue(_ShowTaskTreeSearch); }
            set { this.SetPropertyValue(_ShowTaskTreeSearch, value); }
        }

        #endregion


        #region ShowCredentialTreeSearch


        public bool ShowCredentialTreeSearch
        {
            get { return this.GetPropertyValue(_ShowCredentialTreeSearch); }
            set { this.SetPropertyValue(_ShowCredentialTreeSearch, value); }
        }

        #endregion


        #region ShowTodoItemsTreeSearch


        public bool ShowTodoItemsTreeSearch
        {
            get { return this.GetPropertyValue(_ShowTodoItemsTreeSearch); }
            set { this.SetPropertyValue(_ShowTodoItemsTreeSearch, value); }
        }

        #endregion


        #region SortDefaultCriteria


        /// <summary>
        /// The only setting in this region typed as RoyalStore.SortArgument; its value goes through
        /// the same GetPropertyValue and SetPropertyValue pair as the primitive settings.
        /// </summary>
        public RoyalStore.SortArgument SortDefaultCriteria
        {
            get { return this.GetPropertyValue(_SortDefaultCriteria); }
            set { this.SetPropertyValue(_SortDefaultCriteria, value); }
        }

        #endregion


        #region TabScanInterval


        /// <summary>
        /// Interval stored as an int with no bounds applied here; zero or a negative value reaches
        /// SetPropertyValue as given.
        /// </summary>
        public int TabScanInterval
        {
            get { return this.GetPropertyValue(_TabScanInterval); }
            set { this.SetPropertyValue(_TabScanInterval, value); }
        }

        #endregion


        #region ErrorReportingName


        public string ErrorReportingName
        {
            get { return this.GetPropertyValue(_ErrorReportingName); }
            set { this.SetPropertyValue(_ErrorReportingName, value); }
        }

        #endregion


        #region ErrorReportingEmail


        /// <summary>
        /// The address is kept as a plain string; no format check happens in this setter.
        /// </summary>
        public string ErrorReportingEmail
        {
            get { return this.GetPropertyValue(_ErrorReportingEmail); }
            set { this.SetPropertyValue(_ErrorReportingEmail, value); }
        }

        #endregion


        #region UIThemeMac


        /// <summary>
        /// Theme is an int, so the accessors accept any number; the mapping from number to theme is
        /// not defined here.
        /// </summary>
        public int UIThemeMac
        {
            get { return this.GetPropertyValue(_UIThemeMac); }
            set { this.SetPropertyValue(_UIThemeMac, value); }
        }

        #endregion


        #region SkinMaskColor2


        /// <summary>
        /// The skin colours are held as strings and are not parsed here; SkinMaskColor2 is declared
        /// before SkinMaskColor1, which does not matter because each accessor uses its own
        /// descriptor.
        /// </summary>
        public string SkinMaskColor2
        {
            get { return this.GetPropertyValue(_SkinMaskColor2); }
            set { this.SetPropertyValue(_SkinMaskColor2, value); }
        }

        #endregion


        #region SkinMaskColor1


        public string SkinMaskColor1
        {
            get { return this.GetPropertyValue(_SkinMaskColor1); }
            set { this.SetPropertyValue(_SkinMaskColor1, value); }
        }

        #endregion


        #region SkinFormGlowColor


        public string SkinFormGlowColor
        {
            get { return this.GetPropertyValue(_SkinFormGlowColor); }
            set { this.SetPropertyValue(_SkinFormGlowColor, value); }
        }

        #endregion


        #region CredentialPickerMode


        /// <summary>
        /// Mode is a plain int; the set of valid values is not checked in this setter.
        /// </summary>
        public int CredentialPickerMode
        {
            get { return this.GetPropertyValue(_CredentialPickerMode); }
            set { this.SetPropertyValue(_CredentialPickerMode, value); }
        }

        #endregion


        #region ShowDescriptionInWindowTitle


        public bool ShowDescriptionInWindowTitle
        {
            get { return this.GetPropertyValue(_ShowDescriptionInWindowTitle); }
            set { this.SetPropertyValue(_ShowDescriptionInWindowTitle, value); }
        }

        #endregion


        #region ShowParentFolderNameInWindowTitle


        public bool ShowParentFolderNameInWindowTitle
        {
            get { return this.GetPropertyValue(_ShowParentFolderNameInWindowTitle); }
            set { this.SetPropertyValue(_ShowParentFolderNameInWindowTitle, value); }
        }

        #endregion


        #region ShowTooltipsInForms


        public bool ShowTooltipsInForms
        {
            get { return this.GetPropertyValue(_ShowTooltipsInForms); }
            set { this.SetPropertyValue(_ShowTooltipsInForms, value); }
        }

        #endregion


        #region AllowAnimations


        public bool AllowAnimations
        {
            get { return this.GetPropertyValue(_AllowAnimations); }
            set { this.SetPropertyValue(_AllowAnimations, value); }
        }

        #endregion


        #region ShowStatusBar


        public bool ShowStatusBar
        {
            get { return this.GetPropertyValue(_ShowStatusBar); }
            set { this.SetPropertyValue(_ShowStatusBar, value); }
        }

        #endregion


        #region DisableDisplayScalingOnHighDpiSettings


        public bool DisableDisplayScalingOnHighDpiSettings
        {
            get { return this.GetPropertyValue(_DisableDisplayScalingOnHighDpiSettings); }
            set { this.SetPropertyValue(_DisableDisplayScalingOnHighDpiSettings, value); }
        }

        #endregion


        #region AllowFormGlass


        /// <summary>
        /// Typed as int rather than bool, so this setting can hold more than two states; the setter
        /// forwards any int unchanged.
        /// </summary>
        public int AllowFormGlass
        {
            get { return this.GetPropertyValue(_AllowFormGlass); }
            set { this.SetPropertyValue(_AllowFormGlass, value); }
        }

        #endregion


        #region TwoLetterISOLanguageName


        /// <summary>
        /// String setting named after ISO 639-1 two-letter codes; the setter does not check the
        /// length or the letters of the value.
        /// </summary>
        public string TwoLetterISOLanguageName
        {
            get { return this.GetPropertyValue(_TwoLetterISOLanguageName); }
            set { this.SetPropertyValue(_TwoLetterISOLanguageName, value); }
        }

        #endregion


        #region ActiveTabBold


        public bool ActiveTabBold
        {
            get { return this.GetPropertyValue(_ActiveTabBold); }
            set { this.SetPropertyValue(_ActiveTabBold, value); }
        }

        #endregion


        #region ShowTaskbarThumbnails


        public bool ShowTaskbarThumbnails
        {
            get { return this.GetPropertyValue(_ShowTaskbarThumbnails); }
            set { this.SetPropertyValue(_ShowTaskbarThumbnails, value); }
        }

        #endregion


        #region ShowTabBar


        public bool ShowTabBar
        {
            get { return this.GetPropertyValue(_ShowTabBar); }
            set { this.SetPropertyValue(_ShowTabBar, value); }
        }

        #endregion


        #region ColorizeTab


        public bool ColorizeTab
        {
            get { return this.GetPropertyValue(_ColorizeTab); }
            set { this.SetPropertyValue(_ColorizeTab, value); }
        }

        #endregion


        #region ColorizeConnection


        public bool ColorizeConnection
        {
            get { return this.GetPropertyValue(_ColorizeConnection); }
            set { this.SetPropertyValue(_ColorizeConnection, value); }
        }

        #endregion


        #region ConnectionBorderPadding


        /// <summary>
        /// Padding is an int with no bounds applied here.
        /// </summary>
        public int ConnectionBorderPadding
        {
            get { return this.GetPropertyValue(_ConnectionBorderPadding); }
            set { this.SetPropertyValue(_ConnectionBorderPadding, value); }
        }

        #endregion


        #region TabSizeMode


        /// <summary>
        /// Tab size mode and maximum tab size are separate ints; these accessors do not relate one
        /// to the other.
        /// </summary>
        public int TabSizeMode
        {
            get { return this.GetPropertyValue(_TabSizeMode); }
            set { this.SetPropertyValue(_TabSizeMode, value); }
        }

        #endregion


        #region MaxTabSize


        public int MaxTabSize
        {
            get { return this.GetPropertyValue(_MaxTabSize); }
            set { this.SetPropertyValue(_MaxTabSize, value); }
        }

        #endregion


        #region TabMultiLine


        public bool TabMultiLine
        {
            get { return this.GetPropertyValue(_TabMultiLine); }
            set { this.SetPropertyValue(_TabMultiLine, value); }
        }

        #endregion


        #region ShowConnectionTypeInTabTooltip


        public bool ShowConnectionTypeInTabTooltip
        {
            get { return this.GetPropertyValue(_ShowConnectionTypeInTabTooltip); }
            set { this.SetPropertyValue(_ShowConnectionTypeInTabTooltip, value); }
        }

        #endregion


        #region IncludeUriInTreeSearch


        /// <summary>
        /// The Include…InTreeSearch flags starting here are independent bools; these accessors do
        /// not combine them.
        /// </summary>
        public bool IncludeUriInTreeSearch
        {
            get { return this.GetPropertyValue(_IncludeUriInTreeSearch); }
            set { this.SetPropertyValue(_IncludeUriInTreeSearch, value); }
        }

        #endregion


        #region IncludeDescriptionInTreeSearch


        public bool IncludeDescriptionInTreeSearch
        {
            get { return this.GetPropertyValue(_IncludeDescriptionInTreeSearch); }
            set { this.SetPropertyValue(_IncludeDescriptionInTreeSearch, value); }
        }

        #endregion


        #region IncludeFoldersInTreeSearch


        public bool IncludeFoldersInTreeSearch
        {
            get { return this.GetPropertyValue(_IncludeFoldersInTreeSearch); }
            set { this.SetPropertyValue(_IncludeFoldersInTreeSearch, value); }
        }

        #endregion


        #region IncludeNotesInTreeSearch


        public bool IncludeNotesInTreeSearch
        {
            get { return this.GetPropertyValue(_IncludeNotesInTreeSearch); }
            set { this.SetPropertyValue(_IncludeNotesInTreeSearch, value); }
        }

        #endregion


        #region IncludeOnlyFavoritesInTreeSearch


        /// <summary>
        /// Separate bool from the other search flags; setting it does not change any of them.
        /// </summary>
        public bool IncludeOnlyFavoritesInTreeSearch
        {
            get { return this.GetPropertyValue(_IncludeOnlyFavoritesInTreeSearch); }
            set { this.SetPropertyValue(_IncludeOnlyFavoritesInTreeSearch, value); }
        }

        #endregion


        #region ShowTooltipsInTree


        public bool ShowTooltipsInTree
        {
            get { return this.GetPropertyValue(_ShowTooltipsInTree); }
            set { this.SetPropertyValue(_ShowTooltipsInTree, value); }
        }

        #endregion


        #region ColorizeTree


        public bool ColorizeTree
        {
            get { return this.GetPropertyValue(_ColorizeTree); }
            set { this.SetPropertyValue(_ColorizeTree, value); }
        }

        #endregion


        #region ShowFavoriteIndicator


        public bool ShowFavoriteIndicator
        {
            get { return this.GetPropertyValue(_ShowFavoriteIndicator); }
            set { this.SetPropertyValue(_ShowFavoriteIndicator, value); }
        }

        #endregion


        #region ForceTreeLines


        public bool ForceTreeLines
        {
            get { return this.GetPropertyValue(_ForceTreeLines); }
            set { this.SetPropertyValue(_ForceTreeLines, value); }
        }

        #endregion


        #region TreePixelScrolling


        public bool TreePixelScrolling
        {
            get { return this.GetPropertyValue(_TreePixelScrolling); }
            set { this.SetPropertyValue(_TreePixelScrolling, value); }
        }

        #endregion


        #region TreeFontSize


        /// <summary>
        /// TreeFontSize is a double while TreeFontSizeOSX is an int, so a fractional size such as
        /// 9.5 can be held only by this property; the OSX setter only accepts whole numbers.
        /// </summary>
        public double TreeFontSize
        {
            get { return this.GetPropertyValue(_TreeFontSize); }
            set { this.SetPropertyValue(_TreeFontSize, value); }
        }

        #endregion


        #region TreeFontSizeOSX


        /// <summary>
        /// Int font size; a fractional value has to be rounded or truncated by the caller before it
        /// can be assigned here.
        /// </summary>
        public int TreeFontSizeOSX
        {
            get { return this.GetPropertyValue(_TreeFontSizeOSX); }
            set { this.SetPropertyValue(_TreeFontSizeOSX, value); }
        }

        #endregion


        #region TreeFontBold


        public bool TreeFontBold
        {
            get { return this.GetPropertyValue(_TreeFontBold); }
            set { this.SetPropertyValue(_TreeFontBold, value); }
        }

        #endregion


        #region GridPixelScrolling


        public bool GridPixelScrolling
        {
            get { return this.GetPropertyValue(_GridPixelScrolling); }
            set { this.SetPropertyValue(_GridPixelScrolling, value); }
        }

        #endregion


        #region GridFontSize


        /// <summary>
        /// Double like TreeFontSize, so fractional grid font sizes are held as given.
        /// </summary>
        public double GridFontSize
        {
            get { return this.GetPropertyValue(_GridFontSize); }
            set { this.SetPropertyValue(_GridFontSize, value); }
        }

        #endregion


        #region ResizeWindowToSessionSize




        public bool ResizeWindowToSessionSize
        {
            get { return this.GetPropertyValue(_ResizeWindowToSessionSize); }
            set { this.SetPropertyValue(_ResizeWindowToSessionSize, value); }
        }

        #endregion


        #region ShowTabBarInExternalWindows




        public bool ShowTabBarInExternalWindows
        {
            get { return this.GetPropertyValue(_ShowTabBarInExternalWindows); }
            set { this.SetPropertyValue(_ShowTabBarInExternalWindows, value); }
        }

        #endregion


        #region DocumentsListPosition


        /// <summary>
        /// Position is an int; the setter accepts any value, and its meaning is not defined here.
        /// </summary>
        public int DocumentsListPosition
        {
            get { return this.GetPropertyValue(_DocumentsListPosition); }
            set { this.SetPropertyValue(_DocumentsListPosition, value); }
        }

        #endregion


        #region AutoHideDocumentsList


        public bool AutoHideDocumentsList
        {
            get { return this.GetPropertyValue(_AutoHideDocumentsList); }
            set { this.SetPropertyValue(_AutoHideDocumentsList, value); }
        }

        #endregion


        #region ActiveSuperView




        /// <summary>
        /// Int setting passed straight through like the other int settings.
        /// </summary>
        public int ActiveSuperView
        {
            get { return this.GetPropertyValue(_ActiveSuperView); }
            set { this.SetPropertyValue(_ActiveSuperView, value); }
        }

        #endregion


        #endregion



        /// <summary>
        /// Extends the base initialization. It builds this class's merged general and password
        /// property maps once, caches them in AllProperties and PasswordProperties, and sets
        /// RegisteredProperties and RegisteredPasswordProperties to point at them on every call.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs the base initialization first; any value it assigns to RegisteredProperties or
            // RegisteredPasswordProperties is replaced further down in this method.
            base.InitializeProperties();
            // The merge runs only while AllProperties is null. After the first build the cached
            // map is reused, so entries added to LocalProperties later are not picked up by later
            // calls.
            if (AllProperties == null)
            {
                // Starts from a copy of RoyalBase.AllProperties, so the overlay below never
                // modifies the base map. The copy uses the default case-sensitive string key
                // comparison, and the constructor throws if the source map is null.
                Dictionary<string, RoyalPropertyBase> allProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);


                // ToList takes a snapshot of LocalProperties before the loop, so the loop iterates
                // over that list rather than the live map.
                foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                {
                    // Indexer assignment replaces an existing key instead of throwing as Add
                    // would. For example, if both RoyalBase.AllProperties and LocalProperties hold
                    // "Name", the merged map keeps the local entry.
                    allProperties[property.Key] = property.Value;
                }
                // Assigned only after the merge loop finishes, so AllProperties becomes non-null,
                // and stops later rebuilds, only once it holds the complete map.
                AllProperties = allProperties;
            }
            // Runs on every call, even when the cached map is reused, so the registered set always
            // points at the merged map.
            RegisteredProperties = AllProperties;

            // Same build-once scheme for password properties, cached separately from the general
            // map.
            if (PasswordProperties == null)
            {
                // Copies RoyalBase.PasswordProperties so the local overlay does not change the
                // base password map; a null source makes this constructor throw.
                Dictionary<string, RoyalPasswordProperty> passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);


                foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                {
                    // A local password entry whose key already exists in the base map replaces the
                    // base entry, as in the general merge above.
                    passwordProperties[property.Key] = property.Value;
                }
                PasswordProperties = passwordProperties;
            }
            // Set on every call, like RegisteredProperties, pointing at the cached merged password
            // map.
            RegisteredPasswordProperties = PasswordProperties;


        }

        
    }
}
