// Replacement for EasyStorage, a third-party XNA storage library that no package registry serves.
// A small working version of the members the game calls: the "device" is the local disk, and files
// really are written and read under <local application data>/<game name>/<container>/<file>.
// PromptForDevice() picks the disk and raises DeviceSelected in the component's next Update.
using System;
using System.IO;
using Microsoft.Xna.Framework;
using MRPG;

namespace EasyStorage
{
    /// <summary>
    /// Reads or writes one file's stream
    /// </summary>
    public delegate void FileAction(Stream stream);

    /// <summary>
    /// What to do after the device selector was canceled or the device was lost
    /// </summary>
    public enum SaveDeviceEventResponse
    {
        Nothing,
        Prompt,
        Force
    }

    /// <summary>
    /// Event arguments that let a handler choose the response
    /// </summary>
    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response = SaveDeviceEventResponse.Nothing;
    }

    /// <summary>
    /// A storage device that saves and loads files of containers
    /// </summary>
    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool IsBusy { get; }
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, FileAction loadAction);
        void SaveAsync(string containerName, string fileName, FileAction saveAction);
        void Delete(string containerName, string fileName);
    }

    /// <summary>
    /// A save device on the local disk, updated as a game component
    /// </summary>
    public class SaveDevice : IGameComponent, IUpdateable, IAsyncSaveDevice
    {
        #region Fields
        bool promptPending;
        bool enabled = true;

        public event EventHandler DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<EventArgs> EnabledChanged;
        public event EventHandler<EventArgs> UpdateOrderChanged;
        #endregion

        #region Properties
        public bool IsReady { get; private set; }
        public bool IsBusy { get { return false; } }
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        public int UpdateOrder { get { return 0; } }
        #endregion

        public void Initialize() { }

        /// <summary>
        /// Asks for a device: the local disk is chosen on the next Update
        /// </summary>
        public void PromptForDevice()
        {
            promptPending = true;
        }

        public void Update(GameTime gameTime)
        {
            if (promptPending)
            {
                promptPending = false;
                IsReady = true;
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
        }

        #region Files
        string PathOf(string containerName, string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), GameProperties.GameName, containerName);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (Stream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
        }

        /// <summary>
        /// Saves the file; the disk write is done before this returns
        /// </summary>
        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            using (Stream stream = File.Create(PathOf(containerName, fileName)))
                saveAction(stream);
        }

        public void Delete(string containerName, string fileName)
        {
            File.Delete(PathOf(containerName, fileName));
        }
        #endregion
    }

    /// <summary>
    /// The save device shared by every player
    /// </summary>
    public class SharedSaveDevice : SaveDevice
    {
    }
}
