/*
 * Summarizes a selection of objects into flags, such as whether every item is a folder or whether
 * at least one connection is connected. Assigning Selection stores the list and computes the flags
 * in one pass. The flags describe the list as it was at assignment, so adding to or removing from
 * it later leaves them stale until Selection is assigned again. Reading Selection never yields
 * null, since a null list is replaced by an empty one.
 */
using System.Collections.Generic;

namespace TaltaBex
{
  public class RoyalObjectSelectionInfo
  {
    /// <summary>
    /// Backing list, replaced by an empty list on first read if null.
    /// </summary>
    private System.Collections.Generic.List<RoyalBase> m_selection;
    public RoyalObjectSelectionInfo(System.Collections.Generic.List<RoyalBase> selection)
    {
      this.Selection = selection;
    }
    /// <summary>
    /// Null for an empty selection, and also when the first entry is itself null.
    /// </summary>
    public RoyalBase FirstObject => Selection.Count > 0 ? Selection[0] : null;
    public bool IsSingleObject => Selection.Count == 1;
    public bool AllSameType { get; private set; }

    public bool AllConnections { get; private set; }

    public bool AllFolders { get; private set; }

    public bool AllGateways { get; private set; }

    public bool AllFavorites { get; private set; }

    public bool AllToDosCompleted { get; private set; }

    public bool NoFavorites { get; private set; }

    public bool NoToDosCompleted { get; private set; }

    public bool AtLeastOneConnection { get; private set; }

    public bool AtLeastOneConnectedConnection { get; private set; }

    public bool AtLeastOneDisconnectedConnection { get; private set; }

    public bool AtLeastOneCredential { get; private set; }

    public bool AtLeastOneImmutableFolder { get; private set; }

    public bool AtLeastOneDefaultSetting { get; private set; }

    public bool AtLeastOneAdHoc { get; private set; }

    public bool AtLeastOneDocument { get; private set; }

    public bool AtLeastOneApplicationDocument { get; private set; }

    public bool AtLeastOneDynamicObject { get; private set; }

    public bool AtLeastOneTemplateConnection { get; private set; }

    public bool AtLeastOnePluginOverride { get; private set; }

    public bool AtLeastOneObjectInTemporaryMode { get; private set; }

    public bool AtLeastOneReadOnlyObject { get; private set; }

    public bool AtLeastOneGateway { get; private set; }

    public bool AtLeastOneToDo { get; private set; }

