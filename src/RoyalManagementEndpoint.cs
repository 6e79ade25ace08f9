using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;
using TaltaBex;

namespace TaltaBex
{
    /// <summary>
    /// Royal Server Object that represent a stand alone and managed Royal Server.
    /// </summary>
    public class RoyalManagementEndpoint : RoyalGatewayBase
    {
        #region Constants

        /// <summary>
        /// String representation of the type name of RoyalManagementEndpoint.
        /// Primarily for serialization.
        /// </summary>
        public const String ObjectTypeName = "RoyalManagementEndpoint";

        /// <summary>
        /// String representation of the type descriptive name of RoyalManagementEndpoint.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeFullName = "Royal Server Object";

        /// <summary>
        /// String representation of the short type descriptive name of RoyalManagementEndpoint.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeShortName = "Royal Server";

        private const String RoyalServerPasswordKey = "RoyalServerPassword";

        private const String ManagementEndpointIDKey = "ManagementEndpointID";

        private const String SecureGatewayIDKey = "SecureGatewayID";

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new RoyalManagementEndpoint.
        /// </summary>
        /// <param name="royalStore"> </param>
        public RoyalManagementEndpoint(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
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

        protected override string ListInfoURIString
        {
            get { return RoyalServerHost; }
        }

        protected override string ListInfoPortString
        {
            // With the port left at its default this shows 54899.
            get { return Convert.ToString(RoyalServerPort); }
        }

        protected override string ListInfoPassword
        {
            get
            {
                // This shows only whether a non-empty password is stored, never the password
                // itself. A missing key counts as no password.
                if (KeyValueStoreContainsKey(RoyalServerPasswordKey))
                {
                    return (KeyValueStoreGet(RoyalServerPasswordKey).Length > 0).ToHumanReadableString();
                }
                else {
                    return (false).ToHumanReadableString();
                }
            }
        }

        protected override string ListInfoUserName
        {
            get { return RoyalServerUsername; }
        }

        #endregion

        #region RoyalGatewayBase Overrides

        /// <summary>
        /// This checks only RoyalServerCredentialID. A credential set only as
        /// SecureGatewayCredentialID is not reported as assigned here.
        /// </summary>
        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            return RoyalServerCredentialID == credential.ID;
        }

        public IEnumerable<RoyalBase> GetAssignedObjectList()
        {
            // This lists every non-document, non-ad-hoc object outside the trash that points to
            // this server by ID. An object counts whether it stores the ID under
            // ManagementEndpointID or under SecureGatewayID, and it appears once even if it
            // matches on both keys.
            return Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any, null)
                .Where(o => !(o as DallaRex != null) &&
                    !o.IsAdHoc && (o.GetPropertyValue(ManagementEndpointIDKey, Guid.Empty) == ID ||
                        o.GetPropertyValue(SecureGatewayIDKey, Guid.Empty) == ID));
        }

