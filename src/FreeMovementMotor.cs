/*
 * Drives a Rigidbody toward a target velocity on each physics step and turns the object, or its
 * direct children, toward a facing direction. Start fills in a default speed and snappiness when
 * they are left at zero, and clears both directions. FixedUpdate then turns the gap between the
 * target velocity and the current velocity into an acceleration. After that it sets yaw from
 * FaceDirection, and a nonzero FaceDirectionY then overrides that yaw. With AddToAIObject set,
 * every rotation goes to each child's local rotation instead of the object's own.
 */
using Gameplay;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
internal class FreeMovementMotor : MonoBehaviour
{
    private void Start()
    {
        // Defaults replace only zero values, so a speed or snappiness set before Start is kept.
        if (WalkingSpeed == 0f)
        {
            WalkingSpeed = 16f;
        }
        if (WalkingSnappyness == 0f)
        {
            WalkingSnappyness = 50f;
        }
        this.MovementDirection = Vector3.zero;
        this.FaceDirection = Vector3.zero;
    }

    private void FixedUpdate()
    {
        Vector3 b = this.MovementDirection * this.WalkingSpeed;
        // Unless the local player is flagged or this is an AI object, the target vertical velocity
        // is pinned at -1, so the body keeps being pushed downward.
        if (!LocalPlayer.GetInstance().IsFlagged() && !this.AddToAIObject)
        {
            b.y = -1f;
        }
        // The velocity error scaled by snappiness is the acceleration. For example, a target of
        // (16,-1,0) against a velocity of (10,0,0) gives an error of (6,-1,0), which at snappiness
        // 50 becomes an acceleration of (300,-50,0) for this step.
        Vector3 a = b - base.rigidbody.velocity;
        base.rigidbody.AddForce(a * this.WalkingSnappyness, ForceMode.Acceleration);
        if (Vector3.zero != this.FaceDirection)
        {
            // Yaw is the signed angle from world forward to FaceDirection around world up.
            float y = FreeMovementMotor.AngleAroundAxis(Vector3.forward, this.FaceDirection, Vector3.up);
            if (this.AddToAIObject)
            {
                // Enumerating a Transform yields only its direct children, so deeper descendants
                // turn only through their parents.
                foreach (Transform transform in base.transform)
                {
                    transform.localRotation = Quaternion.AngleAxis(y, Vector3.up);
                }
            }
            else
            {
                base.transform.rotation = Quaternion.AngleAxis(y, Vector3.up);
            }
        }
        // FaceDirectionY is applied after FaceDirection, so any nonzero value wins; zero means no
        // override.
        if (FaceDirectionY == 0)
        {
            return;
        }

        if (this.AddToAIObject)
        {
            foreach (Transform transform in base.transform)
            {
                transform.localRotation = Quaternion.AngleAxis(FaceDirectionY, Vector3.up);
            }
        }
        else
        {
            base.transform.rotation = Quaternion.AngleAxis(FaceDirectionY, Vector3.up);
        }
    }

    /// <summary>
    /// Both directions are flattened onto the plane perpendicular to the axis, and the unsigned
    /// angle between them is measured. The sign comes from whether their cross product points along
    /// the axis. For example, forward to right around up gives a cross product of (0,1,0), so the
    /// result is +90.
    /// </summary>
    public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        dirA -= Vector3.Project(dirA, axis);
        dirB -= Vector3.Project(dirB, axis);
        float angle = Vector3.Angle(dirA, dirB);
        return angle * ((Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0f) ? -1f : 1f);
    }

    public float WalkingSpeed { get; set; }

    public float WalkingSnappyness { get; set; }

    public bool UseGravity
    {
        get
        {
            return base.rigidbody.useGravity;
        }
        set
        {
            base.rigidbody.useGravity = value;
        }
    }

    public Vector3 MovementDirection { get; set; }

    public Vector3 FaceDirection { get; set; }

    public float FaceDirectionY { get; set; }

    public bool AddToAIObject { get; set; }
}
