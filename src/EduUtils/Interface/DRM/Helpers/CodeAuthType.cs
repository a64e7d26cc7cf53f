/*
 * Enumerates the authentication kinds a platform ID can carry, NONE included.
 */
namespace EduUtils.Interface.DRM.Helpers
{
    public enum CodeAuthType
    {
        NONE, HW_ID, G_ID, A_ID
    }
}
