/*
 * Drives one swipe note through its judge window. Tick sets the window bounds Combo and Index from
 * the note position and picks Update or UpdateEx depending on whether a tutorial exists.
 * SetProgress advances the visual each frame and, while the note is current, runs that chosen
 * updater. The updater misses the note once the beat passes Index, or hits it inside the window
 * when a swipe in Direction is seen or the base window check passes. Prepare shows the visual,
 * starts its motion (touch mover plus an optional link line, or a fixed left/right slide) and may
 * tint it; Detach and Dispose release what Prepare created.
 */
namespace Activities
{
	using DanceGame;
	using ListItems;
	using UnityEngine;

	/// <summary>
	/// Swipe note, judged when a swipe in its Direction is detected or the judge window opens.
	/// </summary>
	internal class MarkStarHitSlip
		: NoteController
	{
		/// <summary>
		/// Only UpdateEx reads or sets this flag, so it has no effect outside tutorials.
		/// </summary>
		private bool _pressOver;
		/// <summary>
		/// Link line created in NextRandom for paused notes; this controller holds it until Detach
		/// returns it to the pool.
		/// </summary>
		private GameObject _lineObj;

		private System.Action _updateBeforeHitStart;

		/// <summary>
		/// Backing field for Direction, which selects the SwipeDetected slot, the screen side, the
		/// tutorial hint and the hit effect.
		/// </summary>
		private PlayMode2 _direction;
		/// <summary>
		/// The hint fires 100 ticks after Combo rather than at it, because the offset is negative.
		/// </summary>
		private float _hintOffset = -100f;

		//负责控制点击等Note状态
		private NoteVisual _pointM = new NoteVisual();

		public MarkStarHitSlip(AerationNote ni)
			: base(ni)
		{
		}

		/// <summary>
		/// Example: at position 960 with length 0, if LeftJudgeBound returns -60 and
		/// DoubleRightBound returns 120, the window runs from 900 to 1080 ticks.
		/// </summary>
		public override void Tick()
		{
			NoteProcessor t = NoteProcessor.GetInstance();
			int time = Note().GetPosition();
			Combo = time + t.LeftJudgeBound();
			// The right bound here is DoubleRightBound, so a swipe stays open longer than a tap.
			Index = time + Note().GetLength() + t.DoubleRightBound();

			_pressOver = false;

			// Choosing the updater here keeps the tutorial check out of the per-frame path.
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
			// The lerp runs even when the note is not current, so the visual keeps moving before
			// and after judging.
			_pointM.LerpFactor(deltaTime);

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

			// Index is tested first, so a swipe that arrives after the window is still a miss.
			if (time > Index)
			{
				DoOverTime();
			}

			else if (!Note().IsActive())
			{
				// Before Combo nothing happens, so an early swipe is neither judged nor consumed
				// by this note.
				if (time >= Combo)
				{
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

			// _pressOver limits the hint to one per Tick.
			if (!_pressOver && TutorialManager.Instance().CurrentTutorial() != null && (MusicPlayback.GetCurrent().GetCurrentBeat() + _hintOffset) >= Combo)
			{
				_pressOver = true;
				if (GameModeRules.GetInstance().IsTouch())
				{
					// These defaults match Auto, so a Direction not listed below shows Step7 on
					// Option1.
					StarTutorialController.AnimationKind pt = StarTutorialController.AnimationKind.Step7;
					PositionMarker.Direction tt = PositionMarker.Direction.Option1;
					// On touch layouts each swipe direction maps to its own hint animation and
					// screen slot.
					switch (Direction)
					{
						case PlayMode2.Auto:
							{
								pt = StarTutorialController.AnimationKind.Step7;
								tt = PositionMarker.Direction.Option1;
								break;
							}
						case PlayMode2.Default:
							{
								pt = StarTutorialController.AnimationKind.Step6;
								tt = PositionMarker.Direction.Option7;
								break;
							}
						case PlayMode2.Replay:
							{
								pt = StarTutorialController.AnimationKind.Step9;
								tt = PositionMarker.Direction.Option3;
								break;
							}
						case PlayMode2.Manual:
							{
								pt = StarTutorialController.AnimationKind.Step8;
								tt = PositionMarker.Direction.Option9;
								break;
							}
					}
					TutorialManager.Instance().CurrentTutorial().OnStarHint(pt, (int)tt);
				}
				else
				{
					// Other layouts use one animation for Auto/Replay and another for
					// Default/Manual, shown on slot 4 for Auto/Default and slot 6 for
					// Manual/Replay.
					TutorialManager.Instance().CurrentTutorial().OnStarHint(
						Direction == PlayMode2.Auto || Direction == PlayMode2.Replay ? StarTutorialController.AnimationKind.Step5 : StarTutorialController.AnimationKind.Step4
						, Direction == PlayMode2.Auto || Direction == PlayMode2.Default ? 4 : 6
					);
				}
			}

			// From here on the judging is the same as in Update.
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
			// Direction is cast to an index into SwipeDetected, so each PlayMode2 value must be
			// within that array.
			if (!SwipeDetected[(int)Direction])
				return false;

			return true;
		}

		private void Hit()
		{
			// set flag
			SwipeDetected[(int)Direction] = false;

			DanceDirector t = DanceDirector.GetInstance();
			// Swipe timing offsets are halved before judging, like a long-note tail.
			float v = 0.5f * t.GetBeatTimeOffset(Note().GetPosition());

			// move
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Good
					, true
					, Note()
					, _pointM)
			);

			// 命中特效
			MBStarResource starRes = MBStarResource.Instance;
			// Touch layouts use the plain hit effect with no swipe direction.
			if (GameModeRules.GetInstance().IsTouch())
			{
				starRes.CreateHitGfx(Note(), _pointM);
			}
			else
			{
				// Default and Manual get a swipe effect mirrored from the one for Auto and Replay.
				bool b = Direction == PlayMode2.Default || Direction == PlayMode2.Manual;
				starRes.CreateHitSlipGfx(Note(), _pointM, b);
			}

			// The swipe sound plays on every hit, whatever the layout.
			starRes.PlayHitSlipClip(Note());
		}

		private void DoOverTime()
		{
			// As with the tap note, float.MaxValue marks a miss that has no timing offset.
			float v = float.MaxValue;

			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Miss
					, true
					, Note()
					, _pointM
					)
			);
		}

		public override void Dispose()
		{
			// Releases the note first, then destroys the visual this controller owns.
			Note().Detach();
			_pointM.Destroy();
		}

		public override Transform GetVisualTransform()
		{
			// ShowObject is null when Show in Prepare produced no object.
			if (_pointM.ShowObject() != null)
				return _pointM.ShowObject().transform;

			return null;
		}

		public override void SetTint(TintKind tr)
		{
			_pointM.SetTintColor(tr);
		}

		public override void Prepare()
		{
			// Every positioning and tint step below dereferences ShowObject, so a failed Show
			// skips them all.
			_pointM.Show(PrimaryData(), Note());

			if (_pointM.ShowObject() == null)
				return;

			if (GameModeRules.GetInstance().IsTouch())
			{
				NextRandom();
			}
			else
			{
				IsJudgeWindowOpen();
			}

			if (GameModeRules.GetInstance().HasColorBuff())
			{
				ApplyTint();
			}
		}

		public void IsJudgeWindowOpen()
		{
			float sw = Screen.width;
			float sh = Screen.height;

			// Note that three_eighth is four eighths, half the screen height. Example on
			// 1920x1080: unit is 320, so Default/Auto slide from (768,540) to (320,540) and
			// Manual/Replay from (1152,540) to (1600,540).
			float unit = sw / 6.0f;
			float one_eighth = sh * 0.125f;
			float two_eighth = one_eighth + one_eighth;
			float three_eighth = two_eighth + two_eighth;

			// START
			float l = sw * 0.4f;
			float r = sw * 0.6f;

			// OVER
			float l_pos = unit;
			float r_pos = sw - unit;

			// 初始坐标
			Vector3 localPos = _pointM.ShowObject().transform.position;
			Vector3 endlocalPos = Vector3.zero;

			bool canSet = false;

			// 设置目标坐标
			switch (Direction)
			{
				case PlayMode2.Default:
				case PlayMode2.Auto:
					{
						localPos = new Vector3(l, three_eighth, 0);
						endlocalPos = new Vector3(l_pos, three_eighth, 0);
						canSet = true;
						break;
					}
				case PlayMode2.Manual:
				case PlayMode2.Replay:
					{
						localPos = new Vector3(r, three_eighth, 0);
						endlocalPos = new Vector3(r_pos, three_eighth, 0);
						canSet = true;
						break;
					}
				default:
					canSet = false;
					break;
			}

			// 进行坐标赋值
			if (canSet)
			{
				MusicPlayback verv = MusicPlayback.GetCurrent();

				// The duration covers the ticks left until the note position, so the slide ends as
				// the beat reaches the note.
				float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());
				// An existing mover is reused and one is added only if absent, so repeated Prepare
				// calls do not stack components.
				MBAutoTranslate mb = _pointM.ShowObject().GetComponent<MBAutoTranslate>();
				if (mb == null)
				{
					mb = _pointM.ShowObject().AddComponent<MBAutoTranslate>();
				}
				mb.MoveTo(localPos, endlocalPos, duration);
			}
		}

		public void NextRandom()
		{
			// The touch mover starts from the current world position and is given no end point
			// from here.
			Vector3 localPos = _pointM.ShowObject().transform.position;

			MusicPlayback verv = MusicPlayback.GetCurrent();
			float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());

			MBAutoTranslateTouchNote mb = _pointM.ShowObject().GetComponent<MBAutoTranslateTouchNote>();
			if (mb == null)
			{
				mb = _pointM.ShowObject().AddComponent<MBAutoTranslateTouchNote>();
			}

			mb.MoveTo(localPos, duration);

			// A paused note is linked by a line to its parent's transform; no line is made when
			// that transform is null.
			if (Note().IsPaused())
			{
				Transform oldTr = Note().Parent().GetTransform();
				if (oldTr != null)
				{
					MBStarResource starRes = MBStarResource.Instance;
					_lineObj = starRes.CreateNoteConnetion();

					if (_lineObj != null)
					{
						MBNoteConnection mbConn = _lineObj.GetComponent<MBNoteConnection>();
						if (mbConn == null)
						{
							mbConn = _lineObj.AddComponent<MBNoteConnection>();
						}

						mbConn.SetTransforms(_pointM.ShowObject().transform, oldTr);
					}
				}
			}
		}

		public void ApplyTint()
		{
			// base.NextRandom, not this class's NextRandom, supplies the colour index.
			int randomColor = base.NextRandom();

			MBTintNote mbTN = _pointM.ShowObject().GetComponent<MBTintNote>();
			if (mbTN == null)
			{
				mbTN = _pointM.ShowObject().AddComponent<MBTintNote>();
			}

			mbTN.RandomizedNoteColor(_pointM, randomColor);
		}

		public override void SetNoteGroup(Metadata.DynamicNoteGroup noteGroup)
		{
			_pointM.NoteGroup = noteGroup;
		}

		public override void Begin()
		{
			_pointM.ClearApertureEffect();
		}

		public override void Detach()
		{
			// The field is cleared after pooling, so a second call does nothing.
			if (_lineObj != null)
			{
				_lineObj.DestroyByPool();
				_lineObj = null;
			}
		}

		protected override void ApplyJudge(JudgeType type)
		{
			MBStarResource starRes = MBStarResource.Instance;
			starRes.CreateJudgeGfx(type, Note(), _pointM, _pointM.ShowObject());
		}

		public override string ToString()
		{
			return string.Format("MarkStarHitSlip: _hitEnd={0}", _pointM);
		}

		/// <summary>
		/// Nothing in this class assigns Direction; when it is never set, it holds the enum's
		/// default value.
		/// </summary>
		public PlayMode2 Direction
		{
			get { return _direction; }
			set { _direction = value; }
		}
	}
}
