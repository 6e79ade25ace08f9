using System;
using System.IO;

namespace TaltaBex.Tests
{
    /// <summary>
    /// A store built as a caller builds it, with objects added to its folders by type.
    /// </summary>
    public abstract class StoreTests
    {
        protected readonly RoyalStore _store = DocumentFileTests.NewStore();

        protected T Add<T>(RoyalFolder parent, string name) where T : RoyalBase
        {
            T item = (T)_store.CreateNewRoyalObjectByName(typeof(T).Name);
            item.Name = name;
            parent.Add(item);
            return item;
        }
    }

    /// <summary>
    /// A temporary folder for the files of each test, deleted after it.
    /// </summary>
    public abstract class TempDirectoryTests : IDisposable
    {
        protected readonly string _directory = Directory.CreateTempSubdirectory("taltabex").FullName;

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }
    }
}
