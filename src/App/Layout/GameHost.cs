using System.Collections.Generic;

namespace App.Layout
{
	/// <summary>
	/// State machine that holds its states by id. Start starts it in the state chosen last by
	/// SetStartState, ChangeState moves to another state, and Stop stops it.
	/// </summary>
	public class GameHost
	{
		private readonly Dictionary<int, GameState> states = new Dictionary<int, GameState>();

		private GameState current;

		private int startId;

		private bool running;

		public void AddState(int id, GameState state)
		{
			states[id] = state;
		}

		public void SetStartState(int id)
		{
			startId = id;
		}

		public GameState GetCurrentState()
		{
			return current;
		}

		public GameState CurrentActivity()
		{
			return current;
		}

		public void Start(HostOptions options)
		{
			running = true;
			OnEnter(options);
			ChangeState(startId, options);
		}

		/// <summary>
		/// Leaves the current state for the one under id; an unknown id leaves no state current.
		/// </summary>
		public void ChangeState(int id, HostOptions options)
		{
			if (current != null)
			{
				current.OnLeave(options);
			}
			states.TryGetValue(id, out current);
			if (current != null)
			{
				current.OnEnter(options);
			}
		}

		public void Stop(HostOptions options)
		{
			if (!running)
			{
				return;
			}
			running = false;
			if (current != null)
			{
				current.OnLeave(options);
				current = null;
			}
			OnLeave(options);
		}

		protected virtual void OnEnter(HostOptions options)
		{
		}

		protected virtual void OnLeave(HostOptions options)
		{
		}
	}
}
