/*
 * Factory helpers the scene builders use to create named objects. Node makes a GameObject, parents
 * it when a parent is given and sets its active state. Add, Label, Picture, Button, Field and
 * Animator each build on an earlier helper and add one component with a starting value. Set writes
 * a field by name through reflection, including non-public instance fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static class Ui
    {
        public static GameObject Node(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                // A null parent leaves the object at the scene root.
                go.transform.parent = parent;
            }
            // An inactive node also keeps every child added under it later inactive in the
            // hierarchy.
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component, new()
        {
            return Node(name, parent).AddComponent<T>();
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static Image Picture(string name, Transform parent, string sprite)
        {
            Image image = Add<Image>(name, parent);
            image.sprite = new Sprite(sprite);
            return image;
        }

        public static Button Button(string name, Transform parent, UnityAction onClick = null)
        {
            // The sprite name equals the button name, which FunTargetScene.SpriteOf relies on.
            Button button = Picture(name, parent, name).gameObject.AddComponent<Button>();
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        public static InputField Field(string name, Transform parent, UnityAction onSelect = null)
        {
            InputField field = Add<InputField>(name, parent);
            if (onSelect != null)
            {
                field.onSelect.AddListener(onSelect);
            }
            return field;
        }

        public static Animator Animator(string name, Transform parent, bool enabled = false)
        {
            Animator animator = Add<Animator>(name, parent);
            // Animators are disabled unless the caller asks otherwise.
            animator.enabled = enabled;
            return animator;
        }

        public static void Set(object target, string field, object value)
        {
            // GetField returns null when the target's type has no such instance field, and
            // SetValue then throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
