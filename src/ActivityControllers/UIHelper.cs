/*
 * Static helpers for NGUI screens: a registry of panels that can be hidden and later reshown,
 * money and digit-sprite formatting, greying out disabled controls, slider stepping, countdown
 * text and numeric input clamping. A panel is registered by its full hierarchy path while it is
 * active. The hide methods later look up each path with GameObject.Find and call its callback with
 * false. The show methods call it with true and then empty the registry. Both registries are
 * public static dictionaries shared by every caller, so registering the same path twice before a
 * show clears the registry throws.
 */
using System.Collections.Generic;
using UnityEngine;
using Metadata;
using App.Layout;
using ListItems;

namespace ActivityControllers {
	internal static class UIHelper {
		public enum AlignMode {
			AlignRight = 0,
			AlignLeft = 1,
		}

		/// <summary>
		/// Callback a panel registers; it receives true to show the panel and false to hide it.
		/// </summary>
		public delegate void PanelStateCallback(bool show);

		/// <summary>
		/// Keyed by the panel's GetFullPath; RegisterPanel fills it and ShowPanels empties it.
		/// </summary>
		public static Dictionary<string, PanelStateCallback> PanelStates = new Dictionary<string, PanelStateCallback>();
		/// <summary>
		/// Separate registry for the role-creation screen, used by RegisterRoleCreatePanel and the
		/// RoleCreate hide/show pair.
		/// </summary>
		public static Dictionary<string, PanelStateCallback> RoleCreatePanelStates = new Dictionary<string, PanelStateCallback>();

		/// <summary>
		/// Calls the method named by message on every MonoBehaviour of go through Unity's
		/// SendMessage.
		/// </summary>
		private static void SendMessageTo(GameObject go, string message) {
			go.SendMessage(message);
		}

		public static void SendInit(GameObject go) {
			SendMessageTo(go, "Init");
		}

		/// <summary>
		/// Puts the main activity controllers into their closed state, skipping any controller not
		/// found by name. The synthetic controller is not hidden; StartRoutine is called on it
		/// instead.
		/// </summary>
		public static void CloseUIControllers() {
			ChapterController chapter = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
			ActivityMainController activity = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
			TaskController task = UIControllerManager.GetUIController<TaskController>("UITaskController");
			ClubController club = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
			SyntheticController synthetic = UIControllerManager.GetUIController<SyntheticController>("UISyntheticController");
			if (chapter != null) {
				chapter.HideAll();
			}
			if (activity != null) {
				activity.HideAll();
			}
			if (task != null) {
				task.ShowTask(false, 0);
			}
			if (club != null) {
				club.ToggleMain(false);
			}
			if (synthetic != null) {
				synthetic.StartRoutine();
			}
		}

		/// <summary>
		/// Works on a copy of PanelStates, as HidePanels does. Closes every registered panel still
		/// active except the given one.
		/// </summary>
		public static void RestorePanelsExcept(GameObject except) {
			// The copy lets a callback add to or remove from PanelStates without breaking this
			// loop's enumerator.
			Dictionary<string, PanelStateCallback> panels = new Dictionary<string, PanelStateCallback>();
			ExtendedIDictionary.AddRange<string, PanelStateCallback>(panels, PanelStates);
			foreach (KeyValuePair<string, PanelStateCallback> pair in panels) {
				// A null except gives an empty path, so no registered panel is skipped.
				if (GetFullPath(except) != pair.Key) {
					GameObject panel = GameObject.Find(pair.Key);
					// GameObject.Find only returns active objects, so hidden or destroyed panels
					// come back null and are left alone.
					if (null != panel && NGUITools.GetActive(panel)) {
						pair.Value(false);
					}
				}
			}
		}

