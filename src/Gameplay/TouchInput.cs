/*
 * Turns screen touches into pan and zoom values through a small state machine. TouchInput passes
 * each began, moved and ended event and each per-frame Update to its current TouchState, and each
 * handler returns the state to use next, with null meaning no finger is tracked. One finger writes
 * panDelta in SingleTouchState, two fingers write zoomDelta in PinchTouchState, and losing a
 * finger steps back down. Indices are positions in Input's touch list, not finger ids.
 */
using UnityEngine;

namespace Gameplay
{
	public abstract class TouchState
	{
		public TouchState(TouchInput touchInput)
		{
			this.input = touchInput;
		}

		public abstract TouchState OnTouchBegan(int index, Touch touch);

		public abstract TouchState OnTouchMoved(int index, Touch touch);

		public abstract TouchState OnTouchEnded(int index, Touch touch);

		public abstract TouchState Update();

		/// <summary>
		/// A touch counts as lost when it has ended or been canceled, and also when its finger is
		/// the one the waiting-room joystick currently holds, so that finger does not drive pan or
		/// zoom here.
		/// </summary>
		protected bool IsTouchLost(Touch touch)
		{
			return touch.fingerId == UIWaitingRoomJoyStick.Instance.CurrentFingerID || touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended;
		}

		protected TouchInput input;
	}

	public class SingleTouchState : TouchState
	{
		public SingleTouchState(TouchInput touchInput, int index) : base(touchInput)
		{
			this.fingerIndex = index;
			this.lastPosition = Input.GetTouch(this.fingerIndex).position;
		}

		/// <summary>
		/// Keeps this state while the tracked index is still below Input.touchCount and its touch
		/// is not lost; null hands control back to TouchInput, whose next began event builds a
		/// fresh state.
		/// </summary>
		public override TouchState Update()
		{
			if (Input.touchCount > this.fingerIndex && (this.fingerIndex < 0 || !this.IsTouchLost(Input.GetTouch(this.fingerIndex))))
			{
				return this;
			}
			return null;
		}

		/// <summary>
		/// The axes are swapped: horizontal finger motion sets panDelta.y, and vertical motion sets
		/// panDelta.x negated, each scaled by sensitivity. An axis that moved less than one pixel
		/// keeps its previous value rather than being zeroed. Example: a move of (10, -4) gives
		/// panDelta.y = 3 and panDelta.x = 1.2.
		/// </summary>
		public override TouchState OnTouchMoved(int index, Touch touch)
		{
			if (index == this.fingerIndex)
			{
				Vector2 vector = touch.position - this.lastPosition;
				this.lastPosition = touch.position;
				if (Mathf.Abs(vector.x) >= 1f)
				{
					float y = vector.x * this.sensitivity;
					this.input.panDelta.y = y;
				}
				if (Mathf.Abs(vector.y) >= 1f)
				{
					float x = -vector.y * this.sensitivity;
					this.input.panDelta.x = x;
				}
			}
			return this;
		}

		/// <summary>
		/// A began event for any other index means a second finger has arrived, so the state
		/// becomes a pinch between the tracked finger and the new one.
		/// </summary>
		public override TouchState OnTouchBegan(int index, Touch touch)
		{
			if (index != this.fingerIndex)
			{
				return new PinchTouchState(this.input, this.fingerIndex, index);
			}
			this.lastPosition = touch.position;
			return this;
		}

		public override TouchState OnTouchEnded(int index, Touch touch)
		{
			if (index == this.fingerIndex)
			{
				return null;
			}
			return this;
		}

		private float sensitivity = 0.3f;

		private Vector2 lastPosition;

		private int fingerIndex;
	}

	public class PinchTouchState : TouchState
	{
		public PinchTouchState(TouchInput touchInput, int first, int second) : base(touchInput)
		{
			this.firstIndex = first;
			this.secondIndex = second;
			this.firstPosition = Input.GetTouch(first).position;
			this.secondPosition = Input.GetTouch(second).position;
		}

