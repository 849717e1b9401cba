// Stand-in for Unity's editor and GUI, which these machines lack: drawing prints each label, field and button.
using System;
using System.Collections;
using N = System.Numerics;

namespace UnityEngine
{
	public record struct Rect(float x, float y, float width, float height);

	public record GUIContent(string text) { public static readonly GUIContent none = new(""); }

	public enum FocusType { Passive }

	public static class GUIUtility { public static int GetControlID(FocusType focus) => 0; }

	public static class GUI
	{
		public static N.Vector2? click;
		public static bool Button(Rect r, string text)
		{
			Console.WriteLine($"[{text}] {r}");
			// Answers by testing the static click point against the rect, where Unity reacts to
			// the current mouse event instead.
			return click is N.Vector2 c && c.X >= r.x && c.X < r.x + r.width && c.Y >= r.y && c.Y < r.y + r.height;
		}
	}
}

namespace UnityEditor
{
	using UnityEngine;

	public class CustomPropertyDrawer : Attribute { public CustomPropertyDrawer(Type type) { } }

	public abstract class PropertyDrawer
	{
		public abstract void OnGUI(Rect position, SerializedProperty property, GUIContent label);
		public abstract float GetPropertyHeight(SerializedProperty property, GUIContent label);
	}

	// A field or list element of a real object.
	public class SerializedProperty
	{
		public readonly string name;
		readonly Func<object> value;
		public SerializedProperty(string name, Func<object> value) { this.name = name; this.value = value; }
		IList list => (IList)value();
		public SerializedProperty FindPropertyRelative(string field) => new(field, () => { var o = value(); return o.GetType().GetField(field).GetValue(o); });
		public int arraySize => list.Count;
		public SerializedProperty GetArrayElementAtIndex(int i) => new("Element " + i, () => list[i]);
		public void InsertArrayElementAtIndex(int i) => list.Insert(i, Activator.CreateInstance(list.GetType().GetGenericArguments()[0]));
		public void DeleteArrayElementAtIndex(int i) => list.RemoveAt(i);
		public override string ToString() => value()?.ToString();
	}

	public static class EditorGUI
	{
		public static int indentLevel;
		public static GUIContent BeginProperty(Rect totalPosition, GUIContent label, SerializedProperty property) => label;
		public static void EndProperty() { }
		/// <summary>
		/// Returns the whole rect, where Unity returns only the part to the right of the label.
		/// </summary>
		public static Rect PrefixLabel(Rect position, int id, GUIContent label) { Console.WriteLine($"{label.text} {position}"); return position; }
		public static void PropertyField(Rect position, SerializedProperty property, GUIContent label) => Console.WriteLine($"  {property.name}: {property} {position}");
	}
}
