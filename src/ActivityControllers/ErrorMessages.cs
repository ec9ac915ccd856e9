/*
 * Lazily built singleton that maps numeric return codes to configured error text and also exposes
 * the shared common-string config. The first Instance() call loads both from Config. A code
 * missing from the table falls back to the unknown-error text with the code in parentheses; for
 * example, code 42 gives unknownError + "(42)".
 */
using System.Collections.Generic;
using Metadata;

namespace ActivityControllers {
	internal class ErrorMessages {
		private static ErrorMessages instance = null;

		private string unknownError;
		private CommonString commonStrings;
		private Dictionary<int, string> messages = new Dictionary<int, string>();

		private ErrorMessages() {
			LoadErrorMessages();
			LoadCommonStrings();
		}

		private void LoadErrorMessages() {
			ErrorMsgConfig config = Config.Item<ErrorMsgConfig>();
			foreach (ErrorMsg msg in config.errorMsgs) {
				// Dictionary.Add throws if the config lists the same retcode twice, so the first
				// Instance() call would fail.
				messages.Add(msg.retcode, msg.desc);
			}
			unknownError = config.unknownError;
		}

		private void LoadCommonStrings() {
			commonStrings = Config.Item<CommonString>();
		}

		public string GetErrorMessage(int retcode) {
			string message;
			if (!messages.TryGetValue(retcode, out message)) {
				message = unknownError + "(" + retcode + ")";
			}
			return message;
		}

		public static ErrorMessages Instance() {
			if (instance == null) {
				instance = new ErrorMessages();
			}
			return instance;
		}

		public CommonString CommonStrings {
			get {
				return commonStrings;
			}
		}
	}
}
