// Stand-in for the Unity engine's WWW downloads and WWWForm: file:// reads the file at once, http(s)
// makes a real request with System.Net.Http, in the background; isDone once it finished (a coroutine that
// yields the WWW waits for that). Pictures, sounds and bundles are the engine's formats: textures
// are blank, clips are silent, and a bundle holds the data as one TextAsset (an empty one is blank art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();

		private volatile bool done;
		private byte[] data = new byte[0];
		private string m_Error;
		private Texture2D m_Texture;
		private AssetBundle m_Bundle;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile();
			else Task.Run(() => Fetch(postData, headers));
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public float uploadProgress { get { return done ? 1f : 0f; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }

		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}

		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(2, 2);
					LoadImageIntoTexture(m_Texture);
				}
				return m_Texture;
			}
		}

		public Texture2D textureNonReadable { get { return texture; } }

		/// <summary>The download as a bundle holding one TextAsset with its data, or, for an empty file
		/// (the blank placeholder of art), a blank bundle; null until done or on error.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && done && m_Error == null)
				{
					string name = Path.GetFileNameWithoutExtension(url.Split('?')[0]);
					m_Bundle = data.Length > 0 ? new AssetBundle(new TextAsset(name, data)) : AssetBundle.Blank(name);
				}
				return m_Bundle;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false, AudioType.UNKNOWN); }

		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD, stream, AudioType.UNKNOWN); }

		/// <summary>A silent clip named after the url.</summary>
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }

		public void LoadUnityWeb() { }

		public void Dispose() { }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

		/// <summary>Form encoding: a space as '+', other characters outside letters, digits and -_.!*() as %xx.</summary>
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }

		/// <summary>A local file is read at once.</summary>
		private void ReadFile()
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				m_Error = "cannot read " + path;
			}
			done = true;
		}

		private async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
					{
						if (postData != null)
						{
							request.Content = new ByteArrayContent(postData);
							string contentType;
							if (headers != null && headers.TryGetValue("Content-Type", out contentType))
								request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
						}
						if (headers != null)
							foreach (KeyValuePair<string, string> h in headers)
								if (h.Key != "Content-Type") request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
						{
							data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
							if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
				else
				{
					m_Error = "unsupported url " + url;
				}
			}
			catch (Exception e)
			{
				m_Error = e.GetBaseException().Message;
			}
			finally
			{
				done = true;
			}
		}
	}

	public sealed class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		private readonly List<string[]> files = new List<string[]>();
		private readonly List<byte[]> fileData = new List<byte[]>();
		private readonly string boundary = Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			files.Add(new string[] { fieldName, fileName, mimeType });
			fileData.Add(contents ?? new byte[0]);
		}

		/// <summary>Url-encoded fields, or multipart form data once a file was added.</summary>
		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = files.Count > 0 ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				if (files.Count == 0)
				{
					List<string> parts = new List<string>();
					foreach (KeyValuePair<string, string> f in fields) parts.Add(WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value));
					return Encoding.UTF8.GetBytes(string.Join("&", parts.ToArray()));
				}
				MemoryStream stream = new MemoryStream();
				Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); stream.Write(b, 0, b.Length); };
				foreach (KeyValuePair<string, string> f in fields)
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				for (int i = 0; i < files.Count; i++)
				{
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + files[i][0] + "\"; filename=\"" + files[i][1] + "\"\r\nContent-Type: " + files[i][2] + "\r\n\r\n");
					stream.Write(fileData[i], 0, fileData[i].Length);
					write("\r\n");
				}
				write("--" + boundary + "--\r\n");
				return stream.ToArray();
			}
		}
	}
}
