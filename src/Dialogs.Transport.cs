// The transport: POSTs a request record to ServiceAddress and inflates the answer with InflateHelper.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;

internal static partial class Dialogs
{
    /// <summary>
    /// One client for every send; a connect gives up after 5 s, a whole exchange after 30 s.
    /// </summary>
    private static readonly HttpClient transportClient = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(5) })
    {
        Timeout = TimeSpan.FromSeconds(30)
    };

    /// <summary>
    /// Sends the serialized record and puts the inflated answer in response. An empty answer body
    /// gives an empty response. On any failure (no server, non-200, bad data) it returns false and
    /// leaves response as it was.
    /// </summary>
    public static bool SendRequest(byte[] request, ref byte[] response)
    {
        try
        {
            using (HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, ServiceAddress))
            {
                message.Content = new ByteArrayContent(request ?? new byte[0]);
                message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                using (HttpResponseMessage answer = transportClient.Send(message))
                {
                    if (answer.StatusCode != HttpStatusCode.OK)
                    {
                        return Failed(answer.ReasonPhrase);
                    }
                    MemoryStream body = new MemoryStream();
                    answer.Content.ReadAsStream().CopyTo(body);
                    body.Position = 0;
                    MemoryStream plain = new MemoryStream();
                    if (body.Length > 0)
                    {
                        InflateHelper.CopyStream(body, plain);
                    }
                    response = plain.ToArray();
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            return Failed(e.Message);
        }
    }

    /// <summary>
    /// A failed send is counted, with its reason, for the diagnostics record.
    /// </summary>
    private static bool Failed(string message)
    {
        Interlocked.Increment(ref AppState.errorCount);
        AppState.lastMessage = message;
        return false;
    }
}