		/// <summary>
		/// Same flow as RestorePanelsExcept, but logs each candidate path before looking it up.
		/// </summary>
		public static void RestorePanelsExceptLogged(GameObject except) {
			Dictionary<string, PanelStateCallback> panels = new Dictionary<string, PanelStateCallback>();
			ExtendedIDictionary.AddRange<string, PanelStateCallback>(panels, PanelStates);
			foreach (KeyValuePair<string, PanelStateCallback> pair in panels) {
				if (GetFullPath(except) != pair.Key) {
					DebugLog.Log(pair.Key);
					GameObject panel = GameObject.Find(pair.Key);
					if (null != panel && NGUITools.GetActive(panel)) {
						pair.Value(false);
					}
				}
			}
		}

		/// <summary>
		/// Only an active object is recorded, so a panel that was already hidden is not reshown
		/// later. Dictionary.Add throws if the path is already registered.
		/// </summary>
		public static void RegisterPanel(GameObject go, PanelStateCallback callback) {
			if (null != go && go.activeSelf) {
				PanelStates.Add(GetFullPath(go), callback);
			}
		}

		public static void RegisterRoleCreatePanel(GameObject go, PanelStateCallback callback) {
			if (null != go && go.activeSelf) {
				DebugLog.Log("SavePanelStateInRoleCreateRoom :" + go);
				RoleCreatePanelStates.Add(GetFullPath(go), callback);
			}
		}

		/// <summary>
		/// Hides every registered role-creation panel except the given one; the registry is kept so
		/// ShowRoleCreatePanels can restore them.
		/// </summary>
		public static void HideRoleCreatePanels(GameObject except) {
			Dictionary<string, PanelStateCallback> panels = new Dictionary<string, PanelStateCallback>();
			ExtendedIDictionary.AddRange<string, PanelStateCallback>(panels, RoleCreatePanelStates);
			foreach (KeyValuePair<string, PanelStateCallback> pair in panels) {
				if (GetFullPath(except) != pair.Key) {
					GameObject panel = GameObject.Find(pair.Key);
					if (null != panel && NGUITools.GetActive(panel)) {
						pair.Value(false);
					}
				}
			}
		}

		public static void ShowRoleCreatePanels(GameObject except) {
			Dictionary<string, PanelStateCallback> panels = new Dictionary<string, PanelStateCallback>();
			ExtendedIDictionary.AddRange<string, PanelStateCallback>(panels, RoleCreatePanelStates);
			foreach (KeyValuePair<string, PanelStateCallback> pair in panels) {
				if (GetFullPath(except) != pair.Key) {
					GameObject panel = GameObject.Find(pair.Key);
					// Inactive panels are not returned by GameObject.Find, so a panel hidden
					// earlier reaches its callback through the null branch.
					if (null == panel || !NGUITools.GetActive(panel)) {
						pair.Value(true);
					}
				}
			}
			// Clearing ends the cycle, so the next hide works only on panels registered after
			// this.
			RoleCreatePanelStates.Clear();
		}

		/// <summary>
		/// Unlike ShowPanels, this keeps PanelStates so the same panels can be shown again later.
		/// </summary>
		public static void HidePanels(GameObject except) {
			Dictionary<string, PanelStateCallback> panels = new Dictionary<string, PanelStateCallback>();
			ExtendedIDictionary.AddRange<string, PanelStateCallback>(panels, PanelStates);
			foreach (KeyValuePair<string, PanelStateCallback> pair in panels) {
				if (GetFullPath(except) != pair.Key) {
					GameObject panel = GameObject.Find(pair.Key);
					if (null != panel && NGUITools.GetActive(panel)) {
						pair.Value(false);
					}
				}
			}
		}

		public static void ShowPanels(GameObject except) {
			// PanelStates is enumerated directly here, so callbacks must not add or remove entries
			// during this loop.
			foreach (KeyValuePair<string, PanelStateCallback> pair in PanelStates) {
				if (GetFullPath(except) != pair.Key) {
					GameObject panel = GameObject.Find(pair.Key);
					if (null == panel || !NGUITools.GetActive(panel)) {
						pair.Value(true);
					}
				}
			}
			PanelStates.Clear();
		}

