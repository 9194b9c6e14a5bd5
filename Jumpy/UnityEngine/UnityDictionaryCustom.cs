using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// A dictionary Unity can serialize: derived classes keep the pairs in a serialized list and
    /// supply KeyValuePairs and SetKeyValuePair over it.
    /// </summary>
    public abstract class UnityDictionaryCustom<K, V>
    {
        /// <summary>
        /// A copy of the pairs, or null while the derived list is unset. Setting it replaces the
        /// pairs.
        /// </summary>
        protected abstract List<UnityKeyValuePairCustom<K, V>> KeyValuePairs { get; set; }

        /// <summary>
        /// Adds, replaces or removes the pair of k. Precondition: the derived list is not null.
        /// </summary>
        protected abstract void SetKeyValuePair(K k, V v);

        /// <summary>
        /// Goes through SetKeyValuePair, after making the list when it is still null.
        /// </summary>
        public V this[K i_Key]
        {
            set
            {
                if (KeyValuePairs == null)
                {
                    KeyValuePairs = new List<UnityKeyValuePairCustom<K, V>>();
                }

                SetKeyValuePair(i_Key, value);
            }
        }

        /// <summary>
        /// Gets the value of the first pair with this key. False, with the default value, when
        /// there is none.
        /// </summary>
        public bool TryGetValue(K i_Key, out V o_Value)
        {
            List<UnityKeyValuePairCustom<K, V>> keyValuePairs = KeyValuePairs;
            if (keyValuePairs != null)
            {
                UnityKeyValuePairCustom<K, V> keyValuePair = keyValuePairs.Find(x => EqualityComparer<K>.Default.Equals(x.Key, i_Key));
                if (keyValuePair != null)
                {
                    o_Value = keyValuePair.Value;
                    return true;
                }
            }

            o_Value = default(V);
            return false;
        }
    }

    public class UnityNameValuePairCustom<V> : UnityKeyValuePairCustom<string,V>
    {
        public string name;

        public UnityNameValuePairCustom()
        {

        }

        public UnityNameValuePairCustom(string key, V value)
            : base(key, value)
        {

        }

        /// <summary>
        /// The key is held in the public name field, so it is serialized instead of the base
        /// auto-property.
        /// </summary>
        public override string Key
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }

    public class UnityKeyValuePairCustom<K, V>
    {
        public UnityKeyValuePairCustom()
        {
            // These assignments go through the virtual properties, so overriding subclasses
            // receive them in their own fields.
            Key = default(K);
            Value = default(V);
        }

        public UnityKeyValuePairCustom(K key, V value)
        {
            Key = key;
            Value = value;
        }

        public virtual K Key
        {
            get;
            set;
        }

        public virtual V Value
        {
            get;
            set;
        }
    }
}
