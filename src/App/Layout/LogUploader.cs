/*
 * Keeps the game log at a fixed path under the writable root, rotates it into a single backup
 * file, and posts log text with device, account and issue details to an upload script on the
 * configured server. ArchiveLog moves the previous log aside and then points the log system at the
 * path again. An issue report uploads both files one after another and then shows a thanks
 * message.
 */
using System;
using System.IO;
using Gameplay;
using ListItems;
using Metadata;
using UnityEngine;

namespace App.Layout
{
  public class LogUploader
  {
    public static void ArchiveLog()
    {
      // File.Move throws when the destination exists, so an older backup is deleted first; only
      // one previous session is kept.
      if (File.Exists(LogUploader.GetLogPath()))
      {
        if (File.Exists(LogUploader.GetBackupLogPath()))
          File.Delete(LogUploader.GetBackupLogPath());
        File.Move(LogUploader.GetLogPath(), LogUploader.GetBackupLogPath());
      }
      ApiManager.SystemApi.InitLogSystem(LogUploader.GetLogPath());
    }

    public static void SendInitialReport()
    {
      LogUploader.SendIssueReport(1, Config.Item<PersonalInfoString>().formatReceiveKiss, true);
    }

    public static void SendIssueReport(int issueId, string description, bool lastSession)
    {
      // The two uploads are chained: the file chosen by lastSession goes first, the other one in
      // its completion callback, and the thanks popup appears only after the second upload
      // finishes or is skipped.
      LogUploader.UploadLog(issueId, description, lastSession, () => LogUploader.UploadLog(issueId, description, !lastSession, () => SysMessageController.Popup(Config.Item<FeedbackString>().feedback_thanks)));
    }

    private static void UploadLog(int issue, string description, bool isLast, Action onDone)
    {
      string path = LogUploader.GetLogPath();
      if (isLast)
        path = LogUploader.GetBackupLogPath();
      // If the file is missing, nothing is sent and onDone runs at once, so the chained upload and
      // the thanks popup still follow.
      if (File.Exists(path))
      {
        StreamReader streamReader = new StreamReader(path);
        string str1 = description + "\n" + streamReader.ReadToEnd();
        string str2 = WWW.EscapeURL(NameFormatter.SpacesToUnderscores(ApiManager.SystemApi.GetSystemModel() + ":" + ApiManager.SystemApi.GetOSInfo()));
        string str3 = WWW.EscapeURL(NameFormatter.SpacesToUnderscores(DateTime.Now.ToString("yyyy-MM-dd-HH-mm")));
        string str4 = "notlogin";
        // A role name is sent only when no login state is active and a local player exists;
        // otherwise the placeholder stays.
        if (LoginWorldState.CurrentType() == null && LocalPlayer.GetInstance() != null)
          str4 = LocalPlayer.GetInstance().DisplayName();
        string url = LogUploader.GetUploadUrl() + "?islast=" + (!isLast ? "curr" : "last") + "&timestamp=" + str3 + "&model=" + str2 + "&userid=" + WWW.EscapeURL(NetworkSession.Instance().Account()) + "&issue=" + issue + "&rolename=" + WWW.EscapeURL(str4, System.Text.Encoding.UTF8) + "&version=" + PatchConfig.SystemId;
        // Passing a body makes this a POST that starts at once; the task below polls isDone each
        // tick and calls onDone when the request ends, whether or not it succeeded.
        WWW w = new WWW(url, System.Text.Encoding.UTF8.GetBytes(str1));
        AsyncTask.Enqueue(null, null, context => w.isDone, context =>
        {
          onDone();
          return true;
        });
      }
      else
        onDone();
    }

    public static string GetLogPath()
    {
      return PatchConfig.WritableRoot + "/log.txt";
    }

    public static string GetBackupLogPath()
    {
      return PatchConfig.WritableRoot + "/log.txt.bakup";
    }

    public static string GetUploadUrl()
    {
      return PatchConfig.BaseUrl + "/upload.php";
    }
  }
}
