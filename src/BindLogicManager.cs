using System.IO;
using UnityEngine;

/// <summary>
/// Reports on the log file that the issue report uploads.
/// </summary>
public static class BindLogicManager
{
	/// <summary>
	/// Logs where the current log file is and how long it has grown, or that there is none yet.
	/// </summary>
	public static void ShowPLogUploadState()
	{
		string path = App.Layout.LogUploader.GetLogPath();
		Debug.Log(File.Exists(path) ? "log " + path + ": " + new FileInfo(path).Length + " bytes to upload" : "log " + path + ": none");
	}
}
