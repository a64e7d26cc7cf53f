/*
 * Declares the settings contract: volumes, ownership, intro, login, update and storage flags,
 * full-screen mode, resolution and quality level, plus a SettingsChanged event that reports which
 * SettingsType changed through the delegate declared above the namespace.
 */
using UnityEngine;

public delegate void SettingsTypeDelegate(SettingsType type);

namespace EduUtils.Data
{
    public interface ISettings
    {
        event SettingsTypeDelegate SettingsChanged;

        float backgroundVolume { get; set;  }
        float sfxVolume { get; set; }
        float voiceVolume { get; set; }
        bool OwnsFullVersion { get;set; }
        bool playedIntro { get; set; }
        bool GGSAutoLogin { get; set; }
        bool isFullScreen { get; set; }
        Resolution resolution { get; set; }
        int QualityLevel { get; set; }
        string QualityLevelName { get; }
        bool OfflineVideoStorage { get; set; }
        bool promptForUpdate { get; set; }
        bool UsedKeyToActivate {get; set; }
        float MovieVolume {get; set; }

        Resolution getActualCurrentResolution();
    }
}
