/*
 * Three task enums, each numbered from 0 in declaration order.
 */
namespace Metadata
{
	public enum TaskType
	{
		NormalTask
	}

	public enum TaskShowType
	{
		EAll
	}

	public enum TaskRelation
	{
		AND,
		OR
	}
}
