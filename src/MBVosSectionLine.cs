/*
 * Measure line that moves each frame to its logical position in panel space while that position is
 * visible, and destroys itself on _Stop.
 */
using UnityEngine;

/// <summary>
/// 小节线
/// </summary>
class MBVosSectionLine : MonoBehaviour
{
    /// <summary>
    /// 逻辑位置
    /// </summary>
    int _pos;

    void Update()
    {
        float visiblePosition;
        if(!MBVosPanel.TryGetVisiblePosition(_pos, out visiblePosition))
        {
            return;
        }
        ExtendedTransform.SetLocalPositionY(transform, visiblePosition);
    }

    public void SetPos(int pos)
    {
        _pos = pos;
        // Updating at once places the line before its first frame.
        Update();
    }

    void _Stop()
    {
        Destroy(gameObject);
    }
}
