/*
 * Exposes each application setting as a typed property whose getter reads through
 * GetPropertyValue<T> and whose setter writes through SetPropertyValue, using that setting's own
 * underscore-prefixed key field for both calls. The only state these members touch is whatever
 * those two calls share. No accessor keeps a backing field of its own, and none validates, clamps,
 * converts or reads or writes any other key. So related settings, such as an array and its count
 * or layout strings that differ only by a V3 or V4 suffix, are stored and changed independently.
 * Callers can get and set in any order, because the accessors themselves impose none.
 */
namespace TaltaBex {
	#region using directives

	using System;

	#endregion using directives

	public partial class RoyalApplicationSetting : RoyalBase {

		#region CustomFieldName10

		/// <summary>
		/// Reads and writes the _CustomFieldName10 key as a String. Each numbered custom-field-name
		/// property from 10 to 20 uses a distinct key, so assigning one never changes another.
		/// </summary>
		public String CustomFieldName10 {
			// The type argument must match the property type, because the getter returns the
			// call's result directly with no cast or conversion.
			get { return GetPropertyValue<String>(_CustomFieldName10); }
			// The assigned value goes to SetPropertyValue untouched, including null or an empty
			// string; nothing here trims or checks it.
			set { SetPropertyValue(_CustomFieldName10, value); }
		} // CustomFieldName10

		#endregion CustomFieldName10

		#region CustomFieldName11

		/// <summary>
		/// Same shape as CustomFieldName10. From one accessor to the next, only the key field and
		/// the type argument change.
		/// </summary>
		public String CustomFieldName11 {
			get { return GetPropertyValue<String>(_CustomFieldName11); }
			set { SetPropertyValue(_CustomFieldName11, value); }
		} // CustomFieldName11

		#endregion CustomFieldName11

		#region CustomFieldName12

		public String CustomFieldName12 {
			get { return GetPropertyValue<String>(_CustomFieldName12); }
			set { SetPropertyValue(_CustomFieldName12, value); }
		} // CustomFieldName12

		#endregion CustomFieldName12

		#region CustomFieldName13

		public String CustomFieldName13 {
			get { return GetPropertyValue<String>(_CustomFieldName13); }
			set { SetPropertyValue(_CustomFieldName13, value); }
		} // CustomFieldName13

		#endregion CustomFieldName13

		#region CustomFieldName14

		/// <summary>
		/// Like the other numbered names, it is written only when the setter is called, so reading
		/// it never stores anything.
		/// </summary>
		public String CustomFieldName14 {
			get { return GetPropertyValue<String>(_CustomFieldName14); }
			set { SetPropertyValue(_CustomFieldName14, value); }
		} // CustomFieldName14

		#endregion CustomFieldName14

		#region CustomFieldName15

		public String CustomFieldName15 {
			get { return GetPropertyValue<String>(_CustomFieldName15); }
			set { SetPropertyValue(_CustomFieldName15, value); }
		} // CustomFieldName15

		#endregion CustomFieldName15

		#region CustomFieldName16

		public String CustomFieldName16 {
			get { return GetPropertyValue<String>(_CustomFieldName16); }
			set { SetPropertyValue(_CustomFieldName16, value); }
		} // CustomFieldName16

		#endregion CustomFieldName16

		#region CustomFieldName17

		/// <summary>
		/// A copy-paste slip between neighbouring accessors, such as passing _CustomFieldName16
		/// here, would make two properties share one key. Check the key matches the name when
		/// editing this run.
		/// </summary>
		public String CustomFieldName17 {
			get { return GetPropertyValue<String>(_CustomFieldName17); }
			set { SetPropertyValue(_CustomFieldName17, value); }
		} // CustomFieldName17

		#endregion CustomFieldName17

		#region CustomFieldName18

		public String CustomFieldName18 {
			get { return GetPropertyValue<String>(_CustomFieldName18); }
			set { SetPropertyValue(_CustomFieldName18, value); }
		} // CustomFieldName18

		#endregion CustomFieldName18

		#region CustomFieldName19

		public String CustomFieldName19 {
			get { return GetPropertyValue<String>(_CustomFieldName19); }
			set { SetPropertyValue(_CustomFieldName19, value); }
		} // CustomFieldName19

		#endregion CustomFieldName19

		#region CustomFieldName20

		/// <summary>
		/// Last accessor in the numbered custom-field-name run. Adding a number means adding its
		/// key field and a property that passes that key to both calls.
		/// </summary>
		public String CustomFieldName20 {
			get { return GetPropertyValue<String>(_CustomFieldName20); }
			set { SetPropertyValue(_CustomFieldName20, value); }
		} // CustomFieldName20

		#endregion CustomFieldName20

		#region AutoStartDocumentMode

		/// <summary>
		/// An Int32 mode stored as a plain number. No enum or range check sits between the caller
		/// and SetPropertyValue, so any Int32, including a negative one, reaches the store.
		/// </summary>
		public Int32 AutoStartDocumentMode {
			get { return GetPropertyValue<Int32>(_AutoStartDocumentMode); }
			set { SetPropertyValue(_AutoStartDocumentMode, value); }
		} // AutoStartDocumentMode

		#endregion AutoStartDocumentMode

		#region AutoStartDocumentList

		/// <summary>
		/// The getter hands back whatever array GetPropertyValue returns. Changing elements of that
		/// array in place never calls SetPropertyValue, so assign a whole array through the setter
		/// to record a change.
		/// </summary>
		public String[] AutoStartDocumentList {
			get { return GetPropertyValue<String[]>(_AutoStartDocumentList); }
			// A null array passes straight through, just like any other reference.
			set { SetPropertyValue(_AutoStartDocumentList, value); }
		} // AutoStartDocumentList

		#endregion AutoStartDocumentList

		#region DoNotShowGettingStartedPageOnStartup

		/// <summary>
		/// A plain Boolean under its own key. The getter returns the stored flag as is, with no
		/// inversion for the negative wording of the name.
		/// </summary>
		public Boolean DoNotShowGettingStartedPageOnStartup {
			get { return GetPropertyValue<Boolean>(_DoNotShowGettingStartedPageOnStartup); }
			set { SetPropertyValue(_DoNotShowGettingStartedPageOnStartup, value); }
		} // DoNotShowGettingStartedPageOnStartup

		#endregion DoNotShowGettingStartedPageOnStartup

		#region DoNotCreateDashboardOnStartup

		/// <summary>
		/// Independent of DoNotShowGettingStartedPageOnStartup. Setting one flag leaves the other's
		/// key untouched.
		/// </summary>
		public Boolean DoNotCreateDashboardOnStartup {
			get { return GetPropertyValue<Boolean>(_DoNotCreateDashboardOnStartup); }
			set { SetPropertyValue(_DoNotCreateDashboardOnStartup, value); }
		} // DoNotCreateDashboardOnStartup

