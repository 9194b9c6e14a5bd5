// Stand-in for the Unity engine's Instantiate: copies objects as Unity's serialization would (engine not
// available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy with its components. Copied per field: value types and strings;
    /// Object references (pointing into the clone when they pointed into the original hierarchy);
    /// arrays and lists element-wise; [Serializable] classes deeply. UnityEvents are fresh and empty,
    /// delegates null. The game's fields count when public or [SerializeField] (and not
    /// [NonSerialized]); the engine stand-ins' own fields always count.
    /// </summary>
    internal static class Cloner
    {
        private const int k_MaxDepth = 10;

        public static Object Instantiate(Object i_Original, Pose i_Pose)
        {
            if (i_Original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            GameObject source = i_Original as GameObject ?? (i_Original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object copy = (Object)create(i_Original.GetType());
                copyFields(i_Original, copy, map, 0);
                copy.name = i_Original.name + "(Clone)";
                return copy;
            }

            GameObject clone;
            Engine.SuspendWake(1);
            try
            {
                clone = cloneTree(source, map);
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Key is Component original && !(original is Transform))
                    {
                        copyFields(original, pair.Value, map, 0);
                        if (original is Behaviour behaviour)
                        {
                            ((Behaviour)pair.Value).m_Enabled = behaviour.enabled;
                        }
                    }
                }

                clone.name = source.name + "(Clone)";
                Transform transform = clone.transform;
                transform.position = i_Pose != null ? i_Pose.Position : source.transform.position;
                transform.rotation = i_Pose != null ? i_Pose.Rotation : source.transform.rotation;
            }
            finally
            {
                Engine.SuspendWake(-1);
            }

            if (!Engine.IsWakeSuspended && !clone.m_IsAsset && clone.activeInHierarchy)
            {
                Engine.WakeTree(clone);
            }

            return (Object)map[i_Original];
        }

        /// <summary>New GameObjects and components mirroring i_Source's branch (fields copied later).</summary>
        private static GameObject cloneTree(GameObject i_Source, Dictionary<object, object> i_Map)
        {
            GameObject clone = new GameObject(i_Source.name);
            clone.m_ActiveSelf = i_Source.m_ActiveSelf;
            clone.tag = i_Source.tag;
            clone.layer = i_Source.layer;
            clone.isStatic = i_Source.isStatic;
            i_Map[i_Source] = clone;

            Transform source = i_Source.transform;
            Transform transform = clone.transform;
            if (source is RectTransform sourceRect)
            {
                RectTransform rect = Transform.MakeRect(clone);
                rect.sizeDelta = sourceRect.sizeDelta;
                transform = rect;
            }

            transform.localPosition = source.localPosition;
            transform.localRotation = source.localRotation;
            transform.localScale = source.localScale;
            i_Map[source] = transform;

            for (int i = 1; i < i_Source.m_Components.Count; i++)
            {
                Component original = i_Source.m_Components[i];
                Component component = (Component)create(original.GetType());
                component.m_GameObject = clone;
                clone.AddClonedComponent(component);
                i_Map[original] = component;
            }

            foreach (Transform child in source.m_Children)
            {
                GameObject childClone = cloneTree(child.m_GameObject, i_Map);
                Engine.RemoveRoot(childClone);
                childClone.m_Transform.m_Parent = transform;
                transform.m_Children.Add(childClone.m_Transform);
            }

            return clone;
        }

        private static object create(Type i_Type)
        {
            ConstructorInfo constructor = i_Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(i_Type);
        }

        private static bool isEngineType(Type i_Type)
        {
            return i_Type.Assembly == typeof(Object).Assembly;
        }

        /// <summary>Copies the serialized fields of i_Source into i_Target, from its own type down to the engine's bases.</summary>
        private static void copyFields(object i_Source, object i_Target, Dictionary<object, object> i_Map, int i_Depth)
        {
            for (Type type = i_Source.GetType(); type != null && type != typeof(object) && type != typeof(Object)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                bool isEngine = isEngineType(type);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool isSerialized = isEngine || field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!isSerialized || field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly)
                    {
                        continue;
                    }

                    if (tryCopy(field.FieldType, field.GetValue(i_Source), i_Map, i_Depth, out object copy))
                    {
                        field.SetValue(i_Target, copy);
                    }
                }
            }
        }

        /// <summary>The value a clone's field gets; false when Unity would not serialize it (the clone keeps its own).</summary>
        private static bool tryCopy(Type i_Type, object i_Value, Dictionary<object, object> i_Map, int i_Depth, out object o_Copy)
        {
            o_Copy = null;
            if (typeof(UnityEventBase).IsAssignableFrom(i_Type))
            {
                Type eventType = i_Value != null ? i_Value.GetType() : i_Type;
                o_Copy = eventType.IsAbstract ? null : create(eventType);
                return true;
            }

            if (typeof(Delegate).IsAssignableFrom(i_Type) || i_Value == null)
            {
                return true;
            }

            if (i_Value is Object reference)
            {
                o_Copy = i_Map.TryGetValue(reference, out object mapped) ? mapped : reference;
                return true;
            }

            // Every value type is copied whole here, unlike Unity, which serializes only
            // [Serializable] structs and does so field by field. So a struct field Unity would
            // leave at its default keeps the original's value in this stub. An Object reference
            // inside a struct also still points to the original rather than into the clone.
            if (i_Type.IsValueType || i_Value is string)
            {
                o_Copy = i_Value;
                return true;
            }

            if (i_Depth >= k_MaxDepth)
            {
                return false;
            }

            if (i_Value is Array array)
            {
                Type elementType = array.GetType().GetElementType();
                Array copy = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (tryCopy(elementType, array.GetValue(i), i_Map, i_Depth + 1, out object element))
                    {
                        copy.SetValue(element, i);
                    }
                }

                o_Copy = copy;
                return true;
            }

            Type valueType = i_Value.GetType();
            if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = valueType.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(valueType);
                foreach (object item in (IList)i_Value)
                {
                    copy.Add(tryCopy(elementType, item, i_Map, i_Depth + 1, out object element) ? element : null);
                }

                o_Copy = copy;
                return true;
            }

            if (valueType.IsDefined(typeof(SerializableAttribute), false))
            {
                o_Copy = create(valueType);
                copyFields(i_Value, o_Copy, i_Map, i_Depth + 1);
                return true;
            }

            return false;
        }
    }
}
