// Stand-in for the Unity engine: UnityWebRequest, sending a multipart POST through HttpClient. The
// request runs when it is sent; the returned operation is already done.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's Result also has DataProcessingError, which this stub lacks.
        /// </summary>
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private readonly string url;
        private readonly List<IMultipartFormSection> form;

        private UnityWebRequest(string url, List<IMultipartFormSection> form)
        {
            this.url = url;
            this.form = form;
        }

        public Result result { get; private set; } = Result.InProgress;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            return new UnityWebRequest(uri, multipartFormSections);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            using (HttpClient client = new HttpClient())
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                foreach (IMultipartFormSection section in form)
                {
                    // Only the name and bytes of a section are sent, while Unity's sections also
                    // carry a file name and content type.
                    content.Add(new ByteArrayContent(section.sectionData), section.sectionName);
                }
                try
                {
                    HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult();
                    downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (HttpRequestException e)
                {
                    result = Result.ConnectionError;
                    error = e.Message;
                }
            }
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>
        /// Does nothing here, while Unity's Dispose frees the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
