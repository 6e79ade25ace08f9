using System;

namespace TaltaBex
{
    /// <summary>
    /// Secure Gateway object. Connections and folders point to it through their SecureGatewayID.
    /// It adds no settings of its own: its login is the SecureGateway* credential set it inherits
    /// from RoyalGatewayBase, which RoyalBase resolves with modes 1 (own values), 2 (by ID) and 3
    /// (by name).
    /// </summary>
    public class RoyalSecureGateway : RoyalGatewayBase
    {
        #region Constants

        /// <summary>
        /// String representation of the type name of RoyalSecureGateway.
        /// Primarily for serialization.
        /// </summary>
        public const String ObjectTypeName = "RoyalSecureGateway";

        /// <summary>
        /// String representation of the type descriptive name of RoyalSecureGateway.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeFullName = "Secure Gateway Object";

        /// <summary>
        /// String representation of the short type descriptive name of RoyalSecureGateway.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeShortName = "Secure Gateway";

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new RoyalSecureGateway.
        /// </summary>
        /// <param name="royalStore"> </param>
        public RoyalSecureGateway(RoyalStore royalStore)
            : base(royalStore)
        {
        }

        #endregion

        #region RoyalBase Overrides

        public override String ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        public override String ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        public override String ObjectType
        {
            get { return ObjectTypeName; }
        }

        public override String ObjectTypeHirachy
        {
            get
            {
                return base.ObjectTypeHirachy + "/" + ObjectTypeName;
            }
        }

        #endregion

        #region RoyalGatewayBase Overrides

        public override Int32 RoyalObjectTypeSortOrder
        {
            get
            {
                // This is a fixed sort rank for the object type, placed right after the management
                // endpoints (10000).
                return 10100;
            }
        }

        #endregion
    }
}
