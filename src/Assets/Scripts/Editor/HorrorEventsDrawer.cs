/*
 * Draws a HorrorEventTrigger's list of horror events in the inspector. Each event gets one row
 * with its effect, target and vector fields and a remove button, and an Add button follows the
 * last row. OnGUI lays the rows out top to bottom inside the given rect. GetPropertyHeight must
 * reserve room for the same number of rows, so the two methods have to change together.
 */
using UnityEngine;
using UnityEditor;

[CustomPropertyDrawer(typeof(HorrorEventTrigger.HorrorEvents))]
public class HorrorEventsDrawer : PropertyDrawer {

	/// <summary>
	/// Row height and the gap below each row; both methods use these, which keeps the drawn layout
	/// and the reserved height in step.
	/// </summary>
	private const float k_LineHeight = 18;
	private const float k_Spacing = 5;

	// Draw HorrorEvents in the inspector.
	public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
	{
		// Prefix label
		EditorGUI.BeginProperty(position, label, property);
		float x = position.x;
		float y = position.y;
		float w = position.width;
		EditorGUI.PrefixLabel(position, GUIUtility.GetControlID(FocusType.Passive), label);

		// Don't indent child fields
		var indent = EditorGUI.indentLevel;
		EditorGUI.indentLevel = 0;
		
		// Calculate rects
		
		var groupProp = property.FindPropertyRelative("horrorEvents");
		if (groupProp.arraySize > 0)
		{
			// The columns take 20%, 20%, 50% and 10% of the width, which adds up to the full
			// width; a 400-pixel width gives 80, 80, 200 and 40 pixels.
			var effectWidth = 0.2f * w; var targetWidth = 0.2f * w; var vectorWidth = 0.5f * w; var buttonWidth = 0.1f * w;
			for (int i = 0; i < groupProp.arraySize; i++)
			{
				// Moving down before drawing leaves the first line for the prefix label, so row i
				// sits (i+1)*23 pixels below the top.
				y += k_LineHeight + k_Spacing;
				var element = groupProp.GetArrayElementAtIndex(i);
				float controlX = x;
				var effectRowRect = new Rect(controlX, y, effectWidth, k_LineHeight);
				controlX += effectWidth;
				var targetRowRect = new Rect(controlX, y, targetWidth, k_LineHeight);
				controlX += targetWidth;
				var vectorRowRect = new Rect(controlX, y, vectorWidth, k_LineHeight);
				controlX += vectorWidth;
				var buttonRowRect = new Rect(controlX, y, buttonWidth, k_LineHeight);
				EditorGUI.PropertyField(effectRowRect, element.FindPropertyRelative("horrorEffect"), GUIContent.none);
				EditorGUI.PropertyField(targetRowRect, element.FindPropertyRelative("target"), GUIContent.none);
				EditorGUI.PropertyField(vectorRowRect, element.FindPropertyRelative("vector"), GUIContent.none);
				
				
				if (GUI.Button(buttonRowRect, "-"))
				{
					groupProp.DeleteArrayElementAtIndex(i);
					// Stopping here avoids reading elements whose indices shifted after the
					// removal, so the remaining rows are not drawn in this pass.
					break;
				} 
			}
		}

		y += k_LineHeight + k_Spacing;
		// The Add button is 60 pixels wide and starts 120 pixels left of the right edge.
		var addButtonRect = new Rect((x + w - 120), y, 60, k_LineHeight);
		if (GUI.Button(addButtonRect, "Add"))
		{
			groupProp.InsertArrayElementAtIndex(groupProp.arraySize);
		}
		
		// Set indent back to what it was
		EditorGUI.indentLevel = indent;

		EditorGUI.EndProperty();
	}


	public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
	{
		// Set the height depending on how many events have been added.
		var groupProp = property.FindPropertyRelative("horrorEvents");
		
		var height = k_LineHeight + k_Spacing;
		// Reserves 40 pixels, plus one 23-pixel line per event, plus one more line for the Add
		// row; three events give 40 + 69 + 23 = 132.
		return 40 + groupProp.arraySize * height + height;
	}


}
