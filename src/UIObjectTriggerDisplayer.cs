/*
 * Shows an object for a limited time with an alpha fade. Trigger plays a TweenAlphaSuper forward
 * and restarts a lifetime countdown. When the countdown runs out, or Visible is set false, the
 * tween plays in reverse and the component disables itself.
 */
using UnityEngine;
using DanceGame;

public class UIObjectTriggerDisplayer : MonoBehaviour
{
    public float LifeInSeconds = 1.0f;
    
    private float lifeCounter;
    private bool _visible;
    private TweenAlphaSuper tween;

    public bool Visible
    {
        get { return _visible; }
        // Only setting false acts at once, hiding the object. Setting true just allows the next
        // Trigger to show it.
        set { _visible = value; if (!_visible)Trigger(false); }
    }

    public static UIObjectTriggerDisplayer Create(Transform transform, float fadetime, float life)
    {
        return Create(transform, fadetime, life, 0.0f, 1.0f);
    }

    public static UIObjectTriggerDisplayer Create(Transform transform, float fadetime, float life, float fadeAlpha, float showAlpha)
    {
        var displayer = transform.gameObject.AddComponent<UIObjectTriggerDisplayer>();
        displayer.LifeInSeconds = life;
        displayer.tween = UITweener.Begin<TweenAlphaSuper>(transform.gameObject, fadetime);
        displayer.tween.from = fadeAlpha;
        displayer.tween.to = showAlpha;
        displayer.tween.method = UITweener.TweenMethod.EaseOut;
        // Sampling at 0 makes the object start at fadeAlpha.
        displayer.tween.Sample(0.0f, false);
        displayer.Visible = true;
        return displayer;
    }

    public void Trigger()
    {
        Trigger(true);
    }

    private void Trigger(bool show)
    {
        if (Visible == true && show == true)
        {
            // Only a reversed tween is replayed forward, so triggering while already shown just
            // extends the lifetime.
            if (this.tween.direction == PlayDirection.Reverse)
            {
                this.tween.Play(true);
            }
            
            lifeCounter = LifeInSeconds;
            // Enabling the component lets Update run the countdown; Update does not run while it
            // is disabled.
            this.enabled = true;
        }
        else
        {
            if (this.tween.direction == PlayDirection.Forward)
            {
                this.tween.Play(false);
            }
            this.enabled = false;
        }
    }

    void Update()
    {
        lifeCounter -= Time.deltaTime;
        if (lifeCounter <= 0)
        {
            Trigger(false);
        }
    }

}
