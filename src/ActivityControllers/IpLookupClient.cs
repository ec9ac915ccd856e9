/*
 * Resolves an integer-packed IPv4 address to a location string by downloading a lookup page
 * asynchronously and cutting the text out of its first list item. Lookup either answers from the
 * cache at once or starts a download whose completion handler parses the page, caches the text and
 * raises ResultCallback. Each new download cancels the previous one, so one client keeps at most
 * one current request.
 */
namespace ActivityControllers
{
    using App.Layout;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;

    public class IpLookupClient
    {
        public ResultHandler ResultCallback;
        /// <summary>
        /// Keyed by the packed address; empty parse results are cached too, so a failed parse is
        /// not retried.
        /// </summary>
        private Dictionary<int, string> cache = new Dictionary<int, string>();
        private WebClient webClient = new WebClient();
        private static readonly string LookupUrlFormat = "http://www.ip138.com/ips138.asp?ip={0}&action=2";

        public IpLookupClient()
        {
            this.webClient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(this.OnDownloadCompleted);
        }

        public void Lookup(int g)
        {
            if (this.cache.ContainsKey(g))
            {
                // On a cache hit the callback runs synchronously, before Lookup returns.
                this.NotifyResult(g, this.cache[g]);
            }
            else
            {
                // The uint cast makes addresses with the high bit set print as their unsigned
                // value rather than as a negative number.
                string address = string.Format(LookupUrlFormat, (uint)g);
                this.webClient.CancelAsync();
                // If cancellation has not freed the client, a fresh one is created and wired to
                // the same handler so the new request can start.
                if (this.webClient.IsBusy)
                {
                    this.webClient = new WebClient();
                    this.webClient.DownloadDataCompleted += new DownloadDataCompletedEventHandler(this.OnDownloadCompleted);
                }
                try
                {
                    this.webClient.DownloadDataAsync(new Uri(address), g);
                }
                catch (Exception exception)
                {
                    DebugLog.LogFormatted(exception.Message, new object[0]);
                }
            }
        }

        public void CancelLookup()
        {
            this.webClient.CancelAsync();
        }

        private string ParseLocation(ref string g)
        {
            string str = "<li>";
            string str2 = "</li>";
            // The start skips the tag and six further characters; the text then ends at the first
            // "</li>", or at the first space inside it.
            int index = g.IndexOf(str) + str.Length + 6;
            int num2 = g.IndexOf(str2);
            // Returns empty when the page has no "<li>" or the "</li>" found comes before the
            // computed start.
            if (g.IndexOf(str) == -1 || num2 < index)
            {
                return string.Empty;
            }
            int length = num2 - index;
            string text = g.Substring(index, length);
            int num4 = text.IndexOf(" ");
            if (num4 != -1)
            {
                text = text.Substring(0, num4);
            }
            return text;
        }

        public void OnDownloadCompleted(object g, DownloadDataCompletedEventArgs k)
        {
            // Cancelled or failed downloads raise no callback and leave the cache unchanged.
            if (k.Cancelled || k.Error != null)
            {
                return;
            }
            byte[] result = k.Result;
            if (result != null)
            {
                string str = Encoding.UTF8.GetString(result);
                string str2 = this.ParseLocation(ref str);
                // UserState is the key that Lookup passed to DownloadDataAsync.
                int key = (int) k.UserState;
                cache[key] = str2;
                this.NotifyResult(key, str2);
            }
        }

        private void NotifyResult(int g, string k)
        {
            if (ResultCallback != null)
            {
                ResultCallback(g, k);
            }
        }

        public string FormatAddress(int g)
        {
            int num = (g >> 0x18) & 0xff;
            int num2 = (g >> 0x10) & 0xff;
            int num3 = (g >> 8) & 0xff;
            int num4 = g & 0xff;
            return string.Format("{0}.{1}.{2}.{3}", new object[] { num, num2, num3, num4 });
        }

        public delegate void ResultHandler(int p0, string p1);
    }
}
