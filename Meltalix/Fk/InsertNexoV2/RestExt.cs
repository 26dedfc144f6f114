using Fk.InsertNexo.ApiItems;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace Fk.InsertNexoV2
{
    /// <summary>
    /// Calls of the local nexo API service: the body goes as JSON, the reply comes back as T.
    /// </summary>
    public static class RestExt
    {
        /// <summary>
        /// Sends the request to path and reads the reply as T (a string reply as it came). A
        /// failed call throws with the service's NexoError text, or with the transport error.
        /// timeout is in milliseconds; 0 keeps the client's own.
        /// </summary>
        public static T GetRestResponse<T>(this InsertNexoV2Class nexo, string path, Method method = Method.Get, object body = null, int timeout = 0, JsonSerializerSettings settings = null)
        {
            var request = new RestRequest(path, method);
            if (timeout > 0)
                request.Timeout = TimeSpan.FromMilliseconds(timeout);
            if (body != null)
                request.AddStringBody(JsonConvert.SerializeObject(body, settings), DataFormat.Json);

            var response = nexo.Client.Execute(request);
            if (!response.IsSuccessful)
            {
                NexoError error = null;
                try
                {
                    error = JsonConvert.DeserializeObject<NexoError>(response.Content ?? string.Empty);
                }
                catch (JsonException)
                {
                }
                var message = error?.Error ?? response.ErrorMessage ?? response.Content;
                throw new Exception(string.IsNullOrEmpty(message) ? $"{path}: {(int)response.StatusCode} {response.StatusDescription}" : message, response.ErrorException);
            }

            if (typeof(T) == typeof(string))
                return (T)(object)response.Content;
            return JsonConvert.DeserializeObject<T>(response.Content ?? string.Empty, settings);
        }
    }
}
