using System.Collections;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Collections
{
	/// <summary>
	/// <para><b>Read only entity collection.</b></para>
	/// <para>Contains a dictionary of entities defined by a key.</para>
	/// </summary>
	/// <typeparam name="TKey">Key type.</typeparam>
	/// <typeparam name="TValue">Entity type (value).</typeparam>
	public abstract class ReadOnlyEntityCollection<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
	{
		/// <summary>
		/// <para><b>Entities sorted by key.</b></para>
		/// </summary>
		protected readonly Dictionary<TKey, TValue> entities;

		/// <summary>
		/// <para><b>Gets the <see cref="ReadOnlyEntityCollection{TKey, TValue}"/> entity with the specified key.</b></para>
		/// </summary>
		/// <param name="key">Key.</param>
		public TValue this[TKey key] => entities[key];

		/// <summary>
		/// <para><b>Keys.</b></para>
		/// </summary>
		public ICollection<TKey> Keys => entities.Keys;

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// </summary>
		protected ReadOnlyEntityCollection()
			: this(new Dictionary<TKey, TValue>())
		{	
		}

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// <para>Initializes the read only entity collection with the passed entities.</para>
		/// </summary>
		/// <param name="entities">Entities.</param>
		protected ReadOnlyEntityCollection(IDictionary<TKey, TValue> entities)
		{
			// The given dictionary is copied, so later changes by the caller do not show here. A
			// null argument throws, and the copy uses the default key comparer.
			this.entities = new Dictionary<TKey, TValue>(entities);
		}

		/// <summary>
		/// <para><b>Gets the enumerator.</b></para>
		/// </summary>
		/// <returns>The enumerator.</returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Order is the dictionary's enumeration order, which is not defined as sorted by key.
			foreach (var kvp in entities)
				yield return kvp;
		}

		/// <summary>
		/// <para><b>Gets the enumerator.</b></para>
		/// </summary>
		/// <returns>The enumerator.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
