using UnityEngine;
using UnityEditor;
using DigitalOpus.MB.Core;

//menu items are declared here. This should be the only place with menu item declarations
public class MB2_MenuItems  {

	/// <summary>
	/// %e binds Ctrl+E (Cmd+E on macOS). It always opens the Splash scene, then enters play mode.
	/// </summary>
	[MenuItem("Edit/Play on current %e")]
	public static void MyMenuItem()
	{
			UnityEditor.EditorApplication.OpenScene("Assets/Scenes/Splash.unity");
			UnityEditor.EditorApplication.isPlaying = true;
	}
}
