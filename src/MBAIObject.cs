/*
 * Makes a model follow an avatar each frame. Once a linked bone is set, it adds a
 * FreeMovementMotor on first use, turns the motor's facing toward the target player's yaw, and
 * steers it horizontally toward a point offset from the bone.
 */
using UnityEngine;

internal class MBAIObject : MonoBehaviour
{
    void Update()
    {
        // Without a linked bone the object stays idle and no motor is added.
        if (null == LinkedBone)
            return;
        if (null == Motor)
        {
            Motor = gameObject.AddComponent<FreeMovementMotor>();
            Motor.UseGravity = false;
            Motor.WalkingSpeed = _moveSpeed;
            Motor.AddToAIObject = true;
        }
        _RotateToTargetDirection();
        _MoveToTargetPosition();
    }

    private void _RotateToTargetDirection()
    {
        // DeltaAngle gives the shortest signed difference, in the range -180 to 180. Repeat wraps
        // it into 0 to 360 before the 5-degree check.
        float deltaE = Mathf.DeltaAngle(LastDirection, TargetPlayer.eulerAngles.y);
        if (Mathf.Repeat(deltaE, 360.0f) < 5.0f)
            return;
        // The turn goes by the sign of the shortest signed difference. Example:
        // 350 minus 10 turns -20 the short way.
        float speed = (deltaE > 0) ? 1 : -1;
        // At 100 degrees per second and a 0.02 s frame, the heading moves 2 degrees.
        LastDirection += _rotateSpeed * Time.deltaTime * speed;
        Motor.FaceDirection = Vector3.zero;
        Motor.FaceDirectionY = LastDirection;
    }

    private void _MoveToTargetPosition()
    {
        // The offset is applied along the player's own axes, so (0,1,0) means one unit along the
        // player's up from the bone.
        Vector3 targetPos = LinkedBone.position + TargetPlayer.transform.right * Offset.x + TargetPlayer.transform.up * Offset.y + TargetPlayer.transform.forward * Offset.z;
        Vector3 dPosition = targetPos - LastPosition;
        // Only horizontal distance counts, and any height difference is ignored.
        dPosition.y = 0;
        float sqrMag = dPosition.magnitude;
        // Within half a unit of the target the motor stops.
        if (sqrMag < 0.5f)
        {
            Motor.WalkingSpeed = 0;
        }
        else
        {
            if (Metadata.WorldType.PlayRoom == Gameplay.WorldBase.Current().WorldType())
            {
                // In PlayRoom the speed grows with the gap: 2.5 units away gives 5 × 2.0 = 10.
                Motor.WalkingSpeed = _moveSpeedInDance * (sqrMag - 0.5f);
            }
            else
            {
                Motor.WalkingSpeed = _moveSpeed;
            }
            Motor.MovementDirection = dPosition.normalized;
        }
        // The next frame measures from where the motor actually moved this object.
        LastPosition = transform.position;
    }



    public Transform LinkedBone
    {
        get;
        set;
    }

    public Transform TargetPlayer
    {
        get;
        set;
    }

    public float LastDirection
    {
        get;
        set;
    }

    public Vector3 LastPosition
    {
        get;
        set;
    }

    public Vector3 Offset
    {
        get;
        set;
    }

    float _rotateSpeed = 100f;
    float _moveSpeed = 16f;
    float _moveSpeedInDance = 5f;

    public FreeMovementMotor Motor
    {
        get;
        private set;
    }
}
