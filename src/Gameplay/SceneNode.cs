/*
 * Wraps a Unity Transform and an optional Rigidbody behind get/set helpers for position,
 * orientation, axes, space conversion and matrices. Every transform helper goes through
 * GetTransform, which depends on the virtual GetGameObject. When no GameObject is present, getters
 * return a fallback (Defaults.MaxVector, an invalid matrix, or the identity rotation) and setters
 * do nothing. The Body field is independent of the GameObject and is managed only through SetBody.
 */
using App.Layout;
using UnityEngine;

namespace Gameplay
{
    public class SceneNode : EntityBase
    {
        protected Rigidbody Body;

        #region ITransform

        /// <summary>
        /// This checks only the field assigned by SetBody; it does not look for a Rigidbody on the
        /// GameObject.
        /// </summary>
        public bool HasBody()
        {
            return null != Body;
        }

        public void Translate2(Vector3 translation, bool worldSpace)
        {
            if (null == GetTransform())
                return;
            // worldSpace picks world axes; otherwise the translation follows the object's own
            // rotated axes.
            Space space = worldSpace ? Space.World : Space.Self;
            GetTransform().Translate(translation, space);
        }

        public void TranslateByAxes(float x, float y, float z, bool worldSpace)
        {
            if (null == GetTransform())
                return;
            Space space = worldSpace ? Space.World : Space.Self;
            GetTransform().Translate(x, y, z, space);
        }

        public void Rotate2(Vector3 eulerAngles, bool worldSpace)
        {
            if (null == GetTransform())
                return;
            Space space = worldSpace ? Space.World : Space.Self;
            GetTransform().Rotate(eulerAngles, space);
        }

        public void RotateAround2(Vector3 point, Vector3 axis, float angle)
        {
            if (null == GetTransform())
                return;
            GetTransform().RotateAround(point, axis, angle);
        }

        public Vector3 ToWorldPoint(Vector3 point)
        {
            // Callers can compare against Defaults.MaxVector to tell that no transform was
            // available.
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().TransformPoint(point);
        }

        public Vector3 ToLocalPoint(Vector3 point)
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().InverseTransformPoint(point);
        }

        public Vector3 ToWorldDirection(Vector3 direction)
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().TransformDirection(direction);
        }

        public Vector3 ToLocalDirection(Vector3 direction)
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().InverseTransformDirection(direction);
        }

        /// <summary>
        /// The angle is wrapped into [0,360) and divided into 256 steps of 1.40625 degrees,
        /// truncating. For example, 90 becomes 64, -90 wraps to 270 and becomes 192, and 359.9
        /// becomes 255.
        /// </summary>
        public static byte ToAngleByte(float angle)
        {
            float scale = 1.40625f;
            float wrapped = Mathf.Repeat(angle, 360f);
            return (byte)(wrapped / scale);
        }

        /// <summary>
        /// Reverses ToAngleByte as a yaw about world up; byte 64 gives 90 degrees. Truncation in
        /// ToAngleByte can lose up to one step.
        /// </summary>
        public static Quaternion FromAngleByte(byte value)
        {
            float scale = 1.40625f;
            float angle = scale * value;
            return Quaternion.AngleAxis(angle, Vector3.up);
        }

        #endregion

        /// <summary>
        /// Resolved fresh on each call, so a changed GameObject is picked up at once.
        /// </summary>
        public Transform GetTransform()
        {
            if (null == GetGameObject())
                return null;
            return GetGameObject().transform;
        }

        /// <summary>
        /// The base returns null, so on a plain SceneNode every transform helper takes its fallback
        /// branch.
        /// </summary>
        public virtual GameObject GetGameObject()
        {
            return null;
        }

        public Vector3 GetUp()
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().up;
        }

        public void SetUp(Vector3 value)
        {
            if (null == GetTransform())
                return;
            GetTransform().up = value;
        }

        public Vector3 GetLeft()
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            // There is no left axis on Transform, so the negated right axis is used.
            return -GetTransform().right;
        }

        public Vector3 GetRight()
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().right;
        }

        public void SetRight(Vector3 value)
        {
            if (null == GetTransform())
                return;
            GetTransform().right = value;
        }

        public Vector3 GetForward()
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().forward;
        }

        public void SetForward(Vector3 value)
        {
            if (null == GetTransform())
                return;
            GetTransform().forward = value;
        }

        public Vector3 GetBack()
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return -GetTransform().forward;
        }

        public Vector3 GetPosition()
        {
            if (null == GetTransform())
                return Defaults.MaxVector;
            return GetTransform().position;
        }

        public void SetPosition(Vector3 value)
        {
            if (null == GetTransform())
                return;
            GetTransform().position = value;
        }

        public Matrix4x4 GetWorldToLocalMatrix()
        {
            // An invalid matrix rather than identity marks the missing transform, unlike
            // GetRotation.
            if (null == GetTransform())
                return Defaults.CreateInvalidMatrix();
            return GetTransform().worldToLocalMatrix;
        }

        public Quaternion GetRotation()
        {
            // Returns the identity rotation rather than a sentinel, so callers cannot tell a
            // missing transform from an unrotated one.
            if (null == GetTransform())
                return Quaternion.identity;
            return GetTransform().rotation;
        }

        public void SetRotation(Quaternion value)
        {
            if (null == GetTransform())
                return;
            GetTransform().rotation = value;
        }

        public Matrix4x4 GetLocalToWorldMatrix()
        {
            if (null == GetTransform())
                return Defaults.CreateInvalidMatrix();
            return GetTransform().localToWorldMatrix;
        }

        public Rigidbody GetBody()
        {
            return Body;
        }

        public void SetBody(Rigidbody body)
        {
            Body = body;
        }

        /// <summary>
        /// Same result as GetPosition, including the Defaults.MaxVector fallback.
        /// </summary>
        public Vector3 GetCurrentPosition()
        {
            return GetPosition();
        }

        public bool HasTransform()
        {
            if (null == GetTransform())
                return false;
            return true;
        }
    }
}
