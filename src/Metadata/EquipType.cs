namespace Metadata
{
	/// <summary>
	/// An equip location, the value of a template's equip_location; 1 is the face (Shop.cs).
	/// </summary>
	public enum EquipType
	{
		Head = 0,
		Upper = 2,
		Lower = 3,
		Foot = 4,
		UpperAll = 5,
		LowerAll = 6,
		LowerAllBody = 7,
		AllBody = 8,
		WholeBody = 9,
		Vehicle = 10,
	}
}
