/*
 * Implements the system API on Android. Most members call static methods of a Java main-activity
 * class, AddMessageCenter goes to a messenger class, and the voice calls go to a voice-manager
 * object. The three Java handles are static, created on first use and then shared by every
 * instance. OpenVoice records whether capture was asked for, and StartVoice and StopVoice pass
 * that flag on, so OpenVoice has to run before them.
 */
using UnityEngine;
using Metadata;

namespace DanceGame
{
    /// <summary>
    /// Android implementation of the system API.
    /// </summary>
    public class AndroidSystemApi : SystemApiBase
    {
        static AndroidJavaClass unityplayer = null;
        static AndroidJavaClass javaMessenger = null;
        static AndroidJavaObject javaVoice = null;
        /// <summary>
        /// False until OpenVoice sets it, and only OpenVoice changes it.
        /// </summary>
        bool bRecordToPCM;

        static AndroidJavaClass MainActivity
        {
            get
            {
                if(unityplayer == null)
                {
                    unityplayer = new AndroidJavaClass("api.jalvano.main.MainActivity");
                }
                return unityplayer;
            }
        }

        static AndroidJavaClass UnityMessenger
        {
            get
            {
                if(javaMessenger == null)
                {
                    javaMessenger = new AndroidJavaClass("api.jalvano.messenger.UnityMessenger");
                }
                return javaMessenger;
            }
        }

        static AndroidJavaObject Voice
        {
            get
            {
                if (javaVoice == null)
                {
                    // The ASR setting is read only once, when the voice object is first created.
                    // Later config changes never reach the cached object.
                    javaVoice = MainActivity.CallStatic<AndroidJavaObject>("GetVoiceManage",Config.Item<ChatString>().enable_asr);
                }
                return javaVoice;
            }
        }

        public override string GetDataPath()
        {
            return MainActivity.CallStatic<string>("GetDataPath");
        }

        public string GetExternalCardPath()
        {
            return MainActivity.CallStatic<string>("GetExternalCardPath");
        }

        /// <summary>
        /// This is not an override. AndroidPlatformApi.InitializePlatform casts the system API to
        /// this type to reach it.
        /// </summary>
        public AndroidJavaObject GetPlatformInterface()
        {
            return MainActivity.CallStatic<AndroidJavaObject>("GetPlatformInterface");
        }

        public override void Share(string imagePath)
        {
            MainActivity.CallStatic("Share", imagePath);
        }
        
        /// <summary>
        /// Returns whatever string the Java Install method gives back.
        /// </summary>
        public override string Install(string saveFile)
        {
            return MainActivity.CallStatic<string>("Install",saveFile);
        }

        public override NetworkMode GetNetworkMode()
        {
            // The Java int is cast straight to NetworkMode, so the Java side has to use the same
            // numbering as the enum.
            return (NetworkMode)MainActivity.CallStatic<int>("GetNetworkMode");
        }

        public override void TakePhoto(PhotoSource type)
        {
            MainActivity.CallStatic("TakePhoto", (int)type);
        }

        /// <summary>
        /// Unlike the other calls, this one goes to the messenger class rather than the main
        /// activity.
        /// </summary>
        public override void AddMessageCenter(string json)
        {
            UnityMessenger.CallStatic("AddMessageCenter", json);
        }

        public override void ResetState()
        {

        }

        public override void InitLogSystem(string ip)
        {
            MainActivity.CallStatic("InitLogSystem", ip);
        }


         public override string GetSystemModel()
         {
             return MainActivity.CallStatic<string>("GetSystemModel");
         }
          public override string GetOSInfo()
         {
            return MainActivity.CallStatic<string>("GetOSInfo");
         }
          public override string GetVersion()
         {
            return MainActivity.CallStatic<string>("GetVersion");
         }

          public override void ShowMemoryInfo()
         {
             MainActivity.CallStatic("ShowMemoryInfo");
         }

          public override void SendLocalNotification(string[] id, string[] msg, string[] sound, int[] hour, int[] min)
         {
             MainActivity.CallStatic("SendLocalNotification",id,msg,sound,hour,min);
         }

          public override void ShowMessageBox(string msg)
         {
             // Forwards to the Java method named "MessageBox".
             MainActivity.CallStatic("MessageBox", msg);
         }

          public override bool SetSamplerate(int v)
         {
             return Voice.Call<bool>("SetSamplerate",v);
         }
          public override void SetDenoise(bool b)
         {
             Voice.Call("SetDenoise",b);
         }
          public override int GetFileLength()
         {
             return Voice.Call<int>("GetFileLength");
         }

          public override int GetVolume()
         {
             return Voice.Call<int>("GetVolume");
         }

          public override bool SetPlayVolAmplification(double v)
         {
             return Voice.Call<bool>("SetPlayVolAmplification",v);
         }

          public override bool OpenVoice(bool bCapture, string path)
         {
             bRecordToPCM = bCapture;
             return Voice.Call<bool>("Open",bCapture,path);
         }

          public override bool StartVoice()
         {
             return MainActivity.CallStatic<bool>("StartVoice", bRecordToPCM);
         }

          public override void StopVoice()
         {
             MainActivity.CallStatic("StopVoice", bRecordToPCM);
         }
    }
}