		#endregion DoNotCreateDashboardOnStartup

		#region SoftwareMaintenanceCheckTimeStamp

		/// <summary>
		/// The DateTime passes through unchanged. No conversion to local or universal time happens
		/// here, so the Kind of the assigned value is whatever the caller supplied.
		/// </summary>
		public DateTime SoftwareMaintenanceCheckTimeStamp {
			get { return GetPropertyValue<DateTime>(_SoftwareMaintenanceCheckTimeStamp); }
			set { SetPropertyValue(_SoftwareMaintenanceCheckTimeStamp, value); }
		} // SoftwareMaintenanceCheckTimeStamp

		#endregion SoftwareMaintenanceCheckTimeStamp

		#region AutoBackupGen

		/// <summary>
		/// An Int32 with no lower or upper bound enforced here; zero and negative values are stored
		/// like any other.
		/// </summary>
		public Int32 AutoBackupGen {
			get { return GetPropertyValue<Int32>(_AutoBackupGen); }
			set { SetPropertyValue(_AutoBackupGen, value); }
		} // AutoBackupGen

		#endregion AutoBackupGen

		#region AutoBackupPath

		/// <summary>
		/// Kept under a separate key from AutoBackupGen. Changing the path does not alter the
		/// stored number, and the reverse holds too.
		/// </summary>
		public String AutoBackupPath {
			get { return GetPropertyValue<String>(_AutoBackupPath); }
			set { SetPropertyValue(_AutoBackupPath, value); }
		} // AutoBackupPath

		#endregion AutoBackupPath

		#region ConfirmClose

		/// <summary>
		/// A Boolean under _ConfirmClose; nothing else in these accessors reads it.
		/// </summary>
		public Boolean ConfirmClose {
			get { return GetPropertyValue<Boolean>(_ConfirmClose); }
			set { SetPropertyValue(_ConfirmClose, value); }
		} // ConfirmClose

		#endregion ConfirmClose

		#region CheckForUpdatesOnStartup

		/// <summary>
		/// One of several update-check flags, each with its own key. Turning this off does not
		/// switch off CheckForBetaUpdates, CheckForServerUpdates or CheckForPlugInUpdates.
		/// </summary>
		public Boolean CheckForUpdatesOnStartup {
			get { return GetPropertyValue<Boolean>(_CheckForUpdatesOnStartup); }
			set { SetPropertyValue(_CheckForUpdatesOnStartup, value); }
		} // CheckForUpdatesOnStartup

		#endregion CheckForUpdatesOnStartup

		#region CheckForBetaUpdates

		/// <summary>
		/// Stored independently of CheckForUpdatesOnStartup, so true here with false there is a
		/// combination these accessors allow.
		/// </summary>
		public Boolean CheckForBetaUpdates {
			get { return GetPropertyValue<Boolean>(_CheckForBetaUpdates); }
			set { SetPropertyValue(_CheckForBetaUpdates, value); }
		} // CheckForBetaUpdates

		#endregion CheckForBetaUpdates

		#region CheckForServerUpdates

		public Boolean CheckForServerUpdates {
			get { return GetPropertyValue<Boolean>(_CheckForServerUpdates); }
			set { SetPropertyValue(_CheckForServerUpdates, value); }
		} // CheckForServerUpdates

		#endregion CheckForServerUpdates

		#region CheckForServerBetaUpdates

		/// <summary>
		/// As with the client pair, this flag and CheckForServerUpdates are separate keys with no
		/// link enforced between them.
		/// </summary>
		public Boolean CheckForServerBetaUpdates {
			get { return GetPropertyValue<Boolean>(_CheckForServerBetaUpdates); }
			set { SetPropertyValue(_CheckForServerBetaUpdates, value); }
		} // CheckForServerBetaUpdates

		#endregion CheckForServerBetaUpdates

		#region CheckForPlugInUpdates

		public Boolean CheckForPlugInUpdates {
			get { return GetPropertyValue<Boolean>(_CheckForPlugInUpdates); }
			set { SetPropertyValue(_CheckForPlugInUpdates, value); }
		} // CheckForPlugInUpdates

		#endregion CheckForPlugInUpdates

		#region AutoRemoveAdHocWhenDisconnected

		/// <summary>
		/// A Boolean flag. Nothing in this accessor acts on a disconnection; it only reads and
		/// writes the stored value.
		/// </summary>
		public Boolean AutoRemoveAdHocWhenDisconnected {
			get { return GetPropertyValue<Boolean>(_AutoRemoveAdHocWhenDisconnected); }
			set { SetPropertyValue(_AutoRemoveAdHocWhenDisconnected, value); }
		} // AutoRemoveAdHocWhenDisconnected

		#endregion AutoRemoveAdHocWhenDisconnected

		#region AdHocIdentifierEnabled

		/// <summary>
		/// Kept apart from AdHocIdentifierString. Setting this to false leaves the stored string as
		/// it was.
		/// </summary>
		public Boolean AdHocIdentifierEnabled {
			get { return GetPropertyValue<Boolean>(_AdHocIdentifierEnabled); }
			set { SetPropertyValue(_AdHocIdentifierEnabled, value); }
		} // AdHocIdentifierEnabled

		#endregion AdHocIdentifierEnabled

		#region AdHocIdentifierString

		/// <summary>
		/// A String passed through as given; null and empty strings are not replaced with a default
		/// here.
		/// </summary>
		public String AdHocIdentifierString {
			get { return GetPropertyValue<String>(_AdHocIdentifierString); }
			set { SetPropertyValue(_AdHocIdentifierString, value); }
		} // AdHocIdentifierString

		#endregion AdHocIdentifierString

		#region MinimizeToSysTray

		/// <summary>
		/// A plain Boolean under _MinimizeToSysTray.
		/// </summary>
		public Boolean MinimizeToSysTray {
			get { return GetPropertyValue<Boolean>(_MinimizeToSysTray); }
			set { SetPropertyValue(_MinimizeToSysTray, value); }
		} // MinimizeToSysTray

		#endregion MinimizeToSysTray

		#region DeepKeyboardHook

		/// <summary>
		/// DeepKeyboardHook and DeepKeyboardHookForExternalApps are separate keys. Setting this one
		/// does not set the external-apps flag.
		/// </summary>
		public Boolean DeepKeyboardHook {
			get { return GetPropertyValue<Boolean>(_DeepKeyboardHook); }
			set { SetPropertyValue(_DeepKeyboardHook, value); }
		} // DeepKeyboardHook

