namespace TaltaBex
{
    /// <summary>
    /// Common base of the management entries (terminal services, events, processes, services and
    /// VMware). It adds no settings or password fields of its own, so the maps those types copy
    /// are the connection's; it gives them a shared step in the type hierarchy. It is never
    /// created on its own, so it is abstract.
    /// </summary>
    public abstract class RoyalManagementConnection : RoyalConnection
    {
        #region Constants

        public const string ObjectTypeName = "RoyalManagementConnection";
        public const string ObjectTypeFullName = "Management Connection";
        public const string ObjectTypeShortName = "Management";

        #endregion

        #region Constructors

        protected RoyalManagementConnection(RoyalStore royalStore)
            : base(royalStore)
        {
        }

        #endregion

        #region RoyalBase Overrides

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Adds "/RoyalManagementConnection" after the connection path, so every management type's
        /// path runs through this segment.
        /// </summary>
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalManagementConnection";
        /*******************************************************************/

        #endregion
    }
}
