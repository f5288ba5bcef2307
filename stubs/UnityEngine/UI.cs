// Stands in for the Unity engine: the UI components the scripts use (record-only text, images, toggles).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, LowerCenter }
	public enum FontStyle { Normal, Italic }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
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
	}

	public class Text : Graphic
	{
		public string text = "";
		public FontStyle fontStyle;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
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

	public class Toggle : UIBehaviour
	{
		public bool isOn = true;
	}
}
