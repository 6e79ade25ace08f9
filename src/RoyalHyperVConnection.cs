namespace TaltaBex
{
    /// <summary>
    /// Hyper-V entry. It adds no settings or password fields of its own, so it uses the
    /// connection's maps.
    /// </summary>
    public class RoyalHyperVConnection : RoyalConnection
    {
        #region Constants

        public const string ObjectTypeName = "RoyalHyperVConnection";
        public const string ObjectTypeFullName = "Hyper-V Connection";
        public const string ObjectTypeShortName = "Hyper-V";

        #endregion

        #region Constructors

        public RoyalHyperVConnection(RoyalStore royalStore)
            : base(royalStore)
        {
        }

        #endregion

        #region RoyalBase Overrides

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalHyperVConnection";

        /// <summary>
        /// Takes 5500, the slot left free between services (5400) and VMware (5600); its default
        /// sits next to the VMware default among the default settings.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 5500;
        /*******************************************************************/

        #endregion
    }
}
