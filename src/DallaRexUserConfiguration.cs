/*
 * Keeps three independent sets of object IDs for a document: expanded folders, favorites and
 * connections to restore. The query, set and add methods treat each list as a set. VerifyAll
 * replaces any null list with an empty one, and CleanAll drops IDs no longer present in the
 * document. The other members use the lists without null checks, so VerifyAll should run whenever
 * a list may have been assigned null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
  public class DallaRexUserConfiguration
  {
    public virtual System.Collections.Generic.List<System.Guid> ExpandedFolders { get; set; } = new System.Collections.Generic.List<System.Guid>();

    public virtual System.Collections.Generic.List<System.Guid> Favorites { get; set; } = new System.Collections.Generic.List<System.Guid>();

    public virtual System.Collections.Generic.List<System.Guid> ConnectionsToRestore { get; set; } = new System.Collections.Generic.List<System.Guid>();

    public void VerifyAll()
    {
      VerifyExpandedFolders();
      VerifyFavorites();
      VerifyConnectionsToRestore();
    }

    public void CleanAll(Guid[] idsOfObjectsInDocument)
    {
      CleanExpandedFolders(idsOfObjectsInDocument);
      CleanFavorites(idsOfObjectsInDocument);
      CleanConnectionsToRestore(idsOfObjectsInDocument);
    }

    /// <summary>
    /// Keeps only IDs found in the given array; e.g. list {A, B, C} with document IDs {A, C}
    /// becomes {A, C}. Each lookup scans the array, so cost grows with both lengths.
    /// </summary>
    protected void CleanListOfNonExistingIDs(Guid[] idsOfObjectsInDocument, System.Collections.Generic.List<Guid> listToClean)
    {
      listToClean.RemoveAll((Guid id) => !idsOfObjectsInDocument.Contains(id));
    }
    
    #region "Expansion"

    public bool IsFolderExpanded(System.Guid id)
    {
      return ExpandedFolders.Contains(id);
    }

    /// <summary>
    /// Adds only when absent and removes only when present, so repeated calls with the same
    /// arguments change nothing.
    /// </summary>
    public void SetFolderExpanded(System.Guid id, bool expanded)
    {
      bool isExpanded = ExpandedFolders.Contains(id);
      if (expanded && !isExpanded)
      {
        ExpandedFolders.Add(id);
      }
      else if (!expanded && isExpanded)
      {
        ExpandedFolders.Remove(id);
      }
    }

    /// <summary>
    /// Null can come through the public virtual setters; this restores an empty list.
    /// </summary>
    protected void VerifyExpandedFolders()
    {
      if (ExpandedFolders == null)
        ExpandedFolders = new List<Guid>();
    }

    public void CleanExpandedFolders(Guid[] idsOfObjectsInDocument)
    {
      CleanListOfNonExistingIDs(idsOfObjectsInDocument, ExpandedFolders);
    }
    #endregion

    #region "Favorites"

    public bool IsFavorite(System.Guid id)
    {
      return Favorites.Contains(id);
    }

    public void SetFavorite(System.Guid id, bool favorite)
    {
      bool isAlreadyFavorite = Favorites.Contains(id);
      if (favorite && !isAlreadyFavorite)
      {
        Favorites.Add(id);
      }
      else if (!favorite && isAlreadyFavorite)
      {
        Favorites.Remove(id);
      }
    }
    protected void VerifyFavorites()
    {
      if (Favorites == null)
        Favorites = new List<Guid>();
    }

    public void CleanFavorites(Guid[] idsOfObjectsInDocument)
    {
      CleanListOfNonExistingIDs(idsOfObjectsInDocument, Favorites);
    }
    #endregion

    #region "Autorestore on Open"

    /// <summary>
    /// Returns a copy, so callers can enumerate it while the stored list is changed.
    /// </summary>
    public System.Collections.Generic.IEnumerable<System.Guid> GetConnectionsToRestore()
    {
      return ConnectionsToRestore.ToArray();
    }

    /// <summary>
    /// A List&lt;Guid&gt; argument is stored as the same instance, so later changes by the caller
    /// show up here; other sequences are copied, and null becomes an empty list.
    /// </summary>
    public void SetConnectionsToRestore(System.Collections.Generic.IEnumerable<System.Guid> ids)
    {
      List<Guid> newList = (ids as List<Guid>);
      if (newList == null && ids != null)
      {
        newList = ids.ToList();
      }
      else if (newList == null && ids == null)
      {
        newList = new List<Guid>();
      }
      ConnectionsToRestore = newList;
    }

    public void AddConnectionToRestore(System.Guid id)
    {
      if (!ConnectionsToRestore.Contains(id))
        ConnectionsToRestore.Add(id);
    }

    public void ClearConnectionsToRestore()
    {
      ConnectionsToRestore.Clear();
    }
    
    protected void VerifyConnectionsToRestore()
    {
      if (ConnectionsToRestore == null)
        ConnectionsToRestore = new List<Guid>();
    }

    public void CleanConnectionsToRestore(Guid[] idsOfObjectsInDocument)
    {
      CleanListOfNonExistingIDs(idsOfObjectsInDocument, ConnectionsToRestore);
    }
    #endregion

  }
}
