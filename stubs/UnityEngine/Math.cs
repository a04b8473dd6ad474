// A stand-in for the Unity engine: the vector, rotation and random math the scripts call, done with
// System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        internal Num.Vector3 numerics => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.numerics + b.numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.numerics - b.numerics);
        public static Vector3 operator *(Vector3 a, float d) => From(a.numerics * d);

        public static float Dot(Vector3 a, Vector3 b) => Num.Vector3.Dot(a.numerics, b.numerics);
        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.numerics, b.numerics);

        // A negative maxDistanceDelta steps away from target.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        internal Num.Quaternion numerics;

        internal Quaternion(Num.Quaternion q)
        {
            numerics = q;
        }

        // Turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float toRadians = MathF.PI / 180;
            return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians));
        }

        // Turns (0, 0, 1) onto forward, keeping the turned (0, 1, 0) as near upwards as it can.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward gives NaN components here, because Normalize divides by a zero
            // length; Unity instead returns the identity rotation.
            var f = Num.Vector3.Normalize(forward.numerics);
            var r = Num.Vector3.Normalize(Num.Vector3.Cross(upwards.numerics, f));
            var u = Num.Vector3.Cross(f, r);
            return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(
                r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Lerp(a.numerics, b.numerics, Math.Clamp(t, 0, 1)));
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Num.Vector3.Transform(point.numerics, rotation.numerics));
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Sin(float f) => MathF.Sin(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do
                {
                    point = new Vector3(Next(), Next(), Next());
                }
                while (Vector3.Dot(point, point) > 1);
                return point;
            }
        }

        static float Next() => (float)generator.NextDouble() * 2 - 1;
    }
}