    public System.Collections.Generic.List<RoyalBase> Selection
    {
      get
      {
        if (m_selection == null)
        {
          m_selection = new System.Collections.Generic.List<RoyalBase>();
        }

        return m_selection;
      }
      // Each All and No flag starts true and is cleared by the first item that breaks it, while
      // the AtLeastOne flags listed here start false. With an empty or null selection the loop
      // does nothing, so AllFolders and NoFavorites, for example, both read true.
      set
      {
        m_selection = value;
        AllSameType = true;
        AllConnections = true;
        AllFolders = true;
        AllGateways = true;
        AllFavorites = true;
        AllToDosCompleted = true;
        NoFavorites = true;
        NoToDosCompleted = true;
        AtLeastOneConnection = false;
        AtLeastOneConnectedConnection = false;
        AtLeastOneDisconnectedConnection = false;
        AtLeastOneCredential = false;
        AtLeastOneImmutableFolder = false;
        AtLeastOneDefaultSetting = false;
        AtLeastOneAdHoc = false;
        AtLeastOneDocument = false;
        AtLeastOneApplicationDocument = false;
        AtLeastOneDynamicObject = false;
        AtLeastOneTemplateConnection = false;
        AtLeastOnePluginOverride = false;
        AtLeastOneObjectInTemporaryMode = false;
        AtLeastOneGateway = false;
        AtLeastOneToDo = false;
        // Compared by exact runtime type, so a subclass and its base count as different; if the
        // first entry is null, any non-null item clears AllSameType.
        var type = FirstObject != null ? FirstObject.GetType() : null;
        foreach (var item in Selection)
        {
          // Null entries are skipped and change no flag.
          if (item == null)
          {
            continue;
          }

          if (item is RoyalConnection)
          {
            AtLeastOneConnection = true;
            // A mix of connected and disconnected connections sets both flags.
            if ((item as RoyalConnection).IsConnected)
            {
              AtLeastOneConnectedConnection = true;
            }
            else
            {
              AtLeastOneDisconnectedConnection = true;
            }

            if (!AtLeastOneTemplateConnection && (item as RoyalConnection).IsConnectionTemplate)
            {
              AtLeastOneTemplateConnection = true;
            }
          }

          if (AllSameType && type != item.GetType())
          {
            AllSameType = false;
          }

          if (AllConnections && !(item is RoyalConnection))
          {
            AllConnections = false;
          }

          if (AllFolders && !(item is RoyalFolder))
          {
            AllFolders = false;
          }

          // Checked only while AllFolders still holds, so order matters: [non-editable folder,
          // connection] sets AtLeastOneImmutableFolder, but [connection, non-editable folder]
          // leaves it false. A folder counts as immutable if it cannot be edited, or if it is
          // dynamic, a default setting or ad hoc.
          if (AllFolders && item is RoyalFolder)
          {
            if (!(item as RoyalFolder).CanEdit || (item as RoyalFolder).IsDynamic || (item as RoyalFolder).IsDefaultSetting || (item as RoyalFolder).IsAdHoc)
            {
              AtLeastOneImmutableFolder = true;
            }
          }

          if (AllGateways && !(item is RoyalGatewayBase))
          {
            AllGateways = false;
          }

          if (AllFavorites && !item.Favorite)
          {
            AllFavorites = false;
          }

          if (NoFavorites && item.Favorite)
          {
            NoFavorites = false;
          }

          if (!AtLeastOneAdHoc && item.IsAdHoc)
          {
            AtLeastOneAdHoc = true;
          }

          if (!AtLeastOneCredential && item is RoyalCredential)
          {
            AtLeastOneCredential = true;
          }

          if (!AtLeastOneDefaultSetting && item.IsDefaultSetting)
          {
            AtLeastOneDefaultSetting = true;
          }

          if (!AtLeastOnePluginOverride && item.IsPluginOverride)
          {
            AtLeastOnePluginOverride = true;
          }

          if (!AtLeastOneObjectInTemporaryMode && item.TemporaryMode)
          {
            AtLeastOneObjectInTemporaryMode = true;
          }

          // Items of type DallaRex count as documents; application documents also set
          // AtLeastOneApplicationDocument.
          if (item is DallaRex)
          {
            AtLeastOneDocument = true;
            if ((item as DallaRex).IsApplicationDocument)
            {
              AtLeastOneApplicationDocument = true;
            }
          }

          if (!AtLeastOneDynamicObject && item.IsDynamicObject)
          {
            AtLeastOneDynamicObject = true;
          }

          // Evaluated per item until one matches: an item whose document has the lockdown
          // read-only security feature enabled sets the flag, and items without a document are
          // ignored.
          if (!AtLeastOneReadOnlyObject)
          {
            var doc = item.GetDocument();
            if (doc != null && item.Store.SecurityFeatureEnabled(doc, SecurityFeatures.LockdownReadOnlyEnabled))
            {
              AtLeastOneReadOnlyObject = true;
            }
          }

          if (!AtLeastOneGateway && item is RoyalGatewayBase)
          {
            AtLeastOneGateway = true;
          }

          if (!AtLeastOneToDo && item is RoyalToDo)
          {
            AtLeastOneToDo = true;
          }

          // Only open to-dos clear AllToDosCompleted, and only complete ones clear
          // NoToDosCompleted; other statuses and non-to-do items affect neither, so a selection
          // without to-dos reads both as true.
          if (AtLeastOneToDo && item is RoyalToDo)
          {
            if (AllToDosCompleted && (item as RoyalToDo).Status == (int)RoyalToDoStatusTypes.Open)
            {
              AllToDosCompleted = false;
            }

            if (NoToDosCompleted && (item as RoyalToDo).Status == (int)RoyalToDoStatusTypes.Complete)
            {
              NoToDosCompleted = false;
            }
          }
        }
      }
    }
  }
}
