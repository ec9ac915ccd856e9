using System.Collections.Generic;

namespace App.Layout
{
	/// <summary>
	/// State machine that holds its states by id. c starts it in the state chosen last by a(id),
	/// a(id, options) moves to another state, and e stops it.
	/// </summary>
	public class GameHost
	{
		private readonly Dictionary<int, GameState> states = new Dictionary<int, GameState>();

		private GameState current;

		private int startId;

		private bool running;

		public void a(int id, GameState state)
		{
			states[id] = state;
		}

		public void a(int id)
		{
			startId = id;
		}

		public GameState a()
		{
			return current;
		}

		public GameState CurrentActivity()
		{
			return current;
		}

		public GameState GetCurrentState()
		{
			return current;
		}

		public void c(HostOptions options)
		{
			running = true;
			OnEnter(options);
			a(startId, options);
		}

		/// <summary>
		/// Leaves the current state for the one under id; an unknown id leaves no state current.
		/// </summary>
		public void a(int id, HostOptions options)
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

		public void ChangeState(int id, HostOptions options)
		{
			a(id, options);
		}

		public void e(HostOptions options)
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
