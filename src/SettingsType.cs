/*
 * Identifies which setting changed when ISettings raises SettingsChanged.
 */
using UnityEngine;

public enum SettingsType
{
    RESOLUTION, BACKGROUND_VOLUME, SFX_VOLUME, VOICE_VOLUME, MOVIE_VOLUME, QUALITY, PLAYED_INTRO, OFFLINE_VIDEO,
    GGS_ASK_STATE, GGS_AUTO_LOGIN, OWNS_FULL_VERSION, USED_KEY, PROMPT_FOR_UPDATE, VERSION
}
