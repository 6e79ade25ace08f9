/*
 * Defines the generic object type: a RoyalBase subclass that declares static property descriptors
 * for connect and disconnect tasks, credentials, key sequences, a Royal Server reference and a
 * secure gateway, and exposes each one through a typed accessor that calls GetPropertyValue or
 * SetPropertyValue. The descriptors are collected in LocalProperties and LocalPasswordProperties.
 * The constructor calls InitializeProperties, which merges those collections with RoyalBase's
 * tables into static caches and registers every instance against them. The Effective*Name getters
 * look referenced tasks and gateways up in Store. IsTaskAssigned and AssignObject compare or write
 * the stored references, and the ListInfo overrides format these values as display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Object type representing a server, network device or any other standard object.
    /// </summary>
    public class RoyalObject : RoyalBase
    {
        /// <summary>
        /// Object type name.
        /// </summary>
        public const string ObjectTypeName = "RoyalObject";

        /// <summary>
        /// Object type full name.
        /// </summary>
        public const string ObjectTypeFullName = "Generic Object";

        /// <summary>
        /// Object type short name.
        /// </summary>
        public const string ObjectTypeShortName = "Object";
        
        /// <summary>
        /// Constructor setting up initial properties
        /// </summary>
        /// <param name="royalStore">Reference to database</param>
        public RoyalObject(RoyalStore royalStore) : base(royalStore)
        {
            // Calls the InitializeProperties override below, which first runs the base version and
            // then binds this instance to the type's merged property tables, so accessors can be
            // used once construction returns. The call is virtual, so in a derived type its own
            // override runs here. The base(royalStore) constructor has already finished by this
            // point.
            InitializeProperties();
        }
        
        #region Overridden properties from RoyalObject

        /// <summary>
        /// Object type.
        /// </summary>
        public override string ObjectType
        {
            // Returns the constant rather than stored data, so every RoyalObject reports the same
            // type name. ObjectTypeFull and ObjectTypeShort below do the same with the other two
            // constants.
            get { return ObjectTypeName; }
        }

        /// <summary>
        /// Object type full.
        /// </summary>
        public override string ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        /// <summary>
        /// Object type short.
        /// </summary>
        public override string ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        /// <summary>
        /// Object type hirachy.
        /// </summary>
        public override string ObjectTypeHirachy
        {
            // Appends this type's segment to whatever the parent returns. If the base getter
            // returned "Base", this one yields "Base/RoyalObject". A subclass that appends its own
            // name in the same way would produce a path one segment longer, with RoyalObject in
            // the middle.
            get { return base.ObjectTypeHirachy + "/RoyalObject"; }
        }
        #endregion

        #region Properties
        //#################################################################
        // Additional properties
        //###########################
        // Public properties
        //########################### 

        //
        // BEGIN PROPERTIES
        //

        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskFromParent
        /// </summary>
        private static readonly RoyalProperty<bool> _PreConnectTaskFromParent = new RoyalProperty<bool>("PreConnectTaskFromParent", false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Use Task from Parent",
                                                    SortOrder = 10,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskMode
        /// </summary>
        private static readonly RoyalProperty<int> _PreConnectTaskMode = new RoyalProperty<int>("PreConnectTaskMode", _PreConnectTaskFromParent, false)
                                                {
                                                    DefaultValue = (int)TaskModes.TaskIdByID,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Connect Task Mode",
                                                    SortOrder = 15,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskName
        /// </summary>
        private static readonly RoyalProperty<string> _PreConnectTaskName = new RoyalProperty<string>("PreConnectTaskName", _PreConnectTaskFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Task Name",
                                                    SortOrder = 20,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskId
        /// </summary>
        private static readonly RoyalProperty<Guid> _PreConnectTaskId = new RoyalProperty<Guid>("PreConnectTaskId", _PreConnectTaskFromParent, false)
                                                {
                                                    DefaultValue = Guid.Empty,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Task ID",
                                                    SortOrder = 30,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = true,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };
        
        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskWait
        /// </summary>
        private static readonly RoyalProperty<bool> _PreConnectTaskWait = new RoyalProperty<bool>("PreConnectTaskWait", _PreConnectTaskFromParent, false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Wait for Completion",
                                                    SortOrder = 40,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskConditionFirst
        /// </summary>
        private static readonly RoyalProperty<bool> _PreConnectTaskConditionFirst = new RoyalProperty<bool>("PreConnectTaskConditionFirst", _PreConnectTaskFromParent, false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Execute for First Connection in Folder",
                                                    SortOrder = 50,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PreConnectTaskConditionAbort
        /// </summary>
        private static readonly RoyalProperty<bool> _PreConnectTaskConditionAbort = new RoyalProperty<bool>("PreConnectTaskConditionAbort", _PreConnectTaskFromParent, false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Connect Task",
                                                    FriendlyName = "Abort when Task Fails",
                                                    SortOrder = 60,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialFromParent
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialFromParent = new RoyalProperty<bool>("CredentialFromParent", false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Credentials",
                                                    FriendlyName = "Use Credential from Parent",
                                                    SortOrder = 10,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialAutologon
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialAutologon = new RoyalProperty<bool>("CredentialAutologon", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = true,
                                                    Category = "Credentials",
                                                    FriendlyName = "Automatic Logon",
                                                    SortOrder = 20,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialMode
        /// </summary>
        private static readonly RoyalProperty<int> _CredentialMode = new RoyalProperty<int>("CredentialMode", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = CredentialModes.None,
                                                    Category = "Credentials",
                                                    FriendlyName = "Credential Mode",
                                                    SortOrder = 30,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };
        
        /// <summary>
        /// Public property
        /// Accessing property CredentialName
        /// </summary>
        private static readonly RoyalProperty<string> _CredentialName = new RoyalProperty<string>("CredentialName", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Credentials",
                                                    FriendlyName = "Credential Name",
                                                    SortOrder = 40,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialId
        /// </summary>
        private static readonly RoyalProperty<Guid> _CredentialId = new RoyalProperty<Guid>("CredentialId", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = Guid.Empty,
                                                    Category = "Credentials",
                                                    FriendlyName = "Credential ID",
                                                    SortOrder = 50,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = true,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialUsername
        /// </summary>
        private static readonly RoyalProperty<string> _CredentialUsername = new RoyalProperty<string>("CredentialUsername", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Credentials",
                                                    FriendlyName = "Username",
                                                    SortOrder = 60,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialPassword
        /// </summary>
        protected static readonly RoyalPasswordProperty _CredentialPassword = new RoyalPasswordProperty("CredentialPassword", _CredentialFromParent)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Credentials",
                                                    FriendlyName = "Password",
                                                    SortOrder = 70,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialKeyMode
        /// </summary>
        private static readonly RoyalProperty<int> _CredentialKeyMode = new RoyalProperty<int>("CredentialKeyMode", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = (int)CredentialKeyModes.CredentialKeyFile,
                                                    Category = "Credentials",
                                                    FriendlyName = "Key Mode",
                                                    SortOrder = 75,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialKeyFile
        /// </summary>
        private static readonly RoyalProperty<string> _CredentialKeyFile = new RoyalProperty<string>("CredentialKeyFile", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Credentials",
                                                    FriendlyName = "Key File",
                                                    SortOrder = 80,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialKeyContent
        /// </summary>
        private static readonly RoyalProperty<byte[]> _CredentialKeyContent = new RoyalProperty<byte[]>("CredentialKeyContent", _CredentialFromParent, false)
                                                {
                                                    DefaultValue = new byte[]{},
                                                    Category = "Credentials",
                                                    FriendlyName = "Key Content",
                                                    SortOrder = 85,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property CredentialPassphrase
        /// </summary>
        protected static readonly RoyalPasswordProperty _CredentialPassphrase = new RoyalPasswordProperty("CredentialPassphrase", _CredentialFromParent)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Credentials",
                                                    FriendlyName = "Passphrase",
                                                    SortOrder = 90,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PostDisconnectTaskFromParent
        /// </summary>
        private static readonly RoyalProperty<bool> _PostDisconnectTaskFromParent = new RoyalProperty<bool>("PostDisconnectTaskFromParent", false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Disconnect Task",
                                                    FriendlyName = "Use Task from Parent",
                                                    SortOrder = 10,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PostDisconnectTaskMode
        /// </summary>
        private static readonly RoyalProperty<int> _PostDisconnectTaskMode = new RoyalProperty<int>("PostDisconnectTaskMode", _PostDisconnectTaskFromParent, false)
                                                {
                                                    DefaultValue = (int)TaskModes.TaskIdByID,
                                                    Category = "Disconnect Task",
                                                    FriendlyName = "Disconnect Task Mode",
                                                    SortOrder = 15,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };
        
        /// <summary>
        /// Public property
        /// Accessing property PostDisconnectTaskName
        /// </summary>
        private static readonly RoyalProperty<string> _PostDisconnectTaskName = new RoyalProperty<string>("PostDisconnectTaskName", _PostDisconnectTaskFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Disconnect Task",
                                                    FriendlyName = "Task Name",
                                                    SortOrder = 20,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PostDisconnectTaskId
        /// </summary>
        private static readonly RoyalProperty<Guid> _PostDisconnectTaskId = new RoyalProperty<Guid>("PostDisconnectTaskId", _PostDisconnectTaskFromParent, false)
                                                {
                                                    DefaultValue = Guid.Empty,
                                                    Category = "Disconnect Task",
                                                    FriendlyName = "Task ID",
                                                    SortOrder = 30,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = true,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };
        
        /// <summary>
        /// Public property
        /// Accessing property PostDisconnectTaskWait
        /// </summary>
        private static readonly RoyalProperty<bool> _PostDisconnectTaskWait = new RoyalProperty<bool>("PostDisconnectTaskWait", _PostDisconnectTaskFromParent, false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Disconnect Task",
                                                    FriendlyName = "Wait for Completion",
                                                    SortOrder = 40,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property PostDisconnectTaskConditionLast
        /// </summary>
        private static readonly RoyalProperty<bool> _PostDisconnectTaskConditionLast = new RoyalProperty<bool>("PostDisconnectTaskConditionLast", _PostDisconnectTaskFromParent, false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Disconnect Task",
                                                    FriendlyName = "Execute for Last Connection in Folder",
                                                    SortOrder = 50,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property KeySequenceFromParent
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceFromParent = new RoyalProperty<bool>("KeySequenceFromParent", false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Key Sequence",
                                                    FriendlyName = "Use Key Sequence from Parent",
                                                    SortOrder = 10,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property KeySequenceEnabled
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceEnabled = new RoyalProperty<bool>("KeySequenceEnabled", _KeySequenceFromParent, false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Key Sequence",
                                                    FriendlyName = "Enabled",
                                                    SortOrder = 20,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property KeySequenceMode
        /// </summary>
        private static readonly RoyalProperty<int> _KeySequenceMode = new RoyalProperty<int>("KeySequenceMode", _KeySequenceFromParent, false)
                                                {
                                                    DefaultValue = (int)KeySequenceModes.Internal,
                                                    Category = "Key Sequence",
                                                    FriendlyName = "Key Sequence Mode",
                                                    SortOrder = 30,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property KeySequence
        /// </summary>
        private static readonly RoyalProperty<string> _KeySequence = new RoyalProperty<string>("KeySequence", _KeySequenceFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Key Sequence",
                                                    FriendlyName = "Key Sequence",
                                                    SortOrder = 40,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property KeySequenceId
        /// </summary>
        private static readonly RoyalProperty<Guid> _KeySequenceId = new RoyalProperty<Guid>("KeySequenceId", _KeySequenceFromParent, false)
                                                {
                                                    DefaultValue = Guid.Empty,
                                                    Category = "Key Sequence",
                                                    FriendlyName = "Key Sequence Task ID",
                                                    SortOrder = 50,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = true,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };
        
        /// <summary>
        /// Public property
        /// Accessing property KeySequenceName
        /// </summary>
        private static readonly RoyalProperty<string> _KeySequenceName = new RoyalProperty<string>("KeySequenceName", _KeySequenceFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Key Sequence",
                                                    FriendlyName = "Key Sequence Task Name",
                                                    SortOrder = 60,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property ManagementEndpointFromParent
        /// </summary>
        private static readonly RoyalProperty<bool> _ManagementEndpointFromParent = new RoyalProperty<bool>("ManagementEndpointFromParent", false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Royal Server",
                                                    FriendlyName = "Use Royal Server from Parent",
                                                    SortOrder = 10,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property ManagementEndpointID
        /// </summary>
        private static readonly RoyalProperty<Guid> _ManagementEndpointID = new RoyalProperty<Guid>("ManagementEndpointID", _ManagementEndpointFromParent, false)
                                                {
                                                    DefaultValue = Guid.Empty,
                                                    Category = "Royal Server",
                                                    FriendlyName = "Royal Server ID",
                                                    SortOrder = 20,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = true,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property ManagementEndpointName
        /// </summary>
        private static readonly RoyalProperty<string> _ManagementEndpointName = new RoyalProperty<string>("ManagementEndpointName", _ManagementEndpointFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Royal Server",
                                                    FriendlyName = "Royal Server Name",
                                                    SortOrder = 30,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property SecureGatewayFromParent
        /// </summary>
        private static readonly RoyalProperty<bool> _SecureGatewayFromParent = new RoyalProperty<bool>("SecureGatewayFromParent", false)
                                                {
                                                    DefaultValue = false,
                                                    Category = "Secure Gateway",
                                                    FriendlyName = "Use Secure Gateway from Parent",
                                                    SortOrder = 10,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property SecureGatewayUsageMode
        /// </summary>
        private static readonly RoyalProperty<int> _SecureGatewayUsageMode = new RoyalProperty<int>("SecureGatewayUsageMode", _SecureGatewayFromParent, false)
                                                {
                                                    DefaultValue = (int)GatewayUsageModes.Never,
                                                    Category = "Secure Gateway",
                                                    FriendlyName = "Gateway Usage Mode",
                                                    SortOrder = 20,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property SecureGatewayID
        /// </summary>
        private static readonly RoyalProperty<Guid> _SecureGatewayID = new RoyalProperty<Guid>("SecureGatewayID", _SecureGatewayFromParent, false)
                                                {
                                                    DefaultValue = Guid.Empty,
                                                    Category = "Secure Gateway",
                                                    FriendlyName = "Secure Gateway ID",
                                                    SortOrder = 30,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = true,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        /// <summary>
        /// Public property
        /// Accessing property SecureGatewayName
        /// </summary>
        private static readonly RoyalProperty<string> _SecureGatewayName = new RoyalProperty<string>("SecureGatewayName", _SecureGatewayFromParent, false)
                                                {
                                                    DefaultValue = string.Empty,
                                                    Category = "Secure Gateway",
                                                    FriendlyName = "Secure Gateway Name",
                                                    SortOrder = 40,
                                                    IsCommonField = false,
                                                    IsIdReferenceField = false,
                                                    IsHiddenProperty = false,
                                                    SkipIsModifiedCheck = false
                                                };

        #endregion

        /// <summary>
        /// Local variable holding all the local dynamic properties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
                                                                                          {
                                                                                              { _PreConnectTaskFromParent.Name,    _PreConnectTaskFromParent  },
                                                                                              { _PreConnectTaskMode.Name,          _PreConnectTaskMode  },
                                                                                              { _PreConnectTaskName.Name,          _PreConnectTaskName  },
                                                                                              { _PreConnectTaskId.Name,            _PreConnectTaskId  },
                                                                                              { _PreConnectTaskWait.Name,          _PreConnectTaskWait  },
                                                                                              { _PreConnectTaskConditionFirst.Name, _PreConnectTaskConditionFirst  },
                                                                                              { _PreConnectTaskConditionAbort.Name, _PreConnectTaskConditionAbort  },
                                                                                              { _CredentialFromParent.Name,        _CredentialFromParent  },
                                                                                              { _CredentialAutologon.Name,         _CredentialAutologon  },
                                                                                              { _CredentialMode.Name,              _CredentialMode  },
                                                                                              { _CredentialName.Name,              _CredentialName  },
                                                                                              { _CredentialId.Name,                _CredentialId  },
                                                                                              { _CredentialUsername.Name,          _CredentialUsername  },
                                                                                              { _CredentialPassword.Name,          _CredentialPassword  },
                                                                                              { _CredentialKeyMode.Name,           _CredentialKeyMode  },
                                                                                              { _CredentialKeyFile.Name,           _CredentialKeyFile  },
                                                                                              { _CredentialKeyContent.Name,        _CredentialKeyContent  },
                                                                                              { _CredentialPassphrase.Name,        _CredentialPassphrase  },
                                                                                              { _PostDisconnectTaskFromParent.Name, _PostDisconnectTaskFromParent  },
                                                                                              { _PostDisconnectTaskMode.Name,      _PostDisconnectTaskMode  },
                                                                                              { _PostDisconnectTaskName.Name,      _PostDisconnectTaskName  },
                                                                                              { _PostDisconnectTaskId.Name,        _PostDisconnectTaskId  },
                                                                                              { _PostDisconnectTaskWait.Name,      _PostDisconnectTaskWait  },
                                                                                              { _PostDisconnectTaskConditionLast.Name, _PostDisconnectTaskConditionLast  },
                                                                                              { _KeySequenceFromParent.Name,       _KeySequenceFromParent  },
                                                                                              { _KeySequenceEnabled.Name,          _KeySequenceEnabled  },
                                                                                              { _KeySequenceMode.Name,             _KeySequenceMode  },
                                                                                              { _KeySequence.Name,                 _KeySequence  },
                                                                                              { _KeySequenceId.Name,               _KeySequenceId  },
                                                                                              { _KeySequenceName.Name,             _KeySequenceName  },
                                                                                              { _ManagementEndpointFromParent.Name, _ManagementEndpointFromParent  },
                                                                                              { _ManagementEndpointID.Name,        _ManagementEndpointID  },
                                                                                              { _ManagementEndpointName.Name,      _ManagementEndpointName  },
                                                                                              { _SecureGatewayFromParent.Name,     _SecureGatewayFromParent  },
                                                                                              { _SecureGatewayUsageMode.Name,      _SecureGatewayUsageMode  },
                                                                                              { _SecureGatewayID.Name,             _SecureGatewayID  },
                                                                                              { _SecureGatewayName.Name,           _SecureGatewayName  }
                                                                                          };

        /// <summary>
        /// Local variable holding all the properties from this type and all its parent types.
        /// </summary>
        // ***
        // IMPORTANT: The following two lines of code must be unique for each derived object type class.
        // And when using the Advanced Code Editor's Query Replace function to replace data in
        // this class, these two lines must not be affected by the replacement.
        // ***
#pragma warning disable 612, 618   // Disable the warnings for obsolete code
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
#pragma warning restore 612, 618   // Restore the warnings for obsolete code
        //
        // END PROPERTIES
        //

        //#################################################################
        // LocalPasswordProperties
        //###########################
        // Local password properties
        //########################### 
        /// <summary>
        /// Local variable holding all the local dynamic password properties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
                                                                                                       {
                                                                                                           { _CredentialPassword.Name,       _CredentialPassword },
                                                                                                           { _CredentialPassphrase.Name,     _CredentialPassphrase }
                                                                                                       };

        //#################################################################
        // PasswordProperties
        //###########################
        // Static password properties
        //########################### 
        /// <summary>
        /// Local variable holding all the password properties from this type and all
        /// its parent types.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #region Methods
        /// <summary>
        /// Whether a Royal Server is assigned to this object.
        /// </summary>
        public bool HasManagementEndpoint
        {
            // Compares only the stored ID with Guid.Empty. It does not resolve the ID in Store,
            // and it ignores ManagementEndpointFromParent and ManagementEndpointName. An ID whose
            // object has been deleted or trashed therefore still reports true. The declared
            // default of _ManagementEndpointID is Guid.Empty.
            get { return ManagementEndpointID != Guid.Empty; }
        }

        /// <summary>
        /// Determines whether the specified object is a compatible RoyalObject.
        /// </summary>
        /// <param name="objectToBeAssigned">Reference to an object to be assigned.</param>
        /// <returns>True if object can be assigned, otherwise False.</returns>
        public override bool CanAssignObject(RoyalBase objectToBeAssigned)
        {
            // An object in any of these five special states refuses every assignment. So does a
            // candidate whose CanBeAssignedToAnotherObject is false. The flags on this object are
            // tested first, so with short-circuit evaluation a null candidate throws
            // NullReferenceException only if all five flags are false and the member access is
            // reached.
            if (IsDefaultSetting || IsDynamicObject || IsAdHoc || IsTrash || IsPluginOverride || !objectToBeAssigned.CanBeAssignedToAnotherObject)
                return false;

            // Once past the guards, only a RoyalCredential or a subclass of it qualifies. A task,
            // a gateway or another RoyalObject offered here returns false.
            return objectToBeAssigned is RoyalCredential;
        }

        /// <summary>
        /// Assigns supplied object to this object.
        /// </summary>
        /// <param name="objectToBeAssigned">Reference to an object to be assigned.</param>
        /// <returns>True if object can be assigned, otherwise False.</returns>
        public override bool AssignObject(RoyalBase objectToBeAssigned)
        {
            // Runs the same gate as CanAssignObject, so callers may call AssignObject directly
            // without checking first. CanAssignObject is virtual, so a subclass override of it
            // decides at this point.
            if (CanAssignObject(objectToBeAssigned))
            {
                Guid assignedObjectID = objectToBeAssigned.ID;

                // Repeats the credential type test. Suppose a subclass widens CanAssignObject to
                // accept other types but does not override this method. Those objects then pass
                // the gate above and still fall through to the false return below without changing
                // anything.
                if (objectToBeAssigned is RoyalCredential)
                {
                    // The three writes go through SetPropertyValue one at a time: inheritance off,
                    // mode, then ID. CredentialName, CredentialUsername, CredentialPassword and
                    // the key fields keep their current values. After assigning a credential whose
                    // ID is X, CredentialMode reads CredentialIdByID and CredentialId reads X,
                    // even if CredentialName still holds some other credential's name.
                    CredentialFromParent = false;
                    // CredentialModes values are assigned to this int property without a cast, as
                    // is CredentialModes.None in the descriptor's default. The task, key sequence,
                    // key mode and gateway mode values elsewhere in this class are all cast with
                    // (int).
                    CredentialMode = CredentialModes.CredentialIdByID;
                    CredentialId = assignedObjectID;

                    // The method returns true only after all three properties are written. No path
                    // writes some of them and then reports failure.
                    return true;
                }
            }

            // Reached when the gate rejects the object or, in a subclass as described above, when
            // the gate accepts a non-credential. No property of this object is touched on this
            // path.
            return false;
        }

        /// <summary>
        /// List info disconnect task.
        /// </summary>
        protected override string ListInfoDisconnectTask
        {
            // Shows the resolved task's current name, not the stored PostDisconnectTaskName. In
            // by-ID mode a renamed task is listed under its new name, and a task that is missing
            // or trashed shows as empty. Each read of this value performs a Store lookup.
            get { return EffectiveDisconnectTaskName; }
        }

        /// <summary>
        /// List info connect task.
        /// </summary>
        protected override string ListInfoConnectTask
        {
            // Like the disconnect entry, this goes through EffectiveConnectTaskName. Only the
            // by-ID and by-name modes produce text, and TaskIdHardcoded lists as empty.
            get { return EffectiveConnectTaskName; }
        }

        /// <summary>
        /// List info key sequence task name.
        /// </summary>
        protected override string ListInfoKeySequenceTaskName
        {
            // Empty whenever KeySequenceEnabled is false. It is also empty in the declared default
            // mode, Internal, and in TaskIdByIdHardcoded, because EffectiveKeySequenceTaskName
            // resolves only the by-ID and by-name modes.
            get { return EffectiveKeySequenceTaskName; }
        }

        /// <summary>
        /// List info use connect task from parent.
        /// </summary>
        protected override string ListInfoUseConnectTaskFromParent
        {
            // Formats the raw flag through ToHumanReadableString. The next four list-info entries
            // follow the same pattern, each mapping exactly one bool accessor to text with no
            // lookup.
            get { return PreConnectTaskFromParent.ToHumanReadableString(); }
        }

        /// <summary>
        /// List info disconnect task from parent.
        /// </summary>
        protected override string ListInfoUseDisconnectTaskFromParent
        {
            get { return PostDisconnectTaskFromParent.ToHumanReadableString(); }
        }

        /// <summary>
        /// List info has key sequence task.
        /// </summary>
        protected override string ListInfoHasKeySequenceTask
        {
            // Reflects only the KeySequenceEnabled flag, not whether a task is configured or can
            // be found. With the flag set and an ID that no longer resolves, the list shows a key
            // sequence as present while ListInfoKeySequenceTaskName is empty.
            get { return KeySequenceEnabled.ToHumanReadableString(); }
        }

        /// <summary>
        /// List info key sequence from parent.
        /// </summary>
        protected override string ListInfoUseKeySequenceFromParent
        {
            get { return KeySequenceFromParent.ToHumanReadableString(); }
        }

        /// <summary>
        /// List info use credential from parent.
        /// </summary>
        protected override string ListInfoUseCredentialFromParent
        {
            get { return CredentialFromParent.ToHumanReadableString(); }
        }

        /// <summary>
        /// List info has secure gateway.
        /// </summary>
        protected override string ListInfoHasSecureGateway
        {
            // Tests only the stored ID and ignores SecureGatewayUsageMode and
            // SecureGatewayFromParent. An object with a gateway ID but usage mode Never still
            // reports a gateway here. An ID that points at a trashed gateway also reports one,
            // while ListInfoSecureGatewayName returns empty.
            get { return (SecureGatewayID != Guid.Empty).ToHumanReadableString(); }
        }

        /// <summary>
        /// List info secure gateway name.
        /// </summary>
        protected override string ListInfoSecureGatewayName
        {
            get { return EffectiveSecureGatewayName; }
        }

        /// <summary>
        /// List info secure gateway usage.
        /// </summary>
        protected override string ListInfoSecureGatewayUsage
        {
            get
            {
                // Maps the stored int back to a label. Only GatewayUsageModes.Never and Always
                // have labels here. Any other value, whether another enum member or a number
                // written through the int setter, is shown as "Unknown". The descriptor's declared
                // default is Never.
                switch (SecureGatewayUsageMode)
                {
                    case (int) GatewayUsageModes.Never:
                        return "Never";

                    case (int) GatewayUsageModes.Always:
                        return "Always";

                    default:
                        return "Unknown";
                }
            }
        }

        /// <summary>
        /// Determines whethera specified task is assigned to the object
        /// </summary>
        /// <param name="task">Task</param>
        /// <returns>True if it is assigned otherwise false</returns>
        public override bool IsTaskAssigned(RoyalTask task)
        {
            // Command tasks are matched against the connect and disconnect references, and key
            // sequence tasks against the key sequence reference. Any other task type, and a null
            // argument, fails both type tests and returns false. In TaskIdHardcoded mode both the
            // stored ID and the stored name are checked, in TaskIdByID only the ID, and in
            // TaskIdByName only the name.
            if (task is RoyalCommandTask)
            {
                // --------------------------------------------
                // RoyalCommandTask
                // --------------------------------------------

                // Check pre-connect task

                if ((PreConnectTaskMode == (int)TaskModes.TaskIdHardcoded || PreConnectTaskMode == (int)TaskModes.TaskIdByID) && PreConnectTaskId == task.ID)
                {
                    return true;
                }

                // With PreConnectTaskMode set to TaskIdByName, a task whose ID equals
                // PreConnectTaskId does not match in the test above. It counts as assigned here
                // only if its Name equals PreConnectTaskName under string ==, which is ordinal and
                // case-sensitive, so "Backup" and "backup" differ.
                if ((PreConnectTaskMode == (int)TaskModes.TaskIdHardcoded || PreConnectTaskMode == (int)TaskModes.TaskIdByName) && PreConnectTaskName == task.Name)
                {
                    return true;
                }

                // Check post-disconnect task
                if ((PostDisconnectTaskMode == (int)TaskModes.TaskIdHardcoded || PostDisconnectTaskMode == (int)TaskModes.TaskIdByID) && PostDisconnectTaskId == task.ID)
                {
                    return true;
                }

                // The disconnect checks mirror the connect checks. The Wait, ConditionFirst,
                // ConditionAbort and ConditionLast flags, and both FromParent flags, play no part
                // in this test. A task referenced only as a disconnect task is still reported as
                // assigned.
                if ((PostDisconnectTaskMode == (int)TaskModes.TaskIdHardcoded || PostDisconnectTaskMode == (int)TaskModes.TaskIdByName) && PostDisconnectTaskName == task.Name)
                {
                    return true;
                }
            }
            else if (task is RoyalKeySequenceTask)
            {
                // --------------------------------------------
                // RoyalKeySequenceTask
                // --------------------------------------------

                // Check key sequence task
                if (KeySequenceEnabled)
                {
                    // Key sequence references count only while KeySequenceEnabled is true.
                    // Disabling the feature makes a task that matched before report as unassigned,
                    // even though KeySequenceId and KeySequenceName keep their values.
                    // TaskIdByIdHardcoded checks both ID and name, and the other two modes check
                    // one each. In Internal mode neither test can succeed.
                    if ((KeySequenceMode == (int)KeySequenceModes.TaskIdByIdHardcoded || KeySequenceMode == (int)KeySequenceModes.TaskIdByID) && KeySequenceId == task.ID)
                    {
                        return true;
                    }

                    if ((KeySequenceMode == (int)KeySequenceModes.TaskIdByIdHardcoded || KeySequenceMode == (int)KeySequenceModes.TaskIdByName) && KeySequenceName == task.Name)
                    {
                        return true;
                    }
                }
            }

            // Reached for tasks that match no reference, for task types other than the two
            // handled, for null, and for key sequence tasks while the feature is disabled.
            return false;
        }

        /// <summary>
        /// Gets the effective Connect Task name.
        /// </summary>
        public string EffectiveConnectTaskName
        {
            get
            {
                // Starts as null, so any mode the switch does not list, including TaskIdHardcoded,
                // leaves it null and the getter returns an empty string.
                RoyalTask task = null;

                switch (PreConnectTaskMode)
                {
                    // Reference task by ID
                    case (int)TaskModes.TaskIdByID:
                        // The lookup excludes the trashcan. The as-cast turns an object of another
                        // type stored under that ID into null instead of throwing, so a reference
                        // to a trashed or non-task object yields an empty name.
                        task = Store.GetObjectByID(PreConnectTaskId, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;

                    // Reference task by name
                    case (int)TaskModes.TaskIdByName:
                        // The by-name lookup uses PreConnectTaskName. GetObjectByName decides
                        // which object is returned when several share a name, and a result that is
                        // not a RoyalTask becomes null.
                        task = Store.GetObjectByName(PreConnectTaskName, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;
                }

                // Returns the resolved task's own Name. In by-ID mode this is the task's current
                // name, whatever PreConnectTaskName holds.
                if (task != null)
                    return task.Name;

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the effective Disconnect Task name.
        /// </summary>
        public string EffectiveDisconnectTaskName
        {
            get
            {
                RoyalTask task = null;

                // Same resolution as EffectiveConnectTaskName, applied to the PostDisconnect mode,
                // ID and name. Only TaskIdByID and TaskIdByName are resolved, and every other mode
                // value ends as an empty string.
                switch (PostDisconnectTaskMode)
                {
                    // Reference task by ID
                    case (int)TaskModes.TaskIdByID:
                        task = Store.GetObjectByID(PostDisconnectTaskId, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;

                    // Reference task by name
                    case (int)TaskModes.TaskIdByName:
                        // The result is cast to RoyalTask, so a same-named object of another type,
                        // or one in the trashcan, leaves task null.
                        task = Store.GetObjectByName(PostDisconnectTaskName, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;
                }

                if (task != null)
                    return task.Name;

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the effective Key Sequence Task name.
        /// </summary>
        public string EffectiveKeySequenceTaskName
        {
            get
            {
                // Checked before any lookup, so a disabled key sequence never reaches Store and
                // yields empty whatever mode, ID or name is stored.
                if (!KeySequenceEnabled)
                    return string.Empty;

                RoyalKeySequenceTask task = null;

                // Only TaskIdByID and TaskIdByName resolve. Internal, the declared default, and
                // TaskIdByIdHardcoded leave task null. For example, with KeySequenceEnabled true,
                // mode Internal and KeySequence holding a sequence, the result is still empty.
                switch (KeySequenceMode)
                {
                    // Reference task by ID
                    case (int)KeySequenceModes.TaskIdByID:
                        // The result is cast to RoyalKeySequenceTask rather than RoyalTask. An ID
                        // that points at a command task or any other object therefore resolves to
                        // null and gives an empty name.
                        task = Store.GetObjectByID(KeySequenceId, ObjectScopes.ExcludeTrashcan) as RoyalKeySequenceTask;
                        break;

                    // Reference task by name
                    case (int)KeySequenceModes.TaskIdByName:
                        task = Store.GetObjectByName(KeySequenceName, ObjectScopes.ExcludeTrashcan) as RoyalKeySequenceTask;
                        break;
                }

                if (task != null)
                    return task.Name;

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the effective Secure Gateway name.
        /// </summary>
        public string EffectiveSecureGatewayName
        {
            get
            {
                string gatewayName = string.Empty;
                RoyalSecureGateway secureGateway;
                
                // An empty ID skips the Store call entirely. Otherwise a gateway that is missing,
                // in the trashcan or of another type leaves the name empty. The stored
                // SecureGatewayName and SecureGatewayFromParent are not consulted.
                if (SecureGatewayID != Guid.Empty)
                {
                    secureGateway = Store.GetObjectByID(SecureGatewayID, ObjectScopes.ExcludeTrashcan) as RoyalSecureGateway;

                    if (secureGateway != null)
                    {
                        gatewayName = secureGateway.Name;
                    }
                }
                
                return gatewayName;
            }
        }
        #endregion

        #region PropertyAccessors

        /// <summary>
        /// Whether to use Connect Task from parent object
        /// </summary>
        public bool PreConnectTaskFromParent
        {
            get
            {
                // Reads the value registered under "PreConnectTaskFromParent", with a declared
                // default of false, in category "Connect Task", sort order 10. The other six
                // connect task descriptors each pass this descriptor as their second constructor
                // argument.
                return GetPropertyValue<bool>(_PreConnectTaskFromParent);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskFromParent, value);
            }
        }

        /// <summary>
        /// Connect Task mode - Does not use a default property
        /// </summary>
        public int PreConnectTaskMode
        {
            get
            {
                // Returned as a plain int, so code in this class compares it with (int)TaskModes
                // members. The declared default is TaskIdByID. This accessor does no range check
                // of its own.
                return GetPropertyValue<int>(_PreConnectTaskMode);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskMode, value);
            }
        }

        /// <summary>
        /// Connect Task name to perform before setup
        /// </summary>
        public string PreConnectTaskName
        {
            get
            {
                // In this class it is read only on the TaskIdByName and TaskIdHardcoded paths of
                // IsTaskAssigned and by the by-name lookup in EffectiveConnectTaskName. The
                // declared default is an empty string.
                return GetPropertyValue<string>(_PreConnectTaskName);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskName, value);
            }
        }


        /// <summary>
        /// Connect Task ID to perform before setup
        /// </summary>
        public Guid PreConnectTaskId
        {
            get
            {
                // Declared with IsIdReferenceField true, like the disconnect task, credential, key
                // sequence, Royal Server and secure gateway ID descriptors. The default is
                // Guid.Empty.
                return GetPropertyValue<Guid>(_PreConnectTaskId);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskId, value);
            }
        }
        
        /// <summary>
        /// Whether to wait for Connect Task to complete before proceeding
        /// </summary>
        public bool PreConnectTaskWait
        {
            get
            {
                // Wait, ConditionFirst and ConditionAbort are only stored and returned here. No
                // other member of this class reads them.
                return GetPropertyValue<bool>(_PreConnectTaskWait);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskWait, value);
            }
        }

        /// <summary>
        /// Whether Connect Task should only execute for first connection in a folder
        /// </summary>
        public bool PreConnectTaskConditionFirst
        {
            get
            {
                return GetPropertyValue<bool>(_PreConnectTaskConditionFirst);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskConditionFirst, value);
            }
        }

        /// <summary>
        /// Whether to cancel when Connect Task failes
        /// </summary>
        public bool PreConnectTaskConditionAbort
        {
            get
            {
                return GetPropertyValue<bool>(_PreConnectTaskConditionAbort);
            }

            set
            {
                SetPropertyValue(_PreConnectTaskConditionAbort, value);
            }
        }

        /// <summary>
        /// Whether to use Credential from parent object
        /// </summary>
        public bool CredentialFromParent
        {
            get
            {
                // AssignObject clears this flag when a credential is assigned. The declared
                // default is false, in category "Credentials", sort order 10. Every other
                // credential descriptor passes this one as its second constructor argument.
                return GetPropertyValue<bool>(_CredentialFromParent);
            }

            set
            {
                SetPropertyValue(_CredentialFromParent, value);
            }
        }

        /// <summary>
        /// Whether the listed credential is to use automatic logon
        /// </summary>
        public bool CredentialAutologon
        {
            get
            {
                // The only descriptor in this class whose declared default is true. Every other
                // bool property defaults to false.
                return GetPropertyValue<bool>(_CredentialAutologon);
            }

            set
            {
                SetPropertyValue(_CredentialAutologon, value);
            }
        }


        /// <summary>
        /// Credential refeferencing mode - Does not use a default property
        /// </summary>
        public int CredentialMode
        {
            get
            {
                // AssignObject sets this to CredentialModes.CredentialIdByID. The declared default
                // is CredentialModes.None.
                return GetPropertyValue<int>(_CredentialMode);
            }

            set
            {
                SetPropertyValue(_CredentialMode, value);
            }
        }


        /// <summary>
        /// Credential name to use
        /// </summary>
        public string CredentialName
        {
            get
            {
                return GetPropertyValue<string>(_CredentialName);
            }

            set
            {
                SetPropertyValue(_CredentialName, value);
            }
        }

        /// <summary>
        /// Credential ID to use
        /// </summary>
        public Guid CredentialId
        {
            get
            {
                // Receives the assigned credential's ID in AssignObject. The declared default is
                // Guid.Empty, and the descriptor is marked as an ID reference.
                return GetPropertyValue<Guid>(_CredentialId);
            }

            set
            {
                SetPropertyValue(_CredentialId, value);
            }
        }

        /// <summary>
        /// Username to use
        /// </summary>
        public string CredentialUsername
        {
            get
            {
                return GetPropertyValue<string>(_CredentialUsername);
            }

            set
            {
                SetPropertyValue(_CredentialUsername, value);
            }
        }

        /// <summary>
        /// Password to use
        /// </summary>
        public string CredentialPassword
        {
            get
            {
                // Backed by a RoyalPasswordProperty that is also listed in
                // LocalPasswordProperties, so it ends up in both merged tables. This descriptor
                // and _CredentialPassphrase are the only protected descriptors, so subclasses can
                // reach them directly. All the others are private.
                return GetPropertyValue<string>(_CredentialPassword);
            }

            set
            {
                SetPropertyValue(_CredentialPassword, value);
            }
        }

        /// <summary>
        /// RSA/DSA Identity mode to use (File/Content) - Does not use a default property
        /// </summary>
        public int CredentialKeyMode
        {
            get
            {
                // Returned as an int. The declared default is
                // (int)CredentialKeyModes.CredentialKeyFile, sort order 75, between the password
                // and the key file.
                return GetPropertyValue<int>(_CredentialKeyMode);
            }

            set
            {
                SetPropertyValue(_CredentialKeyMode, value);
            }
        }

        /// <summary>
        /// RSA/DSA Identity 
        /// </summary>
        public string CredentialKeyFile
        {
            get
            {
                return GetPropertyValue<string>(_CredentialKeyFile);
            }

            set
            {
                SetPropertyValue(_CredentialKeyFile, value);
            }
        }

        /// <summary>
        /// RSA/DSA Identity Content
        /// </summary>
        public byte[] CredentialKeyContent
        {
            get
            {
                // Typed byte[]. Its declared default is a zero-length array created once in the
                // static descriptor initializer.
                return GetPropertyValue<byte[]>(_CredentialKeyContent);
            }

            set
            {
                SetPropertyValue(_CredentialKeyContent, value);
            }
        }

        /// <summary>
        /// RSA/DSA Passphrase to use
        /// </summary>
        public string CredentialPassphrase
        {
            get
            {
                // The second password-type descriptor, also registered through
                // LocalPasswordProperties. The declared default is an empty string, sort order 90.
                return GetPropertyValue<string>(_CredentialPassphrase);
            }

            set
            {
                SetPropertyValue(_CredentialPassphrase, value);
            }
        }

        /// <summary>
        /// Whether to use Disconnect Task from parent object
        /// </summary>
        public bool PostDisconnectTaskFromParent
        {
            get
            {
                // Same role as PreConnectTaskFromParent for category "Disconnect Task". The five
                // other disconnect descriptors pass this one as their second constructor argument.
                return GetPropertyValue<bool>(_PostDisconnectTaskFromParent);
            }

            set
            {
                SetPropertyValue(_PostDisconnectTaskFromParent, value);
            }
        }

        /// <summary>
        /// Disconnect Task mode - Does not use a default property
        /// </summary>
        public int PostDisconnectTaskMode
        {
            get
            {
                // Drives both the disconnect checks in IsTaskAssigned and the switch in
                // EffectiveDisconnectTaskName. The declared default is TaskIdByID.
                return GetPropertyValue<int>(_PostDisconnectTaskMode);
            }

            set
            {
                SetPropertyValue(_PostDisconnectTaskMode, value);
            }
        }


        /// <summary>
        /// Disconnect Task name to perform after session is disconnected to this object
        /// </summary>
        public string PostDisconnectTaskName
        {
            get
            {
                return GetPropertyValue<string>(_PostDisconnectTaskName);
            }

            set
            {
                SetPropertyValue(_PostDisconnectTaskName, value);
            }
        }

        /// <summary>
        /// Disconnect Task ID to perform after session is disconnected to this object
        /// </summary>
        public Guid PostDisconnectTaskId
        {
            get
            {
                // Compared with task.ID in IsTaskAssigned in TaskIdByID and TaskIdHardcoded modes.
                // The declared default is Guid.Empty.
                return GetPropertyValue<Guid>(_PostDisconnectTaskId);
            }

            set
            {
                SetPropertyValue(_PostDisconnectTaskId, value);
            }
        }
        
        /// <summary>
        /// Whether to wait for Disconnect Task to complete before proceeding
        /// </summary>
        public bool PostDisconnectTaskWait
        {
            get
            {
                return GetPropertyValue<bool>(_PostDisconnectTaskWait);
            }

            set
            {
                SetPropertyValue(_PostDisconnectTaskWait, value);
            }
        }

        /// <summary>
        /// Whether Disconnect Task should only execute for last connection in a folder
        /// </summary>
        public bool PostDisconnectTaskConditionLast
        {
            get
            {
                // The counterpart of PreConnectTaskConditionFirst. It is only stored here and is
                // not read by any other member of this class.
                return GetPropertyValue<bool>(_PostDisconnectTaskConditionLast);
            }

            set
            {
                SetPropertyValue(_PostDisconnectTaskConditionLast, value);
            }
        }

        /// <summary>
        /// Whether to use Key Sequence from parent object
        /// </summary>
        public bool KeySequenceFromParent
        {
            get
            {
                // The descriptor for category "Key Sequence", sort order 10. The five other key
                // sequence descriptors pass it as their second constructor argument.
                return GetPropertyValue<bool>(_KeySequenceFromParent);
            }

            set
            {
                SetPropertyValue(_KeySequenceFromParent, value);
            }
        }

        /// <summary>
        /// Whether Key Sequence is enabled
        /// </summary>
        public bool KeySequenceEnabled
        {
            get
            {
                // Gates both the key sequence branch of IsTaskAssigned and
                // EffectiveKeySequenceTaskName, and feeds ListInfoHasKeySequenceTask directly.
                return GetPropertyValue<bool>(_KeySequenceEnabled);
            }

            set
            {
                SetPropertyValue(_KeySequenceEnabled, value);
            }
        }

        /// <summary>
        /// Key Sequence mode - Does not use a default property
        /// </summary>
        public int KeySequenceMode
        {
            get
            {
                // Returned as an int. The declared default is (int)KeySequenceModes.Internal,
                // which none of the lookups in this class resolve.
                return GetPropertyValue<int>(_KeySequenceMode);
            }

            set
            {
                SetPropertyValue(_KeySequenceMode, value);
            }
        }

        /// <summary>
        /// Key Sequence using the internal format
        /// </summary>
        public string KeySequence
        {
            get
            {
                // Not read by any other member of this class. The lookups use KeySequenceId and
                // KeySequenceName instead.
                return GetPropertyValue<string>(_KeySequence);
            }

            set
            {
                SetPropertyValue(_KeySequence, value);
            }
        }

        /// <summary>
        /// Key Sequence Task ID when the Key Sequence Task Mode is Network
        /// </summary>
        public Guid KeySequenceId
        {
            get
            {
                // Compared with task.ID for RoyalKeySequenceTask instances in TaskIdByID and
                // TaskIdByIdHardcoded modes. The declared default is Guid.Empty.
                return GetPropertyValue<Guid>(_KeySequenceId);
            }

            set
            {
                SetPropertyValue(_KeySequenceId, value);
            }
        }

        /// <summary>
        /// Key Sequence Task Name when the Key Sequence Task Mode is Network
        /// </summary>
        public string KeySequenceName
        {
            get
            {
                return GetPropertyValue<string>(_KeySequenceName);
            }

            set
            {
                SetPropertyValue(_KeySequenceName, value);
            }
        }

        /// <summary>
        /// Whether to use Royal Server from parent object
        /// </summary>
        public bool ManagementEndpointFromParent
        {
            get
            {
                // The descriptor for category "Royal Server". The ID and name descriptors pass it
                // as their second constructor argument. HasManagementEndpoint does not read it.
                return GetPropertyValue<bool>(_ManagementEndpointFromParent);
            }

            set
            {
                SetPropertyValue(_ManagementEndpointFromParent, value);
            }
        }

        /// <summary>
        /// ID of the Royal Server Object that is responsible for this object
        /// </summary>
        public Guid ManagementEndpointID
        {
            get
            {
                // The only value HasManagementEndpoint tests. Any non-empty Guid makes that
                // property true.
                return GetPropertyValue<Guid>(_ManagementEndpointID);
            }

            set
            {
                SetPropertyValue(_ManagementEndpointID, value);
            }
        }

        /// <summary>
        /// Name of the Royal Server Object that is responsible for this object
        /// </summary>
        public string ManagementEndpointName
        {
            get
            {
                // Stored alongside the ID but not consulted by any other member of this class.
                return GetPropertyValue<string>(_ManagementEndpointName);
            }

            set
            {
                SetPropertyValue(_ManagementEndpointName, value);
            }
        }

        /// <summary>
        /// Whether to use Secure Gateway from parent object
        /// </summary>
        public bool SecureGatewayFromParent
        {
            get
            {
                // The descriptor for category "Secure Gateway". The usage mode, ID and name
                // descriptors pass it as their second constructor argument.
                return GetPropertyValue<bool>(_SecureGatewayFromParent);
            }

            set
            {
                SetPropertyValue(_SecureGatewayFromParent, value);
            }
        }

        /// <summary>
        /// Usage mode of the secure gateway proxy - Does not use a default property
        /// </summary>
        public int SecureGatewayUsageMode
        {
            get
            {
                // ListInfoSecureGatewayUsage labels only Never and Always. The declared default is
                // (int)GatewayUsageModes.Never.
                return GetPropertyValue<int>(_SecureGatewayUsageMode);
            }

            set
            {
                SetPropertyValue(_SecureGatewayUsageMode, value);
            }
        }

        /// <summary>
        /// ID of the Secure Gateway Object
        /// </summary>
        public Guid SecureGatewayID
        {
            get
            {
                // Read by ListInfoHasSecureGateway, which only compares it with Guid.Empty, and by
                // EffectiveSecureGatewayName, which resolves it in Store.
                return GetPropertyValue<Guid>(_SecureGatewayID);
            }

            set
            {
                SetPropertyValue(_SecureGatewayID, value);
            }
        }

        /// <summary>
        /// Name of the Secure Gateway Object
        /// </summary>
        public string SecureGatewayName
        {
            get
            {
                // Not used to resolve the gateway. EffectiveSecureGatewayName looks the gateway up
                // by ID only and returns that object's current name.
                return GetPropertyValue<string>(_SecureGatewayName);
            }

            set
            {
                SetPropertyValue(_SecureGatewayName, value);
            }
        }

        #endregion

        #region Internal Initialization
        /// <summary>
        /// Initializes the regular properties.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs the base initialization first. The tables built below copy
            // RoyalBase.AllProperties and RoyalBase.PasswordProperties, and the Dictionary copy
            // constructor throws ArgumentNullException if either is still null at that point. The
            // static caches are built by the first call that finds them null, and every later
            // instance is given the same dictionary objects.
            base.InitializeProperties();

            // ------------------------------------------------------------------------
            // Initialize type's properties if they have not been initialized yet
            // ------------------------------------------------------------------------
            if (AllProperties == null)
            {
                // Create a copy of the properties from the parent type (RoyalBase)
                Dictionary<string, RoyalPropertyBase> properties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);

                // Copy the properties from the local dictionary into the type's dictionary
                foreach (KeyValuePair<string, RoyalPropertyBase> property in LocalProperties.ToList())
                {
                    // Uses indexer assignment rather than Add, so a local name equal to a
                    // RoyalBase name replaces the base descriptor instead of throwing. Example: if
                    // the base table has N entries and all 37 local names are new, the result has
                    // N+37. One shared name would give N+36, with the local descriptor winning.
                    // The bare name AllProperties here refers to this class's field, which hides
                    // RoyalBase's, so the source must be qualified with RoyalBase.
                    properties[property.Key] = property.Value;
                }

                // Update the global variable to hold all the type's properties
                AllProperties = properties;
            }

            // ------------------------------------------------------------------------
            // Assign the type's properties to the instance of the type
            // ------------------------------------------------------------------------
            this.RegisteredProperties = AllProperties;

            // ------------------------------------------------------------------------
            // Initialize type's password properties if they have not been initialized yet
            // ------------------------------------------------------------------------
            if (PasswordProperties == null)
            {
                // Create a copy of the password properties from the parent type (RoyalBase)
                Dictionary<string, RoyalPasswordProperty> properties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);

                // Copy the password properties from the local dictionary into the type's dictionary
                foreach (KeyValuePair<string, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                {
                    // Same merge for the two local password descriptors. LocalProperties and
                    // LocalPasswordProperties are filled by collection initializers, which call
                    // Add, so a repeated Name throws when the type's static fields initialize.
                    // They also depend on the descriptor fields being declared above them, because
                    // static initializers run in textual order and a field declared later would
                    // still be null.
                    properties[property.Key] = property.Value;
                }

                // Update the global variable to hold all the type's password properties
                PasswordProperties = properties;
            }

            // ------------------------------------------------------------------------
            // Assign the type's password properties to the instance of the type
            // ------------------------------------------------------------------------
            this.RegisteredPasswordProperties = PasswordProperties;
        }
        #endregion
    }
}
