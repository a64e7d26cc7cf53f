namespace EduUtils.Interface.InterfacePlayList
{
    /// <summary>
    /// NONE comes first, so an unset subtype reads as NONE rather than as a game phase.
    /// </summary>
    public enum ActionSubType
    {
        //there is no subtype
        NONE,
        PART,
        //the game intro 
        GAME_INTRO,
        //the game difficulty disclaimer
        GAME_DIFICULTY,
        /*
         * A non visual activity- will stop any movie that is played as a background activity, but requires no activity 
         * from the player
         */
        NON_VISUAL,
        NONE_BLOCKING_OUTRO
    }
}
