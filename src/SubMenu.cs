/*
 * Both Unity callbacks are empty, so this component does nothing.
 */
using UnityEngine;

public class SubMenu : MonoBehaviour 
{
	void Start()
	{
	
	}
	
	void Update () 
	{
	
	}
}
