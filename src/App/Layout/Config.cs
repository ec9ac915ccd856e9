/*
 * Holds build constants, server and patch endpoints, and local resource paths for the client's
 * update flow, plus a device check and logging wrappers. Most paths are rebuilt on each read from
 * a few roots: the platform data path, cached on first use, and the patch URL taken from a two-row
 * table. UseAppReview selects the row, and ApplyEndpointOverrides or OverseaPatchUrl can edit the
 * table. BaseUrl, PatchUrl and ChannelName only pick up such edits the next time UseAppReview is
 * set.
 */
using System;
using System.IO;
using UnityEngine;

namespace App.Layout
{
	/// <summary>
	/// Reports true when the system model string contains any of a fixed list of model identifiers;
	/// this is a substring match, so surrounding text still matches.
	/// </summary>
	public static class DeviceModelChecker
    {
        public static bool IsLowEndDevice()
        {
            string deviceModelName = ApiManager.SystemApi.GetSystemModel();

            if (deviceModelName.Contains("iPhone4,1") || deviceModelName.Contains("iPad2,1") || deviceModelName.Contains("iPad2,2") || deviceModelName.Contains("iPad2,3") || deviceModelName.Contains("iPad2,5") || deviceModelName.Contains("iPad2,6") || deviceModelName.Contains("iPad2,7") || deviceModelName.Contains("iPod5,1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


    }

    public static class PatchConfig
    {
        private const string vKey = "version";

        public const Gameplay.BuildPlatform Platform = Gameplay.BuildPlatform.b;

        public const string ChannelTag = "linetl";

        public const int BuildNumber = 2004;
        public const int PatchLevel = 5;
        public const int MaxRetryCount = 5;
        public const bool EnableLogging = false;
        public const bool ShowDebugInfo = true;
        public const bool SkipVerification = false;

        /// <summary>
        /// The game server; the settings LANRAREL_SERVER_HOST and LANRAREL_SERVER_PORT point it
        /// elsewhere, e.g. 127.0.0.1 and the port a server started on port 0 took.
        /// </summary>
        public static readonly string ServerHost = Environment.GetEnvironmentVariable("LANRAREL_SERVER_HOST") ?? "203.0.113.10";
        /// <summary>
        /// Read once when the class is initialised; a value that is not a whole number makes
        /// int.Parse throw at that point.
        /// </summary>
        public static readonly int ServerPort = int.Parse(Environment.GetEnvironmentVariable("LANRAREL_SERVER_PORT") ?? "20022");

        public static long ChunkSize = 4096L;

        /// <summary>
        /// Spins on isDone on the calling thread until the request finishes, then returns the body
        /// as text. ResourceUpdater2 reads the bundled MD5 list through it.
        /// </summary>
        public static string DownloadString(string url)
        {
            WWW www = new WWW(url);
            while (!www.isDone) { }
            return www.text;
        }
        /// <summary>
        /// Asks the system API for the data path only on first read and caches it; every local
        /// resource path below is rooted here.
        /// </summary>
        public static string WritableRoot
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = ApiManager.SystemApi.GetDataPath();
                }
                return _persistentDataPath;
            }
        }
        public static string ResourceRoot
        {
            get
            {
                return WritableRoot + "/TouchRes";
            }
        }

        public static string AndroidResourceRoot
        {
            get
            {
                return ResourceRoot + "/android";
            }
        }

        public static string StreamingResourceRoot
        {
            get
            {
                return Application.streamingAssetsPath + "/TouchRes";
            }
        }


        public static string LocalResourceMd5Path { get { return ResourceRoot + "/ResourceMD5.txt"; } }
        public static string StreamingResourceMd5Path { get { return StreamingResourceRoot + "/ResourceMD5.txt"; } }
        public static string ResourceVersionPath { get { return ResourceRoot + "/res-version"; } }

        private static int _localResVersion = -1;

        /// <summary>
        /// The parsed value is cached, with -1 meaning not yet read. A missing or non-numeric
        /// res-version file gives 0, which also stays cached until ResetResourceVersionCache is
        /// called.
        /// </summary>
        public static int ReadResourceVersion()
        {
            if (_localResVersion < 0)
            {
                if (!File.Exists(ResourceVersionPath) || !int.TryParse(File.ReadAllText(ResourceVersionPath), out _localResVersion))
                {
                    _localResVersion = 0;
                }
            }
            return _localResVersion;
        }

        public static void ResetResourceVersionCache()
        {
            _localResVersion = -1;
        }


        #region 新版本机制
        private static bool _isTestPatch = false;
		private static string _persistentDataPath = null;

        private static string _patchServer;
        private static string _patchUrl;
        private static string _channelName;
        public static string StatusMessage = string.Empty;
        private static readonly string[][] _debugPatchUrls = new string[][]
        {
            new string[] {"http://203.0.113.20",
                "https://patch.example/touch_th_mobi_songshen",
                "App review"},

            new string[] {"http://203.0.113.20",
                          "https://patch.touch.example/touch_th_mobi",
                          "Oversea"}
        };


