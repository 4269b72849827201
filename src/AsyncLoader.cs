/*
 * Reads the bytes behind a URL asynchronously and passes them to a callback, with
 * ProjectController's AddTask and RemoveTask calls around the work.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;

public class AsyncLoader : MonoBehaviour
{
    public async static Task GetBytesAsync(string url, string method, Action<byte[]> callback)
    {
        // The request is cast to FileWebRequest, so url has to yield a file request; the cast runs
        // before AddTask and outside the try block. Only WebException is caught and logged; other
        // exceptions still leave through the finally block.
        var request = (FileWebRequest)WebRequest.CreateDefault(new Uri(url));
        request.Method = method;

        // AddTask and RemoveTask stay paired: RemoveTask runs whatever the read or the callback
        // throws.
        ProjectController.Instance.AddTask();

        try
        {
            using (WebResponse response = await request.GetResponseAsync())
            {
                using (MemoryStream content = new MemoryStream())
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        await responseStream.CopyToAsync(content);
                        callback(content.ToArray());
                    }
                }
            }
        }
        catch (WebException e)
        {
            Debug.Log(e.Status.ToString() + "\n" + e.Message);
        }
        finally
        {
            ProjectController.Instance.RemoveTask();
        }
    }

}
