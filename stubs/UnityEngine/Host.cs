// Stand-in for Unity: the host's part that the real engine does by itself. It steps simulated
// frames, moves and presses the pointer, takes objects out of the scene as prefabs and clears the
// scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Runs frames of 1/60 s of simulated time; the first one wakes the scene.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Scene.Step(FrameTime);
        }

        public static void Wait(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3)));
        }

        public static void Move(Vector3 world)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        }

        public static void Press() { Input.pendingDown = true; }

        public static void Release() { Input.pendingUp = true; }

        /// <summary>Moves the pointer to the point, presses for one frame and releases.</summary>
        public static void Tap(Vector3 world)
        {
            Move(world);
            Press();
            Step();
            Release();
            Step();
        }

        /// <summary>Takes the object's hierarchy out of the scene: it gets no messages and Find does
        /// not see it, and Instantiate makes live copies of it.</summary>
        public static T MakePrefab<T>(T obj) where T : Object
        {
            GameObject root = obj as GameObject ?? (obj as Component).gameObject;
            foreach (Transform t in Hierarchy(root))
            {
                t.gameObject.isPrefab = true;
                Scene.objects.Remove(t.gameObject);
            }
            return obj;
        }

        static IEnumerable<Transform> Hierarchy(GameObject g)
        {
            yield return g.transform;
            foreach (Transform child in g.transform)
                foreach (Transform t in Hierarchy(child.gameObject)) yield return t;
        }

        /// <summary>Destroys everything in the scene and starts the clock again.</summary>
        public static void Clear() { Scene.Clear(); }

        /// <summary>The root objects of the scene.</summary>
        public static GameObject[] Roots => Scene.objects.Where(g => g.transform.parent == null && !g.destroyed).ToArray();
    }
}
