/*
 * Extension helpers for CommonResponse<T>: a success check, a way to join failure messages into
 * one string, and a conversion from an untyped CommonResponse<object> to a typed one. The
 * conversion copies Exception, Messages and Status as they are and changes only the payload. A
 * Json.NET JObject or JArray payload is deserialized, enums are parsed, and any other payload is
 * cast.
 */
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Lorvavan.Common.Api.Transport.Responses
{
    public static class CommonResponseExtensions
    {
        public static bool IsSuccess<T>(this CommonResponse<T> commonResponse)
        {
            return commonResponse.Status == ResponseStatus.Success;
        }

        public static string GetErrorMessages<T>(this CommonResponse<T> commonResponse)
        {
            // A null response and a successful one both give an empty string, so text comes back
            // only for a non-success response.
            if (commonResponse == null) return string.Empty;

            if (commonResponse.Status == ResponseStatus.Success) return string.Empty;

            var msg = string.Empty;

            // A null or empty Messages also gives an empty string; for example, messages "a" and
            // "b" join to "a\nb".
            if (commonResponse.Messages != null && commonResponse.Messages.Any())
                msg = string.Join("\n", commonResponse.Messages);

            return msg;
        }

        /// <summary>
        /// This is the fallback used when there is no response to convert. Its Status is Failed,
        /// its payload is default(T), and it carries one generic message.
        /// </summary>
        private static CommonResponse<T> GetDefaultFailureCommonResponse<T>()
        {
            // Messages = { ... } is a collection initializer, so it calls Add on the collection
            // that the CommonResponse constructor already holds instead of assigning a new one.
            var newCommonResponse = new CommonResponse<T>()
            {
                Exception = null,
                Messages = { "Unexpected response from server" },
                Payload = default(T),
                Status = ResponseStatus.Failed
            };

            return newCommonResponse;
        }

        public static CommonResponse<T> ConvertFromObject<T>(this CommonResponse<object> objectResponse)
        {
            // A null input becomes the generic failure response rather than a converted one.
            if (objectResponse == null) return GetDefaultFailureCommonResponse<T>();

            T payload = default(T);

            if (objectResponse.Payload is JObject)
            {
                var jObj = objectResponse.Payload as JObject;
                payload = jObj.ToObject<T>();
            }
            else if (objectResponse.Payload is JArray)
            {
                var jObj = objectResponse.Payload as JArray;
                payload = jObj.ToObject<T>();
            }
            else if (typeof(T).IsEnum)
            {
                if(objectResponse.Payload == null)
                    payload = (T)System.Enum.ToObject(typeof(T), 0);
                else
                    payload = (T)System.Enum.Parse(typeof(T), objectResponse.Payload.ToString(), ignoreCase: true);
            }
            else if(objectResponse.Payload != null)
                payload = (T)objectResponse.Payload;

            var newCommonResponse = new CommonResponse<T>()
            {
                Exception = objectResponse.Exception,
                Messages = objectResponse.Messages,
                Payload = payload,
                Status = objectResponse.Status
            };

            return newCommonResponse;
        }
    }
}
