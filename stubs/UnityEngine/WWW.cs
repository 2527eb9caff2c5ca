// Stand-in for Unity's WWW: a form post through HttpClient, so the standard HTTP_PROXY setting points it
// at a server on this machine; leaves out GET, headers, the response's text, bytes and assets, and progress.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> _request;

        public WWW(string url, WWWForm form)
        {
            _request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public bool isDone => _request.IsCompleted;

        /// <summary>Null while running and on success; the failure or the HTTP status otherwise.</summary>
        public string error => !_request.IsCompleted ? null
            : !_request.IsCompletedSuccessfully ? _request.Exception?.GetBaseException().Message ?? "request cancelled"
            : _request.Result.IsSuccessStatusCode ? null
            : (int)_request.Result.StatusCode + " " + _request.Result.ReasonPhrase;
    }
}
