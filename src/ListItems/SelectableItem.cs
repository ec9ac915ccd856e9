/*
 * List item mediator carrying a delegate that receives the proxy and a checked state.
 */
using UnityEngine;

namespace ListItems{
public class SelectableItem : global::DanceGame.ItemMediator{
				public SelectChangedHandler SelectHandler;
				public SelectableItem():base(){
				}
	
								public delegate void SelectChangedHandler (global::DanceGame.ListItemProxy p0, bool p1);
}
}
