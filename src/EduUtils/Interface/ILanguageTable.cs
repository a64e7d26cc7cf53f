/*
 * Looks up display text for a given token string.
 */
using UnityEngine;

namespace EduUtils.Interface
{
    public interface ILanguageTable
    {
        string getText(string token);
    }
}
