// Stand-in for the game engine: 2D bodies and box colliders. Bodies fall and land on top of solid
// boxes; no other collision is resolved.
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    internal Vector2 force;

    public void AddForce(Vector2 force)
    {
        this.force = this.force + force;
    }

    /// <summary>
    /// Mass 1 and gravity 9.81 down. A box whose bottom passes down through the top of a solid
    /// collider in this step stops on it.
    /// </summary>
    internal void Move(float dt, List<Collider2D> colliders)
    {
        velocity = velocity + (force + new Vector2(0, -9.81f)) * dt;
        force = new Vector2(0, 0);
        Vector3 position = transform.position;
        Vector2 next = (Vector2)position + velocity * dt;
        Collider2D box = collider2D;
        if (box != null && box.enabled)
        {
            float half = box.size.y / 2;
            foreach (Collider2D solid in colliders)
            {
                Vector3 centre = solid.transform.position;
                float top = centre.y + solid.size.y / 2;
                if (!solid.isTrigger && solid.gameObject != gameObject && position.y - half >= top - 0.001f
                    && next.y - half < top && Mathf.Abs(next.x - centre.x) < (box.size.x + solid.size.x) / 2)
                {
                    next.y = top + half;
                    velocity.y = 0;
                }
            }
        }
        transform.position = new Vector3(next.x, next.y, position.z);
    }
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    /// <summary>An axis-aligned box centred on the transform.</summary>
    public Vector2 size = new Vector2(1, 1);

    internal bool Overlaps(Collider2D other)
    {
        Vector3 a = transform.position, b = other.transform.position;
        return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
    }
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Physics2D
{
    /// <summary>True where the segment crosses an enabled collider on a layer in the mask.</summary>
    public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
    {
        foreach (Collider2D box in Application.Colliders())
        {
            Vector3 c = box.transform.position;
            float enter = 0, leave = 1;
            if ((layerMask & (1 << box.gameObject.layer)) != 0
                && Slab(start.x, end.x - start.x, c.x - box.size.x / 2, c.x + box.size.x / 2, ref enter, ref leave)
                && Slab(start.y, end.y - start.y, c.y - box.size.y / 2, c.y + box.size.y / 2, ref enter, ref leave))
                return true;
        }
        return false;
    }

    private static bool Slab(float from, float delta, float min, float max, ref float enter, ref float leave)
    {
        if (delta == 0)
            return from >= min && from <= max;
        float t0 = (min - from) / delta, t1 = (max - from) / delta;
        enter = System.Math.Max(enter, System.Math.Min(t0, t1));
        leave = System.Math.Min(leave, System.Math.Max(t0, t1));
        return enter <= leave;
    }
}

public static class LayerMask
{
    /// <summary>The layer table, filled as the project's settings would.</summary>
    public static string[] layers = new string[32];

    public static int NameToLayer(string layerName)
    {
        return System.Array.IndexOf(layers, layerName);
    }
}
