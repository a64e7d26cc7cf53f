/*
 * An element reports its type (lesson or game), its numeric ID, and whether its metadata matches
 * another element's.
 */
using UnityEngine;

namespace EduUtils.Interface.CapitolInterface
{
    public enum CapElementType
    {
        LESSON, GAME
    }

    public interface IElement
    {
        CapElementType getElementType();

        int getElementID();

        bool isSameElementMetadata(IElement b);
    }
}
