/*
 * Maps an InterfaceAction to the IElement it describes.
 */
using EduUtils.Interface.CapitolInterface;

namespace EduUtils.Interface.InterfacePlayList
{
    public interface IInterfaceActionNameParser
    {
        IElement parse(InterfaceAction action);
    }
}
