/*
 * A loading screen fades in, fades out against an AsyncOperation, reports its duration, and
 * exposes a FadeDone event that carries the screen and an int.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Interface
{
    public interface ILoadingScreen
    {
        event UnityAction<ILoadingScreen, int> FadeDone;

        void startFadeIn();
        void startFadeOut(AsyncOperation op);

        float getDuration();
        void forceVisible(bool visible);
    }
}
