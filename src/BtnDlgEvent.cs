using UnityEngine;

/// <summary>
/// Btn dlg event.
/// 給對話框開關用的，在預置中的按鈕按了就會刪除掉對話框
/// </summary>
public class BtnDlgEvent : MonoBehaviour
{
	/// <summary>
	/// Called by a button in the dialog prefab; removes the whole dialog.
	/// </summary>
	void BtnBigWheelOK()
	{
		Destroy(this.gameObject);
	}
}
