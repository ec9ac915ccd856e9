namespace Metadata
{
	/// <summary>
	/// What an emote needs of an item: to wear it, own it or use one up. The data stores member names.
	/// </summary>
	public enum RestrictType
	{
		Equip,
		Own,
		Consume,
	}
}
