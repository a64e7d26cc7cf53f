/*
 * Lists the play-list action kinds: game, movie, jumper or none.
 */
namespace EduUtils.Interface.InterfacePlayList
{
    public enum ActionType
    {
        GAME, MOVIE, JUMPER, NONE
    }
}
