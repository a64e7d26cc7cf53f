using EduUtils.Interface.CapitolInterface;

namespace EduUtils.Interface.Scorekeeping
{
    /// <summary>
    /// Two functions take place here:
    /// 
    /// * take the scene name and derive the cap and game numbers
    /// * take the cap and game numbers and construct the scene name
    /// 
    /// </summary>
    public interface ISceneNameHandler
    {
        /// <summary>
        /// Returns [0] = cap and [1] = game
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        int[] parse(string name);
        /// <summary>
        /// This is the inverse of parse: the cap and game numbers from parse rebuild the same scene
        /// name.
        /// </summary>
        string contruct(int cap, int game);
    }
}
