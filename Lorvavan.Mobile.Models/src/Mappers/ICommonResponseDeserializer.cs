/*
 * Contract for turning a JSON string into a CommonResponse that wraps either a single T or a
 * collection of T. There is one method per collection type the caller needs.
 */
using System.Collections.Generic;
using Lorvavan.Common.Api.Transport.Responses;
using Newtonsoft.Json;
using Lorvavan.Common.Mobile.Models.ApiResponses;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface ICommonResponseDeserializer<T>
    {
        CommonResponse<T> Deserialize(string json);
        CommonResponse<IEnumerable<T>> DeserializeAsIEnumerable(string json);
        CommonResponse<IList<T>> DeserializeAsIList(string json);
        CommonResponse<List<T>> DeserializeAsList(string json);
    }
}
