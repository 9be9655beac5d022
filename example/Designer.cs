using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What the editor does for a designer: objects made under a parent, serialized fields set as the
/// serializer would (private ones too), blank placeholder art, and placeholders for the UI fields
/// that nobody wired by hand.
/// </summary>
public static class Designer
{
    const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// A new object under the parent (null: a root), at the parent's origin, with the components.
    /// </summary>
    public static GameObject Child(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// A new object under the parent holding a T, placed at the local position.
    /// </summary>
    public static T Add<T>(Transform parent, string name, Vector3 localPosition = default) where T : Component
    {
        GameObject go = Child(parent, name);
        go.transform.localPosition = localPosition;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// A Text holding a fixed label, as a designer types it in the scene.
    /// </summary>
    public static Text Label(Transform parent, string name, string text)
    {
        Text label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button as the editor's menu makes one: an Image as its target graphic and a Text child.
    /// </summary>
    public static GUI_Button Button(Transform parent, string name, string label = null)
    {
        Image image = Add<Image>(parent, name);
        GUI_Button button = image.gameObject.AddComponent<GUI_Button>();
        button.targetGraphic = image;
        Label(image.transform, "Text", label ?? name);
        return button;
    }

    /// <summary>
    /// A screen-space canvas of 1920x1080.
    /// </summary>
    public static Transform Canvas()
    {
        Canvas canvas = Add<Canvas>(null, "Canvas");
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        return canvas.transform;
    }

    /// <summary>
    /// The audio manager that each scene holds, with its sound and music sources and the music.
    /// </summary>
    public static void AudioManager()
    {
        Cyvotor_AudioManager manager = Wire(Add<Cyvotor_AudioManager>(null, "AudioManager"));
        manager.musicSource.clip = Blank<AudioClip>("music");
    }

    /// <summary>
    /// A tween runtime with one tween, as set up in the inspector.
    /// </summary>
    public static Cyvotor_TweenRuntime Tween(GameObject go, Cyvotor_TweenRuntime.TweenType type, Vector3 from, Vector3 to)
    {
        Cyvotor_TweenRuntime tween = go.AddComponent<Cyvotor_TweenRuntime>();
        tween.tweens.Add(new Cyvotor_TweenRuntime.Tween { type = type, from = from, to = to });
        return tween;
    }

    /// <summary>
    /// A blank asset of art (Sprite, AudioClip, Material...) named after what it stands for.
    /// </summary>
    public static T Blank<T>(string name) where T : Object
    {
        return (T)Blank(typeof(T), name);
    }

    static Object Blank(Type type, string name)
    {
        Object asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// Sets a serialized field (private ones included) by name, as the serializer does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        FieldInfo info = null;
        for (Type type = target.GetType(); info == null && type != null; type = type.BaseType)
        {
            info = type.GetField(field, Declared);
        }
        if (info == null)
        {
            throw new MissingFieldException(target.GetType().Name, field);
        }
        info.SetValue(target, value);
    }

    /// <summary>
    /// Does what loading a scene or prefab does to a component: every serialized string, list,
    /// array or [Serializable] value left null gets an empty one (the serializer never leaves
    /// them null). References to objects are left as they are.
    /// </summary>
    public static T Serialize<T>(T component) where T : Component
    {
        Complete(component, component.transform, null, false, 3);
        return component;
    }

    /// <summary>
    /// Serialize, then gives every serialized reference of the component that is still empty a
    /// placeholder: a child of the field's name holding what the field needs (filled the same way
    /// one level down), three of them for an array, or a blank asset for art.
    /// </summary>
    public static T Wire<T>(T component) where T : Component
    {
        Complete(component, component.transform, null, true, 2);
        return component;
    }

    static void Complete(object target, Transform owner, string prefix, bool placeholders, int depth)
    {
        for (Type type = target.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(Declared))
            {
                if (!IsSerialized(field))
                {
                    continue;
                }
                Type fieldType = field.FieldType;
                object value = field.GetValue(target);
                string name = prefix ?? field.Name;
                // Inside a [Serializable] value only art is made, named after the field holding it.
                Transform parent = prefix == null ? owner : null;
                if (typeof(Object).IsAssignableFrom(fieldType))
                {
                    if (placeholders && value as Object == null)
                    {
                        field.SetValue(target, Placeholder(fieldType, name, parent, depth));
                    }
                }
                else if (fieldType.IsArray && typeof(Object).IsAssignableFrom(fieldType.GetElementType()))
                {
                    Array array = (Array)value;
                    if (array == null || (placeholders && array.Length == 0))
                    {
                        array = Array.CreateInstance(fieldType.GetElementType(), placeholders ? 3 : 0);
                        for (int i = 0; i < array.Length; i++)
                        {
                            array.SetValue(Placeholder(fieldType.GetElementType(), name + (i + 1), parent, depth), i);
                        }
                        field.SetValue(target, array);
                    }
                }
                else if (value == null && (fieldType == typeof(string) || fieldType.IsArray || typeof(IList).IsAssignableFrom(fieldType)))
                {
                    field.SetValue(target, fieldType == typeof(string) ? ""
                        : fieldType.IsArray ? Array.CreateInstance(fieldType.GetElementType(), 0) : Activator.CreateInstance(fieldType));
                }
                else if (IsSerializableClass(fieldType) && depth > 0)
                {
                    if (value == null)
                    {
                        value = Activator.CreateInstance(fieldType);
                        field.SetValue(target, value);
                    }
                    Complete(value, owner, name, placeholders, depth - 1);
                }
            }
        }
    }

    static bool IsSerialized(FieldInfo field)
    {
        if (field.IsStatic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
        {
            return false;
        }
        return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
    }

    static bool IsSerializableClass(Type type)
    {
        return type.IsClass && !typeof(Object).IsAssignableFrom(type) && type != typeof(string)
            && (type.IsDefined(typeof(SerializableAttribute), false) || typeof(UnityEventBase).IsAssignableFrom(type));
    }

    /// <summary>
    /// Art is a blank asset; an object, transform or component is a child of the owner (none when
    /// there is no owner, inside a value); data assets (levels, managers) stay empty.
    /// </summary>
    static Object Placeholder(Type type, string name, Transform owner, int depth)
    {
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material))
        {
            return Blank(type, name);
        }
        if (owner == null || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
        {
            return null;
        }
        if (type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type))
        {
            GameObject go = Child(owner, name);
            return type == typeof(GameObject) ? go : go.transform;
        }
        if (typeof(Button).IsAssignableFrom(type))
        {
            return Button(owner, name);
        }
        Component component = Child(owner, name, type == typeof(Graphic) ? typeof(Image) : type).GetComponent(type);
        if (depth > 0)
        {
            Complete(component, component.transform, null, true, depth - 1);
        }
        return component;
    }
}
