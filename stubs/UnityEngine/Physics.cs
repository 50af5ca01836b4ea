// Stand-in for the Unity engine: every collider is a sphere round its transform's position, and y = 0 is the floor.
using System;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger;
    public float radius = 0.5f;
}

public class CharacterController : Collider
{
    /// <summary>
    /// The controller passes through every other collider, where Unity's CharacterController is
    /// stopped by them.
    /// </summary>
    public void Move(Vector3 motion)
    {
        var to = transform.localPosition + motion;
        transform.localPosition = new Vector3(to.x, MathF.Max(to.y, 0), to.z);
    }
}

public struct RaycastHit
{
    public Collider collider;
    public Transform transform => collider.transform;
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        foreach (var collider in Engine.Colliders().Where(c => Vector3.Distance(origin, c.transform.position) >= c.radius))
        {
            var to = collider.transform.position - origin;
            var along = Vector3.Dot(to, direction);
            var distance = along - MathF.Sqrt(collider.radius * collider.radius - Vector3.Dot(to, to) + along * along);
            if (distance >= 0 && distance <= maxDistance)
            {
                maxDistance = distance;
                hit.collider = collider;
            }
        }
        return hit.collider != null;
    }
}
