/*
 * Tracks asset bundle downloads: each download's callback raises the completed count, and when
 * that count reaches the started count a GameObject named by PreLoadDone is created as a done
 * marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownLoadAll : MonoBehaviour
{
    public static string PreLoadDone = "PreLoadDone";
    int _last;
    int _startTaskCount;
    int _completedTaskCount;
    string _fileListFullName;

    private void ReadFileList()
    {
        StartCoroutine(_PreLoadResrouces());
    }

    IEnumerator PreLoadResrouce(string sourcePathOnWeb)
    {
        yield return Game.TryDownloadAssetBundle(sourcePathOnWeb, (item) =>
        {
            _completedTaskCount++;

            // The test is exact equality, so the marker is made on the callback that brings the
            // count to _startTaskCount.
            if (_completedTaskCount == _startTaskCount)
            {
                OnCompleted();
            }
        }).WaitForDownload();
    }

    IEnumerator _PreLoadResrouces()
    {
        yield return null;
    }

    private void OnCompleted()
    {
        new GameObject(PreLoadDone);
    }
}
