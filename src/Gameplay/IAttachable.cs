namespace Gameplay
{
	/// <summary>
	/// Something a player can carry as its child while an interaction runs.
	/// </summary>
	public interface IAttachable
	{
	}
}
