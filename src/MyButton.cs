/*
 * Turns left-mouse raycasts against this object into a click: the press must start on the object,
 * stay on it while held, and end on it. A completed click on a level button opens the prefab menu
 * only while the attached UIBtnLoadScene is DISABLED, first storing the level's enum name in
 * MainMenu. A completed click on the pause button spawns the menu just in front of the main
 * camera.
 */
using UnityEngine;

public class MyButton : MonoBehaviour
{
    public enum BtnSort
    {
        LevelMachine,
        LevelPink,
        BtnPause,
    }

    public BtnSort btnType;
    private GameObject subMenu;
    public GameObject subMenuPrefabs;
    /// <summary>
    /// True only while a press that began on this object is still held over it.
    /// </summary>
    private bool isPress = false;

    void Update()
    {
        // Down is tested first because GetMouseButton is also true on the press frame; on the
        // release frame GetMouseButton is false, so the Up branch is reached.
        if (Input.GetMouseButtonDown(0))   //鼠标按下	
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 200))
            {
                // Matching is by name, so any collider whose transform has the same name counts as
                // this button.
                if (hit.transform.name == transform.name)
                {
                    isPress = true;
                }
            }
        }
        else if (Input.GetMouseButton(0))  //鼠标按住	
        {
            if (isPress)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 200))
                {
					// Dragging onto another collider cancels the press, so returning to the button
					// and releasing does nothing.
					if (hit.transform.name != transform.name)
					{
						isPress = false;
					}
                }
                else
                {
                    // Pointing at nothing within 200 units also cancels it.
                    isPress = false;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))   //鼠标抬起	
        {
            if (!isPress)
            {
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 200))
            {
                if (hit.transform.name == transform.name)
                {
                    switch (btnType)
                    {
                        case BtnSort.LevelMachine:
                        case BtnSort.LevelPink:
                            UIBtnLoadScene tmpFun = (UIBtnLoadScene)this.GetComponent("UIBtnLoadScene");
                            // The menu opens only in the DISABLED state; levelSelected gets the
                            // enum name as text, e.g. "LevelPink".
                            if (tmpFun.controlState == UIButton.CONTROL_STATE.DISABLED)
                            {
								MainMenu MainMenuTmp = GameObject.Find("MainMenu").GetComponent("MainMenu") as MainMenu;
								MainMenuTmp.levelSelected = btnType.ToString();
                                Instantiate(subMenuPrefabs);                 //在这里实例化弹出菜单面板  
                            }
                            break;
                        case BtnSort.BtnPause:
                            // Placed 2 units along z from the main camera, keeping the prefab's
                            // own rotation.
                            Instantiate(subMenuPrefabs, MainCamera.tsfm.position + new Vector3(0f, 0f, 2f), subMenuPrefabs.transform.rotation);
                            break;
                    }
                    
                    // Cleared after a completed click so the next click needs a fresh press.
                    isPress = false;
                }
            }
        }
    }
}
