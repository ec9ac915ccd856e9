/*
 * Judges a single-tap note on one NoteVisual. Tick sets the window from Combo to Index and picks
 * Update or UpdateEx. SetProgress then advances the visual, fires a one-time tutorial hint and
 * runs that handler while the note is current. From Combo on, a lane press or the base judge
 * window gives one Good with effect and sound, and passing Index gives a Miss. Prepare either
 * slides the visual across a lane or, in touch mode, keeps it in place and may link it to its
 * parent note; it may then tint it.
 */
namespace Activities
{
	using System;
	using DanceGame;
	using ListItems;
	using UnityEngine;

	internal class MarkStarHitOnce
		: NoteController
	{
		/// <summary>
		/// Guards the Step1 tutorial hint so that it fires only once per Tick.
		/// </summary>
		private bool _pressed;
		private GameObject _lineObj;

		//负责控制point
		private NoteVisual _point = new NoteVisual();

		private Action _updateBeforeHitStart;

		public MarkStarHitOnce(AerationNote ni)
			: base(ni)
		{
		}

		public override void Tick()
		{
			NoteProcessor t = NoteProcessor.GetInstance();
			int time = Note().GetPosition();
			Combo = time + t.LeftJudgeBound();
			// E.g. position 1000, length 0 and bounds returning -50 and 80 give Combo 950 and
			// Index 1080.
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
			_point.LerpFactor(deltaTime);

			// The hint fires when a tutorial is running and the beat plus HitWindow first passes
			// the note position.
			if (!_pressed && TutorialManager.Instance().CurrentTutorial() != null && (MusicPlayback.GetCurrent().GetCurrentBeat() + HitWindow) > Note().GetPosition())
			{
				_pressed = true;
				TutorialManager.Instance().CurrentTutorial().OnStarHint(StarTutorialController.AnimationKind.Step1, (int)PrimaryData().GetDirection());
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

			// A late note is missed; an active note, or a beat before Combo, is left alone.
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
			// Reads the press flag without clearing it; Hit does the clearing.
			if (!LanePressedThisFrame[_point.Direction])
				return false;

			return true;
		}

		private void Hit()
		{
			LanePressedThisFrame[_point.Direction] = false;

			DanceDirector t = DanceDirector.GetInstance();
			float v = t.GetBeatTimeOffset(Note().GetPosition());

			// The single judgement passes true, as the last of the two-lane note's judgements
			// does.
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Good
					, true
					, Note()
					, _point)
			);

			MBStarResource starRes = MBStarResource.Instance;
			starRes.CreateHitGfx(Note(), _point);

			//声音
			starRes.PlayHitOnceClip(Note());
		}

		private void DoOverTime()
		{
			// float.MaxValue marks the Miss as having no hit offset.
			float v = float.MaxValue;
			JudgeNow(
				new JudgeInfo(
					v
					, JudgeKind.Miss
					, true
					, Note()
					, _point
					)
			);
		}

		public override void Dispose()
		{
			Note().Detach();
			_point.Destroy();
		}

		public override Transform GetVisualTransform()
		{
			if (_point.ShowObject() != null)
				return _point.ShowObject().transform;

			return null;
		}

		public override void SetTint(TintKind tr)
		{
			_point.SetTintColor(tr);
		}


