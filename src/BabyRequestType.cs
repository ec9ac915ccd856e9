/// <summary>
/// Why a baby's details are asked for, sent as the request's client data: b for a baby in the
/// world, UIPANEL for the baby info panel, CLONE_ITEM for an item preview.
/// </summary>
public enum BabyRequestType
{
	b,
	UIPANEL,
	CLONE_ITEM,
}