		/// <summary>
		/// The old separation is taken before either position is updated. The change in finger
		/// distance is divided by 1000 and clamped to [-1, 1]. For example, fingers moving from 300
		/// to 500 pixels apart give 0.2, and a 2500-pixel spread gives 1. Moves of a third,
		/// untracked touch leave zoomDelta as it was.
		/// </summary>
		public override TouchState OnTouchMoved(int index, Touch touch)
		{
			Vector2 vector = this.firstPosition - this.secondPosition;
			if (index == this.firstIndex)
			{
				this.firstPosition = touch.position;
			}
			else
			{
				if (index != this.secondIndex)
				{
					return this;
				}
				this.secondPosition = touch.position;
			}
			float num = ((this.firstPosition - this.secondPosition).magnitude - vector.magnitude) / 1000f;
			if (num > 1f)
			{
				num = 1f;
			}
			else if (num < -1f)
			{
				num = -1f;
			}
			this.input.zoomDelta = num;
			return this;
		}

		public override TouchState OnTouchBegan(int index, Touch touch)
		{
			return this;
		}

		public override TouchState OnTouchEnded(int index, Touch touch)
		{
			if (index == this.firstIndex)
			{
				return new SingleTouchState(this.input, this.secondIndex);
			}
			if (index == this.secondIndex)
			{
				return new SingleTouchState(this.input, this.firstIndex);
			}
			return this;
		}

		/// <summary>
		/// Falls back to a single-finger state on whichever tracked touch survives, checking the
		/// first one before the second, or to null when both are gone.
		/// </summary>
		public override TouchState Update()
		{
			if (this.firstIndex >= 0 && Input.touchCount > this.firstIndex && !this.IsTouchLost(Input.GetTouch(this.firstIndex)) && this.secondIndex >= 0 && Input.touchCount > this.secondIndex && !this.IsTouchLost(Input.GetTouch(this.secondIndex)))
			{
				return this;
			}
			if (this.firstIndex >= 0 && Input.touchCount > this.firstIndex && !this.IsTouchLost(Input.GetTouch(this.firstIndex)))
			{
				return new SingleTouchState(this.input, this.firstIndex);
			}
			if (this.secondIndex >= 0 && Input.touchCount > this.secondIndex && !this.IsTouchLost(Input.GetTouch(this.secondIndex)))
			{
				return new SingleTouchState(this.input, this.secondIndex);
			}
			return null;
		}

		private int firstIndex;

		private int secondIndex;

		private Vector2 firstPosition = Vector2.zero;

		private Vector2 secondPosition = Vector2.zero;
	}

	public class TouchInput
	{
		public TouchInput()
		{
			this.Reset();
		}

		public void Reset()
		{
			this.panDelta.Set(0f, 0f, 0f);
			this.zoomDelta = 0f;
		}

		/// <summary>
		/// With no state, a fresh SingleTouchState is built on this index and then gets the same
		/// began event, which only re-records its start position.
		/// </summary>
		public void OnTouchBegan(int index, Touch touch)
		{
			if (this.state == null)
			{
				this.state = new SingleTouchState(this, index);
			}
			this.state = this.state.OnTouchBegan(index, touch);
		}

		public void OnTouchMoved(int index, Touch touch)
		{
			if (this.state != null)
			{
				this.state = this.state.OnTouchMoved(index, touch);
			}
		}

		public void OnTouchEnded(int index, Touch touch)
		{
			if (this.state != null)
			{
				this.state = this.state.OnTouchEnded(index, touch);
			}
		}

		public void Update()
		{
			if (this.state != null)
			{
				this.state = this.state.Update();
			}
		}

		public TouchState CurrentState()
		{
			return this.state;
		}

		/// <summary>
		/// The moved handlers overwrite this rather than add to it; only Reset zeroes it.
		/// </summary>
		public Vector3 panDelta;

		public float zoomDelta;

		private TouchState state;
	}
}
