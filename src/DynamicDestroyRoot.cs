/*
 * Destroys a UI root once it has had no active children for LifeTime seconds. Children report
 * enables and disables; the component enables itself, and so its Update countdown, only when the
 * count reaches zero and NoDestroy is off.
 */
using UnityEngine;

public class DynamicDestroyRoot : MonoBehaviour
{
    public MBRootBase UIRoot     { get; set; }

    public float       _deathCounter;     // 存活时间

    public int         _activeChildCount; // 现在活跃的子对象的数量

    public float   LifeTime
    {
        get { return _life; }
        set { _life = value; }
    }

    public bool    NoDestroy
    {
        get { return _noDestroy; }
        set
        {
            if (_noDestroy != value)
            {
                _noDestroy = value;
                if (value)
                {
                    enabled = false;
                }
                else
                {
                    CheckDestroy(); // 取消不删除设定，检查是否满足删除条件
                }
            }
        }
    }

    public float                _life;

    public bool                 _noDestroy = false;

    void Awake()
    {
        _activeChildCount = 0;
        _deathCounter = 0;
        // Starts disabled so no countdown runs until a child deactivates.
        enabled = false;
        _life = 60f; // 一分钟
    }

    void Update()
    {
        _deathCounter += Time.deltaTime;
        if (_deathCounter > LifeTime)
        {
            DanceGame.DialogManager.Instance().CloseRoot(UIRoot);
            // The dialog is closed and the level marked ready before the object is destroyed.
            App.Layout.UiLoader.MarkUiReady(UIRootObjectMananger.GetLevelName(gameObject));

            Destroy(gameObject);    // 销毁自身
            Destroy(this);
        }
    }

    void CheckDestroy()
    {
        if (_activeChildCount == 0 && !NoDestroy)
        {
            _deathCounter = 0;
            enabled = true;     // 启动计时
        }
    }

    public void ReportChildActive()
    {
        // Any active child pauses the countdown; it restarts from zero on the next check.
        _activeChildCount++;
        enabled = false;        // 关闭倒计时
    }

    public void ReportChildDeactive()
    {
        // Reports at zero are ignored, so the count never goes negative.
        if (_activeChildCount > 0)
        {
            _activeChildCount--;
            CheckDestroy();
        }
    }
}
