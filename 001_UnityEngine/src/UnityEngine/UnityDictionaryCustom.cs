using UnityEngine;

namespace UnityEngine
{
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
