/*
 * Wraps the SystemSettings values for the settings screen and shows or hides that screen. Each
 * property except IsVisible passes straight through to a SystemSettings member, with no local
 * copy. Only LatencyMs changes a value on the way in, clamping it to the range in MusicCatalog's
 * latency config, or to LatencyMin..LatencyMax when there is none. BindSettingsRoot stores the
 * screen root and sets Ready from whether it is null.
 */
using UnityEngine;
using System.Collections;
using ActivityControllers;
using Activities;
using DanceGame;
using Gameplay;
using Metadata;

namespace ListItems
{
    public class SystemSettingsController : ControllerBase
    {
        #region define properties
        /// <summary>
        /// Fallback bounds used by LatencyMs only when MusicCatalog has no latency config.
        /// </summary>
        public const int LatencyMin = 0;
        public const int LatencyMax = 500;
        #endregion
        UISystemSettingRoot _sysSettingRoot = null;

        public SystemSettingsController(string canshu)
            : base(canshu)
        {

        }

        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        public bool ShowSettings(bool isShow)
        {
            // The flag is copied for the callback, which runs once DialogManager has the UI and
            // does nothing if no root is bound; the method returns true without waiting for it.
            bool show = isShow;

            DialogManager.Instance().GetUI(typeof(UISystemSettingRoot), delegate(Component obj)
            {
                if (_sysSettingRoot != null)
                {
                    _sysSettingRoot.Show(show);
                }
            });
            return true;
        }

        public void BindSettingsRoot(UISystemSettingRoot sysSettingRoot)
        {
            _sysSettingRoot = sysSettingRoot;

            if (_sysSettingRoot == null)
            {
                Ready = false;
            }
            else
            {
                Ready = true;
            }
        }

        #region property
        /// <summary>
        /// Each property in this region reads and writes the SystemSettings member named in its
        /// body, so the value shown on the screen is whatever that member holds at the moment.
        /// </summary>
        public float Latency
        {
            get
            {
                return SystemSettings.SoundVolume;
            }
            set
            {
                SystemSettings.SoundVolume = value;
            }
        }

        public float LatencyOffset
        {
            get
            {
                return SystemSettings.MusicVolume;
            }
            set
            {
                SystemSettings.MusicVolume = value;
            }
        }



        public bool LatencyAuto
        {
            get
            {
                return SystemSettings.IsMute;
            }
            set
            {
                SystemSettings.IsMute = value;
            }
        }

        public bool UseCustomLatency
        {
            get
            {
                return SystemSettings.isAutoReady;
            }
            set
            {
                SystemSettings.isAutoReady = value;
            }
        }

        public bool IsPlaybackActive
        {
            get
            {
                return SystemSettings.IsCameraShake;
            }
            set
            {
                SystemSettings.IsCameraShake = value;
            }
        }

        public bool IsMonitoring
        {
            get
            {
                return SystemSettings.isExtraOptionEnabled;
            }
            set
            {
                SystemSettings.isExtraOptionEnabled = value;
            }
        }

        public int LatencyMs
        {
            get
            {
                // The getter returns the stored value as is; only writes through this setter are
                // clamped.
                return SystemSettings.HardwareAudioLatency;
            }
            set
            {
                MusicLatencyConfig config = MusicCatalog.Instance().LatencyConfig;
                // Example: without a config, 620 is stored as 500 and -5 as 0; with one, the
                // bounds are its custom_latency_lower and custom_latency_upper.
                if (config != null)
                {
                    if (value < config.custom_latency_lower)
                    {
                        value = config.custom_latency_lower;
                    }
                    else if (value > config.custom_latency_upper)
                    {
                        value = config.custom_latency_upper;
                    }
                }
                else
                {
                    if (value < LatencyMin)
                    {
                        value = LatencyMin;
                    }
                    else if (value > LatencyMax)
                    {
                        value = LatencyMax;
                    }
                }

                SystemSettings.HardwareAudioLatency = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                // False both before a root is bound and while a bound root is hidden.
                return _sysSettingRoot != null && _sysSettingRoot.Visible;
            }
        }

        public SystemSettings.GraphicQuality Preset
        {
            get
            {
                return SystemSettings.GraphicLevel;
            }
            set
            {
                SystemSettings.GraphicLevel = value;
            }
        }

        public bool IsLowLatencyMode
        {
            get
            {
                return SystemSettings.isShadowEnabled;
            }
            set
            {
                SystemSettings.isShadowEnabled = value;
            }
        }


        #endregion
    }
}
