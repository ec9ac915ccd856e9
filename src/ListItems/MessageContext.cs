/*
 * Holds the popup a message callback belongs to. ShowMessageBox resets it to null.
 */
namespace ListItems {
	public class MessageContext {
		public PopupMessage Popup;
	}
}
