/// <summary>
/// What tp_OBJCreater destroys once it is done: its own script or its whole object.
/// </summary>
public enum DestroyMode
{
	Script,
	Object,
}