        /// <summary>
        /// Setting this picks row 0 of the URL table when true and row 1 otherwise, then copies the
        /// row's three entries into BaseUrl, PatchUrl and ChannelName. Until it is first set those
        /// three stay null, so every patch path built from PatchUrl depends on it.
        /// </summary>
        public static bool UseAppReview { get { return _isTestPatch; } set
            {
                _isTestPatch = value;
                var urls = _debugPatchUrls[_isTestPatch ? 0 : 1];
                BaseUrl = urls[0];
                PatchUrl = urls[1];
                ChannelName = urls[2];
            } }
        public readonly static bool IsEnabled = true;
        public readonly static string BasicInfoSuffix = string.Empty;
        //设备udid
        public readonly static string DeviceId = SystemInfo.deviceUniqueIdentifier;
        private static string publishChannel = null;

        public readonly static int RetryAttempts = 0;
        public readonly static bool IsTestMode = false;
        public readonly static bool IsPreview = false;

        public static bool HasPatched = false;
        public static bool IsDownloading = false;
        public static bool IsVerified = false;

        public static string BasicInfoUrl
        {
            get
            {
                return "http://autopatch.touchyd.example/touchyd/basicinfo_" + BasicInfoSuffix;
            }
        }
        /// <summary>
        /// Each line has the form index:value, and the index addresses the table as if its rows
        /// were laid end to end. With three entries per row, 4:value gives 4 / 3 = 1 and 4 % 3 = 1,
        /// replacing row 1's patch URL. A line is skipped if it has no colon, a colon first or
        /// last, a non-numeric index, or an index that lands outside the table.
        /// </summary>
        public static void ApplyEndpointOverrides(string info)
        {
            string[] infos = info.Split('\n');
            foreach (var tmpInfo in infos)
            {

                var index = tmpInfo.IndexOf(":");
                int type = 0;
                if (index > 0
                    && index != tmpInfo.Length - 1)
                {
                    try
                    {
                        type = int.Parse(tmpInfo.Substring(0, index));
                        string[] targetInfo = null;
                        if ((type / _debugPatchUrls[0].Length) == 0)
                        {
                            targetInfo = _debugPatchUrls[0];
                        } else if((type / _debugPatchUrls[0].Length) == 1)
                        {
                            targetInfo = _debugPatchUrls[1];
                        }
                        if (targetInfo != null)
                        {
                            targetInfo[type % targetInfo.Length] = tmpInfo.Substring(index + 1);
                        }
                    }
                    catch (Exception)
                    {
                        //ignore
                    }
                }
            }
        }
        /// <summary>
        /// Reads and writes row 1's patch URL directly; as with ApplyEndpointOverrides, PatchUrl
        /// sees the change only when UseAppReview is set again.
        /// </summary>
        public static string OverseaPatchUrl
        {
            get { return _debugPatchUrls[1][1]; }
            set { _debugPatchUrls[1][1] = value; }
        }
        public static string BaseUrl { get { return _patchServer; } private set { _patchServer = value; } }
        public static string PatchUrl { get { return _patchUrl; } private set { _patchUrl = value; } }
        public static string ChannelName { get { return _channelName; } private set { _channelName = value; } }
        public static string AndroidPatchRoot
        {
            get
            {
                return PatchUrl + "/android";
            }
        }


        public static string AndroidPatchMd5Path { get { return PatchUrl + "/ResourceMD5Android.txt"; } }

        public static string GameVersionPath
        {
            get
            {
                return AndroidPatchRoot + "/game-version";
            }
        }

        public static string ApkPath
        {
            get
            {
                // With ChannelTag set to linetl this yields PatchUrl + /Touch_linetl.apk; an empty
                // tag would drop the underscore part.
                return PatchUrl + "/Touch" + (string.IsNullOrEmpty(ChannelTag) ? string.Empty : ("_" + ChannelTag))+ ".apk";
            }
        }

        public static string ApkVersionPath
        {
            get
            {
                // Uses the same underscore-and-tag suffix, giving PatchUrl + /apkversion_linetl.
                return PatchUrl + "/apkversion" + (string.IsNullOrEmpty(ChannelTag) ? string.Empty : ("_" + ChannelTag));
            }
        }

        public static string PatchResourceVersionPath
        {
            get
            {
                return PatchUrl + "/res-version";
            }
        }
  



        /// <summary>
        /// Cached only once the system API returns a non-empty channel, so an empty answer is asked
        /// for again on the next read.
        /// </summary>
        public static string SystemId
        {
            get
            {
                if (string.IsNullOrEmpty(publishChannel))
                {
                    publishChannel = ApiManager.SystemApi.getPublishChannel();
                }
                return publishChannel;
            }
        }

        #endregion

    }

	/// <summary>
	/// Wraps UnityEngine.Debug. Every method writes through Debug.Log, formatting with
	/// string.Format where it takes arguments, except LogErrorFormat, which uses Debug.LogError.
	/// </summary>
	static class Logger
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            string message = string.Format(format, args);
            UnityEngine.Debug.Log(message);
        }
 
 
        public static void Print(string message)
        {
            UnityEngine.Debug.Log(message);
        }
 
 
        public static void PrintFormat(string format, params object[] args)
        {
            string message = string.Format(format, args);
            UnityEngine.Debug.Log(message);
        }

		public static void LogMessage(string format, params object[] args)
        {
            string message = string.Format(format, args);
            UnityEngine.Debug.Log(message);
        }


		public static void LogErrorFormat(string format, params object[] args)
        {
            string message = string.Format(format, args);
            UnityEngine.Debug.LogError(message);
		}
    }
}
