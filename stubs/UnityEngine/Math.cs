// Stand-in for the game engine: vectors and the maths helpers the scripts call.
namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static readonly Vector2 right = new Vector2(1, 0);

    public static Vector2 operator +(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x + b.x, a.y + b.y);
    }

    public static Vector2 operator *(Vector2 a, float d)
    {
        return new Vector2(a.x * d, a.y * d);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static readonly Vector3 zero = new Vector3(0, 0, 0);
    public static readonly Vector3 right = new Vector3(1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    /// <summary>A critically damped spring toward target over Time.deltaTime, per axis.</summary>
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
    {
        return new Vector3(Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime),
            Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime),
            Mathf.SmoothDamp(current.z, target.z, ref velocity.z, smoothTime));
    }
}

public struct Quaternion
{
    public static readonly Quaternion identity = new Quaternion();
}

public static class Mathf
{
    public static float Abs(float f)
    {
        return System.Math.Abs(f);
    }

    public static float Sign(float f)
    {
        return f < 0 ? -1 : 1;
    }

    public static float Clamp(float value, float min, float max)
    {
        return value < min ? min : value > max ? max : value;
    }

    /// <summary>
    /// Critically damped spring: the exact solution over Time.deltaTime, with its exponential
    /// replaced by a polynomial fit.
    /// </summary>
    public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime)
    {
        float dt = Time.deltaTime;
        float omega = 2f / smoothTime;
        float x = omega * dt;
        float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float change = current - target;
        float temp = (velocity + omega * change) * dt;
        velocity = (velocity - omega * temp) * decay;
        // This has no maxSpeed argument and no overshoot check, so the result can pass the target.
        // Unity's Mathf.SmoothDamp clamps the result to the target instead.
        return target + (change + temp) * decay;
    }
}

public static class Random
{
    private static System.Random generator = new System.Random();

    /// <summary>An integer from min up to max, max excluded.</summary>
    public static int Range(int min, int max)
    {
        return generator.Next(min, max);
    }
}
