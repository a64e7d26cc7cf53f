using System;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Small helpers that make the objects a scene would hold: blank placeholders with the names,
/// children and components that the games look up.
/// </summary>
public static class Parts
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    public static T Obj<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>An object with a sprite and a box collider of that size.</summary>
    public static GameObject Button(string name, Transform parent, float x, float y, float size = 1f)
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return g;
    }

    public static AudioClip Clip(string name, float seconds = 0.5f)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static LifeHUD Lives(int count = 3)
    {
        LifeHUD lives = Obj<LifeHUD>("Lives", null, -7, 4.5f);
        for (int i = 0; i < count; i++) Obj("heart" + i, lives.transform, i * 0.6f, 0).AddComponent<SpriteRenderer>();
        return lives;
    }

    /// <summary>A sequence of looks named "0".."n-1", each with a sprite, the first one shown; look adds to each.</summary>
    public static ObjectSequence Sequence(string name, Transform parent, int looks, float x = 0, float y = 0, Action<GameObject> look = null)
    {
        ObjectSequence sequence = Obj<ObjectSequence>(name, parent, x, y);
        for (int i = 0; i < looks; i++)
        {
            GameObject child = Obj(i.ToString(), sequence.transform);
            child.AddComponent<SpriteRenderer>();
            child.SetActive(i == 0);
            look?.Invoke(child);
        }
        return sequence;
    }

    /// <summary>A number display whose slots are digit sequences, the units last.</summary>
    public static ObjectSequenceNumberDisplay Number(string name, Transform parent, int slots, float x = 0, float y = 0)
    {
        ObjectSequenceNumberDisplay display = Obj<ObjectSequenceNumberDisplay>(name, parent, x, y);
        display.numbers = new ObjectSequence[slots];
        for (int i = 0; i < slots; i++) display.numbers[i] = Sequence("digit" + i, display.transform, 10, (i - slots + 1) * 0.4f);
        return display;
    }

    /// <summary>A particle effect prefab that lasts the given seconds and then removes itself.</summary>
    public static ParticleSystemCleaner Effect(string name, float seconds = 1f)
    {
        GameObject g = Obj(name);
        g.AddComponent<ParticleSystem>().main.duration = seconds;
        return Host.MakePrefab(g.AddComponent<ParticleSystemCleaner>());
    }
}