		/// <summary>
		/// Appends the configured currency suffix to the amount; for example, 500 with GameCoin
		/// gives "500" followed by config.gamecoin. RBinding and RAll share the bound-currency
		/// suffix. With no config, or with any other type, the bare number is returned.
		/// </summary>
		public static string FormatMoneyAmount(int amount, MoneyType type) {
			ItemBagConfig config = Config.Item<ItemBagConfig>();
			string text = amount.ToString();
			if (config != null) {
				switch (type) {
				case MoneyType.R:
					text += config.rcash;
					break;
				case MoneyType.GameCoin:
					text += config.gamecoin;
					break;
				case MoneyType.RBinding:
				case MoneyType.RAll:
					text += config.bindrcash;
					break;
				}
			}
			return text;
		}

		public static void SetMoneyIcon(MoneyType type, UISprite sprite) {
			if (sprite == null) {
				return;
			}
			// The atlas is reassigned only when it differs from the current one.
			if (sprite.atlas != AtlasCache.GetAtlas("UIatlas_common")) {
				sprite.atlas = AtlasCache.GetAtlas("UIatlas_common");
			}
			// RAll and RBinding share one icon; any other type keeps the sprite's current name.
			switch (type) {
			case MoneyType.GameCoin:
				sprite.spriteName = "common_shopBag_sprite_a76";
				break;
			case MoneyType.R:
				sprite.spriteName = "common_shopBag_sprite_a74";
				break;
			case MoneyType.RAll:
				sprite.spriteName = "common_shopBag_sprite_a75";
				break;
			case MoneyType.RBinding:
				sprite.spriteName = "common_shopBag_sprite_a75";
				break;
			}
			// Resizes the sprite to its atlas pixel size after the name change.
			sprite.MakePixelPerfect();
		}

		public static void SetDigitSprites(int number, GameObject[] digits, string prefix, AlignMode align) {
			SetDigitSpritesPadded(number, digits, prefix, align, false);
		}

		/// <summary>
		/// Sets each slot's sprite name to prefix plus one character of number.ToString(). A
		/// negative number puts its '-' into a sprite name as well. Slots beyond the number's
		/// length get prefix+"0" when padWithZero is true; otherwise they are deactivated.
		/// </summary>
		public static void SetDigitSpritesPadded(int number, GameObject[] digits, string prefix, AlignMode align, bool padWithZero) {
			string text = number.ToString();
			int length = text.Length;
			int count = digits.Length;
			switch (align) {
			case AlignMode.AlignRight:
				for (int i = count - 1; i >= 0; i--) {
					// pos counts characters from the front as i walks down from the last slot.
					// With 3 slots and 42, slot 2 gets '4', slot 1 gets '2', and slot 0 is padded
					// or hidden.
					int pos = count - 1 - i;
					if (pos < length) {
						SetSpriteName(digits[i], string.Format("{0}{1}", prefix, text[pos]));
						digits[i].SetActive(true);
					} else if (padWithZero) {
						SetSpriteName(digits[i], string.Format("{0}{1}", prefix, "0"));
						digits[i].SetActive(true);
					} else {
						digits[i].SetActive(false);
					}
				}
				break;
			case AlignMode.AlignLeft:
				for (int i = 0; i < count; i++) {
					// With 3 slots and 42, slot 0 gets '2', slot 1 gets '4', and slot 2 is padded
					// or hidden.
					if (i < length) {
						SetSpriteName(digits[i], string.Format("{0}{1}", prefix, text[length - 1 - i]));
						digits[i].SetActive(true);
					} else if (padWithZero) {
						SetSpriteName(digits[i], string.Format("{0}{1}", prefix, "0"));
						digits[i].SetActive(true);
					} else {
						digits[i].SetActive(false);
					}
				}
				break;
			}
		}

