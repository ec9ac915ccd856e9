/*
 * Drives a set of NGUI tweeners as a group by a small step string: "->" plays them all forward,
 * "<-" plays them in reverse, "[n]" waits n seconds, and any other character is skipped. Advance
 * consumes steps until it starts a play or a wait and then stops; a play resumes when the last
 * running tween reports finished through OnTweenFinished, and a wait resumes from the DelayedStep
 * coroutine. Tweens are registered disabled and reset, so nothing animates until a step or
 * SetEnabled turns them on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace App.Layout
{
  public class TweenSequencer
  {
    private float _durationScale = 1f;
    private string _sequence;
    private List<UITweener> _tweens = new List<UITweener>();

    public void CollectTweens(Transform root)
    {
      this.CollectTweensFrom(root, false);
    }

    /// <summary>
    /// With recursive false only the root's own components are taken; with true the children are
    /// walked depth-first. Registering a tween twice adds it to the list twice.
    /// </summary>
    public void CollectTweensFrom(Transform root, bool recursive)
    {
      foreach (UITweener component in root.gameObject.GetComponents<UITweener>())
        this.RegisterTween(component);
      if (!recursive)
        return;
      foreach (Transform child in root)
        this.CollectTweensFrom(child, recursive);
    }

    public void SetDurationScale(float scale)
    {
      // A zero or negative scale is ignored. Durations are multiplied back by the old scale and
      // then divided by the new one: a 2-second tween goes to 1 at scale 2 and to 0.5 at scale 4.
      // Tweens registered later are not rescaled at registration.
      if ((double) scale <= 0.0)
        return;
      using (List<UITweener>.Enumerator enumerator = this._tweens.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          UITweener current = enumerator.Current;
          current.duration = current.duration * this._durationScale / scale;
        }
      }
      this._durationScale = scale;
    }

    public void RegisterTween(UITweener tween)
    {
      this._tweens.Add(tween);
      tween.Reset();
      tween.enabled = false;
      // Every tween reports completion to OnTweenFinished, which is how a play step hands control
      // back to Advance.
      tween.onFinished = new UITweener.OnFinished(this.OnTweenFinished);
      tween.style = UITweener.UU.a;
    }

    public void PlayForward()
    {
      using (List<UITweener>.Enumerator enumerator = this._tweens.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          UITweener current = enumerator.Current;
          // Play sets the direction; the Reset and disable after it leave each tween stopped until
          // Advance enables them.
          current.Play(true);
          current.Reset();
          current.enabled = false;
        }
      }
    }

    public void PlayReverse()
    {
      using (List<UITweener>.Enumerator enumerator = this._tweens.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          UITweener current = enumerator.Current;
          current.Play(false);
          current.Reset();
          current.enabled = false;
        }
      }
    }

    public void Run(string sequence)
    {
      this._sequence = sequence;
      this.Advance();
    }

    private void Advance()
    {
      while (this._sequence != null && this._sequence.Length > 0)
      {
        // Steps are matched on the first two characters; a one-character rest is compared whole,
        // and anything unmatched is dropped one character per loop pass.
        string str1 = this._sequence.Length >= 2 ? this._sequence.Substring(0, 2) : this._sequence;
        if (str1 == "->")
        {
          this._sequence = this._sequence.Substring(2);
          this.PlayForward();
          this.SetEnabled(false);
          break;
        }
        if (str1 == "<-")
        {
          this._sequence = this._sequence.Substring(2);
          this.PlayReverse();
          this.SetEnabled(false);
          break;
        }
        if (this._sequence[0] == '[')
        {
          // For "[0.5]->", the text between the brackets is "0.5" and the rest kept is "]->"; its
          // leading "]" is later skipped as an unmatched character. A "[" with no closing "]"
          // makes Substring throw.
          string str2 = this._sequence.Substring(1, this._sequence.IndexOf("]") - 1);
          float sec = float.Parse(str2);
          // The coroutine receives the same rest string that _sequence now holds, so after the
          // wait it can tell whether another Run has replaced the sequence.
          Game.StartCoroutine(this.WaitThenAdvance(sec, this._sequence.Substring(str2.Length + 1)));
          this._sequence = this._sequence.Substring(str2.Length + 1);
          break;
        }
        this._sequence = this._sequence.Substring(1);
      }
    }

    [DebuggerHidden]
    private IEnumerator WaitThenAdvance(float delay, string remaining)
    {
      TweenSequencer.DelayedStep step = new TweenSequencer.DelayedStep();
      step.sec = delay;
      step.left = remaining;
      step.sourceDelay = delay;
      step.sourceSequence = remaining;
      step.owner = this;
      return step;
    }

    public void Restart()
    {
      this.SetEnabled(true);
    }

    /// <summary>
    /// The parameter chooses whether to reset: Advance passes false to start tweens from where Play
    /// left them, and Restart passes true.
    /// </summary>
    public void SetEnabled(bool reset)
    {
      for (int index = 0; index < this._tweens.Count; ++index)
      {
        this._tweens[index].enabled = true;
        if (reset)
          this._tweens[index].Reset();
      }
    }

    public void ResetAll()
    {
      for (int index = 0; index < this._tweens.Count; ++index)
      {
        this._tweens[index].Reset();
        this._tweens[index].enabled = false;
      }
    }

    public void DisableAll()
    {
      for (int index = 0; index < this._tweens.Count; ++index)
        this._tweens[index].enabled = false;
    }

    private void OnTweenFinished(UITweener tween)
    {
      using (List<UITweener>.Enumerator enumerator = this._tweens.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          UITweener current = enumerator.Current;
          // The sequence moves on only when no other registered tween is still enabled, so the
          // slowest tween decides when the next step runs.
          if (current != tween && current.enabled)
            return;
        }
      }
      this.Advance();
    }

    /// <summary>
    /// Hand-written iterator behind WaitThenAdvance: state 0 yields a WaitForSeconds, state 1 runs
    /// after the wait, and -1 means finished.
    /// </summary>
    private sealed class DelayedStep : IEnumerator, IDisposable, IEnumerator<object>
    {
      internal float sec;
      internal string left;
      internal int state;
      internal object current;
      internal float sourceDelay;
      internal string sourceSequence;
      internal TweenSequencer owner;

      [DebuggerHidden]
      object IEnumerator<object>.Current
      {
        get
        {
          return this.current;
        }
      }

      [DebuggerHidden]
      object IEnumerator.Current
      {
        get
        {
          return this.current;
        }
      }

      public bool MoveNext()
      {
        switch (this.state)
        {
          case 0:
            this.current = new WaitForSeconds(this.sec);
            this.state = 1;
            return true;
          case 1:
            // Advance runs only if the sequence still equals the rest this wait was started with;
            // otherwise the wait ends without doing anything.
            if (this.owner._sequence == this.left)
              this.owner.Advance();
            this.state = -1;
            break;
        }
        return false;
      }

      [DebuggerHidden]
      public void Dispose()
      {
        this.state = -1;
      }

      [DebuggerHidden]
      public void Reset()
      {
        throw new System.NotSupportedException();
      }
    }
  }
}
