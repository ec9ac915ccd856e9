/*
 * Builds a list of bundled resource files from the bundled MD5 list, then copies them in turn from
 * StreamingAssets into the writable resource root. BeginCopy fills the list and starts
 * DoCopyResource, which counts each file handled and flags completion in a finally block. A
 * separate iterator extracts a zip archive into a directory.
 */
using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace App.Layout
{
	/// <summary>
	/// Copies bundled StreamingAssets resources into the writable resource root in a coroutine on
	/// the main thread, as WWW asks; Progress and IsComplete are polled.
	/// </summary>
	public class ResourceUpdater2
    {
        private static ResourceUpdater2 _instance = new ResourceUpdater2();

        private string[] _filesToCopy;
		private int _copiedCount = 0;
        private bool _isCopied;
        private bool _isFullCopy;
        /// <summary>
        /// ResourceMD5.txt is always listed first. Each line of the bundled MD5 list adds its first
        /// comma-separated field under android/, but is skipped when that file already exists
        /// unless overwrite is true. If reading or parsing fails, the error is logged and the
        /// entries gathered so far are kept.
        /// </summary>
        public void BeginCopy(bool overwrite)
        {
            Debug.Log("CopyResource overwrite=" + overwrite);
            System.Collections.Generic.List<string> fileNames = new System.Collections.Generic.List<string>();
            fileNames.Add("ResourceMD5.txt");
            string _platformName = "android";
            try{
                string md5Text = PatchConfig.DownloadString(PatchConfig.StreamingResourceMd5Path);
                string[] lines = md5Text.Split(new Char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);//考虑直接有两个换行的问题
				foreach(var line in lines)
				{
                    string[] parts = line.Split(',');
                    // For example, a line beginning ui/main.ab, is copied as android/ui/main.ab.
                    if (overwrite || !File.Exists(PatchConfig.ResourceRoot + "/" + _platformName + "/" + parts[0]))
					{
				        fileNames.Add(_platformName + "/" + parts[0]);
			        }
				}
            }
            catch(Exception e)
            {
                Debug.LogException(e);
            }
            
            this._filesToCopy = fileNames.ToArray();
            if (this._filesToCopy == null || this._filesToCopy.Length == 0)
            {
                this._isCopied = true;
                return;
            }

            Debug.Log("Files:" + this._filesToCopy.Length);
			// The coroutine runs on Instance and reads Instance's list, so the list built here is
			// the one copied only when BeginCopy is called on Instance.
			Game.StartCoroutine(Instance.DoCopyResource());
			
			
        }

        /// <summary>
        /// The first yield returns before any file is touched, and all extraction happens on the
        /// single resume.
        /// </summary>
        IEnumerator ExtractZipFile(string zipFilePath, string extractPath, int bufferSize)
        {
            yield return null; //加这个，保证这个迭代器无论是否被调用至少先return一次

            extractPath = extractPath.TrimEnd('/') + "/";
            string rootPath = Path.GetFullPath(extractPath);
            byte[] buffer = new byte[bufferSize];
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilePath)))
            {

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    Debug.Log("the entry name is :" + theEntry.Name);

                    string entryPath = Path.GetFullPath(extractPath + theEntry.Name);
                    // An entry whose resolved path leaves the extract root, such as ../x, is
                    // logged and skipped.
                    if (!entryPath.StartsWith(rootPath, StringComparison.Ordinal))
                    {
                        Debug.LogError("Skip zip entry outside extract path:" + theEntry.Name);
                        continue;
                    }

                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    if (directoryName.Length > 0)
                    {
                        Directory.CreateDirectory(extractPath + directoryName);
                    }

                    // Entries with an empty file name only create their directory.
                    if (fileName != String.Empty)
                    {
                        //解压文件到指定的目录  
                        using (FileStream streamWriter = new FileStream(extractPath + theEntry.Name, FileMode.Create))
                        {
                            while (true)
                            {
                                // The shared buffer is refilled until Read returns 0 at the end of
                                // the current entry.
                                int size = s.Read(buffer, 0, buffer.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(buffer, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                        }

                    }

                }
            }
        }

        public float Progress()
        {
            if (_filesToCopy == null || _filesToCopy.Length == 0) 
                return 1;
            // _copiedCount is written by the copy coroutine; e.g. 3 of 12 gives 0.25.
            return (float)(_copiedCount)/_filesToCopy.Length;
        }

        public static ResourceUpdater2 Instance
        {
            get
            {
                if (_instance == null) _instance = new ResourceUpdater2();
                return _instance;
            }
        }

		
		///////////////////////////////////////////////////////////
		//文件复制
        private IEnumerator DoCopyResource() {
            try
            {
                // Runs on the main thread; each WWW is polled once a frame.
                foreach (string file in this._filesToCopy) {
					string path = PatchConfig.ResourceRoot + "/" + file;
					string dir = Path.GetDirectoryName(path);
					if (!Directory.Exists(dir))
					{
						Directory.CreateDirectory(dir);
					}
                    // Reading through WWW allows fetching from the streaming assets path, which on
                    // Android sits inside the package rather than at a plain file path. The loop
                    // yields one frame at a time until the request finishes.
                    using (WWW www = new WWW(PatchConfig.StreamingResourceRoot + "/" + file))
                    {
                        Debug.Log("CopyFile:" + www.url + "-->" + path);
					    while(!www.isDone) {
						    yield return null;
                        }
                        // A failed read is logged and nothing is written, yet the count below
                        // still advances, so Progress can reach 1.
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            Debug.LogError("CopyFileError:" + www.error);
                        }
                        else
                        {
                            File.WriteAllBytes(path, www.bytes);
                        }
				    }
				    _copiedCount ++;
                }
            }
            finally
            {
                // An exception ends the copy early (the coroutine's runner logs it), but IsComplete
                // still turns true.
                _isCopied = true;
            }

        }
        
        /// <summary>
        /// Turns true when BeginCopy finds nothing to copy, or when the copy coroutine ends,
        /// normally or by an exception.
        /// </summary>
        public bool IsComplete()
        {
            return this._isCopied;
        }

    }
}
