/*
 * Holds the game's audio, display and gameplay toggles in static fields and persists them through
 * Unity PlayerPrefs. Load reads seven boolean flags packed into one integer, then the numeric
 * values, and routes each through its property setter so the music player, the NGUI sound volume,
 * the level manager and the dance and note processors pick up the stored state. Save writes the
 * same keys back but does nothing until Load has run once, so defaults are never written over
 * stored settings before they are read.
 */
using UnityEngine;

namespace ActivityControllers
{
    public static class SystemSettings
    {
        /// <summary>
        /// PlayerPrefs key of the single integer that holds the boolean settings as bits; LoadFlags
        /// and SaveFlags define the bit layout.
        /// </summary>
        private const string c_strBoolSaveKeyName = "SystemSettingBoolFlags";
        private static bool m_bAutoPlay = false;
        private static bool m_bVoiceEnabled = false;
        private static bool m_bCameraShake = false;
        public static bool isExtraOptionEnabled = false;
        public static bool isAutoReady = false;
        public static bool isShadowEnabled = false;
        private static bool m_bIsMute = false;
        private static int m_nHardAudioLatency = 0;
        private static float m_fMusicVolume = 1.0f;
        private static float m_fSoundVolume = 0.5f;
        private static int m_nScreenQualityLevel = 3;
        private static GraphicQuality m_eGraphicState = GraphicQuality.Level0;
        /// <summary>
        /// Set only at the end of Load; while false, Save is a no-op.
        /// </summary>
        private static bool m_bSaveToDisk = false;

        public static float MusicVolume
        {
            get
            {
                return m_fMusicVolume;
            }
            set
            {
                m_fMusicVolume = Mathf.Clamp01(value);
                // When muted the player gets zero while the field keeps the chosen level, so
                // unmuting through IsMute restores it.
                if (IsMute)
                {
                    Gameplay.BackgroundMusicPlayer.Instance().SetVolume(0f);
                }
                else
                {
                    Gameplay.BackgroundMusicPlayer.Instance().SetVolume(value);
                }
            }
        }

        public static float SoundVolume
        {
            get
            {
                return m_fSoundVolume;
            }
            set
            {
                float tmpVolume = Mathf.Clamp01(value);
                m_fSoundVolume = tmpVolume;
                if (IsMute)
                {
                    NGUITools.soundVolume = 0f;
                }
                else
                {
                    NGUITools.soundVolume = tmpVolume;
                }
            }
        }

        public static int QualityLevel
        {
            get
            {
                return m_nScreenQualityLevel;
            }
            set
            {
                int qua = value;
                // Clamps to 0..3 before the level manager is told, e.g. 5 becomes 3 and -1 becomes
                // 0.
                qua = qua < 0 ? 0 : (qua > 3 ? 3 : qua);
                m_nScreenQualityLevel = qua;

                Activities.LevelManager.Instance.SetCurrentLevel(m_nScreenQualityLevel);
            }
        }

        public static int HardwareAudioLatency
        {
            get
            {
                return m_nHardAudioLatency;
            }
            set
            {
                m_nHardAudioLatency = value;
            }
        }

        public static GraphicQuality GraphicLevel
        {
            get
            {
                return m_eGraphicState;
            }
            set
            {
                m_eGraphicState = value;
            }
        }


        public static void Load()
        {
            // Flags load before values, so IsMute is already set when the volume setters check it.
            LoadFlags();
            LoadValues();
            m_bSaveToDisk = true;
        }

        private static void LoadFlags()
        {
            // A missing key yields 72 = 8 + 64, which turns on only isAutoReady and
            // isExtraOptionEnabled; bit values 2 and 4 are never read.
            int nSaveFlags = PlayerPrefs.GetInt(c_strBoolSaveKeyName, 72);
            IsMute = (0 != (nSaveFlags & 1));
            isAutoReady = (0 != (nSaveFlags & 8));
            IsAutoPlay = (0 != (nSaveFlags & 16));
            IsVoiceEnabled = (0 != (nSaveFlags & 32));
            isExtraOptionEnabled = (0 != (nSaveFlags & 64));
            isShadowEnabled = (0 != (nSaveFlags & 128));
            IsCameraShake = (0 != (nSaveFlags & 256));
        }

