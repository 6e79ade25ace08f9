namespace TaltaBex
{
    /// <summary>
    /// PowerShell entry. It adds no settings or password fields of its own, so it uses the
    /// connection's maps.
    /// </summary>
    public class RoyalPowerShellConnection : RoyalConnection
    {
        #region Constants

        public const string ObjectTypeName = "RoyalPowerShellConnection";
        public const string ObjectTypeFullName = "PowerShell Connection";
        public const string ObjectTypeShortName = "PowerShell";

        #endregion

        #region Constructors

        public RoyalPowerShellConnection(RoyalStore royalStore)
            : base(royalStore)
        {
        }

        #endregion

        #region RoyalBase Overrides

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalPowerShellConnection";

        /// <summary>
        /// Sorts after performance views (1600), the type whose default comes just before the
        /// PowerShell default among the default settings.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 1700;
        /*******************************************************************/

        #endregion
    }
}
