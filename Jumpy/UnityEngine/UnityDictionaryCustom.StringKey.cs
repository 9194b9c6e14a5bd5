/*
 * Base for custom dictionaries with string keys, fixing the key type.
 */
namespace UnityEngine
{
    public abstract class UnityDictionaryCustom<V> : UnityDictionaryCustom<string, V>
    { }
}
