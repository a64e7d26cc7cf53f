namespace EduUtils.Interface.DRM.Helpers
{
    public interface IPlatformID
    {
        /// <summary>
        /// Returns the platform id
        /// </summary>
        /// <returns></returns>
        string getID();
        /// <summary>
        /// Tells which CodeAuthType the id returned by getID belongs to.
        /// </summary>
        CodeAuthType getAuthType();
    }
}
