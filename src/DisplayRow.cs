/*
 * Holds the values of one object as the text shown in a list row. Flags such as HasPassword and
 * IsConnected are strings like all other values, so a list binds every column as text. Only
 * Created and Modified stay DateTime.
 */
using System;

namespace TaltaBex
{
  /// <summary>
  /// One object as a row of a list: its values as display text, filled in by
  /// RoyalBase.FillInDisplayRowDataForList.
  /// </summary>
  public class DisplayRow
  {
    public string Name { get; set; }

    public string URI { get; set; }

    public string Port { get; set; }

    public string PhysicalAddress { get; set; }

    public string Description { get; set; }

    public string ObjectType { get; set; }

    /// <summary>
    /// A state, but kept as display text like the other flags, not as bool.
    /// </summary>
    public string IsConnected { get; set; }

    public string ParentFolder { get; set; }

    public string Path { get; set; }

    public string UserName { get; set; }

    public string HasPassword { get; set; }

    public string HasPrivateKeyFile { get; set; }

    public string AutomaticLogon { get; set; }

    public string ConnectTaskName { get; set; }

    public string DisconnectTaskName { get; set; }

    public string UseConnectTaskFromParent { get; set; }

    public string UseDisconnectTaskFromParent { get; set; }

    public string UseCredentialFromParent { get; set; }

    public string UseKeySequenceFromParent { get; set; }

    public string HasKeySequenceTask { get; set; }

    public string KeySequenceTaskName { get; set; }

    public string IsDefault { get; set; }

    public string IsTemplate { get; set; }

    public string HasCustomIcon { get; set; }

    public string HasAutoFill { get; set; }

    public string Plugin { get; set; }

    public string ConnectionWindowMode { get; set; }

    public string HasManagementEndpoint { get; set; }

    public string ManagementEndpointName { get; set; }

    /// <summary>
    /// The name is used as it stands; renaming it would change the column a list binds to.
    /// </summary>
    public string HasSecureGatway { get; set; }

    public string SecureGatewayName { get; set; }

    public string SecureGatewayUsage { get; set; }

    /// <summary>
    /// CustomField1 to CustomField10 each fill one column.
    /// </summary>
    public string CustomField1 { get; set; }

    public string CustomField2 { get; set; }

    public string CustomField3 { get; set; }

    public string CustomField4 { get; set; }

    public string CustomField5 { get; set; }

    public string CustomField6 { get; set; }

    public string CustomField7 { get; set; }

    public string CustomField8 { get; set; }

    public string CustomField9 { get; set; }

    public string CustomField10 { get; set; }

    public string CreatedBy { get; set; }

    /// <summary>
    /// Created and Modified keep the DateTime type, unlike every other column.
    /// </summary>
    public DateTime Created { get; set; }

    public string ModifiedBy { get; set; }

    public DateTime Modified { get; set; }

    /// <summary>
    /// The object ID, held as text rather than Guid, like the other columns.
    /// </summary>
    public string ID { get; set; }

    public string IsFavorite { get; set; }

    public string UsePluginDashboardSettings { get; set; }

    public string ConnectionType { get; set; }
  }
}
