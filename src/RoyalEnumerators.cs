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

    /// <summary>
    /// Stored in the Int32 CredentialMode of connections, folders and command tasks: 0 none,
    /// 1 embedded, 2 the object's own values, 3 a saved credential by ID, 4 by name.
    /// </summary>
    public static class CredentialModes
    {
        public const int None = 0;
        public const int DoNotUse = 0;
        public const int UseEmbedded = 1;
        public const int UseSpecified = 2;
        public const int UseFromDocument = 3;
        public const int CredentialIdByID = 3;
        public const int UseFromStore = 4;
    }

    /// <summary>
    /// Gateway, server and key sequence task credential modes (0 inherit, 1 own values, 2 by ID,
    /// 3 by name) and the folder modes that name a saved credential (1 by ID or name, 3 by ID,
    /// 4 by name).
    /// </summary>
    public static class CredentialModeEnum
    {
        public const int Inherit = 0;
        public const int Manually = 1;
        public const int Automatically = 2;
        public const int ByNameKeyword = 3;
        public const int Id = 1;
        public const int InheritId = 3;
        public const int InheritName = 4;
    }

    public enum CredentialKeyModes
    {
        CredentialKeyFile = 0
    }

    public enum EnRoyalCredentialPrivateKeyMode
    {
        File = 0,
        Content = 1
    }

    public enum GatewayUsageModes
    {
        Never = 0,
        Always = 1
    }

    public enum KeySequenceModes
    {
        Internal = 0,
        TaskIdByIdHardcoded = 1,
        TaskIdByID = 2,
        TaskIdByName = 3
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

    public enum RoyalAuthenticationLevel
    {
        NoAuthenticationRequired = 0
    }

    public enum RoyalFileTransferProtocols
    {
        FTP = 0,
        FTPS = 1,
        Explicit_FTPS = 2,
        SFTP = 3,
        SCP = 4
    }

    public enum RoyalGatewayCredentialMode
    {
        UseAccessTokenForNTLM = 0
    }

    public enum RoyalGatewayTransportMethod
    {
        Auto = 0
    }

    public enum RoyalGatewayUsageMethod
    {
        NoGateway = 0
    }

    public enum RoyalHyperVMode
    {
        None = 0,
        HostInfo = 1,
        InstanceInfo = 2
    }

    public enum RoyalLinkModeTypes
    {
        Object = 0
    }

    public enum RoyalNetworkConnectionType
    {
        Automatic = 0
    }

    public enum RoyalRDPSound
    {
        Enable = 0
    }

    /// <summary>
    /// Stored as the Int32 Status of a to-do. Only Open and Complete count for completion.
    /// </summary>
    public enum RoyalToDoStatusTypes
    {
        NotStarted = 0,
        Open = 1,
        Complete = 2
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

    public enum TaskModes
    {
        TaskIdHardcoded = 0,
        TaskIdByID = 1,
        TaskIdByName = 2
    }
}