		#endregion DeepKeyboardHook

		#region DeepKeyboardHookForExternalApps

		public Boolean DeepKeyboardHookForExternalApps {
			get { return GetPropertyValue<Boolean>(_DeepKeyboardHookForExternalApps); }
			set { SetPropertyValue(_DeepKeyboardHookForExternalApps, value); }
		} // DeepKeyboardHookForExternalApps

		#endregion DeepKeyboardHookForExternalApps

		#region WindowWidth

		/// <summary>
		/// Window width and height are written by two separate setter calls. Assigning 1024 here
		/// and 768 to WindowHeight makes one call with _WindowWidth and then one with
		/// _WindowHeight, and no single call stores them as a pair.
		/// </summary>
		public Int32 WindowWidth {
			get { return GetPropertyValue<Int32>(_WindowWidth); }
			set { SetPropertyValue(_WindowWidth, value); }
		} // WindowWidth

		#endregion WindowWidth

		#region WindowHeight

		/// <summary>
		/// An Int32 with no minimum enforced, so zero or a negative height reaches the store
		/// unchanged.
		/// </summary>
		public Int32 WindowHeight {
			get { return GetPropertyValue<Int32>(_WindowHeight); }
			set { SetPropertyValue(_WindowHeight, value); }
		} // WindowHeight

		#endregion WindowHeight

		#region PositionTop

		/// <summary>
		/// Int32 allows negative positions, such as -1920, and nothing here rejects or clamps them.
		/// </summary>
		public Int32 PositionTop {
			get { return GetPropertyValue<Int32>(_PositionTop); }
			set { SetPropertyValue(_PositionTop, value); }
		} // PositionTop

		#endregion PositionTop

		#region PositionLeft

		/// <summary>
		/// Written separately from PositionTop, so a position change made through these accessors
		/// takes two setter calls.
		/// </summary>
		public Int32 PositionLeft {
			get { return GetPropertyValue<Int32>(_PositionLeft); }
			set { SetPropertyValue(_PositionLeft, value); }
		} // PositionLeft

		#endregion PositionLeft

		#region WindowMaximized

		/// <summary>
		/// Stored separately from the size and position values. Setting it true does not overwrite
		/// WindowWidth, WindowHeight, PositionTop or PositionLeft.
		/// </summary>
		public Boolean WindowMaximized {
			get { return GetPropertyValue<Boolean>(_WindowMaximized); }
			set { SetPropertyValue(_WindowMaximized, value); }
		} // WindowMaximized

		#endregion WindowMaximized

		#region ScreenId

		/// <summary>
		/// An Int32 passed through as is; nothing here checks it against any list of screens.
		/// </summary>
		public Int32 ScreenId {
			get { return GetPropertyValue<Int32>(_ScreenId); }
			set { SetPropertyValue(_ScreenId, value); }
		} // ScreenId

		#endregion ScreenId

		#region PanelSlideInDelay

		/// <summary>
		/// An Int32 with no unit or range attached in this code; whatever number is assigned is
		/// stored.
		/// </summary>
		public Int32 PanelSlideInDelay {
			get { return GetPropertyValue<Int32>(_PanelSlideInDelay); }
			set { SetPropertyValue(_PanelSlideInDelay, value); }
		} // PanelSlideInDelay

		#endregion PanelSlideInDelay

		#region OverviewZoomLevelWin

		/// <summary>
		/// An Int32 under its own key, separate from the Double OverviewZoomLevel. Neither setter
		/// converts or copies into the other.
		/// </summary>
		public Int32 OverviewZoomLevelWin {
			get { return GetPropertyValue<Int32>(_OverviewZoomLevelWin); }
			set { SetPropertyValue(_OverviewZoomLevelWin, value); }
		} // OverviewZoomLevelWin

		#endregion OverviewZoomLevelWin

		#region OverviewZoomLevel

		/// <summary>
		/// A Double passes through unchecked, so values such as 1.5, zero, NaN or infinity all
		/// reach SetPropertyValue.
		/// </summary>
		public Double OverviewZoomLevel {
			get { return GetPropertyValue<Double>(_OverviewZoomLevel); }
			set { SetPropertyValue(_OverviewZoomLevel, value); }
		} // OverviewZoomLevel

		#endregion OverviewZoomLevel

		#region OverviewHidden

		/// <summary>
		/// A Boolean under _OverviewHidden, independent of both zoom values.
		/// </summary>
		public Boolean OverviewHidden {
			get { return GetPropertyValue<Boolean>(_OverviewHidden); }
			set { SetPropertyValue(_OverviewHidden, value); }
		} // OverviewHidden

		#endregion OverviewHidden

		#region SuperStartPageBehavior

		/// <summary>
		/// An Int32 behaviour code stored as a raw number, with no enum mapping in this accessor.
		/// </summary>
		public Int32 SuperStartPageBehavior {
			get { return GetPropertyValue<Int32>(_SuperStartPageBehavior); }
			set { SetPropertyValue(_SuperStartPageBehavior, value); }
		} // SuperStartPageBehavior

		#endregion SuperStartPageBehavior

		#region ShowWindowListAlphabetically

		/// <summary>
		/// A plain Boolean flag under _ShowWindowListAlphabetically.
		/// </summary>
		public Boolean ShowWindowListAlphabetically {
			get { return GetPropertyValue<Boolean>(_ShowWindowListAlphabetically); }
			set { SetPropertyValue(_ShowWindowListAlphabetically, value); }
		} // ShowWindowListAlphabetically

		#endregion ShowWindowListAlphabetically

		#region KeePassPath

		/// <summary>
		/// A path string stored as given. This accessor does not check that the path exists or
		/// normalise it.
		/// </summary>
		public String KeePassPath {
			get { return GetPropertyValue<String>(_KeePassPath); }
			set { SetPropertyValue(_KeePassPath, value); }
		} // KeePassPath

		#endregion KeePassPath

		#region KeePassKeyFiles

		/// <summary>
		/// Array-valued like AutoStartDocumentList. Edit by assigning a new array, because changing
		/// elements in place does not go through the setter.
		/// </summary>
		public String[] KeePassKeyFiles {
			get { return GetPropertyValue<String[]>(_KeePassKeyFiles); }
			set { SetPropertyValue(_KeePassKeyFiles, value); }
		} // KeePassKeyFiles

		#endregion KeePassKeyFiles

		#region ShowToolbar

		/// <summary>
		/// ShowToolbar and ShowRibbon are independent Booleans, so both true or both false is
		/// possible through these accessors.
		/// </summary>
		public Boolean ShowToolbar {
			get { return GetPropertyValue<Boolean>(_ShowToolbar); }
			set { SetPropertyValue(_ShowToolbar, value); }
		} // ShowToolbar

