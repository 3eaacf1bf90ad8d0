/*
 * Dictionary keyed on a pair of values. Each two-key member wraps the keys into a KeyValuePair and
 * forwards to the base Dictionary, whose hashing and equality decide every lookup.
 */
using System.Collections.Generic;

namespace CommonUtilities
{
  class DoubleKeyDictionary<TKey1, TKey2, TValue> : Dictionary<KeyValuePair<TKey1, TKey2>, TValue>
  {
    public TValue this[TKey1 key1, TKey2 key2]
    {
      // Throws KeyNotFoundException when the pair is absent; TryGetValue is the non-throwing form.
      get { return base[new KeyValuePair<TKey1, TKey2>(key1, key2)]; }
      set { base[new KeyValuePair<TKey1, TKey2>(key1, key2)] = value; }
    }

    public new int Count
    {
      get { return base.Count; }
    }

    public void Add(TKey1 key1, TKey2 key2, TValue value)
    {
      Add(new KeyValuePair<TKey1, TKey2>(key1, key2), value);
    }

    /// <summary>
    /// Inserts when the pair is absent and otherwise overwrites through the indexer, so a duplicate
    /// pair replaces the value instead of throwing as Add does.
    /// </summary>
    public void AddOrReplace(TKey1 key1, TKey2 key2, TValue value)
    {
      if (!ContainsKey(key1, key2))
      {
        Add(key1, key2, value);
      }
      else
      {
        this[key1, key2] = value;
      }
    }

    public new void Remove(TKey1 key1, TKey2 key2)
    {
      Remove(new KeyValuePair<TKey1, TKey2>(key1, key2));
    }

    public bool ContainsKey(TKey1 key1, TKey2 key2)
    {
      return ContainsKey(new KeyValuePair<TKey1, TKey2>(key1, key2));
    }

    public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
    {
      return TryGetValue(new KeyValuePair<TKey1, TKey2>(key1, key2), out value);
    }
  }
}
