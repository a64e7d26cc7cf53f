namespace EduUtils.Interface.InterfacePlayList
{
    /// <summary>
    /// An entry of the play list, as IInterfaceActionNameParser receives it.
    /// </summary>
    public class InterfaceAction
    {
    }
}
