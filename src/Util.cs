using UnityEngine;

public class Util
{
    public static Sprite GetSpritePrefabs(string name, string path)
    {
        return Resources.Load<Sprite>(path + name);
    }

    /// <summary>
    /// The cubic Bezier point at t: p0 at t=0, p3 at t=1.
    /// </summary>
    public static Vector2 GetCurveCoefficient(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
    {
        float u = 1 - t;
        return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
    }
}
