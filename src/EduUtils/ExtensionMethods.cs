using UnityEngine;

/// <summary>
/// Helpers on Unity's types, in the global namespace so that every script has them.
/// </summary>
public static class ExtensionMethods
{
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Turns the transform about z so that its x axis points at the target.
    /// </summary>
    public static void LookAt2D(this Transform transform, Vector3 target)
    {
        Vector3 direction = target - transform.position;
        float angle = (float)(System.Math.Atan2(direction.y, direction.x) * 180 / System.Math.PI);
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
