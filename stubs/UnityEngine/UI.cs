// Stands in for the Unity engine: the UI components the scripts use (record-only text, images, toggles).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}
}

namespace UnityEngine.UI
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	// Unity's UI calls ModifyVertices with the vertices of the graphic on the same object when it rebuilds it.
	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Toggle : Selectable
	{
		public Graphic graphic;
		public bool isOn = true;
	}
}
