/*
 * An in-game debug console drawn with Unity's immediate-mode GUI. OnGUI draws a ring buffer of log
 * lines, a text field and prompt lines, and on Return hands the typed text to _Execute. _Execute
 * records history, splits the text on whitespace and looks up a handler in the table that Start
 * fills, so Start must run before Execute. Most handlers parse integer arguments and send a
 * DebugGSCmd whose id picks the action and whose double0..double3 fields carry the values; others
 * toggle SystemSettings, clear the cache, end a dance or spawn a test player locally. Prompts and
 * Tab completion read the static _commands list, which _OnDownloadHandler rebuilds from
 * tab-separated config lines.
 */
using System;
using System.Collections.Generic;
using System.IO;

using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Gameplay;
using Activities;
using ActivityControllers;
using DanceGame;
using App.Layout;

using UnityEngine;

internal class MBConsole : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Receives the whitespace-split tokens; element 0 is the command name itself, so arguments
	/// start at index 1.
	/// </summary>
	delegate void CommandHandler(string[] splitedCommand);
	
	const int _textHeight = 25;
	
	const int _logMaxCount = 10;
	
	/// <summary>
	/// Ring buffer of the last _logMaxCount lines; _logIndex is the slot written next, which is
	/// also the oldest line.
	/// </summary>
	static string[] _logs = new string[_logMaxCount];
	
	static int _logIndex = 0;
	
	/// <summary>
	/// 25 * 10 = 250 pixels of log rows; the text field sits just below at y = 250 + 25 + 2 = 277.
	/// </summary>
	const int _logAreaHeight = _textHeight * _logMaxCount;
	
	/// <summary>
	/// One entry per accepted config line: the name used for prefix matching, the description, and
	/// the whole raw line shown as a prompt.
	/// </summary>
	class CommandEntry
	{
		public String CommandName;
		
		public String Description;
		
		public String ConfigLine;
	};
	
	/// <summary>
	/// Empty until _OnDownloadHandler fills it; while empty, _FetchPrompts returns at once and Tab
	/// completion finds nothing.
	/// </summary>
	static CommandEntry[] _commands = new CommandEntry[0];
	
	const string _commandBoxName = "Command Input TextField";
	
	string _currentCommand = string.Empty;
	
	/// <summary>
	/// Static, so history outlives any one console instance; _Execute sets _idxHistory to Count, so
	/// the first Up arrow selects the newest entry.
	/// </summary>
	static List<string> _historys = new List<string>();
	static int _idxHistory = 0;
	
	List<string> _prompts = new List<string>();
	
	/// <summary>
	/// First word for which _prompts was last built; prompts are rebuilt only when the first word
	/// changes.
	/// </summary>
	string _lastCommandHead;
	
	/// <summary>
	/// Lets _CheckFocusCommandBox give the text field keyboard focus on the first OnGUI pass only,
	/// after which focus is left to the user.
	/// </summary>
	bool _isFirstFocus = true;

	public static MBConsole Instance;
	
	/// <summary>
	/// Uses the default comparer, which is case-sensitive, so "buildAgent" and "AutoStartDance"
	/// must be typed with exactly that casing.
	/// </summary>
	Dictionary<string, CommandHandler> _mCommandHandlers = new Dictionary<string, CommandHandler>();
	
	/// <summary>
	/// Static, so the toggle survives a new instance; Start subscribes again when it is already on.
	/// </summary>
	static bool _isShowActionName = false;

	//最新的一个ID
	long lastMaxID = 100000;
	//位置偏差
	Vector3 deltaPos = new Vector3(1,0,1);
	
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so registering the same name twice would abort
	/// Start before the object is hidden.
	/// </summary>
	void Start()
	{
		Instance = this;
		
		DontDestroyOnLoad(gameObject);

		_mCommandHandlers.Add("autoplay", _OnExecuteAutoPlay);
		_mCommandHandlers.Add("clear", _OnExecuteClear);
		_mCommandHandlers.Add("stopdance", _OnExecuteStopDance);
		_mCommandHandlers.Add("throw", _OnExecuteThrow);
		_mCommandHandlers.Add("showchooseact", _OnExecuteShowChooseAct);
		_mCommandHandlers.Add("addcash", _OnExecuteAddCash);
		_mCommandHandlers.Add("addbindcash", _OnExecuteAddBindCash);
		_mCommandHandlers.Add("addmoney", _OnExecuteAddMoney);
		_mCommandHandlers.Add("itembagclear", _OnExecuteItemBagClear);
		_mCommandHandlers.Add("addtask", _OnExecuteAddTask);
		_mCommandHandlers.Add("switchbloom", _OnExecuteSwitchBloom);
		_mCommandHandlers.Add("addexp", _OnExecuteAddExp);
		_mCommandHandlers.Add("actionname", _OnShowDanceActionName);
		_mCommandHandlers.Add("greedisgood", _OnExecuteAddAllMoney);
		_mCommandHandlers.Add("finishdance", _OnExecuteFinishDance);
		_mCommandHandlers.Add("t", _OnExecuteTest);
		_mCommandHandlers.Add("addvipexp", _OnExecuteAddVIPExp);
		_mCommandHandlers.Add("setrobotnum", _OnSetRobotNum);
		_mCommandHandlers.Add("gmhide", _OnExecuteGMHide);
		_mCommandHandlers.Add("gmshow", _OnExecuteGMShow);
		_mCommandHandlers.Add("showgmconsole", _OnExecuteShowGMConsole);
		_mCommandHandlers.Add("addstar", _OnExecuteAddStar);
		_mCommandHandlers.Add("debuggscmd", _OnExecuteDebugGSCmd);
		_mCommandHandlers.Add("switchplayertitle", _OnExecuteSwitchPlayerTitle);
		_mCommandHandlers.Add("hidenote", _OnExecuteHideNote);
		_mCommandHandlers.Add("flush", _OnExecuteFlush);
		_mCommandHandlers.Add("usegiftcard", _OnExecuteUseGiftCard);
		_mCommandHandlers.Add("targetframerate", _OnExecuteTargetFrameRate);
		_mCommandHandlers.Add("webroot", _OnExecuteWebRoot);
		_mCommandHandlers.Add("debugcommand", _OnExecuteDebugCommand);
		_mCommandHandlers.Add("completechapter", _OnExecuteCompleteChapter);
        _mCommandHandlers.Add("buildAgent", _OnBuildAgent);
        _mCommandHandlers.Add("AutoStartDance", _OnAutoStartDance4RoomMaster);
        
        // Pairs with the removal in OnDestroy, keeping the animation callback subscribed exactly
        // while the flag is on.
        if (_isShowActionName)
        {
            LocalPlayer.GetInstance().AddAnimationPlayed(_OnPlayDanceAction);
        }
		
		// Unity stops calling OnGUI on an inactive object, so the console stays invisible until
		// other code activates it.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Goes through the same path as typing, so the call is also logged and added to history.
	/// </summary>
	public bool Execute(string cmd)
	{
		return _Execute(cmd);
	}
	
	/// <summary>
	/// Removes the callback so LocalPlayer no longer calls into a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		if (_isShowActionName)
		{
			LocalPlayer.GetInstance().RemoveAnimationPlayed(_OnPlayDanceAction);
		}
	}
	
	/// <summary>
	/// Unity calls OnGUI several times per frame, once per event. Logs and prompts are drawn only
	/// on Repaint and keys are read only on KeyDown. Whether Return should execute is decided
	/// before TextField runs, while the focus check still refers to the text field.
	/// </summary>
	void OnGUI()
	{
		bool executeCommand = false;
		
		Event e = Event.current;
		
		Rect rect = new Rect(0, _logAreaHeight + _textHeight + 2, Screen.width, _textHeight);
		
		switch (e.type)
		{
		case EventType.Repaint:
			_DrawLogs();
			_DrawPrompts(rect.yMax + 2);
			break;
		case EventType.KeyDown:
			_DispatchKeyDown(e);
			executeCommand = e.keyCode == KeyCode.Return && GUI.GetNameOfFocusedControl() == _commandBoxName;
			break;
		}
		
		GUI.SetNextControlName(_commandBoxName);
		
		string lastValue = _currentCommand;
		
		// TrimStart keeps the command name at the start, so Split(' ')[0] in _FetchPrompts yields
		// it.
		_currentCommand = GUI.TextField(rect, _currentCommand).TrimStart();
		
		bool isCommandChanged = lastValue != _currentCommand;
		
		if (isCommandChanged)
		{
			_FetchPrompts();
		}
		
		// After execution the field is cleared. The empty head then differs from the last one, and
		// because every name starts with "", the prompt list refills with all config lines.
		if (executeCommand)
		{
			_Execute(_currentCommand);
			_currentCommand = string.Empty;
			_FetchPrompts();
		}
		
		_CheckFocusCommandBox();
	}
	
	/// <summary>
	/// Ctrl+` or Escape while the field has focus destroys this component but leaves its
	/// GameObject. Up and Down step the history index by one; _CheckUseHistory ignores steps that
	/// go out of range.
	/// </summary>
	void _DispatchKeyDown(Event e)
	{
		switch(e.keyCode)
		{
		case KeyCode.BackQuote:
			if (e.control)
				Destroy(this);
			break;
		case KeyCode.Escape:
			if (GUI.GetNameOfFocusedControl() == _commandBoxName)
				Destroy(this);
			break;
		case KeyCode.Tab:
			_CheckAutoComplete();
			break;
		case KeyCode.UpArrow:
			_CheckUseHistory(_idxHistory - 1);
			break;
		case KeyCode.DownArrow:
			_CheckUseHistory(_idxHistory + 1);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// With 10 slots, writing slot 9 wraps _logIndex back to 0, so the oldest line is overwritten
	/// next.
	/// </summary>
	void _AddLog(string text)
	{
		_logs[_logIndex] = text;
		_logIndex = ++_logIndex % _logs.Length;
	}
	
	/// <summary>
	/// Only the first run of consecutive matches is collected: once a match has been seen, the
	/// first non-matching entry ends the loop. Names sharing a prefix must therefore be adjacent in
	/// the config to all appear.
	/// </summary>
	void _FetchPrompts() 
	{
		String head = _currentCommand.Split(' ')[0];
		
		if (head == _lastCommandHead || _commands.Length == 0)
		{
			return;
		}
		
		_lastCommandHead = head;
		
		bool isMatchFirst = false;
		
		_prompts.Clear();
		
		foreach (var command in _commands)
		{
			if (command.CommandName.StartsWith(head))
			{
				_prompts.Add(command.ConfigLine);
				isMatchFirst = true;
			}
			else if (isMatchFirst)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Matches the whole current text, not only its first word. Exactly one hit replaces the text
	/// with that name; several hits are logged in one line, e.g. "add" gives "addcash addbindcash
	/// ..." when those entries are adjacent.
	/// </summary>
	void _CheckAutoComplete()
	{
		bool matched = false;
		
		string promptText = string.Empty;
		
		int hitCount = 0;
		
		foreach (var command in _commands)
		{
			if (command.CommandName.StartsWith(_currentCommand))
			{
				matched = true;
				promptText = promptText + command.CommandName + " ";
				hitCount++;
			}
			else if (matched)
			{
				break;
			}
		}
		
		if (hitCount == 1)
		{
			_SetCurrentCommand(promptText.Trim());
		}
		else if (hitCount > 1)
		{
			_AddLog(promptText);
		}
	}
	
	/// <summary>
	/// Valid indexes are 0..Count-1. Right after an execute the index equals Count, so Down does
	/// nothing and Up moves to Count-1.
	/// </summary>
	void _CheckUseHistory(int index)
	{
		if (index >= 0 && index < _historys.Count)
		{
			_SetCurrentCommand(_historys[index]);
			_idxHistory = index;
		}
	}
	
	/// <summary>
	/// Fetches the IMGUI TextEditor state for a control id and moves caret and selection to the end
	/// of the new text. If no editor is found, only the text changes.
	/// </summary>
	void _SetCurrentCommand(string text)
	{
		_currentCommand = text;
		TextEditor editor = GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.GetControlID(FocusType.Passive)) as TextEditor;
		if (editor != null)
			editor.selectPos = editor.pos = text.Length;
	}
	
	/// <summary>
	/// Starts at _logIndex, the oldest slot, so the newest line is drawn lowest. Slots never
	/// written are null and skipped, but they keep their row.
	/// </summary>
	void _DrawLogs()
	{
		for (int i = 0; i < _logs.Length; ++i)
		{
			int lineIndex = (_logIndex + i) % _logs.Length;
			string text = _logs[lineIndex];
			if (text != null)
			{
				Rect rect = new Rect(0, i * _textHeight, Screen.width, _textHeight);
				GUI.Label(rect, text);
			}
		}
	}
	
	/// <summary>
	/// Draws one 25-pixel row per prompt, starting at top, which OnGUI sets just under the text
	/// field.
	/// </summary>
	void _DrawPrompts(float top)
	{
		int count = 0;
		foreach (string prompt in _prompts)
		{
			Rect rect = new Rect(0, top + count * _textHeight, Screen.width, _textHeight);
			
			GUI.Label(rect, prompt);
			
			count++;
		}
	}
	
	void _CheckFocusCommandBox()
	{
		if (_isFirstFocus)
		{
			GUI.FocusControl(_commandBoxName);
			
			_isFirstFocus = false;
		}
	}
	
	/// <summary>
	/// Split with an empty separator array splits on whitespace, and TrimEnd prevents a trailing
	/// empty token. Consecutive spaces still give empty tokens, e.g. "addcash  5" yields
	/// ["addcash", "", "5"], and int.TryParse rejects the "" in the argument slot. Unknown names
	/// return false, but the line is still logged and kept in history.
	/// </summary>
	bool _Execute(string command)
	{
		_historys.Add(_currentCommand);
		_idxHistory = _historys.Count;
		
		_AddLog(">" + _currentCommand);
		
		var splitedCommand = command.TrimEnd().Split(new char[0]);
		
		var handler = _mCommandHandlers.Get(splitedCommand[0]);
		
		if (handler != null)
		{
			handler(splitedCommand);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Flips the setting and persists it at once, so the change survives a restart.
	/// </summary>
	void _OnExecuteAutoPlay(string[] splitedCommand)
	{
		SystemSettings.IsAutoPlay = !SystemSettings.IsAutoPlay;
		
		SystemSettings.Save();
		
		_AddLog("autoplay=" + SystemSettings.IsAutoPlay);
	}
	
	/// <summary>
	/// Sizes are integer kilobytes, e.g. 5000 bytes becomes 4 K, so small changes can show equal
	/// values.
	/// </summary>
	void _OnExecuteClear(string[] splitedCommand)
	{
		long beforeSize = Caching.spaceOccupied / (1024);
		
		bool isCleaned = Caching.CleanCache();
		
		long afterSize = Caching.spaceOccupied / (1024);
		
		var cmd = string.Format("isCleaned : {0}, Before clean : {1} K, after clean : {2} K", isCleaned, beforeSize, afterSize);
		
		_AddLog(cmd);
	}
	
	/// <summary>
	/// A running tutorial takes priority and is ended. Otherwise, inside a room, a RoomLeave is
	/// sent and the dance flow is also advanced locally with FlowEvent.LeaveRoom.
	/// </summary>
	void _OnExecuteStopDance(string[] splitedCommand)
	{
		var tutorialManager = TutorialManager.Instance();
		
		if (tutorialManager.CurrentTutorial() != null) {
			tutorialManager.EndTutorial();
		}
		else
		{
			var room = CurrentRoom.GetCurrent();
			if (room != null)
			{
				var roomLeave = new RoomLeave();
                roomLeave.roomid = room.GetRoomId();
				ProtocolSender.SendCommand(roomLeave);
				DebugLog.Info("RoomLeave send!!!");
				DanceDirector.GetInstance().HandleEvent(FlowEvent.LeaveRoom);
			}
			else
			{
				_AddLog("Should be in PlayRoom");
			}
		}
	}
	
	/// <summary>
	/// Server debug action 103 takes no arguments.
	/// </summary>
	void _OnExecuteItemBagClear(string[] splitedCommand) {
		ProtocolSender.SendCommand(new DebugGSCmd() { id = 103});
	}
	
	/// <summary>
	/// Action 104. The optional first argument goes into double0, defaulting to 0. A non-integer
	/// argument aborts without sending.
	/// </summary>
	void _OnExecuteAddTask(string[] splitedCommand)
	{
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 104;
		
		int nNewTaskProgress = 0;
		cmd.double0 = 0;
		if (splitedCommand.Length >= 2)
		{
			if (!int.TryParse(splitedCommand[1], out nNewTaskProgress))
			{
				_AddLog("Invalid Add Task = " + splitedCommand[1]);
				return;
			}
			cmd.double0 = nNewTaskProgress;
		}
		
		ProtocolSender.SendCommand(cmd);
	}
	
	/// <summary>
	/// Same shape as addtask, using action 105.
	/// </summary>
	void _OnExecuteAddExp(string[] splitedCommand)
	{
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 105;
		
		int _add_exp = 0;
		cmd.double0 = 0;
		if (splitedCommand.Length >= 2)
		{
			if (!int.TryParse(splitedCommand[1], out _add_exp))
			{
				_AddLog("Invalid Add Exp = " + splitedCommand[1]);
				return;
			}
			cmd.double0 = _add_exp;
		}
		
		ProtocolSender.SendCommand(cmd);
	}
	
	/// <summary>
	/// The first argument is either one id or a range "a-b" with a &lt; b. For example, "throw 5-8
	/// 2" sends four commands with double0 = 5, 6, 7, 8, each with count 2. "8-5" and "5-5" are
	/// rejected, while "5" is accepted. Count defaults to 1 and time to 0. A bad count or time
	/// aborts before anything is sent.
	/// </summary>
	void _OnExecuteThrow(string[] splitedCommand)
	{
		if (splitedCommand.Length < 2)
		{
			_AddLog("You need to at least input id");
			return;
		}
		
		int id;
		int count = 1;
		int time = 0;

		int idStart = 0;
		int idEnd = 0;
		if (!int.TryParse(splitedCommand[1], out id))
		{
			bool isErr = true;
			var idArr =  splitedCommand[1].Split(new char[]{'-'});
			if (idArr.Length == 2)
			{
				if (int.TryParse(idArr[0], out idStart) &&
				    int.TryParse(idArr[1], out idEnd))
				{
					isErr = idStart >= idEnd;
				}
			}
			if (isErr)
			{
				_AddLog("Invalid id= " + splitedCommand[1]);
				return;
			}
		}else{
			idStart = id;
			idEnd = id;
		}
		
		if (splitedCommand.Length >= 3)
		{
			if (!int.TryParse(splitedCommand[2], out count))
			{
				_AddLog("Invalid count= " + splitedCommand[2]);
				return;
			}
			
			if (splitedCommand.Length >= 4)
			{
				if (!int.TryParse(splitedCommand[3], out time))
				{
					_AddLog("Invalid time= " + splitedCommand[3]);
					return;
				}
			}
		}
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 100;
		cmd.double0 = id;
		cmd.double1 = count;
		cmd.double2 = time;
		// The same cmd object is resent on each pass, with only double0 changed.
		for (var i = idStart; i <= idEnd ; i ++ )
		{
			cmd.double0 = i;
			ProtocolSender.SendCommand(cmd);
		}

     	var info = string.Format("Throw new stuff: id={0}, count={1}, time={2}", id.ToString(), count.ToString(), time.ToString());
		_AddLog(info);
	}
	
	void _OnExecuteShowChooseAct(string[] splitedCommand){
		
		if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom) {
			
		}
		
	}
	
	/// <summary>
	/// Runs money, bind cash and cash in that order with the same arguments; each sends its own
	/// action 102 command. A bad argument makes each handler log its own error, so nothing is sent.
	/// </summary>
	void _OnExecuteAddAllMoney(string[] splitedCommand)
	{
		_OnExecuteAddMoney(splitedCommand);
		_OnExecuteAddBindCash(splitedCommand);
		_OnExecuteAddCash(splitedCommand);
	}
	
	/// <summary>
	/// Action 102 with the amount in double2. Bind cash uses double1 and money uses double0, so the
	/// three amounts travel in separate fields.
	/// </summary>
	void _OnExecuteAddCash(string[] splitedCommand)
	{
		int addCash = 0;
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 102;
		if (splitedCommand.Length >= 2)
		{
			if (!int.TryParse(splitedCommand[1], out addCash))
			{
				_AddLog("Invalid cash= " + splitedCommand[1]);
				return;
			}
			cmd.double2 = addCash;
		}
		ProtocolSender.SendCommand(cmd);
		Debug.Log("_OnExecuteAddCash");
	}
	
	void _OnExecuteAddBindCash(string[] splitedCommand)
	{
		int addBindCash = 0;
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 102;
		if (splitedCommand.Length >= 2)
		{
			if (!int.TryParse(splitedCommand[1], out addBindCash))
			{
				_AddLog("Invalid bindCash= " + splitedCommand[1]);
				return;
			}
			cmd.double1 = addBindCash;
		}
		ProtocolSender.SendCommand(cmd);
		Debug.Log("_OnExecuteAddBindCash");
	}
	
	void _OnExecuteAddMoney(string[] splitedCommand)
	{
		int addMoney = 0;
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 102;
		if (splitedCommand.Length >= 2)
		{
			if (!int.TryParse(splitedCommand[1], out addMoney))
			{
				_AddLog("Invalid money= " + splitedCommand[1]);
				return;
			}
			cmd.double0 = addMoney;
		}
		ProtocolSender.SendCommand(cmd);
		Debug.Log("_OnExecuteAddMoney");
	}
	
	void _OnExecuteSwitchBloom(string[] splitedCommand)
	{
	}
	
	void _OnExecuteTest(string[] splitedCommand)
	{
		int hahahah = int.Parse(splitedCommand[1]);
		LevelManager.Instance.SetCurrentLevel(hahahah);
	}
	
	/// <summary>
	/// Works only in single-player mode. It builds a MusicEnd holding one score for the local
	/// player and dispatches it through the local router instead of the server. Accuracy maps to an
	/// evaluation level: 1.0 gives 1, 0.95 gives 2, 0.9 gives 3, 0.7 gives 4, 0.69 gives 5.
	/// </summary>
	public static void ImpFinishDance()
	{
		if (Game.Instance.ClientMode != ClientMode2.Single)
		{
			return;
		}
		
		var musicPlay = new MusicEnd();
		musicPlay.scorelist = new RpcDataVector<PlayerDanceScore>();
		PlayerDanceScore score = new PlayerDanceScore();
		score.roleid = LocalPlayer.GetInstance().GetId();
		score.accuracy = (float)NoteProcessor.GetInstance().JudgeEffects().GetScore();
		score.score = StarPlayer.Instance().GetScore();
		if (score.accuracy >= 1f)
		{
			score.evaluatelevel = 1;
		}
		else if (score.accuracy >= 0.95f)
		{
			score.evaluatelevel = 2;
		}
		else if(score.accuracy >= 0.85f)
		{
			score.evaluatelevel = 3;
		}
		else if (score.accuracy >= 0.7f)
		{
			score.evaluatelevel = 4;
		}
		else
		{
			score.evaluatelevel = 5;
		}
		musicPlay.scorelist.Add(score);
		LocalCommandRouter.GetInstance().Dispatch(musicPlay);
	}

	/// <summary>
	/// Single-player finishes locally; any other mode asks the server through action 106.
	/// </summary>
	void _OnExecuteFinishDance(string[] splitedCommand)
	{
		if (Game.Instance.ClientMode == ClientMode2.Single)
		{
			ImpFinishDance();
		}
		else
		{
			ProtocolSender.SendCommand(new DebugGSCmd()
			              {
				id = 106
			});
			Debug.Log("_OnExecuteFinishDance");
		}
	}
	
	/// <summary>
	/// Action 107: the first argument goes into double0, and an optional second argument goes into
	/// double1.
	/// </summary>
	void _OnExecuteAddVIPExp(string[] splitedCommand)
	{
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 107;
		int vipExp;
		if (!int.TryParse(splitedCommand[1], out vipExp))
		{
			_AddLog("Invalid vip exp= " + splitedCommand[1]);
			return;
		}
		cmd.double0 = vipExp;
		if (splitedCommand.Length >= 3)
		{
			int vipActivityExp;
			if (!int.TryParse(splitedCommand[2], out vipActivityExp))
			{
				_AddLog("Invalid vip activity exp= " + splitedCommand[2]);
				return;
			}
			cmd.double1 = vipActivityExp;
		}
		ProtocolSender.SendCommand(cmd);
		Debug.Log("_OnExecuteAddVIPExp");
	}
	
	/// <summary>
	/// Action 108 with the optional number in double0.
	/// </summary>
	void _OnSetRobotNum(string[] splitedCommand)
	{
		int num = 0;
		DebugGSCmd cmd = new DebugGSCmd();
		cmd.id = 108;
		if (splitedCommand.Length >= 2)
		{
			if (!int.TryParse(splitedCommand[1], out num))
			{
				_AddLog("Invalid num= " + splitedCommand[1]);
				return;
			}
			cmd.double0 = num;
		}
		ProtocolSender.SendCommand(cmd);
		Debug.Log("_OnSetRobotNum");
	}
	
	/// <summary>
	/// GMHide goes out through SendProtocol, unlike the DebugGSCmd handlers that use SendCommand;
	/// is_hide 1 here and 0 in gmshow.
	/// </summary>
	void _OnExecuteGMHide(string[] splitedCommand)
	{
		Debug.Log("_OnExecuteGMHide");
		GMHide ghm = new GMHide(); 
		ghm.gmroleid = LocalPlayer.GetInstance().GetId();
		ghm.is_hide = 1;
		ProtocolSender.SendProtocol(ghm);
	}
	
	void _OnExecuteGMShow(string[] splitedCommand)
	{
		Debug.Log("_OnExecuteGMShow");
		GMHide ghm = new GMHide(); 
		ghm.gmroleid = LocalPlayer.GetInstance().GetId();
		ghm.is_hide = 0;
		ProtocolSender.SendProtocol(ghm);
	}
	
	/// <summary>
	/// Starts the coroutine only when the local player has authorization.
	/// </summary>
	void _OnExecuteShowGMConsole(string[] splitedCommand)
	{
		if (LocalPlayer.GetInstance().HasAuth())
			Game.StartCoroutine(_ShowGMConsoleCoroutine());
	}
	
	/// <summary>
	/// Action 109. Type and count are set only when both arguments are given; with fewer, the
	/// command is sent without them.
	/// </summary>
	void _OnExecuteAddStar(string[] splitedCommand)
	{
		Debug.Log("_OnExecuteAddStar");
		DebugGSCmd dgc = new DebugGSCmd() { id = 109};
		if(splitedCommand.Length >= 3) {
			int starType = 0;
			if(!int.TryParse(splitedCommand[1], out starType)) {
				_AddLog("Invalid starType= " + splitedCommand[1]);
				return;
			}
			int starNum = 0;
			if(!int.TryParse(splitedCommand[2], out starNum)) {
				_AddLog("Invalid starNum= " + splitedCommand[2]);
				return;
			}
			dgc.double0 = starType;
			dgc.double1 = starNum;
		}
		ProtocolSender.SendCommand(dgc);
	}
	
	/// <summary>
	/// Action 124. With three arguments, chapter, subchapter and grade are read and the stage is
	/// 300001. With four, the stage comes first and shift moves the rest along by one. Fewer than
	/// three arguments sends nothing. Chapter and subchapter are 1-based on input, e.g.
	/// "completechapter 2 3 1" resolves chapter index 1 and sub-stage index 2, and double0 receives
	/// the sub-stage id.
	/// </summary>
	void _OnExecuteCompleteChapter(string[] splitedCommand)
	{
		DebugGSCmd dgc = new DebugGSCmd() { id = 124};
		if(splitedCommand.Length >= 4) {
			int chapterindex;
			int shift = 0;
            int subchapterindex, grade;
            int stageId = 300001;
			if(splitedCommand.Length >= 5) {
				if(!int.TryParse(splitedCommand[1], out stageId)) {
					_AddLog("Invalid stageid= " + splitedCommand[1]);
					return;
				}
				shift ++;
			}
	        if(!int.TryParse(splitedCommand[shift + 1], out chapterindex)) {
	                _AddLog("Invalid chapterindex= " + splitedCommand[1]);
	                return;
	        }
	            
	        if(!int.TryParse(splitedCommand[shift + 2], out subchapterindex)) {
	                _AddLog("Invalid subchapterindex= " + splitedCommand[2]);
	                return;
	        }
	            
	        if(!int.TryParse(splitedCommand[shift + 3], out grade)) {
	                _AddLog("Invalid grade= " + splitedCommand[3]);
	                return;
	        }
			dgc.double0 = StageManager.GetInstance().GetSubStageId(StageManager.GetInstance().GetChapterIdAt(stageId, chapterindex - 1, false), subchapterindex - 1, false);
	        dgc.double1 = grade;
			ProtocolSender.SendCommand(dgc);
		}
	}

	/// <summary>
	/// int.Parse throws if the id token is missing or not an integer. Later tokens that IsNumber
	/// accepts fill double0..double3 in order. Any other token, or a number after the fourth,
	/// becomes str, and the last such token wins. "debugcommand 7 1 2 abc 3" sends doubles 1, 2, 3,
	/// 0 with str "abc".
	/// </summary>
	void _OnExecuteDebugCommand(string[] splitedCommand)
	{
		var cmd = new DebugCommand();
		var arrDouble = new double[]{0, 0, 0, 0};
		var str = string.Empty;
		var arrIndex = 0;
		cmd.roleid = LocalPlayer.GetInstance().GetId();
		cmd.id = int.Parse(splitedCommand[1]);
		for (var i = 2; i < splitedCommand.Length; ++i)
		{
			if (splitedCommand[i].IsNumber() && arrIndex < 4)
			{
				arrDouble[arrIndex] = double.Parse(splitedCommand[i]);
				++arrIndex;
			}
			else
			{
				str = splitedCommand[i];
			}
		}
		cmd.double0 = arrDouble[0];
		cmd.double1 = arrDouble[1];
		cmd.double2 = arrDouble[2];
		cmd.double3 = arrDouble[3];
		if (!string.IsNullOrEmpty(str))
			cmd.str = new Octets(System.Text.Encoding.UTF8.GetBytes(str));
		Debug.Log("Send DebugCommand:id=" + cmd.id + ";double0=" + cmd.double0 + ";double1=" + cmd.double1+ ";double2=" + cmd.double2 + ";double3=" + cmd.double3 + ";string=" + cmd.str);
		ProtocolSender.SendProtocol(cmd);
	}
	
	/// <summary>
	/// Raw form: argument 1 is the action id, arguments 2-5 are integers for double0..double3,
	/// argument 6 becomes str, and anything after it is ignored. For example, "debuggscmd 104 5"
	/// equals "addtask 5".
	/// </summary>
	void _OnExecuteDebugGSCmd(string[] splitedCommand)
	{
		Debug.Log("_OnExecuteDebugGSCmd");
		DebugGSCmd dgscmd = new DebugGSCmd();
		if(splitedCommand.Length > 1) {
			int _id = 0;
			if(!int.TryParse(splitedCommand[1], out _id)) {
				_AddLog("Invalid id= " + splitedCommand[1]);
				return;
			}
			dgscmd.id = _id;
		}
		for(int i = 2; i < splitedCommand.Length; i++) {
			if(i < 6) {
				int iTemp = 0;
				if(!int.TryParse(splitedCommand[i], out iTemp)) {
					_AddLog("Invalid arg= " + splitedCommand[i]);
					return;
				}
				if(i == 2) {
					dgscmd.double0 = iTemp;
				} else if(i == 3) {
					dgscmd.double1 = iTemp;
				} else if(i == 4) {
					dgscmd.double2 = iTemp;
				} else if(i == 5) {
					dgscmd.double3 = iTemp;
				}
			}
			if(i == 6) {
				dgscmd.str = new Octets(splitedCommand[i]);
			}
		}
		ProtocolSender.SendCommand(dgscmd);
	}
	
	/// <summary>
	/// Flips the active state of the title object on each player that has one.
	/// </summary>
	void _OnExecuteSwitchPlayerTitle(string[] splitedCommand)
	{
		foreach(Player player in ItemRegistry.GetInstance())
		{
			if(null != player.TitleRoot())
			{
				player.TitleRoot().SetActive(!player.TitleRoot().active);
			}
		}
	}

	
	/// <summary>
	/// The card number is parsed as an int and marshalled into an OctetsStream. Without an
	/// argument, UseGiftCard is sent with role and card left unset.
	/// </summary>
	void _OnExecuteUseGiftCard(string[] splitedCommand)
	{
		Debug.Log("_OnExecuteUseGiftCard");
		UseGiftCard ugc = new UseGiftCard();
		if(splitedCommand.Length >= 2) {
			int cardNumber;
			if(!int.TryParse(splitedCommand[1], out cardNumber)) {
				_AddLog("Invalid card number = " + splitedCommand[1]);
				return;
			}
			ugc.roleid = LocalPlayer.GetInstance().GetId();
			OctetsStream cardNumberStream = new OctetsStream();
			cardNumberStream.marshal(cardNumber);
			ugc.cardnumber = cardNumberStream;
			ugc.loginip = 0;
		}
		ProtocolSender.SendProtocol(ugc);
	}
	
	System.Collections.IEnumerator _ShowGMConsoleCoroutine()
	{
		yield return null;
	}
	
	/// <summary>
	/// With no argument or a non-integer, the frame rate is left unchanged.
	/// </summary>
	void _OnExecuteTargetFrameRate(string[] splitedCommand)
	{
		if (splitedCommand.Length >= 2)
		{
			int targetFrameRate = 60;
			if (int.TryParse(splitedCommand[1], out targetFrameRate))
			{
				Application.targetFrameRate = targetFrameRate;
				_AddLog("Set targetFrameRate= " + targetFrameRate);
			}
			else
			{
				_AddLog("Failed to set targetFrameRate");
			}
		}
	}
	
	/// <summary>
	/// Parses the command config. Blank lines are skipped. Lines starting with // are echoed to the
	/// log with the slashes stripped. Every other line must be exactly
	/// "name&lt;TAB&gt;description", or it is reported and skipped. The whole list is replaced at
	/// once; an exception is only logged and leaves the previous list in place.
	/// </summary>
	void _OnDownloadHandler(WebItem web)
	{
		try
		{
			using (MemoryStream stream = new MemoryStream(web.bytes))
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					var commands = new List<CommandEntry>();
					string text;
					while ((text = reader.ReadLine()) != null)
					{
						text = text.Trim();
						
						if (string.IsNullOrEmpty(text))
						{
							continue;
						}
						
						if (text.StartsWith("//"))
						{
							_AddLog(">>" + text.TrimStart('/'));
							continue;
						}
						
						var parts = text.Split('\t');
						
						if (parts.Length != 2)
						{
							DebugLog.Info("Invalid command config={0}", text);
							continue;
						}
						
						commands.Add(new CommandEntry() { CommandName = parts[0], Description = parts[1], ConfigLine = text});
					}
					_commands = commands.ToArray();
					_FetchPrompts();
				}
			}
		}
		catch (System.Exception ex)
		{
			DebugLog.Error("error={0}", ex);
		}
	}
	
	/// <summary>
	/// Flips the static flag and subscribes or unsubscribes the animation callback to match.
	/// </summary>
	void _OnShowDanceActionName(string[] splitedCommand)
	{
		_isShowActionName = !_isShowActionName;
		
		var localPlayer = LocalPlayer.GetInstance();
		
		if (_isShowActionName)
		{
			localPlayer.AddAnimationPlayed(_OnPlayDanceAction);
		}
		else
		{
			localPlayer.RemoveAnimationPlayed(_OnPlayDanceAction);
		}
		
		_AddLog("Show dance action name=" + _isShowActionName);
	}
	
	/// <summary>
	/// Logs the name of each animation state the local player plays.
	/// </summary>
	void _OnPlayDanceAction(Player sender, AnimationState state)
	{
		string info = string.Format("--->ActionName: {0}", state.name);
		_AddLog(info);
	}
	
	/// <summary>
	/// Flips SystemSettings.IsVoiceEnabled and saves it.
	/// </summary>
	void _OnExecuteHideNote(string[] splitedCommand)
	{
		SystemSettings.IsVoiceEnabled = !SystemSettings.IsVoiceEnabled;
		
		SystemSettings.Save();
		
		_AddLog("hidenote=" + SystemSettings.IsVoiceEnabled);
	}
	
	/// <summary>
	/// Alternates Game.WebRoot between two fixed roots; any other current value is replaced by the
	/// first one.
	/// </summary>
	void _OnExecuteWebRoot(string[] splitedCommand)
	{
		Game.WebRoot = (Game.WebRoot == "http://internal-test.example/webdance/" ? "http://internal-test.example/webdance2/" : "http://internal-test.example/webdance/");
		_AddLog("Game.WebRoot = " + Game.WebRoot);
	}
	
	void _OnExecuteFlush(string[] splitedCommand)
	{
		BindLogicManager.ShowPLogUploadState();
	}
    /// <summary>
    /// Equipment id tables indexed by the value from Random.Range(0, 6) in _OnBuildAgent, so each
    /// needs six entries; the face tables are read only at index 0.
    /// </summary>
    public static int[] maleHead = new int[] { 1880, 20508, 20690, 20302, 20604, 6860 };
    public static int[] FemaleHead = new int[] { 1908, 2861, 4649, 20314, 7304, 20306 };
    public static int[] maleupbody = new int[] { 1888, 2446, 20458, 20168, 20151, 20291 };
    public static int[] maledownbody = new int[] { 1859, 3116, 20511, 20292, 20304, 20456 };
    public static int[] Femaleupbody = new int[] { 1931, 3150, 4599, 20307, 7305, 20583 };
    public static int[] Femaledownbody = new int[] { 4598, 4933, 7306, 20584, 7306, 20266 };
    public static int[] maleFoot = new int[] { 3120, 20551, 20305, 20457, 20457, 20548 };
    public static int[] FemaleFoot = new int[] { 1930, 3149, 4648, 7307, 20482, 20527 };
    public static int[] maleFace = new int[] { 7 };
    public static int[] FemaleFace = new int[] { 20 };
    /// <summary>
    /// Random.Range(0, 6) returns 0..5; even means male. The agent is created locally, placed at
    /// the local player's position plus deltaPos and registered. It is then dressed by dispatching
    /// a GetPlayerShowInfo_Re with five items in slots 1..5. On the first call the name is
    /// "test100000" and the id 100001; the next call uses "test100001" and id 100002. deltaPos
    /// grows by (1, 0, 1) each time, so agents line up diagonally.
    /// </summary>
    void _OnBuildAgent(string[] splitedCommand)
    {
        int rand = UnityEngine.Random.Range(0, 6);
        Metadata.Gender _gender = rand % 2 == 0 ? Metadata.Gender.Male : Metadata.Gender.Female;
        string name = "test";
        ElsePlayerController agent = new ElsePlayerController(name + lastMaxID, _gender);
        agent.SetUp(LocalPlayer.GetInstance().GetPosition() + deltaPos);
        agent.DisplayLevel(_logMaxCount);
        agent.SetId(lastMaxID + 1);

        ItemRegistry.GetInstance().Add(agent);

        GetPlayerShowInfo_Re show = new GetPlayerShowInfo_Re();
        show.name.setString(name + lastMaxID);
        show.target_roleid = agent.GetId();
        show.equipment = new RpcDataVector<GInventory>();
        if (_gender == Metadata.Gender.Male)
        {
            GInventory inv = new GInventory();
            inv.id = maleHead[rand];
            inv.pos = 2;
            //头
            show.equipment.Add(inv);

            inv = new GInventory();
            inv.count = 1;
            inv.id = maledownbody[rand];
            inv.pos = 4;//4
            //下装
            show.equipment.Add(inv);

            inv = new GInventory();
            inv.count = 1;
            inv.id = maleupbody[rand];
            inv.pos = 3;
            //上装
            show.equipment.Add(inv);
            inv = new GInventory();
            inv.count = 1;
            inv.id = maleFoot[rand];
            inv.pos = 5;
            //鞋
            show.equipment.Add(inv);
            inv = new GInventory();
            inv.count = 1;
            inv.id = maleFace[0];
            inv.pos = 1;
            //脸
            show.equipment.Add(inv);
        }
        else if (_gender == Metadata.Gender.Female)
        {
            GInventory inv = new GInventory();
            inv.id = FemaleHead[rand];//头
            inv.pos = 2;
            show.equipment.Add(inv);
            inv = new GInventory();
            inv.count = 1;
            inv.id = Femaledownbody[rand];
            inv.pos = 4;//4
            //下装
            show.equipment.Add(inv);

            inv = new GInventory();
            inv.count = 1;
            inv.id = Femaleupbody[rand];
            inv.pos = 3;
            //上装
            show.equipment.Add(inv);
            inv = new GInventory();
            inv.count = 1;
            inv.id = FemaleFoot[rand];
            inv.pos = 5;
            //鞋
            show.equipment.Add(inv);

            inv = new GInventory();
            inv.count = 1;
            inv.id = FemaleFace[0];
            inv.pos = 1;
            //脸
            show.equipment.Add(inv);
        }
        // Dispatched through the local CommandDispatcher; nothing is sent to the server for this
        // agent.
        CommandDispatcher.Instance.DispatchCommand(show);
        lastMaxID = agent.GetId();
        deltaPos += new Vector3(1, 0, 1);
    }

    /// <summary>
    /// Toggles only in a wait room or play room; elsewhere the command does nothing and logs
    /// nothing.
    /// </summary>
    void _OnAutoStartDance4RoomMaster(string[] splitedCommand)
    {
        if (WorldBase.Current().WorldType() != Metadata.WorldType.WaitRoom &&
            WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
        {
            return;
        }
        whetherAutoStart = !whetherAutoStart;
    }
    /// <summary>
    /// Public and static so it can be read without an instance; the AutoStartDance command flips
    /// it.
    /// </summary>
    public static bool whetherAutoStart = false;
}
