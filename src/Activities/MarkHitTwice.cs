/*
 * Judges a note that needs two lanes held at once, one lane per NoteVisual. Tick sets the judge
 * window from the note position and picks Update or UpdateEx by tutorial state, and SetProgress
 * runs that choice each frame while the note is current. Inside the window, both hands latched as
 * held, or the base judge window, give two Good judgements with effects. Once the beat passes
 * Index, both hands get a Miss. Prepare shows both visuals, moves them and joins them with a
 * pooled connection line that Detach returns.
 */
namespace Activities
{
	using DanceGame;
	using UnityEngine;

	internal class MarkHitTwice
		: NoteController
	{
		/// <summary>
		/// Set once the current beat plus HitWindow passes the note position while
		/// DanceTutorial.SceneTime is non-null; Tick clears it.
		/// </summary>
		private bool _pressed;
		/// <summary>
		/// Per-hand hold latches that IsJudge sets on a press and clears on a release; the pair
		/// counts only when both are set.
		/// </summary>
		private bool _hit0;
		private bool _hit1;
		private GameObject _lineObj;

		/// <summary>
		/// Frame handler chosen in Tick; until Tick has run it is null and SetProgress judges
		/// nothing.
		/// </summary>
		private System.Action _updateBeforeHitStart;

		//负责控制点击等Note状态
		private NoteVisual _hit0Hand = new NoteVisual();
		private NoteVisual _hit1Hand = new NoteVisual();
		
		public MarkHitTwice(AerationNote ni)
			: base(ni)
		{
		}

		public override void Tick()
		{
			NoteProcessor t = NoteProcessor.GetInstance();
			int time = Note().GetPosition();
			// Combo is the first beat a hit counts and Index the last before a Miss; e.g. position
			// 1000, length 0 and bounds returning -50 and 80 give 950 and 1080.
			Combo = time + t.LeftJudgeBound();
			Index = time + Note().GetLength() + t.RightJudgeBound();

			_pressed = false;

			if (TutorialManager.Instance().HasTutorial())
			{
				_updateBeforeHitStart = this.UpdateEx;
			}
			else
			{
				_updateBeforeHitStart = this.Update;
			}
		}

		public override void SetProgress(float deltaTime)
		{
			if (!_pressed && DanceTutorial.SceneTime() != null && (MusicPlayback.GetCurrent().GetCurrentBeat() + HitWindow) > Note().GetPosition())
			{
				_pressed = true;
			}

			if (Note().IsCurrent())
			{
				if (_updateBeforeHitStart != null)
				{
					_updateBeforeHitStart();
				}
			}
		}

		private void Update()
		{
			MusicPlayback verv = MusicPlayback.GetCurrent();
			int time = verv.GetCurrentBeat();

			// A note past Index is missed; otherwise nothing is judged before Combo or while the
			// note is already active.
			if (time > Index)
			{
				DoOverTime();
			}

			else if (!Note().IsActive())
			{
				if (time >= Combo)
				{
					// IsJudge runs first, so it consumes this frame's lane flags even when the
					// base window alone would accept the hit.
					if (IsJudge() || base.IsJudgeWindowOpen())
					{
						Hit();
					}
				}
			}
		}

		private void UpdateEx()
		{
			MusicPlayback verv = MusicPlayback.GetCurrent();
			int time = verv.GetCurrentBeat();

			if (time > Index)
			{
				DoOverTime();
			}

			else if (!Note().IsActive())
			{
				if (time >= Combo)
				{
					if (IsJudge() || base.IsJudgeWindowOpen())
					{
						Hit();
					}
				}
			}
		}

		private bool IsJudge()
		{
			// Release is handled before press, so a release and a press in the same frame leave
			// that hand latched as held.
			if (LaneReleasedThisFrame[_hit0Hand.Direction])
			{
				_hit0 = false;
				LaneReleasedThisFrame[_hit0Hand.Direction] = false;
			}

			if (LanePressedThisFrame[_hit0Hand.Direction])
			{
				_hit0 = true;
				LanePressedThisFrame[_hit0Hand.Direction] = false;
			}

			if (LaneReleasedThisFrame[_hit1Hand.Direction])
			{
				_hit1 = false;
				LaneReleasedThisFrame[_hit1Hand.Direction] = false;
			}

			if (LanePressedThisFrame[_hit1Hand.Direction])
			{
				_hit1 = true;
				LanePressedThisFrame[_hit1Hand.Direction] = false;
			}

			//hit
			if (_hit0 && _hit1)
				return true;

			return false;
		}

		private void Hit()
		{
			// Clears both lanes' press flags so later reads this frame see no press.
			LanePressedThisFrame[_hit0Hand.Direction] = false;
			LanePressedThisFrame[_hit1Hand.Direction] = false;

			DanceDirector t = DanceDirector.GetInstance();
			float v = t.GetBeatTimeOffset(Note().GetPosition());

			// Both judgements use the same beat offset; only the second passes true.
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Good
					, false
					, Note()
					, _hit0Hand)
			);
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Good
					, true
					, Note()
					, _hit1Hand)
			);

			MBStarResource starRes = MBStarResource.Instance;
			starRes.CreateHitGfx(Note(), _hit0Hand);
			starRes.CreateHitGfx(Note(), _hit1Hand);
			starRes.PlayHitOnceClip(Note());


		}

		private void DoOverTime()
		{
			// A Miss has no hit time, so it carries float.MaxValue as its offset.
			float v = float.MaxValue;
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Miss
					, false
					, Note()
					, _hit0Hand
					)
			);
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Miss
					, true
					, Note()
					, _hit1Hand
					)
			);
		}

		public override void Dispose()
		{
			Note().Detach();
			_hit0Hand.Destroy();
			_hit1Hand.Destroy();
		}

		public override Transform GetVisualTransform()
		{
			// Only the first hand's transform is reported.
			if (_hit0Hand.ShowObject() != null)
				return _hit0Hand.ShowObject().transform;

			return null;
		}

		public override void SetTint(TintKind tr)
		{
			_hit0Hand.SetTintColor(tr);
			_hit1Hand.SetTintColor(tr);
		}

		public override void Begin()
		{
			_hit0Hand.ClearApertureEffect();
			_hit1Hand.ClearApertureEffect();
		}

		public override void Detach()
		{
			if (_lineObj != null)
			{
				_lineObj.DestroyByPool();
				_lineObj = null;
			}
		}

		public override void SetNoteGroup(Metadata.DynamicNoteGroup noteGroup)
		{
			_hit0Hand.NoteGroup = noteGroup;
			_hit1Hand.NoteGroup = noteGroup;
		}

		public override void Prepare()
		{
			_hit0Hand.Show(PrimaryData(), Note());
			_hit1Hand.Show(SecondaryData(), Note());

			// Clearing the latches here means no press from before Prepare can count toward the
			// pair.
			_hit0 = false;
			_hit1 = false;

			// Unless both objects exist, nothing is moved, linked or tinted.
			if (_hit0Hand.ShowObject() == null || _hit1Hand.ShowObject() == null)
				return;

			MusicPlayback verv = MusicPlayback.GetCurrent();
			// Seconds left until the note's beat; each visual moves to its current world position
			// over that time.
			float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());

			Vector3 hit0LocalPos = _hit0Hand.ShowObject().transform.position;
			MBAutoTranslateTouchNote mb0 = _hit0Hand.ShowObject().GetComponent<MBAutoTranslateTouchNote>();
			if (mb0 == null)
			{
				mb0 = _hit0Hand.ShowObject().AddComponent<MBAutoTranslateTouchNote>();
			}

			mb0.MoveTo(hit0LocalPos, duration);

			Vector3 hit1LocalPos = _hit1Hand.ShowObject().transform.position;
			MBAutoTranslateTouchNote mb1 = _hit1Hand.ShowObject().GetComponent<MBAutoTranslateTouchNote>();
			if (mb1 == null)
			{
				mb1 = _hit1Hand.ShowObject().AddComponent<MBAutoTranslateTouchNote>();
			}

			mb1.MoveTo(hit1LocalPos, duration);

			MBStarResource starRes = MBStarResource.Instance;
			// Kept so that Detach can return it to the pool; it links the two hands' transforms.
			_lineObj = starRes.CreateNoteConnetion();

			if(_lineObj != null)
			{
				MBNoteConnection mbConn = _lineObj.GetComponent<MBNoteConnection>();
				if (mbConn == null)
				{
					mbConn = _lineObj.AddComponent<MBNoteConnection>();
				}

				mbConn.SetTransforms(_hit0Hand.ShowObject().transform, _hit1Hand.ShowObject().transform);
			}

			if (GameModeRules.GetInstance().HasColorBuff())
			{
				IsJudgeWindowOpen();
			}
		}

		public void IsJudgeWindowOpen()
		{
			// 随机换色
			int randomColor = NextRandom();

			MBTintNote mbTN = _hit0Hand.ShowObject().GetComponent<MBTintNote>();
			if (mbTN == null)
			{
				mbTN = _hit0Hand.ShowObject().AddComponent<MBTintNote>();
			}
			mbTN.RandomizedNoteColor(_hit0Hand, randomColor);

			MBTintNote mbTN2 = _hit1Hand.ShowObject().GetComponent<MBTintNote>();
			if (mbTN2 == null)
			{
				mbTN2 = _hit1Hand.ShowObject().AddComponent<MBTintNote>();
			}
			mbTN2.RandomizedNoteColor(_hit1Hand, randomColor);
		}

		protected override void ApplyJudge(JudgeType type)
		{
			MBStarResource starRes = MBStarResource.Instance;
			// The judge effect is drawn at the first hand only.
			starRes.CreateJudgeGfx(type, Note(), _hit0Hand, _hit0Hand.ShowObject());
		}

		public override string ToString()
		{
			return string.Format("MarkHitTwice: _hitEnd0={0} _hitEnd1={1}", _hit0Hand, _hit1Hand);
		}
	}
}