        public override Int32 RoyalObjectTypeSortOrder
        {
            get
            {
                // This is a fixed sort rank for the object type, shared by every instance.
                return 10000;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// A helper method to inspect the secure gateway for the server, find which
        /// credential should be used for this. If there is an exception (no secure gateway)
        /// we handle it and return be blank user name and password. The return tyep is a 
        /// credential obnjet and we let the callee decide what they want to pass in.
        /// </summary>
        /// <param name="forceCallback"> When true, forces the MultipleCredentials event with a Forced
        /// reason, regardless how many credentials are found. </param>
        /// <param name="credentialSearchName"> (optional) Overrides the default Royal Server credential
        /// name setting, allowing for backwards compatibility with the logic used by creating aspera jobs.
        /// </param>
        public CredentialInfo GetEffectiveSecureGatewayCredential(Boolean forceCallback = false, String credentialSearchName = "")
        {
            //Default Empty Credential Info
            CredentialInfo temp = new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, false);

            //Create a base args we can hand to the callback
            RoyalEventArgs args = new RoyalEventArgs(this)
            {
                SelectedCredential = Guid.Empty,
                CredentialIDs = new List<Guid>(),
            };

            // A non-empty credentialSearchName from the caller skips SecureGatewayCredentialMode
            // entirely. The lookup then goes straight to a name search, even if the object is set
            // to Manually or Automatically.
            if (credentialSearchName == string.Empty)
            {
                //First pass, see if we have what we need based on saved property values
                switch (SecureGatewayCredentialMode)
                {
                    case CredentialModeEnum.Inherit:
                        break;
                    case CredentialModeEnum.Manually:
                        temp = new CredentialInfo(SecureGatewayUsername, SecureGatewayPassword, string.Empty, null, string.Empty, Guid.Empty, false);
                        break;
                    // If SecureGatewayCredentialID names no credential outside the trash, this
                    // case breaks with temp still empty. Because credentialSearchName stays empty,
                    // the method then returns the blank CredentialInfo without asking the user.
                    case CredentialModeEnum.Automatically:
                        //This case is simple, look for the credential asigned to the SG group.
                        //If found, return it, there is no need for them to check.
                        RoyalCredential assignedCredential = Store.GetObjectByID(SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                        if (assignedCredential != null)
                        {
                            return new CredentialInfo(assignedCredential);
                        }
                        break;
                    // This only sets the search name. The lookup, and any prompt it leads to,
                    // happen in the switch below.
                    case CredentialModeEnum.ByNameKeyword:
                        credentialSearchName = SecureGatewayCredentialName;
                        break;
                }
            }

            // Reached with an empty name when the mode is Inherit, when Manually filled in the
            // gateway username and password, or when Automatically found no credential in the
            // store. It is also reached when ByNameKeyword copied an empty
            // SecureGatewayCredentialName. In each of these cases no name search or prompt
            // happens, and temp goes back as it stands.
            if (credentialSearchName == string.Empty)
            {
                //Nothing - this is a default DallaRex user as opposed to a backwards compatibility scenario - so just return an empty credential info.
                return temp;
            }

            //Create a search term if it differs from the default...
            //backwards compatibility for callers not talking directly to the new property value yet.
            //or we need to do a name based search
            var potentialCredentials = (from credential in Store.GetObjectsByName(credentialSearchName, ObjectScopes.ExcludeTrashcan).OfType<RoyalCredential>()
                                        select credential).ToList();

            //We handle the "no credentials" and "one credential" cases in each scenario below.
            //This structure is bonkers, but probably for the best readability
            switch (potentialCredentials.Count)
            {
                // On a cancelled prompt the last CredentialInfo argument is true, while every
                // other return here passes false. Callers can use it to tell a cancel apart from
                // an empty result.
                case 0:
                    //We did not find credentials - so call a callback and see if the end user can configure something
                    //this isn't perfect, but it should be very unusual.
                    args.PromptReason = PromptReasons.NoCredFound;
                    // The event handler passes its answer back through args. It sets Cancel,
                    // SelectedCredential, SelectedUsername and SelectedPassword, and those are
                    // read only after this call returns.
                    Store.RaiseMultipleCredentials(args);
                    if (!args.Cancel)
                    {
                        //A selected credential could result in a null value, we handle this, and drop through to the next case:
                        if (args.SelectedCredential != Guid.Empty)
                        {
                            // If SelectedCredential points to a deleted or trashed object, or to
                            // an object that is not a credential, the cast gives null. Control
                            // then reaches break and the method returns temp, which is still the
                            // blank default here.
                            RoyalCredential retRoyalCredential = Store.GetObjectByID(args.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (retRoyalCredential != null)
                            {
                                return new CredentialInfo(retRoyalCredential);
                            }
                            //else - fall through to return final empty value::
                        }
                        else
                        {
                            // An empty SelectedCredential is read as the user typing a login by
                            // hand rather than picking a saved one. The username and password are
                            // taken from args as given, even if they are empty.
                            return new CredentialInfo(args.SelectedUsername, args.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty, false);
                        }
                    }
                    else
                    {
                        return new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true);
                    }
                    break;
                // Without forceCallback a single name match is used with no prompt. With
                // forceCallback the user still gets to confirm it or swap it for another.
                case 1:
                    if (forceCallback)
                    {
                        //Force the callback to trigger, IE assume there is either an issue with the credentials found, or the list will
                        //eventually have more than one credential int it.
                        args.PromptReason = PromptReasons.Forced;

                        //This time, we have to add the one credential we found to the list since the prompt has not yet been raised, and therefore
                        //the credential list does not include this case.
                        foreach (RoyalCredential retCredential in potentialCredentials)
                        {
                            // CredentialIDs starts empty, so the single match must be added here.
                            // Without it the forced prompt would offer nothing to pick.
                            args.CredentialIDs.Add(retCredential.ID);
                        }
                        Store.RaiseMultipleCredentials(args);
                        if (!args.Cancel)
                        {
                            //A selected credential could result in a null value, we handle this, and drop through to the next case:
                            if (args.SelectedCredential != Guid.Empty)
                            {
                                RoyalCredential retRoyalCredential = Store.GetObjectByID(args.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                                if (retRoyalCredential != null)
                                {
                                    return new CredentialInfo(retRoyalCredential);
                                }
                                //else - fall through to return final empty value::
                            }
                            else
                            {
                                return new CredentialInfo(args.SelectedUsername, args.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty, false);
                            }
                        }
                        else
                        {
                            return new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true);
                        }

                    }
                    else
                    {
                        //We did not force a callback, and we only found a single credential, so just return it.
                        var retRoyalCredential = potentialCredentials[0];
                        // The list holds only items that passed OfType, so an entry here is never
                        // null. This check does not change the result.
                        if (retRoyalCredential != null)
                        {
                            return new CredentialInfo(retRoyalCredential);
                        }
                    }
                    //else - fall through to return final empty value::
                    break;
                // Reached for two or more credentials sharing the search name. Every match goes
                // into CredentialIDs in the order GetObjectsByName returned them.
                default:
                    //Multiple credentials found, call a callback and see if the end user picks one, or deal
                    //with the default.

                    args.PromptReason = PromptReasons.MultipleCredsFound;
                    foreach (RoyalCredential retCredential in potentialCredentials)
                    {
                        args.CredentialIDs.Add(retCredential.ID);
                    }

                    Store.RaiseMultipleCredentials(args);
                    if (!args.Cancel)
                    {
                        //A selected credential could result in a null value, we handle this, and drop through to the next case:
                        if (args.SelectedCredential != Guid.Empty)
                        {
                            RoyalCredential retCredential = Store.GetObjectByID(args.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (retCredential != null)
                            {
                                return new CredentialInfo(retCredential);
                            }
                            //else - fall through to return final empty value::
                        }
                        else
                        {
                            return new CredentialInfo(args.SelectedUsername, args.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty, false);
                        }
                    }
                    else
                    {
                        return new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true);
                    }
                    break;
            }
            // Reached when no earlier branch returned. That happens when a chosen credential ID
            // could not be resolved; temp is then still the blank default.
            return temp;
        }

        #endregion

        #region Is Assigned / Assigned Methods

        public override bool CanAssignObject(RoyalBase objectToBeAssigned)
        {
            // Default settings, dynamic, ad hoc, trashed or plugin-override endpoints refuse every
            // assignment. So does any object that cannot be assigned to another object.
            if (IsDefaultSetting || IsDynamicObject || IsAdHoc || IsTrash || IsPluginOverride || !objectToBeAssigned.CanBeAssignedToAnotherObject)
            {
                return false;
            }

            return objectToBeAssigned as RoyalCredential != null;
        }

        public override bool AssignObject(RoyalBase objectToBeAssigned)
        {
            if (CanAssignObject(objectToBeAssigned))
            {
                var fullID = objectToBeAssigned.ID;

                RoyalCredential royalCredential = objectToBeAssigned as RoyalCredential;
                if (royalCredential != null)
                {
                    // One assigned credential drives both logins. Both modes are switched to
                    // Automatically so the stored IDs are actually used. With the ID alone, a mode
                    // of Inherit or Manually would leave them ignored.
                    SecureGatewayCredentialMode = CredentialModeEnum.Automatically;
                    SecureGatewayCredentialID = fullID;

                    RoyalServerCredentialMode = CredentialModeEnum.Automatically;
                    RoyalServerCredentialID = fullID;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Royal Properties

        #region RoyalServerFingerPrint

        /// <summary>
        /// The property is hidden from the editor but still kept in the object's stored values.
        /// </summary>
        private static readonly RoyalProperty<String> _RoyalServerFingerprint =
            new RoyalProperty<String>("RoyalServerFingerprint", false)
            {
                DefaultValue = String.Empty,
                Category = "Royal Server",
                FriendlyName = "Royal Server Fingerprint",
                SortOrder = 0,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = true,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Fingerprint used when establishing a secure connection.
        /// </summary>
        public String RoyalServerFingerprint
        {
            get { return GetPropertyValue(_RoyalServerFingerprint); }
            set { SetPropertyValue(_RoyalServerFingerprint, value); }
        }

        #endregion

        #region RoyalServerHost

        private static readonly RoyalProperty<String> _RoyalServerHost =
            new RoyalProperty<String>("RoyalServerHost", false)
            {
                DefaultValue = String.Empty,
                Category = "Royal Server",
                FriendlyName = "Royal Server Host Name",
                SortOrder = 20,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Royalserver object's host name.
        /// </summary>
        public String RoyalServerHost
        {
            get { return GetPropertyValue(_RoyalServerHost); }
            set { SetPropertyValue(_RoyalServerHost, value); }
        }
        #endregion

        #region RoyalServerPort

        private static readonly RoyalProperty<Int32> _RoyalServerPort =
            new RoyalProperty<Int32>("RoyalServerPort", false)
            {
                DefaultValue = 54899,
                Category = "Royal Server",
                FriendlyName = "Royal Server Port",
                SortOrder = 30,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Port the royalServer object is listening on.
        /// </summary>
        public Int32 RoyalServerPort
        {
            get { return GetPropertyValue(_RoyalServerPort); }
            set { SetPropertyValue(_RoyalServerPort, value); }
        }
        #endregion

        #region RoyalServerProtocol

        private static readonly RoyalProperty<Int32> _RoyalServerProtocol =
            new RoyalProperty<Int32>("RoyalServerProtocol", false)
            {
                DefaultValue = 1,
                Category = "Royal Server",
                FriendlyName = "Royal Server Protocol",
                SortOrder = 40,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Type of connection to use when connecting to the royalServer Object.
        /// </summary>
        public Int32 RoyalServerProtocol
        {
            get { return GetPropertyValue(_RoyalServerProtocol); }
            set { SetPropertyValue(_RoyalServerProtocol, value); }
        }

        #endregion

        #region RoyalServerCredentialMode

        /// <summary>
        /// CredentialModeEnum values are stored in an Int32 property. The default Inherit means no
        /// login of this object's own is used.
        /// </summary>
        private static readonly RoyalProperty<Int32> _RoyalServerCredentialMode =
            new RoyalProperty<Int32>("RoyalServerCredentialMode", false)
            {
                DefaultValue = CredentialModeEnum.Inherit,
                Category = "Royal Server",
                FriendlyName = "Royal Server Credential Mode",
                SortOrder = 50,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The credential mode to use when connecting to the royalServer object.
        /// </summary>
        public Int32 RoyalServerCredentialMode
        {
            get { return GetPropertyValue(_RoyalServerCredentialMode); }
            set { SetPropertyValue(_RoyalServerCredentialMode, value); }
        }
        #endregion

        #region RoyalServerUsername

        private static readonly RoyalProperty<String> _RoyalServerUsername =
            new RoyalProperty<String>("RoyalServerUsername", false)
            {
                DefaultValue = String.Empty,
                Category = "Royal Server",
                FriendlyName = "Royal Server Username",
                SortOrder = 60,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The username to use when connecting to the Royalserver object.
        /// </summary>
        public String RoyalServerUsername
        {
            get { return GetPropertyValue(_RoyalServerUsername); }
            set { SetPropertyValue(_RoyalServerUsername, value); }
        }
        #endregion

        #region RoyalServerPassword

        private static readonly RoyalPasswordProperty _RoyalServerPassword =
            new RoyalPasswordProperty(RoyalServerPasswordKey)
            {
                DefaultValue = String.Empty,
                Category = "Royal Server",
                FriendlyName = "Royal Server Password",
                SortOrder = 70,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The password to use when connecting to the Royalserver object.
        /// </summary>
        public String RoyalServerPassword
        {
            get { return GetPropertyValue(_RoyalServerPassword); }
            set { SetPropertyValue(_RoyalServerPassword, value); }
        }
        #endregion

        #region RoyalServerCredentialID

        /// <summary>
        /// IsIdReferenceField marks this value as the ID of another stored object rather than plain
        /// data.
        /// </summary>
        private static readonly RoyalProperty<Guid> _RoyalServerCredentialID =
            new RoyalProperty<Guid>("RoyalServerCredentialID", false)
            {
                DefaultValue = Guid.Empty,
                Category = "Royal Server",
                FriendlyName = "Royal Server Credential ID",
                SortOrder = 80,
                IsCommonField = false,
                IsIdReferenceField = true,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The credential ID to use when looking up the credential before
        /// connecting to the Royal server object.
        /// </summary>
        public Guid RoyalServerCredentialID
        {
            get { return GetPropertyValue(_RoyalServerCredentialID); }
            set { SetPropertyValue(_RoyalServerCredentialID, value); }
        }

        #endregion

        #region RoyalServerCredentialName

        private static readonly RoyalProperty<String> _RoyalServerCredentialName =
            new RoyalProperty<String>("RoyalServerCredentialName", false)
            {
                DefaultValue = String.Empty,
                Category = "Royal Server",
                FriendlyName = "Royal Server Credential Name",
                SortOrder = 90,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Species the keyword used to look up credentials for connection to the
        /// Royal server object.
        /// </summary>
        public String RoyalServerCredentialName
        {
            get { return GetPropertyValue(_RoyalServerCredentialName); }
            set { SetPropertyValue(_RoyalServerCredentialName, value); }
        }
        #endregion

        #endregion

        #region Local and Returned Lists

        // Contains the propertyNames and Types for the properties
        private static readonly Dictionary<String, RoyalPropertyBase> LocalProperties =
            new Dictionary<String, RoyalPropertyBase>
                {
                    { "RoyalServerFingerprint", _RoyalServerFingerprint },
                    { "RoyalServerHost", _RoyalServerHost },
                    { "RoyalServerPort", _RoyalServerPort },
                    { "RoyalServerProtocol", _RoyalServerProtocol },
                    { "RoyalServerCredentialMode", _RoyalServerCredentialMode },
                    { "RoyalServerUsername", _RoyalServerUsername },
                    { RoyalServerPasswordKey, _RoyalServerPassword },
                    { "RoyalServerCredentialID", _RoyalServerCredentialID },
                    { "RoyalServerCredentialName", _RoyalServerCredentialName },
                };

        // Contains the propertyNames and Types for the properties on this object, including inherited properties.
        protected static new Dictionary<String, RoyalPropertyBase> AllProperties = null;

        // Contains the propertyNames and Types for the Password properties on this object only
        private static readonly Dictionary<String, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<String, RoyalPasswordProperty>
                {
                    { RoyalServerPasswordKey, _RoyalServerPassword }
                };

        // Contains the propertyNames and Types for the Password properties on the Base Object and this object.
        protected static new Dictionary<String, RoyalPasswordProperty> PasswordProperties = null;

        #endregion

        #region Method overrides

        /// <summary>
        /// The combined tables are built once per process, on first construction, and then shared
        /// by all instances. The base class call comes first so that RoyalGatewayBase.AllProperties
        /// and PasswordProperties are filled before they are copied here.
        /// </summary>
        protected override void InitializeProperties()
        {
            // set on the base class and keep it around there
            base.InitializeProperties();

            if (AllProperties == null)
            {
                var allProperties = new Dictionary<String, RoyalPropertyBase>(RoyalGatewayBase.AllProperties);
                foreach (var property in LocalProperties.ToList())
                {
                    // Setting by key lets a local property replace an inherited one with the same
                    // name instead of throwing on a duplicate.
                    allProperties[property.Key] = property.Value;
                }
                // The complete dictionary is assigned only after it is fully built. This way a
                // non-null AllProperties is never seen half filled by this thread.
                AllProperties = allProperties;
            }

            // set allProperties and keept it around here.
            base.RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var passwordProperties = new Dictionary<String, RoyalPasswordProperty>(RoyalGatewayBase.PasswordProperties);
                foreach (var property in LocalPasswordProperties.ToList())
                {
                    passwordProperties[property.Key] = property.Value;
                }
                PasswordProperties = passwordProperties;
            }

            // Every instance gets the same shared dictionary, so changing it through one object
            // changes it for all of them.
            base.RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion
    }
}
