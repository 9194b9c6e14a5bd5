// Stand-in for UnityEngine's vector value types Vector2 and Vector3 (the engine is not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 2D point or direction (UI sizes and positions, pointer positions).</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float i_X, float i_Y)
        {
            x = i_X;
            y = i_Y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static Vector2 operator +(Vector2 i_A, Vector2 i_B) { return new Vector2(i_A.x + i_B.x, i_A.y + i_B.y); }

        public static implicit operator Vector2(Vector3 i_V) { return new Vector2(i_V.x, i_V.y); }

        public bool Equals(Vector2 i_Other) { return x.Equals(i_Other.x) && y.Equals(i_Other.y); }
        public override bool Equals(object i_Other) { return i_Other is Vector2 && Equals((Vector2)i_Other); }
        public override int GetHashCode() { return HashCode.Combine(x, y); }

        /// <summary>"(x, y)" with one decimal, as Unity prints it.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }

    /// <summary>A 3D point, direction or scale.</summary>
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float i_X, float i_Y, float i_Z)
        {
            x = i_X;
            y = i_Y;
            z = i_Z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        /// <summary>The length of the vector.</summary>
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        /// <summary>The squared length of the vector.</summary>
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        /// <summary>This vector with length 1, or zero when it is too short to normalize.</summary>
        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > 1E-05f ? this / length : zero;
            }
        }

        /// <summary>Linear interpolation, i_T clamped to 0..1.</summary>
        public static Vector3 Lerp(Vector3 i_A, Vector3 i_B, float i_T)
        {
            i_T = Mathf.Clamp01(i_T);
            return new Vector3(i_A.x + (i_B.x - i_A.x) * i_T, i_A.y + (i_B.y - i_A.y) * i_T, i_A.z + (i_B.z - i_A.z) * i_T);
        }

        /// <summary>Component-wise product (e.g. a size times a lossy scale).</summary>
        public static Vector3 Scale(Vector3 i_A, Vector3 i_B)
        {
            return new Vector3(i_A.x * i_B.x, i_A.y * i_B.y, i_A.z * i_B.z);
        }

        public static Vector3 operator +(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z); }
        public static Vector3 operator -(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x - i_B.x, i_A.y - i_B.y, i_A.z - i_B.z); }
        public static Vector3 operator *(Vector3 i_A, float i_D) { return new Vector3(i_A.x * i_D, i_A.y * i_D, i_A.z * i_D); }
        public static Vector3 operator *(float i_D, Vector3 i_A) { return new Vector3(i_A.x * i_D, i_A.y * i_D, i_A.z * i_D); }
        public static Vector3 operator /(Vector3 i_A, float i_D) { return new Vector3(i_A.x / i_D, i_A.y / i_D, i_A.z / i_D); }

        /// <summary>Equal when closer than 1e-5, as in Unity.</summary>
        public static bool operator ==(Vector3 i_A, Vector3 i_B) { return (i_A - i_B).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector3 i_A, Vector3 i_B) { return !(i_A == i_B); }

        public bool Equals(Vector3 i_Other) { return x.Equals(i_Other.x) && y.Equals(i_Other.y) && z.Equals(i_Other.z); }
        public override bool Equals(object i_Other) { return i_Other is Vector3 && Equals((Vector3)i_Other); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }

        /// <summary>"(x, y, z)" with one decimal, as Unity prints it.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }
}
