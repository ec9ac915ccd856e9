/*
 * Each frame, moves the assigned BabyController toward the Player that ItemRegistry returns for
 * its BabyId, and turns it to face that Player. It moves only while it is farther than
 * _followDistance from that Player and is not locked. Setting ActiveBaby also picks _moveSpeed
 * from the baby's age group; MoveSpeed can override it afterwards.
 */
using UnityEngine;
using Gameplay;

class MBBabyAI : MonoBehaviour
{
    BabyController _activeBaby;
    float _moveSpeed;
    float _followDistance = 10;

    void Update()
    {
        UpdateBabyFollow();
    }

    public void UpdateBabyFollow()
    {
        if (_activeBaby != null)
        {
            // A locked baby is skipped before the lookup, so it stays where it is.
            if (_activeBaby.IsLocked())
            {
                return;
            }
            
            Player baby = ItemRegistry.GetInstance().FindById(_activeBaby.BabyId());
            // All three objects must exist before the offset can be measured; if any is missing,
            // the frame is skipped.
            if (baby != null && null != baby.GetTransform() && null != ((SceneNode)_activeBaby).GetTransform())
            {
                Vector3 vector = baby.GetTransform().position - ((SceneNode)_activeBaby).GetTransform().position;
                // Example: a gap of 12 with a follow distance of 10 moves the baby; a gap of 10 or
                // less does not.
                if (vector.magnitude > _followDistance)
                {
                    float speed = _moveSpeed;
                    _activeBaby.GetTransform();
                    // Each step is the unit direction times speed times frame time, for example 5
                    // × 0.02 = 0.1 units toward the target.
                    _activeBaby.ToLocalPoint(((SceneNode)_activeBaby).GetTransform().position + vector.normalized * speed * Time.smoothDeltaTime);

                    _activeBaby.SetRotation(Quaternion.FromToRotation(Vector3.forward, vector));
                    // Facing the offset can tilt the roll axis, so the z angle is set to 0 and x
                    // and y are kept.
                    _activeBaby.GetGameObject().transform.eulerAngles = new Vector3(_activeBaby.GetGameObject().transform.eulerAngles.x, _activeBaby.GetGameObject().transform.eulerAngles.y, 0);
                }
                else
                {
                    _activeBaby.HasBody();
                }
            }
        }
    }
    public BabyController ActiveBaby
    {
        get
        {
            return _activeBaby;
        }
        set
        {
            _activeBaby = value;
            if (_activeBaby == null)
            {
                return;
            }
            switch (_activeBaby.BabyType())
            {
                case AvatarBuilder.AgeGroup.Infant:
                    _moveSpeed = BabyController.RunSpeed;
                    break;
                // Child babies keep whatever _moveSpeed was set before.
                case AvatarBuilder.AgeGroup.Child:

                    _activeBaby.GetBack();
                    break;
                default:
                    break;
            }
        }
    }
    public float MoveSpeed
    {
        get
        {
            return _moveSpeed;
        }
        set
        {
            _moveSpeed = value;
        }
    }
}
