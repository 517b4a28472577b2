/*
 * Deserializes JSON text into CommonResponse envelopes whose payload is either a single T or a
 * collection of T. Each call builds a new JsonMapper for the exact envelope type, and null or
 * empty text gives null.
 */
using System.Collections.Generic;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.Models.Mappers
{
	public class CommonResponseDeserializer<T> : ICommonResponseDeserializer<T>
	{
		public CommonResponse<T> Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json))
				return null;

			var mapper = new JsonMapper<CommonResponse<T>>();

			return mapper.Deserialize(json);
		}

		/// <summary>
		/// The three collection methods differ only in the payload type they pass to
		/// DeserializeCollection.
		/// </summary>
		public CommonResponse<IEnumerable<T>> DeserializeAsIEnumerable(string json)
		{
			return DeserializeCollection<IEnumerable<T>>(json);
		}

		public CommonResponse<IList<T>> DeserializeAsIList(string json)
		{
			return DeserializeCollection<IList<T>>(json);
		}

		public CommonResponse<List<T>> DeserializeAsList(string json)
		{
			return DeserializeCollection<List<T>>(json);
		}

		private CommonResponse<TCollection> DeserializeCollection<TCollection>(string json)
		{
			if (string.IsNullOrEmpty(json))
				return null;

			var mapper = new JsonMapper<CommonResponse<TCollection>>();

			return mapper.Deserialize(json);
		}
	}
}
