// Stand-in for the console's Microsoft.Xna.Framework.Storage, which MonoGame does not have: the
// device is chosen at once, and a container is a real folder <root>/<container name>. The root is
// the environment variable GAME_STORAGE_ROOT, else GenericActionGameDisplay under the user's local
// application data.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string rootFolder()
        {
            string root = Environment.GetEnvironmentVariable("GAME_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.Create), "GenericActionGameDisplay");
            return root;
        }

        /// <summary>
        /// No selector is shown and the player argument is ignored. A new device is made, the
        /// callback runs on this thread before the call returns, and the result comes back already
        /// complete. In XNA, a selector is shown for that player and the call finishes later.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            CompletedAsyncResult result = new CompletedAsyncResult(state);
            result.complete(new StorageDevice(), true);
            if (callback != null) callback(result);
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedAsyncResult)result).answer;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            CompletedAsyncResult result = new CompletedAsyncResult(state);
            result.complete(new StorageContainer(Path.Combine(rootFolder(), displayName)), true);
            if (callback != null) callback(result);
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedAsyncResult)result).answer;
        }
    }

    public class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public void Dispose()
        {
        }
    }
}
