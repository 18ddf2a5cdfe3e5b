// Stand-in for Unity's immediate-mode GUI (UnityEngine), not Unity itself. Nothing is drawn: each
// control of a pass gets a number and a line in Controls, and the host queues a press or a value for
// one control of the next pass. Layout calls only keep their place.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUI
	{
		public static GUISkin skin;
		public static bool enabled;
		public static Color color;
		public static Color contentColor;
		public static Matrix4x4 matrix;
		// The controls of the last pass, one line each: number, kind, text and value.
		public static List<string> Controls = new List<string>();
		private static GUISkin s_defaultSkin = ScriptableObject.CreateInstance<GUISkin>();
		private static List<string> s_drawing = new List<string>();
		private static int s_pressNumber = -1;
		private static string s_pressText;
		private static int s_valueNumber = -1;
		private static string s_value;

		// The host's press for the next pass: control N, or the first button or toggle with a text.
		public static void Press(int number)
		{
			s_pressNumber = number;
		}

		public static void Press(string text)
		{
			s_pressText = text;
		}

		public static void SetValue(int number, string value)
		{
			s_valueNumber = number;
			s_value = value;
		}

		internal static void BeginPass()
		{
			s_drawing = new List<string>();
		}

		internal static void EndPass()
		{
			Controls = s_drawing;
			s_pressNumber = s_valueNumber = -1;
			s_pressText = null;
		}

		internal static void ResetState()
		{
			skin = s_defaultSkin;
			enabled = true;
			color = contentColor = Color.white;
		}

		// Numbers a control; true when the host pressed it. Nothing is pressed while disabled.
		internal static bool Draw(string kind, string text, object value, bool pressable)
		{
			int number = s_drawing.Count;
			string line = number + " " + kind + " \"" + text.Replace("\n", "\\n") + "\"";
			if(value != null)
			{
				line += " = " + value;
			}
			if(!enabled)
			{
				line += " (disabled)";
			}
			if(!color.Equals(Color.white))
			{
				line += " " + color;
			}
			s_drawing.Add(line);
			bool pressed = enabled && pressable && (s_pressNumber == number || s_pressText == text);
			if(pressed)
			{
				s_pressNumber = -1;
				s_pressText = null;
			}
			return pressed;
		}

		// The value that the host set for the control drawn last, or null.
		internal static string NewValue()
		{
			if(!enabled || s_valueNumber != s_drawing.Count - 1)
			{
				return null;
			}
			s_valueNumber = -1;
			return s_value;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("Label", text, null, false);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Draw("Button", text, null, true);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("Label", text, null, false);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Draw("Label", text, null, false);
		}

		public static void Label(Texture image, params GUILayoutOption[] options)
		{
			GUI.Draw("Image", image.name, null, false);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Draw("Button", text, null, true);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Draw("Button", text, null, true);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			if(GUI.Draw("Toggle", text, value, true))
			{
				return !value;
			}
			string newValue = GUI.NewValue();
			return newValue == null ? value : bool.Parse(newValue);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("TextField", text, null, false);
			return GUI.NewValue() ?? text;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			GUI.Draw("Slider", string.Empty, value, false);
			string newValue = GUI.NewValue();
			return newValue == null ? value : System.Math.Max(leftValue, System.Math.Min(rightValue, float.Parse(newValue, CultureInfo.InvariantCulture)));
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void BeginArea(Rect screenRect, GUIStyle style)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static void Space(float pixels)
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption MinWidth(float minWidth)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption MaxWidth(float maxWidth)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}

	public class GUILayoutOption
	{
	}

	public class GUILayoutUtility
	{
		public static Rect GetLastRect()
		{
			// This stub always gives an empty rectangle. Unity gives the rectangle of the last
			// layout control.
			return new Rect();
		}
	}

	public class GUIContent
	{
	}

	public class RectOffset
	{
		public int left;
		public int right;
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperRight,
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle();
		public RectOffset padding = new RectOffset();
		public TextAnchor alignment;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			padding = other.padding;
			alignment = other.alignment;
		}

		public Vector2 CalcSize(GUIContent content)
		{
			// This stub always gives zero. Unity measures the content in this style.
			return Vector2.zero;
		}

		// A style named by text is the current skin's style of that name.
		public static implicit operator GUIStyle(string styleName)
		{
			return GUI.skin.GetStyle(styleName);
		}
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		private Dictionary<string, GUIStyle> m_styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			// In this stub an unknown name makes a new empty style. Unity's GetStyle logs a
			// warning and returns its error style.
			if(!m_styles.ContainsKey(styleName))
			{
				m_styles[styleName] = new GUIStyle();
			}
			return m_styles[styleName];
		}
	}
}