		public static void SetBackgroundActive(GameObject go, bool enabled) {
			SetSpriteChildEnabled(go, enabled, "Background");
		}

		public static void SetLabelEnabled(GameObject go, bool enabled) {
			GameObject label = go.transform.FindChild("Label").gameObject;
			if (null != label) {
				// Full white when enabled and 50% grey when disabled. SetWidgetEnabled,
				// SetWidgetsEnabled and SetSpriteChildEnabled use the same pair.
				label.GetComponent<UILabel>().color = enabled ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}

		public static void SetWidgetEnabled(GameObject go, bool enabled) {
			if (null != go) {
				go.GetComponent<UIWidget>().color = enabled ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}

		public static void SetChildWidgetEnabled(GameObject go, bool enabled, string childName) {
			GameObject child = go.transform.FindChild(childName).gameObject;
			if (child != null) {
				UIWidget widget = child.GetComponent<UIWidget>();
				// Unlike the other enable helpers, this keeps the widget's existing alpha and
				// changes only RGB.
				float gray = enabled ? 1f : 0.5f;
				widget.color = new Color(gray, gray, gray, widget.color.a);
			}
		}

		public static void SetSlicedSpriteEnabled(GameObject go, bool enabled) {
			SetSpriteChildEnabled(go, enabled, "SlicedSprite");
		}

		/// <summary>
		/// Collects each named child's UIWidget, then greys them together and toggles the parent's
		/// collider through SetWidgetsEnabled.
		/// </summary>
		public static void SetChildWidgetsEnabled(GameObject go, bool enabled, string[] childNames) {
			UIWidget[] widgets = new UIWidget[childNames.Length];
			for (int i = 0; i < childNames.Length; i++) {
				widgets[i] = go.transform.Find(childNames[i]).GetComponent<UIWidget>();
			}
			SetWidgetsEnabled(go, enabled, widgets);
		}

		public static void SetWidgetsEnabled(GameObject go, bool enabled, UIWidget[] widgets) {
			BoxCollider collider = go.GetComponent<BoxCollider>();
			// Turning off the BoxCollider stops NGUI from delivering clicks, matching the greyed
			// look.
			collider.enabled = enabled;
			if (null != go) {
				Color color = enabled ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
				for (int i = 0; i < widgets.Length; i++) {
					widgets[i].color = color;
				}
			}
		}

		public static void SetSpriteChildEnabled(GameObject go, bool enabled, string childName) {
			BoxCollider collider = go.GetComponent<BoxCollider>();
			collider.enabled = enabled;
			GameObject child = go.transform.FindChild(childName).gameObject;
			if (null != child) {
				child.GetComponent<UISprite>().color = enabled ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}

		public static void SetTextMeshTextAndColor(GameObject go, string text, Color color) {
			go.GetComponent<TextMesh>().text = text;
			MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
			if (meshRenderer != null) {
				// Reading .material gives this renderer its own material instance, so the color
				// change does not reach other objects that share the material.
				meshRenderer.material.color = color;
			}
		}

		public static void SetTextMeshText(GameObject go, string text) {
			go.GetComponent<TextMesh>().text = text;
		}

		public static void SetLabelText(GameObject go, string text) {
			go.GetComponent<UILabel>().text = text;
		}

		public static void SetLabelString(UILabel label, string text) {
			label.text = text;
		}

		public static void SetLabelTextAndColor(UILabel label, string text, Color color) {
			label.text = text;
			label.color = color;
		}

		public static void SetRollingLabelText(GameObject go, string text) {
			go.GetComponent<MarqueeLabelEffect>().text = text;
		}

		public static void SetSpriteName(GameObject go, string spriteName) {
			go.GetComponent<UISprite>().spriteName = spriteName;
		}

		public static void SetSpriteNameAndColor(GameObject go, string spriteName, Color color) {
			UISprite sprite = go.GetComponent<UISprite>();
			sprite.spriteName = spriteName;
			sprite.color = color;
		}

		public static void SetSpriteNameValue(UISprite sprite, string spriteName) {
			sprite.spriteName = spriteName;
		}

		public static void SetSpriteColor(GameObject go, Color color) {
			go.GetComponent<UISprite>().color = color;
		}

		public static void SetCheckboxChecked(GameObject go, bool isChecked) {
			go.GetComponent<UICheckbox>().isChecked = isChecked;
		}

		public static void SetCheckedState(UICheckbox checkbox, bool isChecked) {
			checkbox.isChecked = isChecked;
		}

		public static void SetSliderValue(GameObject go, float value) {
			go.GetComponent<UISlider>().sliderValue = value;
		}

		/// <summary>
		/// Parses whatever follows the first prefix.Length characters; for example, "UI" with "UI3"
		/// gives 3. The prefix text itself is not compared, so "AB3" also gives 3. number stays 0
		/// when text is not longer than prefix or the suffix does not parse.
		/// </summary>
		public static void TryParseSuffixNumber(string prefix, string text, out int number) {
			number = 0;
			if (text.Length > prefix.Length) {
				string suffix = text.Substring(prefix.Length, text.Length - prefix.Length);
				int.TryParse(suffix, out number);
			}
		}

		public static string GetHierarchyPath(GameObject go) {
			if (go == null) {
				return string.Empty;
			}
			return BuildPathString(go.transform);
		}

		/// <summary>
		/// Walks from the node up to the root, so the leaf comes first with a leading slash: Button
		/// under Panel gives "/Button/Panel". This is the reverse of GetFullPath's order.
		/// </summary>
		public static string BuildPathString(Transform node) {
			string path = string.Empty;
			for (; node != null; node = node.parent) {
				path = path + "/" + node.name;
			}
			return path;
		}

		public static void SetSpriteAndFitScale(string spriteName, UISprite sprite) {
			UIAtlas.Sprite atlasSprite = sprite.atlas.GetSprite(spriteName);
			sprite.spriteName = spriteName;
			// Scales the transform to the atlas entry's outer rectangle, so the sprite is drawn at
			// its pixel size.
			ExtendedTransform.SetLocalScaleX(sprite.transform, atlasSprite.outer.width);
			ExtendedTransform.SetLocalScaleY(sprite.transform, atlasSprite.outer.height);
		}

		public static int GetSliderStepIndex(GameObject go) {
			return GetSliderStepIndexOf(go.GetComponent<UISlider>());
		}

		public static int GetSliderStepIndexOf(UISlider slider) {
			int index = 0;
			if (slider.numberOfSteps > 1) {
				// Converts the 0..1 value to a step index: with 5 steps each step is 0.25, so a
				// value of 0.5 gives index 2. A slider with 0 or 1 steps reports 0.
				index = Mathf.RoundToInt(slider.sliderValue / (1f / (slider.numberOfSteps - 1)));
			}
			return index;
		}

		public static void StepSliderBy(GameObject go, float delta) {
			UISlider slider = go.GetComponent<UISlider>();
			if (slider.numberOfSteps <= 0) {
				return;
			}
			// A positive delta moves the value down one step and a negative delta moves it up;
			// zero leaves the value unchanged. With 5 steps, one step is 0.25.
			if (delta > 0f) {
				slider.sliderValue -= 1f / (slider.numberOfSteps - 1);
			} else if (delta < 0f) {
				slider.sliderValue += 1f / (slider.numberOfSteps - 1);
			}
		}

		public static void StepSliderDown(GameObject go) {
			UISlider slider = go.GetComponent<UISlider>();
			if (slider.numberOfSteps <= 0) {
				return;
			}
			slider.sliderValue -= 1f / (slider.numberOfSteps - 1);
		}

		public static void StepSliderUp(GameObject go) {
			UISlider slider = go.GetComponent<UISlider>();
			if (slider.numberOfSteps <= 0) {
				return;
			}
			slider.sliderValue += 1f / (slider.numberOfSteps - 1);
		}

		public static bool HasModelPanel() {
			// FindGameObjectWithTag returns only active objects, so an inactive ModelPanel counts
			// as absent.
			return null != GameObject.FindGameObjectWithTag("ModelPanel");
		}

		/// <summary>
		/// Returns the index of the first checked box, or -1 when none is checked or the array is
		/// empty.
		/// </summary>
		public static int IndexOfCheckedBox(UICheckbox[] checkboxes) {
			for (int i = 0; i < checkboxes.Length; i++) {
				if (checkboxes[i].isChecked) {
					return i;
				}
			}
			return -1;
		}

		public static int IndexOfCheckedObject(GameObject[] objects) {
			for (int i = 0; i < objects.Length; i++) {
				if (objects[i].GetComponent<UICheckbox>().isChecked) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Builds the path root first, joined by '/', such as "UIRoot/Panel/Button". This is the
		/// key format of both panel registries. A null object gives an empty string.
		/// </summary>
		public static string GetFullPath(GameObject go) {
			if (null != go) {
				Transform node = go.transform;
				if (null != node) {
					string path = node.name;
					for (Transform parent = node.parent; null != parent; parent = parent.parent) {
						path = parent.name + "/" + path;
					}
					return path;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Clamps negative input to zero, then appends each unit from SplitDuration that is above
		/// zero, in day, hour, minute, second order, each followed by its ClubString label. If
		/// every unit is zero the result is empty.
		/// </summary>
		public static string FormatClubCountdown(int seconds) {
			if (seconds < 0) {
				seconds = 0;
			}
			ClubString strings = Config.Item<ClubString>();
			int days = 0, hours = 0, minutes = 0, secs = 0;
			TimeFormatter.SplitDuration(seconds, ref days, ref hours, ref minutes, ref secs);
			string text = string.Empty;
			if (days > 0) {
				text = string.Concat(text, days, strings.day);
			}
			if (hours > 0) {
				text = string.Concat(text, hours, strings.hour);
			}
			if (minutes > 0) {
				text = string.Concat(text, minutes, strings.minute);
			}
			if (secs > 0) {
				text = string.Concat(text, secs, strings.second);
			}
			return text;
		}

		/// <summary>
		/// Like FormatClubCountdown, but shows only the largest unit that is above zero.
		/// </summary>
		public static string FormatClubCountdownShort(int seconds) {
			if (seconds < 0) {
				seconds = 0;
			}
			ClubString strings = Config.Item<ClubString>();
			int days = 0, hours = 0, minutes = 0, secs = 0;
			TimeFormatter.SplitDuration(seconds, ref days, ref hours, ref minutes, ref secs);
			string text = string.Empty;
			if (days > 0) {
				text = string.Concat(text, days, strings.day);
			} else if (hours > 0) {
				text = string.Concat(text, hours, strings.hour);
			} else if (minutes > 0) {
				text = string.Concat(text, minutes, strings.minute);
			} else if (secs > 0) {
				text = string.Concat(text, secs, strings.second);
			}
			return text;
		}

		/// <summary>
		/// Clamps a numeric entry to min and max when they are given and writes the result back
		/// into the field; for example, "150" with max 99 becomes 99. Empty text returns min, or 1
		/// if there is no min, and leaves the field empty. Any other text resets the field to
		/// fallback and returns it.
		/// </summary>
		public static int ValidateNumericInput(UIInput input, int fallback, int? min, int? max) {
			string text = input.text;
			if (ExtendedString.IsNumber(text)) {
				int value = int.Parse(text);
				if (min.HasValue && value < min.Value) {
					value = min.Value;
				}
				if (max.HasValue && value > max.Value) {
					value = max.Value;
				}
				input.text = value.ToString();
				return value;
			}
			if (text == string.Empty) {
				return min.HasValue ? min.Value : 1;
			}
			input.text = fallback.ToString();
			return fallback;
		}
	}
}