		#endregion ShowToolbar

		#region ShowRibbon

		public Boolean ShowRibbon {
			get { return GetPropertyValue<Boolean>(_ShowRibbon); }
			set { SetPropertyValue(_ShowRibbon, value); }
		} // ShowRibbon

		#endregion ShowRibbon

		#region UseExtendedFullScreen

		public Boolean UseExtendedFullScreen {
			get { return GetPropertyValue<Boolean>(_UseExtendedFullScreen); }
			set { SetPropertyValue(_UseExtendedFullScreen, value); }
		} // UseExtendedFullScreen

		#endregion UseExtendedFullScreen

		#region ColorScheme

		/// <summary>
		/// An Int32 scheme number with no range check here.
		/// </summary>
		public Int32 ColorScheme {
			get { return GetPropertyValue<Int32>(_ColorScheme); }
			set { SetPropertyValue(_ColorScheme, value); }
		} // ColorScheme

		#endregion ColorScheme

		#region SkinNameV3

		/// <summary>
		/// SkinNameV3 and SkinName use different keys. Writing one leaves the other's stored value
		/// unchanged, and no fallback from one to the other happens in these getters.
		/// </summary>
		public String SkinNameV3 {
			get { return GetPropertyValue<String>(_SkinNameV3); }
			set { SetPropertyValue(_SkinNameV3, value); }
		} // SkinNameV3

		#endregion SkinNameV3

		#region SkinName

		public String SkinName {
			get { return GetPropertyValue<String>(_SkinName); }
			set { SetPropertyValue(_SkinName, value); }
		} // SkinName

		#endregion SkinName

		#region CustomSecurityInterfaceLibrary

		/// <summary>
		/// Only the library name string is stored here; this accessor loads nothing.
		/// </summary>
		public String CustomSecurityInterfaceLibrary {
			get { return GetPropertyValue<String>(_CustomSecurityInterfaceLibrary); }
			set { SetPropertyValue(_CustomSecurityInterfaceLibrary, value); }
		} // CustomSecurityInterfaceLibrary

		#endregion CustomSecurityInterfaceLibrary

		#region ToolbarLayoutV3

		/// <summary>
		/// ToolbarLayoutV3 and ToolbarLayout are separate keys with no conversion between them,
		/// like the skin pair.
		/// </summary>
		public String ToolbarLayoutV3 {
			get { return GetPropertyValue<String>(_ToolbarLayoutV3); }
			set { SetPropertyValue(_ToolbarLayoutV3, value); }
		} // ToolbarLayoutV3

		#endregion ToolbarLayoutV3

		#region ToolbarLayout

		public String ToolbarLayout {
			get { return GetPropertyValue<String>(_ToolbarLayout); }
			set { SetPropertyValue(_ToolbarLayout, value); }
		} // ToolbarLayout

		#endregion ToolbarLayout

		#region SuperStartPageLastVersion

		/// <summary>
		/// An Int32 stored as assigned. It has no link to ApplicationVersionFromLastWrite, which is
		/// a String under another key.
		/// </summary>
		public Int32 SuperStartPageLastVersion {
			get { return GetPropertyValue<Int32>(_SuperStartPageLastVersion); }
			set { SetPropertyValue(_SuperStartPageLastVersion, value); }
		} // SuperStartPageLastVersion

		#endregion SuperStartPageLastVersion

		#region SecureGatewayGridLayout

		/// <summary>
		/// Begins a trio of grid settings: a layout string, a keep-filter flag and a best-fit flag.
		/// Several other grids repeat this trio, each with its own three keys.
		/// </summary>
		public String SecureGatewayGridLayout {
			get { return GetPropertyValue<String>(_SecureGatewayGridLayout); }
			set { SetPropertyValue(_SecureGatewayGridLayout, value); }
		} // SecureGatewayGridLayout

		#endregion SecureGatewayGridLayout

		#region SecureGatewayGridKeepFilterAfterSelectionHasChanged