		public override void Prepare()
		{
			_point.Show(PrimaryData(), Note());

			// Without a shown object there is no movement, linking or tint.
			if (_point.ShowObject() == null)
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
				// 随机换色
				ApplyTint();
			}
		}

		public void IsJudgeWindowOpen()
		{
			float sw = Screen.width;
			float sh = Screen.height;

			// Same layout as the long note: start at 40% or 60% of the width, end a sixth in from
			// the nearer edge, at 0.25, 0.5 or 0.75 of the height. E.g. Option4 on 1920x1080 runs
			// from (768, 540) to (320, 540).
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
			Vector3 localPos = _point.ShowObject().transform.position;
			Vector3 endlocalPos = Vector3.zero;

			bool canSet = false;

			// 设置目标坐标
			switch (PrimaryData().GetDirection())
			{
				case PositionMarker.Direction.Option7:
					{
						localPos = new Vector3(l, three_eighth + two_eighth, 0);
						endlocalPos = new Vector3(l_pos, three_eighth + two_eighth, 0);
						canSet = true;
						break;
					}
				case PositionMarker.Direction.Option4:
					{
						localPos = new Vector3(l, three_eighth, 0);
						endlocalPos = new Vector3(l_pos, three_eighth, 0);
						canSet = true;
						break;
					}
				case PositionMarker.Direction.Option1:
					{
						localPos = new Vector3(l, two_eighth, 0);
						endlocalPos = new Vector3(l_pos, two_eighth, 0);
						canSet = true;
						break;
					}
				case PositionMarker.Direction.Option9:
					{
						localPos = new Vector3(r, three_eighth + two_eighth, 0);
						endlocalPos = new Vector3(r_pos, three_eighth + two_eighth, 0);
						canSet = true;
						break;
					}
				case PositionMarker.Direction.Option6:
					{
						localPos = new Vector3(r, three_eighth, 0);
						endlocalPos = new Vector3(r_pos, three_eighth, 0);
						canSet = true;
						break;
					}
				case PositionMarker.Direction.Option3:
					{
						localPos = new Vector3(r, two_eighth, 0);
						endlocalPos = new Vector3(r_pos, two_eighth, 0);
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

				// There is one leg only: the object arrives as the note beat comes, with no hold
				// leg.
				float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());
				MBAutoTranslate mb = _point.ShowObject().GetComponent<MBAutoTranslate>();
				if (mb == null)
				{
					mb = _point.ShowObject().AddComponent<MBAutoTranslate>();
				}
				mb.MoveTo(localPos, endlocalPos, duration);
			}
		}

		public void NextRandom()
		{
			// The touch object moves to its own current position over the approach time.
			Vector3 localPos = _point.ShowObject().transform.position;

			MusicPlayback verv = MusicPlayback.GetCurrent();
			float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());

			MBAutoTranslateTouchNote mb = _point.ShowObject().GetComponent<MBAutoTranslateTouchNote>();
			if (mb == null)
			{
				mb = _point.ShowObject().AddComponent<MBAutoTranslateTouchNote>();
			}

			mb.MoveTo(localPos, duration);

			// A paused note gets a connection line to its parent's transform, and Detach releases
			// that line.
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

						mbConn.SetTransforms(_point.ShowObject().transform, oldTr);
					}
				}
			}
		}

		public void ApplyTint()
		{
			// base.NextRandom supplies the colour index, because this class's NextRandom is a void
			// layout method.
			int randomColor = base.NextRandom();
			MBTintNote mbTN = _point.ShowObject().GetComponent<MBTintNote>();
			if (mbTN == null)
			{
				mbTN = _point.ShowObject().AddComponent<MBTintNote>();
			}
			mbTN.RandomizedNoteColor(_point, randomColor);
		}

		public override void SetNoteGroup(Metadata.DynamicNoteGroup noteGroup)
		{
			_point.NoteGroup = noteGroup;
		}

		public override void Begin()
		{
			_point.ClearApertureEffect();
		}

		public override void Detach()
		{
			if (_lineObj != null)
			{
				_lineObj.DestroyByPool();
				_lineObj = null;
			}
		}

		protected override void ApplyJudge(JudgeType type)
		{
			MBStarResource starRes = MBStarResource.Instance;
			// The judge effect attaches to the point's shown object.
			starRes.CreateJudgeGfx(type, Note(), _point, _point.ShowObject());
		}

		public override string ToString()
		{
			return string.Format("MarkStarHitOnce: _hitEnd={0}", _point);
		}
	}
}
