/*
 * Probes a URL to see whether the network can be reached. checkNetConnection runs GetHtmlFromUri
 * on a worker thread and, when that returns a non-empty string, sets moreGamesWindow on the
 * TitleUI instance. Start clears the shared GameManager's isGameOver flag.
 */
using System.Net;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

public class FindNet : MonoBehaviour
{
    public GameObject popUp;
    public string probeUrl = "http://google.com";

    void Start()
    {
        Singleton<GameManager>.GetInstance().isGameOver = false;
    }

    /// <summary>
    /// The probe runs on a worker thread, so the game goes on while it waits; moreGamesWindow is set
    /// only when the probe returns text; on failure nothing changes.
    /// </summary>
    public void checkNetConnection()
    {
        Task.Run(() =>
        {
            var html = GetHtmlFromUri(probeUrl);
            if (html == string.Empty)
            {
            }
            else
            {
                TitleUI.instance.moreGamesWindow = true;
            }
        });
    }

    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        // Create sits outside the try, so an error while building the request does not become an
        // empty result.
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 300 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        char[] cs = new char[80];
                        reader.Read(cs, 0, cs.Length);
                        // All 80 slots are appended whether or not they were filled, so any 2xx
                        // response yields an 80-character string, while a non-2xx status or a
                        // failure yields an empty one.
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }
}
