/*
 * Judges a held note on one NoteVisual: a press inside the window starts the hold, and a release
 * or reaching the note end finishes it. Tick sets the window and picks Update or UpdateEx, and
 * SetProgress advances the visual and runs that handler while the note is current. HitStart judges
 * the start Good, extends Index by the note length and lights the hold effect. HitEnd judges the
 * end Great and switches the effect off, and DoOverTime records Misses for whatever is left.
 * Prepare places the visual according to the mode and may tint it.
 */
namespace Activities
{
	using App.Layout;
	using DanceGame;
	using ListItems;
	using UnityEngine;

	internal class MarkStarHitLong
		: NoteController
	{
		/// <summary>
		/// Tutorial hint state, true between the Step2 and Step3 hints.
		/// </summary>
		private bool _pressed;
		/// <summary>
		/// True from HitStart until HitEnd or DoOverTime; it decides whether the handlers wait for
		/// a press or a release.
		/// </summary>
		private bool _hitStart;
		private System.Action _updateBeforeHitStart;

		private GameObject _lineObj;

		//负责控制点击等Note状态
		private NoteVisual _hitEnd = new NoteVisual();

		public MarkStarHitLong(AerationNote ni)
			: base(ni)
		{
			// With this negative value, the Step2 hint in UpdateEx needs the beat to be more than
			// 100 past Combo.
			HitWindow = -100;
		}

		public override void Tick()
		{
			NoteProcessor t = NoteProcessor.GetInstance();
			int begin = Note().GetPosition();
			Combo = begin + t.LeftJudgeBound();
			// The late bound adds HitMark.GetApproachTime rather than the note length; HitStart
			// adds the length once the hold begins.
			Index = begin + HitMark.GetApproachTime() + t.RightJudgeBound();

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
			_hitEnd.LerpFactor(deltaTime);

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

			if (time > Index)
			{
				DoOverTime();
			}

			else if (!Note().IsActive())
			{

				// Before the start, a press from Combo on, or the base window, begins the hold;
				// after it, a release or the note end finishes it.
				if (!_hitStart)
				{
					if (time >= Combo)
					{
						if ((LanePressedThisFrame[_hitEnd.Direction] || base.IsJudgeWindowOpen()))
						{
							HitStart();
						}
					}
				}
				else
				{
					if (LaneReleasedThisFrame[_hitEnd.Direction]
						|| (DanceProcessorBase.CanDance() && time >= Note().GetEnd())) // long note hitEnd
					{
						HitEnd();
					}

				}
			}
		}

		private void UpdateEx()
		{
			MusicPlayback verv = MusicPlayback.GetCurrent();
			int time = verv.GetCurrentBeat();
			if (TutorialManager.Instance().HasTutorial())
			{
				// Step2 fires once while time - 100 lies between Combo and the note end, that is
				// with the beat in (Combo + 100, end + 100); Step3 fires at the end and rearms the
				// hint.
				if (!_pressed && time + HitWindow < Note().GetEnd() && time + HitWindow > Combo)
				{
					_pressed = true;
					TutorialManager.Instance().CurrentTutorial().OnStarHint(StarTutorialController.AnimationKind.Step2, (int)PrimaryData().GetDirection());
				}
				else if (_pressed && time >= Note().GetEnd())
				{
					TutorialManager.Instance().CurrentTutorial().OnStarHint(StarTutorialController.AnimationKind.Step3, (int)PrimaryData().GetDirection());
					_pressed = false;
				}
			}

			if (time > Index)
			{
				DoOverTime();
			}

			else if (!Note().IsActive())
			{
				if (!_hitStart)
				{
					if (time >= Combo)
					{
						if ((LanePressedThisFrame[_hitEnd.Direction] || base.IsJudgeWindowOpen()))
						{
							HitStart();
						}
					}
				}
				else
				{
					if (LaneReleasedThisFrame[_hitEnd.Direction]
						|| (DanceProcessorBase.CanDance() && time >= Note().GetEnd())) // long note hitEnd
					{
						HitEnd();
					}
				}
			}
		}

		private void HitStart()
		{
			if (!_hitStart)
			{
				// In a tutorial, the press puts Time.timeScale back to 1.
				if (TutorialManager.Instance().HasTutorial())
				{
					DebugLog.Info("Time.timeScale = 1");
					Time.timeScale = 1f;
				}

				_hitStart = true;
				// Extends the miss deadline by the hold length so the hold can run to the end;
				// e.g. Index 1100 with length 480 becomes 1580.
				Index = Index + Note().GetLength();

				//屏幕行进
				DanceDirector t = DanceDirector.GetInstance();
				float v = t.GetBeatTimeOffset(Note().GetPosition());
				JudgeNow(
					new JudgeInfo(
						v
						, JudgeKind.Good
						, false
						, Note()
						, _hitEnd)
				);

				//设置状态
				LanePressedThisFrame[_hitEnd.Direction] = false;

				//获得单例
				MBStarResource starRes = MBStarResource.Instance;

				//播放声音
				starRes.PlayHitLongClip(Note());

				//屏幕上的GameObject
				if (GameModeRules.GetInstance().IsTouch())
				{
					// Touch mode lights the effect on the touch long-note component and other
					// modes on MBLongNote; if the component is absent, the call is skipped.
					MBAutoTranslateLongTouchNote mbALN = _hitEnd.ShowObject().GetComponent<MBAutoTranslateLongTouchNote>();
					if (mbALN != null)
					{
						mbALN.ActiveGFX(true);
					}
				}
				else
				{
					MBLongNote mbLN = _hitEnd.ShowObject().GetComponent<MBLongNote>();
					if (mbLN != null)
					{
						mbLN.ActiveGFX(true);
					}
				}

			}
		}

		private void HitEnd()
		{
			if (_hitStart)
			{
				_hitStart = false;

				//设置状态
				LaneReleasedThisFrame[_hitEnd.Direction] = false;

				//屏幕行进
				DanceDirector t = DanceDirector.GetInstance();
				// The end judgement uses half the beat offset at the note end and is filed by
				// JudgeAtLane under that end beat's index.
				float v = 0.5f * t.GetBeatTimeOffset(Note().GetEnd());

				int beat = HitResultRecorder.GetBeatIndex(Note().GetEnd());
				JudgeAtLane(
					beat
					, new JudgeInfo(
						v
						, JudgeKind.Great
						, true
						, Note()
						, _hitEnd
						)
					);

				//粒子
				MBStarResource starRes = MBStarResource.Instance;
				starRes.CreateHitLongGfx(Note(), _hitEnd);

				//声音
				starRes.PlayHitOnceClip(Note());

				//关闭数字发光
				MBLongNote note = _hitEnd.ShowObject().GetComponent<MBLongNote>();
				// Only MBLongNote is looked up here; without it, no effect is switched off.
				if (note != null)
				{
					note.ActiveGFX(false);
				}
			}
		}

		private void DoOverTime()
		{
			float v = float.MaxValue;
			// The start Miss is recorded only if the hold never began; the end Miss is recorded
			// either way.
			if(!_hitStart)
			{
				JudgeNow(
					new JudgeInfo(
						v
						, JudgeKind.Miss
						, false
						, Note()
						, _hitEnd
					)
				);
			}

			int end = HitResultRecorder.GetBeatIndex(Note().GetEnd());
			JudgeAtLane(
				end
				, new JudgeInfo(
					v
					, JudgeKind.Miss
					, true
					, Note()
					, _hitEnd
				)
			);

			// Once _hitStart is cleared, a later HitEnd does nothing.
			_hitStart = false;
		}

		public override void Dispose()
		{
			Note().Detach();
			_hitEnd.Destroy();
		}

		public override Transform GetVisualTransform()
		{
			if (_hitEnd.ShowObject() != null)
				return _hitEnd.ShowObject().transform;

			return null;
		}

		public override void SetTint(TintKind tr)
		{
			_hitEnd.SetTintColor(tr);
		}

		public override void Prepare()
		{
			_hitEnd.Show(PrimaryData(), Note());

			// Without a shown object, the note is neither moved nor tinted.
			if (_hitEnd.ShowObject() == null)
				return;

			// In touch mode the object stays where it is and may be linked to its parent note;
			// otherwise it slides across a lane.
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

			// Screen-space layout: each note starts at 40% or 60% of the width and ends a sixth of
			// the width in from the nearer edge. On 1920x1080, left notes run from x 768 to 320
			// and right notes from 1152 to 1600.
			float unit = sw / 6.0f;
			// Because three_eighth is two_eighth doubled, the row heights come to 0.25, 0.5 and
			// 0.75 of the screen height.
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
			Vector3 localPos = _hitEnd.ShowObject().transform.position;
			Vector3 endlocalPos = Vector3.zero;

			bool canSet = false;

			// 设置目标坐标
			switch (PrimaryData().GetDirection())
			{
				case PositionMarker.Direction.Option7:
					{
						// Option7, Option4 and Option1 use the left side at rows 0.75, 0.5 and
						// 0.25; Option9, Option6 and Option3 mirror them on the right.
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
					// Any other direction leaves the object unmoved.
					canSet = false;
					break;
			}

			// 进行坐标赋值
			if (canSet)
			{
				MusicPlayback verv = MusicPlayback.GetCurrent();

				// duration covers the approach up to the note beat and endDuration covers the hold
				// from position to end, both converted from ticks to seconds.
				float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());
				float endDuration = verv.GetSecondsForTicks(Note().GetEnd() - Note().GetPosition());

				MBAutoTranslateLongNote mb = _hitEnd.ShowObject().GetComponent<MBAutoTranslateLongNote>();
				if (mb == null)
				{
					mb = _hitEnd.ShowObject().AddComponent<MBAutoTranslateLongNote>();
				}
				mb.MoveTo(localPos, endlocalPos, duration, endDuration);
			}
		}

		public void NextRandom()
		{
			Vector3 localPos = _hitEnd.ShowObject().transform.position;

			MusicPlayback verv = MusicPlayback.GetCurrent();
			float duration = verv.GetSecondsForTicks(Note().GetPosition() - verv.GetCurrentBeat());
			float endDuration = verv.GetSecondsForTicks(Note().GetEnd() - Note().GetPosition());

			MBAutoTranslateLongTouchNote mb = _hitEnd.ShowObject().GetComponent<MBAutoTranslateLongTouchNote>();
			if (mb == null)
			{
				mb = _hitEnd.ShowObject().AddComponent<MBAutoTranslateLongTouchNote>();
			}

			mb.MoveTo(localPos, duration, endDuration);

			// A paused note is joined by a pooled connection line to its parent's transform when
			// that transform exists; Detach returns the line.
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

						mbConn.SetTransforms(_hitEnd.ShowObject().transform, oldTr);
					}
				}
			}
		}

		public void ApplyTint()
		{
			// 随机换色
			int randomColor = base.NextRandom();

			MBTintNote mbTN = _hitEnd.ShowObject().GetComponent<MBTintNote>();
			if (mbTN == null)
			{
				mbTN = _hitEnd.ShowObject().AddComponent<MBTintNote>();
			}
			mbTN.RandomizedNoteColor(_hitEnd, randomColor);
		}

		public override void Begin()
		{
			_hitEnd.ClearApertureEffect();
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
			_hitEnd.NoteGroup = noteGroup;
		}

		protected override void ApplyJudge(JudgeType type)
		{
			MBStarResource starRes = MBStarResource.Instance;
			starRes.CreateJudgeGfx(type, Note(), _hitEnd, _hitEnd.ShowObject());
		}

		public override string ToString()
		{
			return string.Format("MarkStarHitLong : _hitEnd ={0}", _hitEnd);
		}
	}
}
