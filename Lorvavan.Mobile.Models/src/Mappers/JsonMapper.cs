/*
 * Wraps Newtonsoft.Json for one type T, with a single settings instance used for every read and
 * write. Null objects serialize to an empty string, and null or empty text deserializes to
 * default, so that case round-trips.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lorvavan.Mobile.Models.Mappers
{
	public class JsonMapper<T> : IJsonMapper<T>
	{
		private readonly JsonSerializerSettings jsonSerializerSettings;

		public JsonMapper()
		{
			// With DateTimeZoneHandling.Utc, Json.NET treats DateTime values as UTC and converts
			// local times, both when writing and when reading.
			jsonSerializerSettings = new JsonSerializerSettings
			{
				DateTimeZoneHandling = DateTimeZoneHandling.Utc
			};
		}

		public T Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json))
				return default;

			return JsonConvert.DeserializeObject<T>(json, jsonSerializerSettings);
		}

		/// <summary>
		/// Expects the text to be a JSON array whose items deserialize as T.
		/// </summary>
		public IEnumerable<T> DeserializeCollection(string json)
		{
			if (string.IsNullOrEmpty(json))
				return null;

			return JsonConvert.DeserializeObject<IEnumerable<T>>(json, jsonSerializerSettings);
		}

		public string Serialize(T obj)
		{
			if (obj == null)
				return string.Empty;

			return JsonConvert.SerializeObject(obj, jsonSerializerSettings);
		}

		public string SerializeCollection(IEnumerable<T> collection)
		{
			if (collection == null)
				return string.Empty;

			return JsonConvert.SerializeObject(collection, jsonSerializerSettings);
		}
	}
}
