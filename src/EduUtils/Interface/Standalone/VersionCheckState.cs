/*
 * Tracks a version check from not checked, through checking, to one of three outcomes.
 */
namespace EduUtils.Interface.Standalone
{
    public enum VersionCheckState
    {
        NOT_CHECKED, CHECKING, ERROR, OK, NEWER_ON_SERVER
    }
}
