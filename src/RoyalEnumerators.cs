using System;

namespace TaltaBex
{
    /// <summary>
    /// Members have explicit numbers, so reordering or renaming them does not change their values.
    /// </summary>
    public enum AutoMergeOptions
    {
        AlwaysAskToMergeFileAsSoonAsItHasChangedOutsideRoyalTS = 0,
        AutomaticallyMergeFileAsSoonAsItHasChangedOutsideOfRoyalTS = 1,
        AlwaysIgnoreChangesOutsideOfRoyalTS = 2
    }

    public enum ObjectScopes
    {
        IncludeTrashcan = 0,
        ExcludeTrashcan = 1
    }

    [Flags]
    public enum ObjectSpecialUsages
    {
        /// <summary>
        /// -1 has every bit set, so Any overlaps every other flag in a bitwise test.
        /// </summary>
        Any = -1,
        None = 0,
        DefaultSetting = 1,
        PluginOverride = 2
    }

    public enum Platforms
    {
        Undefined = 0,
        Windows = 1,
        OSX = 2,
        iOS = 3,
        Android = 4,
        Linux = 5
    }

    public enum ProgressStates
    {
        Show = 0,
        Marquee = 1,
        Progress = 2,
        Hide = 3
    }

    public enum ProgressTypes
    {
        Load = 0,
        Save = 1,
        SaveBackup = 2,
        Merge = 3
    }

    /// <summary>
    /// Starts at 1, so default(PromptReasons), which is 0, is not a named member.
    /// </summary>
    public enum PromptReasons
    {
        Forced = 1,
        NoCredFound = 2,
        MultipleCredsFound = 3
    }

    public enum RoyalSaveOption
    {
        AskMeBeforeSave = 0,
        AlwaysOverwriteFileOnSave = 1,
        AlwaysMergeFileOnSave = 2,
        /// <summary>
        /// Negative, so it sorts and compares below every other option.
        /// </summary>
        AlwaysThrowAwayMyChangesAndDoNotLetTheUserChangeThatSettingOnThisDocument = -1
    }

    public enum SecureContainerItemTypes
    {
        Document = 0
    }

    public enum SecurityFeatures
    {
        LockdownHidePasswordsEnabled = 0,
        LockdownReadOnlyEnabled = 1
    }
}