        private static void SaveFlags()
        {
            // Must use the same bit values as LoadFlags, or settings would come back in the wrong
            // flags.
            int iSaveFlags = 0;
            iSaveFlags |= IsMute ? 1 : 0;
            iSaveFlags |= isAutoReady ? 8 : 0;
            iSaveFlags |= IsAutoPlay ? 16 : 0;
            iSaveFlags |= IsVoiceEnabled ? 32 : 0;
            iSaveFlags |= isExtraOptionEnabled ? 64 : 0;
            iSaveFlags |= isShadowEnabled ? 128 : 0;
            iSaveFlags |= IsCameraShake ? 256 : 0;
            PlayerPrefs.SetInt(c_strBoolSaveKeyName, iSaveFlags);
        }

        private static void LoadValues()
        {
            MusicVolume = PlayerPrefs.GetFloat("SystemSetting Music Volume", 1f);
            SoundVolume = PlayerPrefs.GetFloat("SystemSetting Sound Volume", 0.5f);
            QualityLevel = PlayerPrefs.GetInt("SystemSetting Quality Lev", 3);
            HardwareAudioLatency = PlayerPrefs.GetInt("SystemSetting HardwareAudioLatency", 200);
            // A stored negative latency falls back to the 200 default.
            if (HardwareAudioLatency < 0)
            {
                HardwareAudioLatency = 200;
            }
            // Stored as the enum's int value, with Level0 as the default.
            GraphicLevel = (GraphicQuality)PlayerPrefs.GetInt("SystemSetting Graphic Lev", (int)GraphicQuality.Level0);
        }

        private static void SaveValues()
        {
            // The fields are saved rather than the effective output volumes, so a muted game still
            // keeps its chosen levels.
            PlayerPrefs.SetFloat("SystemSetting Music Volume", m_fMusicVolume);
            PlayerPrefs.SetFloat("SystemSetting Sound Volume", m_fSoundVolume);
            PlayerPrefs.SetInt("SystemSetting Quality Lev", m_nScreenQualityLevel);
            PlayerPrefs.SetInt("SystemSetting HardwareAudioLatency", HardwareAudioLatency);

            PlayerPrefs.SetInt("SystemSetting Graphic Lev", (int)m_eGraphicState);
        }

        public static void Save()
        {
            if (m_bSaveToDisk)
            {
                SaveFlags();
                SaveValues();
                // Flushes PlayerPrefs to storage once both groups are written.
                PlayerPrefs.Save();
            }
        }

        public static bool IsAutoPlay
        {
            get
            {
                return m_bAutoPlay;
            }
            set
            {
                // Only an actual change reaches the dance processor, so loading false over the
                // false default makes no call.
                if (m_bAutoPlay != value)
                {
                    m_bAutoPlay = value;
                    DanceGame.DanceProcessorBase.SetDanceEnabled(value);
                }
            }
        }

        public static bool IsVoiceEnabled
        {
            get
            {
                return m_bVoiceEnabled;
            }
            set
            {
                // As with IsAutoPlay, the note processor's full-song mode is only told about a
                // change.
                if (m_bVoiceEnabled != value)
                {
                    m_bVoiceEnabled = value;
                    Activities.NoteProcessor.SetFullSongMode(value);
                }
            }
        }

        public static void LogStatus()
        {
            App.Layout.DebugLog.LogFormat("IsMute={0}, IsAutoReady={1}, IsAutoPlay={2}", new object[] { IsMute, isAutoReady, IsAutoPlay });
        }

        public static bool IsMute
        {
            get
            {
                return m_bIsMute;
            }
            set
            {
                m_bIsMute = value;

                // Applied on every set, even an unchanged one; unmuting restores both outputs from
                // the stored volume fields.
                if (m_bIsMute)
                {
                    NGUITools.soundVolume = 0f;
                    Gameplay.BackgroundMusicPlayer.Instance().SetVolume(0f);
                }
                else
                {
                    NGUITools.soundVolume = m_fSoundVolume;
                    Gameplay.BackgroundMusicPlayer.Instance().SetVolume(m_fMusicVolume);
                }
            }
        }

        public static bool IsCameraShake
        {
            get
            {
                return m_bCameraShake;
            }
            set
            {
                m_bCameraShake = value;
            }
        }

        /// <summary>
        /// Persisted as its int value under the graphic level key.
        /// </summary>
        public enum GraphicQuality : int
        {
            Level0 = 0,
            Level1 = 1,
            Level2 = 2,
            Level3 = 3,
            Level4 = 4,
            Level5 = 5,
            Level6 = 6,
            Level7 = 7,
            Level8 = 8,
        }
    }
}
