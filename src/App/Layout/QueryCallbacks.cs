/*
 * Delegate types for a query's result and for a cancelled query ticket.
 */
namespace App.Layout
{
	public delegate void QueryDataCallback(ActivityControllers.QueryResult result);

	public delegate void QueryCancelCallback(int ticket);
}
