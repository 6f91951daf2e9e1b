using UnityEngine;

/// <summary>
/// Holds the GUISkin that dialogs are drawn with; com is the one shared instance, there before the
/// first dialog opens.
/// </summary>
public class DialogOnGUI {

	public static DialogOnGUI com = new DialogOnGUI();

	public GUISkin skin;
}
