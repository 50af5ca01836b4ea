// Stand-in for the Unity engine: vectors, transforms and the maths the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
}

public class Transform : Component
{
    public Vector3 localPosition;
    Vector3 angles;
    Transform parentTransform;
    readonly List<Transform> children = new List<Transform>();

    public Transform parent
    {
        get => parentTransform;
        // Setting parent keeps localPosition, so the world position shifts; in Unity, setting
        // parent keeps the world position instead.
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// Only the parent's position is added, without the parent's rotation or scale, which Unity
    /// also applies.
    /// </summary>
    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

    public Vector3 localEulerAngles
    {
        get => Wrap(angles);
        set => angles = value;
    }

    public Vector3 eulerAngles
    {
        // Parent and child angles are added axis by axis, where Unity composes the two rotations.
        get => Wrap(parent == null ? angles : parent.eulerAngles + angles);
        set => angles = parent == null ? value : value - parent.eulerAngles;
    }

    public Vector3 forward
    {
        get
        {
            var (pitch, yaw) = (Radians(eulerAngles.x), Radians(eulerAngles.y));
            return new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
        }
        set => eulerAngles = new Vector3(MathF.Atan2(-value.y, MathF.Sqrt(value.x * value.x + value.z * value.z)), MathF.Atan2(value.x, value.z), 0) * (180 / MathF.PI);
    }

    public Vector3 right => new Vector3(MathF.Cos(Radians(eulerAngles.y)), 0, -MathF.Sin(Radians(eulerAngles.y)));

    static float Radians(float degrees) => degrees * MathF.PI / 180;
    static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
}

public static class Mathf
{
    public static int RoundToInt(float f) => (int)MathF.Round(f);
    public static float Abs(float f) => MathF.Abs(f);
    public static float Sign(float f) => f >= 0 ? 1 : -1;
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static float Range(float min, float max) => min + random.Next(16777217) / 16777216f * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}
