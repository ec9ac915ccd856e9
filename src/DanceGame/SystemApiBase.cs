/*
 * Default system API whose members return fixed values or read Unity's Application and SystemInfo,
 * with no native calls. The Android subclass replaces most of them with Java calls.
 */
using UnityEngine;

namespace DanceGame
{
    /// <summary>
    /// System API
    /// </summary>
    public class SystemApiBase
    {
        /// <summary>
        /// Only the iPhone player gets a path, Application.persistentDataPath. Every other platform
        /// gets an empty string.
        /// </summary>
        public virtual string GetDataPath ()
        {
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Application.persistentDataPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the path unchanged and installs nothing.
        /// </summary>
        public virtual string Install( string saveFile)
        {
            return saveFile;
        }

        /// <summary>
        /// Always reports Wifi, so AutoUpdate.CheckUpdate picks its Wifi prompt, tips[7], on any
        /// platform that keeps this default.
        /// </summary>
        public virtual NetworkMode GetNetworkMode ()
        {
            return NetworkMode.Wifi;
        }

        public virtual void Share(string imagePath)
        {
        }

        public virtual void TakePhoto(PhotoSource type)
        {
        }

        public virtual void AddMessageCenter(string json)
        {
        }

        public virtual void ResetState ()
        {               
        }

        /// <summary>
        /// Without a platform SDK there is no publish channel.
        /// </summary>
        public virtual string getPublishChannel()
        {
            return string.Empty;
        }

        public virtual void InitLogSystem (string ip)
        {
        }

        /// <summary>
        /// The device model and OS text come straight from Unity's SystemInfo.
        /// </summary>
        public virtual string GetSystemModel()
        {
            return SystemInfo.deviceModel;
        }
        
        public virtual string GetOSInfo()
        {
            return SystemInfo.operatingSystem;
        }
        
        public virtual string GetVersion()
        {
            return string.Empty;
        }

        public virtual string GetExternalStorageRoot()
        {
            return string.Empty;
        }

        public virtual void ShowMemoryInfo()
        {

        }

        public virtual void SendLocalNotification(string[] id, string[] msg, string[] sound, int[] hour, int[] min)
        { }

        public virtual void ShowMessageBox(string msg)
        { }


        #region multi-thread wrapper from java

        /// <summary>
        /// The voice defaults report failure: false for the boolean calls, -1 for the file length
        /// and 0 for the volume.
        /// </summary>
        public virtual bool SetSamplerate(int v)
        {
            return false;
        }

        public virtual void SetDenoise(bool b)
        {
        }

        public virtual int GetFileLength()
        {
            return -1;
        }

        public virtual int GetVolume()
        {
            return 0;
        }

        public virtual bool SetPlayVolAmplification(double v)
        {
            return false;
        }

        public virtual bool OpenVoice(bool bCapture, string path)
        {
            return false;
        }
        #endregion

        public virtual bool StartVoice()
        {
            return false;
        }

        public virtual void StopVoice()
        {         
        }
    }
}
