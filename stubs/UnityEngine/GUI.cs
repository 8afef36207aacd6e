// Stand-in for Unity 3's GUI: GUIElement/GUITexture/GUIText as plain state; GUI/GUILayout draw nothing,
// Button returns true for the label the host clicked (Engine.ClickLabel), TextField returns Engine.typedText when set;
// the strings of buttons and labels drawn in the last OnGUI pass are kept in Engine.drawn for the host's screen.
namespace UnityEngine
{
	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static bool Button(Rect position, string text) { Engine.drawn.Add("button " + text); return text != null && text == Engine.clickActive; }
		public static string TextField(Rect position, string text, int maxLength) { return Engine.typedText ?? text; }
		// While the left mouse button (the host's Mouse0) is held over the bar, the value follows the mouse's x across it
		// (GUI y runs down from the top of the screen, Input.mousePosition's y up from the bottom).
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
		{
			float x = Engine.mousePosition.x - position.left, y = Screen.height - Engine.mousePosition.y - position.top;
			if (!Engine.held.Contains("Mouse0") || x < 0 || x > position.width || y < 0 || y > position.height) return value;
			return leftValue + x / position.width * (rightValue - leftValue);
		}
		public static void Label(Rect position, string text) { Engine.drawn.Add("label " + text); }
		public static void Label(Rect position, Texture image) { }
		public static void Label(Rect position, Texture image, GUIStyle style) { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption { value = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { value = height }; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
	}
}
