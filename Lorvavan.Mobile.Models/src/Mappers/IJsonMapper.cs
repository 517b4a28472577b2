/*
 * Contract for converting T to and from JSON text, both for single objects and for collections.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface IJsonMapper<T>
    {
        T Deserialize(string json);

        IEnumerable<T> DeserializeCollection(string json);

        string Serialize(T obj);

        string SerializeCollection(IEnumerable<T> collection);
    }
}
