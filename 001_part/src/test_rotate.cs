/*
 * Draws a centred 50 by 50 "Rotate" button and rotates all GUI drawing about the screen centre by
 * rotAngle, which grows 10 degrees per click.
 */
using UnityEngine;

[System.Serializable]
public class test_rotate : MonoBehaviour
{
	private float rotAngle;
	private Vector2 pivotPoint;
	public test_rotate()
	{
		
	}

	public virtual void OnGUI()
	{
		pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
		GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
		if (GUI.Button(new Rect((Screen.width / 2) - 25, (Screen.height / 2) - 25, 50, 50), "Rotate"))
		{
			rotAngle += 10;
		}
	}

	public virtual void Main()
	{
	}
}
