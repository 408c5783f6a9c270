// Stand-in for the UI/sprite package (EZ GUI / SpriteManager 2) the scripts use: plain widgets that keep
// their state for the scripts and the host to read. Nothing is drawn; the host sends button messages.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";

	public string Text { get { return text; } set { text = value; } }
}

public class PackedSprite : MonoBehaviour
{
	public int defaultAnim;
	/// <summary>The animation played last, -1 before any.</summary>
	public int playing = -1;
	public bool deleted;

	public void PlayAnim(int index) { playing = index; }

	/// <summary>Hides the sprite.</summary>
	public void Delete()
	{
		deleted = true;
		if (renderer != null) renderer.enabled = false;
	}
}

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public string text = "";
	public Color color = Color.white;
	CONTROL_STATE state;

	public string Text { get { return text; } set { text = value; } }
	public CONTROL_STATE controlState { get { return state; } }

	public void SetColor(Color c) { color = c; }
	public void SetControlState(CONTROL_STATE s) { state = s; }
}

public class UIBtnLoadScene : UIButton { }

public class UIProgressBar : MonoBehaviour
{
	float value;

	/// <summary>Kept within 0..1.</summary>
	public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class UIStateToggleBtn : MonoBehaviour
{
	public int StateNum;

	public void SetState(int s) { StateNum = s; }
}

public class UIRadioBtn : MonoBehaviour
{
	public bool Value;
}
