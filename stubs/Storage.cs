// Stands in for XNA's Microsoft.Xna.Framework.Storage, which MonoGame lacks. A small working
// replacement: there is one device, always connected, and a container is a real folder under the
// user's local application data folder (on Linux $XDG_DATA_HOME, else ~/.local/share), so files
// written there persist across runs.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the folder named after the title, creating it if needed. The root is looked up
        /// on every call, so it follows the environment of the moment.
        /// </summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create);
            string path = Path.Combine(root, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }

        /// <summary>
        /// Nothing to release: the game may dispose a container twice.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
