// Stand-in for UnityEngine's Quaternion rotation value type (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A rotation. Euler angles follow Unity's convention: degrees, applied about z, then x, then y
    /// (Euler(x, y, z) = AngleAxis(y, up) * AngleAxis(x, right) * AngleAxis(z, forward)).
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        private const double k_Deg2Rad = Math.PI / 180.0;
        private const double k_Rad2Deg = 180.0 / Math.PI;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float i_X, float i_Y, float i_Z, float i_W)
        {
            x = i_X;
            y = i_Y;
            z = i_Z;
            w = i_W;
        }

        /// <summary>No rotation.</summary>
        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>The rotation as Euler angles in degrees, each in 0..360; setting it replaces the rotation.</summary>
        public Vector3 eulerAngles
        {
            get { return toEuler(); }
            set { this = Euler(value); }
        }

        /// <summary>The rotation of i_Z degrees about z, then i_X about x, then i_Y about y.</summary>
        public static Quaternion Euler(float i_X, float i_Y, float i_Z)
        {
            double halfX = i_X * k_Deg2Rad * 0.5;
            double halfY = i_Y * k_Deg2Rad * 0.5;
            double halfZ = i_Z * k_Deg2Rad * 0.5;
            double sx = Math.Sin(halfX), cx = Math.Cos(halfX);
            double sy = Math.Sin(halfY), cy = Math.Cos(halfY);
            double sz = Math.Sin(halfZ), cz = Math.Cos(halfZ);

            // qY * qX * qZ, multiplied out.
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 i_Euler)
        {
            return Euler(i_Euler.x, i_Euler.y, i_Euler.z);
        }

        /// <summary>The rotation of i_Angle degrees about i_Axis.</summary>
        public static Quaternion AngleAxis(float i_Angle, Vector3 i_Axis)
        {
            Vector3 axis = i_Axis.normalized;
            double half = i_Angle * k_Deg2Rad * 0.5;
            double sin = Math.Sin(half);
            return new Quaternion((float)(axis.x * sin), (float)(axis.y * sin), (float)(axis.z * sin), (float)Math.Cos(half));
        }

        /// <summary>The opposite rotation.</summary>
        public static Quaternion Inverse(Quaternion i_Rotation)
        {
            float lengthSquared = i_Rotation.x * i_Rotation.x + i_Rotation.y * i_Rotation.y + i_Rotation.z * i_Rotation.z + i_Rotation.w * i_Rotation.w;
            if (lengthSquared <= 0f)
            {
                return identity;
            }

            return new Quaternion(-i_Rotation.x / lengthSquared, -i_Rotation.y / lengthSquared, -i_Rotation.z / lengthSquared, i_Rotation.w / lengthSquared);
        }

        /// <summary>i_B applied first, then i_A.</summary>
        public static Quaternion operator *(Quaternion i_A, Quaternion i_B)
        {
            return new Quaternion(
                i_A.w * i_B.x + i_A.x * i_B.w + i_A.y * i_B.z - i_A.z * i_B.y,
                i_A.w * i_B.y + i_A.y * i_B.w + i_A.z * i_B.x - i_A.x * i_B.z,
                i_A.w * i_B.z + i_A.z * i_B.w + i_A.x * i_B.y - i_A.y * i_B.x,
                i_A.w * i_B.w - i_A.x * i_B.x - i_A.y * i_B.y - i_A.z * i_B.z);
        }

        /// <summary>The point i_Point rotated by i_Rotation.</summary>
        public static Vector3 operator *(Quaternion i_Rotation, Vector3 i_Point)
        {
            // v' = v + 2w(q x v) + 2 q x (q x v), with q the vector part.
            float qx = i_Rotation.x, qy = i_Rotation.y, qz = i_Rotation.z, qw = i_Rotation.w;
            float tx = 2f * (qy * i_Point.z - qz * i_Point.y);
            float ty = 2f * (qz * i_Point.x - qx * i_Point.z);
            float tz = 2f * (qx * i_Point.y - qy * i_Point.x);
            return new Vector3(
                i_Point.x + qw * tx + (qy * tz - qz * ty),
                i_Point.y + qw * ty + (qz * tx - qx * tz),
                i_Point.z + qw * tz + (qx * ty - qy * tx));
        }

        private Vector3 toEuler()
        {
            double qx = x, qy = y, qz = z, qw = w;
            double lengthSquared = qx * qx + qy * qy + qz * qz + qw * qw;
            if (lengthSquared <= 0.0)
            {
                return Vector3.zero;
            }

            double s = 2.0 / lengthSquared;
            // Rotation matrix entries (R = Ry * Rx * Rz) that the angles are read from.
            double m02 = s * (qx * qz + qw * qy);
            double m10 = s * (qx * qy + qw * qz);
            double m11 = 1.0 - s * (qx * qx + qz * qz);
            double m12 = s * (qy * qz - qw * qx);
            double m00 = 1.0 - s * (qy * qy + qz * qz);
            double m20 = s * (qx * qz - qw * qy);
            double m22 = 1.0 - s * (qx * qx + qy * qy);

            double sinX = Math.Max(-1.0, Math.Min(1.0, -m12));
            double angleX = Math.Asin(sinX);
            double angleY;
            double angleZ;
            if (Math.Abs(sinX) < 0.9999999)
            {
                angleY = Math.Atan2(m02, m22);
                angleZ = Math.Atan2(m10, m11);
            }
            else
            {
                // Looking straight up or down: y and z turn about the same axis, so z is taken as 0.
                angleY = Math.Atan2(-m20, m00);
                angleZ = 0.0;
            }

            return new Vector3(toDegrees360(angleX), toDegrees360(angleY), toDegrees360(angleZ));
        }

        /// <summary>Radians to degrees in 0..360, with rounding noise near whole degrees removed.</summary>
        private static float toDegrees360(double i_Radians)
        {
            double degrees = i_Radians * k_Rad2Deg;
            double whole = Math.Round(degrees);
            if (Math.Abs(degrees - whole) < 1E-04)
            {
                degrees = whole;
            }

            degrees %= 360.0;
            if (degrees < 0.0)
            {
                degrees += 360.0;
            }

            float result = (float)degrees;
            // Adding 0 turns -0 into 0; a value just under 0 can round up to 360, which is 0.
            return result >= 360f ? 0f : result + 0f;
        }
    }
}
