/*
 * Wraps a result of type T with a success or failure status, messages and an optional exception,
 * and gives it value equality. The exception constructor builds a ready-made failure, while the
 * parameterless one leaves Status at its default, Success, with an empty message list.
 */
using System;
using System.Collections.Generic;
namespace Lorvavan.Common.Api.Transport.Responses
{
    public enum ResponseStatus { Success, Failed };
    public class CommonResponse<T>
    {
        public Exception Exception { get; set; }
        public List<string> Messages { get; set; }
        public T Payload { get; set; }
        public ResponseStatus Status { get; set; }

        public CommonResponse()
        {
            Messages = new List<string>();
        }

        public CommonResponse(Exception ex)
        {
            Exception = ex;
            Messages = new List<string>() { "Unexpected response from server" };
            Status = ResponseStatus.Failed;
        }
        public override bool Equals(object obj)
        {
            // The type test also rejects null, so response below is never null.
            if (!(obj is CommonResponse<T>))
                return false;

            CommonResponse<T> response = obj as CommonResponse<T>;

            // Exception and List<string> keep reference equality, so responses holding equal but
            // separate message lists compare unequal.
            return System.Collections.Generic.EqualityComparer<Exception>.Default.Equals(Exception, response.Exception)
                && System.Collections.Generic.EqualityComparer<List<string>>.Default.Equals(Messages, response.Messages)
                && System.Collections.Generic.EqualityComparer<T>.Default.Equals(Payload, response.Payload)
                && System.Collections.Generic.EqualityComparer<ResponseStatus>.Default.Equals(Status, response.Status);
        }

        public override int GetHashCode()
        {
            // Hashes the same four members Equals compares, keeping equal responses' hashes equal;
            // overflow wraps in the default unchecked context.
            var hashCode = -1609481753;
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Exception>.Default.GetHashCode(Exception);
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<List<string>>.Default.GetHashCode(Messages);
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(Payload);
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<ResponseStatus>.Default.GetHashCode(Status);
            return hashCode;
        }
    }
}