		/// <summary>
		/// Applies only to the secure gateway grid. The matching flags for the other grids are
		/// separate keys.
		/// </summary>
		public Boolean SecureGatewayGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_SecureGatewayGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_SecureGatewayGridKeepFilterAfterSelectionHasChanged, value); }
		} // SecureGatewayGridKeepFilterAfterSelectionHasChanged

		#endregion SecureGatewayGridKeepFilterAfterSelectionHasChanged

		#region SecureGatewayGridAutomaticallyBestFitAllColumns

		/// <summary>
		/// Independent of SecureGatewayGridLayout. Changing this flag does not rewrite the stored
		/// layout string.
		/// </summary>
		public Boolean SecureGatewayGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_SecureGatewayGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_SecureGatewayGridAutomaticallyBestFitAllColumns, value); }
		} // SecureGatewayGridAutomaticallyBestFitAllColumns

		#endregion SecureGatewayGridAutomaticallyBestFitAllColumns

		#region RibbonLayout

		/// <summary>
		/// A layout string under _RibbonLayout, separate from ToolbarLayout and the V3 toolbar
		/// layout.
		/// </summary>
		public String RibbonLayout {
			get { return GetPropertyValue<String>(_RibbonLayout); }
			set { SetPropertyValue(_RibbonLayout, value); }
		} // RibbonLayout

		#endregion RibbonLayout

		#region ResetRibbon

		/// <summary>
		/// The reset flags are separate Booleans. Setting ResetAll true does not set ResetRibbon,
		/// ResetQAT, ResetMRU or ResetLayout in these accessors.
		/// </summary>
		public Boolean ResetRibbon {
			get { return GetPropertyValue<Boolean>(_ResetRibbon); }
			set { SetPropertyValue(_ResetRibbon, value); }
		} // ResetRibbon

		#endregion ResetRibbon

		#region ResetQAT

		public Boolean ResetQAT {
			get { return GetPropertyValue<Boolean>(_ResetQAT); }
			set { SetPropertyValue(_ResetQAT, value); }
		} // ResetQAT

		#endregion ResetQAT

		#region ResetMRU

		/// <summary>
		/// Setting this flag does not clear MRUFolders, MRUFiles or MRUAdHoc. Those arrays change
		/// only through their own setters.
		/// </summary>
		public Boolean ResetMRU {
			get { return GetPropertyValue<Boolean>(_ResetMRU); }
			set { SetPropertyValue(_ResetMRU, value); }
		} // ResetMRU

		#endregion ResetMRU

		#region ResetLayout

		public Boolean ResetLayout {
			get { return GetPropertyValue<Boolean>(_ResetLayout); }
			set { SetPropertyValue(_ResetLayout, value); }
		} // ResetLayout

		#endregion ResetLayout

		#region ResetAll

		/// <summary>
		/// Stored under its own key. Any combined effect with the other reset flags would have to
		/// come from code that reads them, not from this setter.
		/// </summary>
		public Boolean ResetAll {
			get { return GetPropertyValue<Boolean>(_ResetAll); }
			set { SetPropertyValue(_ResetAll, value); }
		} // ResetAll

		#endregion ResetAll

		#region PropertiesGridExpandedCategoryList

		/// <summary>
		/// Same get pattern as the others, just spread over more lines. The value is a single
		/// String, not an array of categories.
		/// </summary>
		public String PropertiesGridExpandedCategoryList {
			get {
				return GetPropertyValue<String>(_PropertiesGridExpandedCategoryList);
			}
			set { SetPropertyValue(_PropertiesGridExpandedCategoryList, value); }
		} // PropertiesGridExpandedCategoryList

		#endregion PropertiesGridExpandedCategoryList

		#region MRUFolders - the most recently used folders

		/// <summary>
		/// Stored apart from MRUFolderCount. Assigning a three-element array leaves MRUFolderCount
		/// at whatever was last assigned, because nothing here keeps the two in step.
		/// </summary>
		public String[] MRUFolders {
			get { return GetPropertyValue<String[]>(_MRUFolders); }
			set { SetPropertyValue(_MRUFolders, value); }
		} // MRUFolders

		#endregion MRUFolders - the most recently used folders

		#region MRUFolderCount - number of entries in the MRUFolders

		/// <summary>
		/// An Int32 with no check against the length of MRUFolders. A count of 10 beside a
		/// two-element array is accepted.
		/// </summary>
		public Int32 MRUFolderCount {
			get { return GetPropertyValue<Int32>(_MRUFolderCount); }
			set { SetPropertyValue(_MRUFolderCount, value); }
		} // MRUFolderCount

		#endregion MRUFolderCount - number of entries in the MRUFolders

		#region MRUFiles - the most recently used files

		/// <summary>
		/// Same independence as the folder pair. Updating this array does not recompute
		/// MRUFileCount.
		/// </summary>
		public String[] MRUFiles {
			get { return GetPropertyValue<String[]>(_MRUFiles); }
			set { SetPropertyValue(_MRUFiles, value); }
		} // MRUFiles

		#endregion MRUFiles - the most recently used files

		#region MRUFileCount - number of entries in the MRUFiles

		/// <summary>
		/// Any Int32, including zero or a negative value, is stored; no bound ties it to MRUFiles.
		/// </summary>
		public Int32 MRUFileCount {
			get { return GetPropertyValue<Int32>(_MRUFileCount); }
			set { SetPropertyValue(_MRUFileCount, value); }
		} // MRUFileCount

		#endregion MRUFileCount - number of entries in the MRUFiles

		#region MRUAdHoc - the most recently used AdHoc targets

		/// <summary>
		/// Replace the whole array through the setter to record a change; in-place edits of the
		/// returned array do not call SetPropertyValue.
		/// </summary>
		public String[] MRUAdHoc {
			get { return GetPropertyValue<String[]>(_MRUAdHoc); }
			set { SetPropertyValue(_MRUAdHoc, value); }
		} // MRUAdHoc

		#endregion MRUAdHoc - the most recently used AdHoc targets

		#region MRUAdHocCount - number of entries in the MRUAdHoc

		/// <summary>
		/// Kept separate from MRUAdHoc, just as the folder and file counts are kept separate from
		/// their arrays.
		/// </summary>
		public Int32 MRUAdHocCount {
			get { return GetPropertyValue<Int32>(_MRUAdHocCount); }
			set { SetPropertyValue(_MRUAdHocCount, value); }
		} // MRUAdHocCount

		#endregion MRUAdHocCount - number of entries in the MRUAdHoc

		#region ManagementEndpointGridLayout

		/// <summary>
		/// Another grid trio, this time under ManagementEndpointGrid keys, separate from every
		/// other grid's settings.
		/// </summary>
		public String ManagementEndpointGridLayout {
			get { return GetPropertyValue<String>(_ManagementEndpointGridLayout); }
			set { SetPropertyValue(_ManagementEndpointGridLayout, value); }
		} // ManagementEndpointGridLayout

		#endregion ManagementEndpointGridLayout

		#region ManagementEndpointGridKeepFilterAfterSelectionHasChanged

		/// <summary>
		/// Affects only the stored flag for this grid; the other grids' keep-filter flags are
		/// untouched.
		/// </summary>
		public Boolean ManagementEndpointGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_ManagementEndpointGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_ManagementEndpointGridKeepFilterAfterSelectionHasChanged, value); }
		} // ManagementEndpointGridKeepFilterAfterSelectionHasChanged

		#endregion ManagementEndpointGridKeepFilterAfterSelectionHasChanged

		#region ManagementEndpointGridAutomaticallyBestFitAllColumns

		public Boolean ManagementEndpointGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_ManagementEndpointGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_ManagementEndpointGridAutomaticallyBestFitAllColumns, value); }
		} // ManagementEndpointGridAutomaticallyBestFitAllColumns

		#endregion ManagementEndpointGridAutomaticallyBestFitAllColumns

		#region LastUsedAdHocType

		/// <summary>
		/// The last used ad hoc target type.<br />
		/// </summary>
		public String LastUsedAdHocType {
			// The type is a String rather than an enum, so any text, including null, is stored
			// without a check against known types.
			get { return GetPropertyValue<String>(_LastUsedAdHocType); }
			set { SetPropertyValue(_LastUsedAdHocType, value); }
		} // LastUsedAdHocType

		#endregion LastUsedAdHocType

		#region KeySequenceTaskGridLayout

		/// <summary>
		/// Layout string for the task grid. KeySequenceTaskContextGridLayout below is a different
		/// key, so the two grids do not share a layout.
		/// </summary>
		public String KeySequenceTaskGridLayout {
			get { return GetPropertyValue<String>(_KeySequenceTaskGridLayout); }
			set { SetPropertyValue(_KeySequenceTaskGridLayout, value); }
		} // KeySequenceTaskGridLayout

		#endregion KeySequenceTaskGridLayout

		#region KeySequenceTaskGridKeepFilterAfterSelectionHasChanged

		public Boolean KeySequenceTaskGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_KeySequenceTaskGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_KeySequenceTaskGridKeepFilterAfterSelectionHasChanged, value); }
		} // KeySequenceTaskGridKeepFilterAfterSelectionHasChanged

		#endregion KeySequenceTaskGridKeepFilterAfterSelectionHasChanged

		#region KeySequenceTaskGridAutomaticallyBestFitAllColumns

		/// <summary>
		/// Independent of the context grid's best-fit flag at
		/// KeySequenceTaskContextGridAutomaticallyBestFitAllColumns.
		/// </summary>
		public Boolean KeySequenceTaskGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_KeySequenceTaskGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_KeySequenceTaskGridAutomaticallyBestFitAllColumns, value); }
		} // KeySequenceTaskGridAutomaticallyBestFitAllColumns

		#endregion KeySequenceTaskGridAutomaticallyBestFitAllColumns

		#region KeySequenceTaskContextGridLayout

		/// <summary>
		/// Begins the context-grid trio, parallel to the KeySequenceTaskGrid trio but with distinct
		/// keys.
		/// </summary>
		public String KeySequenceTaskContextGridLayout {
			get { return GetPropertyValue<String>(_KeySequenceTaskContextGridLayout); }
			set { SetPropertyValue(_KeySequenceTaskContextGridLayout, value); }
		} // KeySequenceTaskContextGridLayout

		#endregion KeySequenceTaskContextGridLayout

		#region KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged

		public Boolean KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged, value); }
		} // KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged

		#endregion KeySequenceTaskContextGridKeepFilterAfterSelectionHasChanged

		#region KeySequenceTaskContextGridAutomaticallyBestFitAllColumns

		public Boolean KeySequenceTaskContextGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_KeySequenceTaskContextGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_KeySequenceTaskContextGridAutomaticallyBestFitAllColumns, value); }
		} // KeySequenceTaskContextGridAutomaticallyBestFitAllColumns

		#endregion KeySequenceTaskContextGridAutomaticallyBestFitAllColumns

		#region DockLayoutV4Items

		/// <summary>
		/// An array under its own key, separate from the DockLayoutV4 string. Writing one does not
		/// update the other.
		/// </summary>
		public String[] DockLayoutV4Items {
			get { return GetPropertyValue<String[]>(_DockLayoutV4Items); }
			set { SetPropertyValue(_DockLayoutV4Items, value); }
		} // DockLayoutV4Items

		#endregion DockLayoutV4Items

		#region DockLayoutV4

		/// <summary>
		/// DockLayoutV4, DockLayoutV3 and DockLayout are three distinct keys. None of these getters
		/// falls back to an older one when a newer one is empty.
		/// </summary>
		public String DockLayoutV4 {
			get { return GetPropertyValue<String>(_DockLayoutV4); }
			set { SetPropertyValue(_DockLayoutV4, value); }
		} // DockLayoutV4

		#endregion DockLayoutV4

		#region DockLayoutV3

		public String DockLayoutV3 {
			get { return GetPropertyValue<String>(_DockLayoutV3); }
			set { SetPropertyValue(_DockLayoutV3, value); }
		} // DockLayoutV3

		#endregion DockLayoutV3

		#region DockLayout

		/// <summary>
		/// Stored as given under _DockLayout; assigning a V4 layout elsewhere does not overwrite
		/// it.
		/// </summary>
		public String DockLayout {
			get { return GetPropertyValue<String>(_DockLayout); }
			set { SetPropertyValue(_DockLayout, value); }
		} // DockLayout

		#endregion DockLayout

		#region DetailsGridLayout

		/// <summary>
		/// Begins the details grid settings, which add a subfolder flag to the usual trio.
		/// </summary>
		public String DetailsGridLayout {
			get { return GetPropertyValue<String>(_DetailsGridLayout); }
			set { SetPropertyValue(_DetailsGridLayout, value); }
		} // DetailsGridLayout

		#endregion DetailsGridLayout

		#region DetailsGridKeepFilterAfterSelectionHasChanged

		public Boolean DetailsGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_DetailsGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_DetailsGridKeepFilterAfterSelectionHasChanged, value); }
		} // DetailsGridKeepFilterAfterSelectionHasChanged

		#endregion DetailsGridKeepFilterAfterSelectionHasChanged

		#region DetailsGridIncludeItemsFromAllSubfolders

		/// <summary>
		/// A fourth setting only the details grid has here. It is stored independently of the
		/// grid's layout and filter flags.
		/// </summary>
		public Boolean DetailsGridIncludeItemsFromAllSubfolders {
			get { return GetPropertyValue<Boolean>(_DetailsGridIncludeItemsFromAllSubfolders); }
			set { SetPropertyValue(_DetailsGridIncludeItemsFromAllSubfolders, value); }
		} // DetailsGridIncludeItemsFromAllSubfolders

		#endregion DetailsGridIncludeItemsFromAllSubfolders

		#region DetailsGridAutomaticallyBestFitAllColumns

		public Boolean DetailsGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_DetailsGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_DetailsGridAutomaticallyBestFitAllColumns, value); }
		} // DetailsGridAutomaticallyBestFitAllColumns

		#endregion DetailsGridAutomaticallyBestFitAllColumns

		#region CredentialGridLayout

		/// <summary>
		/// Layout string for the credential grid, under a key separate from the details and task
		/// grids.
		/// </summary>
		public String CredentialGridLayout {
			get { return GetPropertyValue<String>(_CredentialGridLayout); }
			set { SetPropertyValue(_CredentialGridLayout, value); }
		} // CredentialGridLayout

		#endregion CredentialGridLayout

		#region CredentialGridKeepFilterAfterSelectionHasChanged

		public Boolean CredentialGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_CredentialGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_CredentialGridKeepFilterAfterSelectionHasChanged, value); }
		} // CredentialGridKeepFilterAfterSelectionHasChanged

		#endregion CredentialGridKeepFilterAfterSelectionHasChanged

		#region CredentialGridAutomaticallyBestFitAllColumns

		public Boolean CredentialGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_CredentialGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_CredentialGridAutomaticallyBestFitAllColumns, value); }
		} // CredentialGridAutomaticallyBestFitAllColumns

		#endregion CredentialGridAutomaticallyBestFitAllColumns

		#region CommonFields

		/// <summary>
		/// An array stored whole. Callers must assign a new or modified array through the setter
		/// for the change to reach SetPropertyValue.
		/// </summary>
		public String[] CommonFields {
			get { return GetPropertyValue<String[]>(_CommonFields); }
			set { SetPropertyValue(_CommonFields, value); }
		} // CommonFields

		#endregion CommonFields

		#region CommandTaskGridLayout

		/// <summary>
		/// The command task grid and the command task context grid that follows each keep their own
		/// trio of keys.
		/// </summary>
		public String CommandTaskGridLayout {
			get { return GetPropertyValue<String>(_CommandTaskGridLayout); }
			set { SetPropertyValue(_CommandTaskGridLayout, value); }
		} // CommandTaskGridLayout

		#endregion CommandTaskGridLayout

		#region CommandTaskGridKeepFilterAfterSelectionHasChanged

		public Boolean CommandTaskGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_CommandTaskGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_CommandTaskGridKeepFilterAfterSelectionHasChanged, value); }
		} // CommandTaskGridKeepFilterAfterSelectionHasChanged

		#endregion CommandTaskGridKeepFilterAfterSelectionHasChanged

		#region CommandTaskGridAutomaticallyBestFitAllColumns

		public Boolean CommandTaskGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_CommandTaskGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_CommandTaskGridAutomaticallyBestFitAllColumns, value); }
		} // CommandTaskGridAutomaticallyBestFitAllColumns

		#endregion CommandTaskGridAutomaticallyBestFitAllColumns

		#region CommandTaskContextGridLayout

		/// <summary>
		/// Parallel to CommandTaskGridLayout but stored separately, so the two grids keep different
		/// layouts.
		/// </summary>
		public String CommandTaskContextGridLayout {
			get { return GetPropertyValue<String>(_CommandTaskContextGridLayout); }
			set { SetPropertyValue(_CommandTaskContextGridLayout, value); }
		} // CommandTaskContextGridLayout

		#endregion CommandTaskContextGridLayout

		#region CommandTaskContextGridKeepFilterAfterSelectionHasChanged

		public Boolean CommandTaskContextGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_CommandTaskContextGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_CommandTaskContextGridKeepFilterAfterSelectionHasChanged, value); }
		} // CommandTaskContextGridKeepFilterAfterSelectionHasChanged

		#endregion CommandTaskContextGridKeepFilterAfterSelectionHasChanged

		#region CommandTaskContextGridAutomaticallyBestFitAllColumns

		public Boolean CommandTaskContextGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_CommandTaskContextGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_CommandTaskContextGridAutomaticallyBestFitAllColumns, value); }
		} // CommandTaskContextGridAutomaticallyBestFitAllColumns

		#endregion CommandTaskContextGridAutomaticallyBestFitAllColumns

		#region ApplicationVersionFromLastWrite

		/// <summary>
		/// Held as a String, while VersionToSkip is an Int64. No parsing or comparison between them
		/// happens in these accessors.
		/// </summary>
		public String ApplicationVersionFromLastWrite {
			get { return GetPropertyValue<String>(_ApplicationVersionFromLastWrite); }
			set { SetPropertyValue(_ApplicationVersionFromLastWrite, value); }
		} // ApplicationVersionFromLastWrite

		#endregion ApplicationVersionFromLastWrite

		#region ActiveTunnelsGridLayout

		/// <summary>
		/// Begins the last grid trio, for active tunnels, under its own keys.
		/// </summary>
		public String ActiveTunnelsGridLayout {
			get { return GetPropertyValue<String>(_ActiveTunnelsGridLayout); }
			set { SetPropertyValue(_ActiveTunnelsGridLayout, value); }
		} // ActiveTunnelsGridLayout

		#endregion ActiveTunnelsGridLayout

		#region ActiveTunnelsGridKeepFilterAfterSelectionHasChanged

		public Boolean ActiveTunnelsGridKeepFilterAfterSelectionHasChanged {
			get { return GetPropertyValue<Boolean>(_ActiveTunnelsGridKeepFilterAfterSelectionHasChanged); }
			set { SetPropertyValue(_ActiveTunnelsGridKeepFilterAfterSelectionHasChanged, value); }
		} // ActiveTunnelsGridKeepFilterAfterSelectionHasChanged

		#endregion ActiveTunnelsGridKeepFilterAfterSelectionHasChanged

		#region ActiveTunnelsGridAutomaticallyBestFitAllColumns

		/// <summary>
		/// The last of the grid best-fit flags; like the others, it is a single Boolean with no
		/// effect on the layout string.
		/// </summary>
		public Boolean ActiveTunnelsGridAutomaticallyBestFitAllColumns {
			get { return GetPropertyValue<Boolean>(_ActiveTunnelsGridAutomaticallyBestFitAllColumns); }
			set { SetPropertyValue(_ActiveTunnelsGridAutomaticallyBestFitAllColumns, value); }
		} // ActiveTunnelsGridAutomaticallyBestFitAllColumns

		#endregion ActiveTunnelsGridAutomaticallyBestFitAllColumns

		#region VersionToSkip

		/// <summary>
		/// Int64 holds values beyond Int32.MaxValue (2147483647), such as 3000000000, with no
		/// truncation in this accessor.
		/// </summary>
		public Int64 VersionToSkip {
			get { return GetPropertyValue<Int64>(_VersionToSkip); }
			set { SetPropertyValue(_VersionToSkip, value); }
		} // VersionToSkip

		#endregion VersionToSkip

		#region LoggingLevel

		/// <summary>
		/// The general logging level is a separate Int32 from the file, event log and console
		/// levels. Setting it does not change LoggingLevelFile, LoggingLevelWindowsEventLog or
		/// LoggingLevelConsole.
		/// </summary>
		public Int32 LoggingLevel {
			get { return GetPropertyValue<Int32>(_LoggingLevel); }
			set { SetPropertyValue(_LoggingLevel, value); }
		} // LoggingLevel

		#endregion LoggingLevel

		#region UseStandardLogging

		/// <summary>
		/// Reads and writes the _LoggingUseStandardLogging key as a Boolean.
		/// </summary>
		public Boolean LoggingUseStandardLogging {
			get { return GetPropertyValue<Boolean>(_LoggingUseStandardLogging); }
			set { SetPropertyValue(_LoggingUseStandardLogging, value); }
		} // LoggingUseStandardLogging

		#endregion UseStandardLogging

		#region LoggingLevelFile

		/// <summary>
		/// An Int32 level stored as a raw number; no range check or mapping to level names happens
		/// here.
		/// </summary>
		public Int32 LoggingLevelFile {
			get { return GetPropertyValue<Int32>(_LoggingLevelFile); }
			set { SetPropertyValue(_LoggingLevelFile, value); }
		} // LoggingLevelFile

		#endregion LoggingLevelFile

		#region LoggingSaveToFileMode

		/// <summary>
		/// An Int32 mode with no enum check, stored apart from the threshold and unit that follow.
		/// </summary>
		public Int32 LoggingSaveToFileMode {
			get { return GetPropertyValue<Int32>(_LoggingSaveToFileMode); }
			set { SetPropertyValue(_LoggingSaveToFileMode, value); }
		} // LoggingSaveToFileMode

		#endregion LoggingSaveToFileMode

		#region LoggingSaveToFileThreshold

		/// <summary>
		/// The threshold and LoggingSaveToFileUnit are separate keys. Setting the threshold to 10
		/// and later changing the unit leaves 10 stored, with no rescaling.
		/// </summary>
		public Int32 LoggingSaveToFileThreshold {
			get { return GetPropertyValue<Int32>(_LoggingSaveToFileThreshold); }
			set { SetPropertyValue(_LoggingSaveToFileThreshold, value); }
		} // LoggingSaveToFileThreshold

		#endregion LoggingSaveToFileThreshold

		#region LoggingSaveToFileUnit

		/// <summary>
		/// An Int32 unit code stored as assigned, independent of the threshold's value.
		/// </summary>
		public Int32 LoggingSaveToFileUnit {
			get { return GetPropertyValue<Int32>(_LoggingSaveToFileUnit); }
			set { SetPropertyValue(_LoggingSaveToFileUnit, value); }
		} // LoggingSaveToFileUnit

		#endregion LoggingSaveToFileUnit

		#region LoggingCreateNewFileMode

		/// <summary>
		/// Mirrors the save-to-file trio with its own mode, threshold and unit keys; the two trios
		/// share no storage.
		/// </summary>
		public Int32 LoggingCreateNewFileMode {
			get { return GetPropertyValue<Int32>(_LoggingCreateNewFileMode); }
			set { SetPropertyValue(_LoggingCreateNewFileMode, value); }
		} // LoggingCreateNewFileMode

		#endregion LoggingCreateNewFileMode

		#region LoggingCreateNewFileThreshold

		/// <summary>
		/// Zero and negative thresholds are stored as assigned; nothing here treats them specially.
		/// </summary>
		public Int32 LoggingCreateNewFileThreshold {
			get { return GetPropertyValue<Int32>(_LoggingCreateNewFileThreshold); }
			set { SetPropertyValue(_LoggingCreateNewFileThreshold, value); }
		} // LoggingCreateNewFileThreshold

		#endregion LoggingCreateNewFileThreshold

		#region LoggingCreateNewFileUnit

		public Int32 LoggingCreateNewFileUnit {
			get { return GetPropertyValue<Int32>(_LoggingCreateNewFileUnit); }
			set { SetPropertyValue(_LoggingCreateNewFileUnit, value); }
		} // LoggingCreateNewFileUnit

		#endregion LoggingCreateNewFileUnit

		#region LoggingFilePath

		/// <summary>
		/// The path and LoggingFileName are stored separately. Nothing here joins them into a full
		/// file path.
		/// </summary>
		public String LoggingFilePath {
			get { return GetPropertyValue<String>(_LoggingFilePath); }
			set { SetPropertyValue(_LoggingFilePath, value); }
		} // LoggingFilePath

		#endregion LoggingFilePath

		#region LoggingFileName

		/// <summary>
		/// A file name string passed through as given, with no check for invalid characters.
		/// </summary>
		public String LoggingFileName {
			get { return GetPropertyValue<String>(_LoggingFileName); }
			set { SetPropertyValue(_LoggingFileName, value); }
		} // LoggingFileName

		#endregion LoggingFileName

		#region LoggingUseWindowsEventLog

		/// <summary>
		/// Unlike LoggingUseConsoleLogging and LoggingUseTraceFileLogging, this switch is a
		/// Boolean.
		/// </summary>
		public Boolean LoggingUseWindowsEventLog {
			get { return GetPropertyValue<Boolean>(_LoggingUseWindowsEventLog); }
			set { SetPropertyValue(_LoggingUseWindowsEventLog, value); }
		} // LoggingUseWindowsEventLog

		#endregion LoggingUseWindowsEventLog

		#region LoggingLevelWindowsEventLog

		/// <summary>
		/// An Int32 level for the event log sink, stored apart from LoggingLevel.
		/// </summary>
		public Int32 LoggingLevelWindowsEventLog {
			get { return GetPropertyValue<Int32>(_LoggingLevelWindowsEventLog); }
			set { SetPropertyValue(_LoggingLevelWindowsEventLog, value); }
		} // LoggingLevelWindowsEventLog

		#endregion LoggingLevelWindowsEventLog

		#region LoggingEventLogTemplate

		/// <summary>
		/// A template string stored as is; nothing in this accessor formats or checks it.
		/// </summary>
		public String LoggingEventLogTemplate {
			get { return GetPropertyValue<String>(_LoggingEventLogTemplate); }
			set { SetPropertyValue(_LoggingEventLogTemplate, value); }
		} // LoggingEventLogTemplate

		#endregion LoggingEventLogTemplate

		#region LoggingUseConsoleLogging

		/// <summary>
		/// Typed as Int32, not Boolean, so assigning true does not compile: C# has no implicit
		/// conversion from bool to int. Any Int32 is stored.
		/// </summary>
		public Int32 LoggingUseConsoleLogging {
			get { return GetPropertyValue<Int32>(_LoggingUseConsoleLogging); }
			set { SetPropertyValue(_LoggingUseConsoleLogging, value); }
		} // LoggingUseConsoleLogging

		#endregion LoggingUseConsoleLogging

		#region LoggingLevelConsole

		/// <summary>
		/// An Int32 level for console output, independent of the LoggingUseConsoleLogging value.
		/// </summary>
		public Int32 LoggingLevelConsole {
			get { return GetPropertyValue<Int32>(_LoggingLevelConsole); }
			set { SetPropertyValue(_LoggingLevelConsole, value); }
		} // LoggingLevelConsole

		#endregion LoggingLevelConsole

		#region LoggingConsoleLoggingUseColors

		/// <summary>
		/// A Boolean stored independently of whether console logging is switched on.
		/// </summary>
		public Boolean LoggingConsoleLoggingUseColors {
			get { return GetPropertyValue<Boolean>(_LoggingConsoleLoggingUseColors); }
			set { SetPropertyValue(_LoggingConsoleLoggingUseColors, value); }
		} // LoggingConsoleLoggingUseColors

		#endregion LoggingConsoleLoggingUseColors

		#region LoggingUseTraceFileLogging

		/// <summary>
		/// Also an Int32 rather than a Boolean, like LoggingUseConsoleLogging. Callers assign a
		/// number, and the getter returns the stored Int32 unchanged.
		/// </summary>
		public Int32 LoggingUseTraceFileLogging {
			get { return GetPropertyValue<Int32>(_LoggingUseTraceFileLogging); }
			set { SetPropertyValue(_LoggingUseTraceFileLogging, value); }
		} // LoggingUseTraceFileLogging

		#endregion LoggingUseTraceFileLogging

	} // public class RoyalApplicationSetting : RoyalBase

} // namespace TaltaBex
