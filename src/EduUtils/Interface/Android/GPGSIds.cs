/*
 * Holds string constants for a package name and five achievement identifiers, grouped in one
 * static class that Android code can reference.
 */
namespace EduUtils.Interface.Android
{
    public static class GPGSIds
    {
        public const string package_name = "YOUR_PACKAGE_NAME";    
        public const string achievement_achiv_1 = "YOUR_ACHIEVEMENT_ID_1";
        public const string achievement_achiv_2 = "YOUR_ACHIEVEMENT_ID_2";
        public const string achievement_achiv_3 = "YOUR_ACHIEVEMENT_ID_3";
        public const string achievement_achv_4 = "YOUR_ACHIEVEMENT_ID_4";
        public const string achievement_achiv_5 = "YOUR_ACHIEVEMENT_ID_5";
    }
}
