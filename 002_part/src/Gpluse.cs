/*
 * Creates a small inline AN_PlusButton for the store page when the object starts, anchored at the
 * lower centre, and grants 5 gold through PlayerPrefs the first time it is clicked.
 */
using UnityEngine; 
using System;

public class Gpluse : MonoBehaviour {
	
	private AN_PlusButton plus_button;
	private string PlusUrl = "market://details?id=com.ixvitor.caniballs";
	
	void Start () {
		CreateG ();
	}
	
	private  void CreateG()
	{		
		plus_button = new AN_PlusButton(PlusUrl, AN_PlusBtnSize.SIZE_SMALL, AN_PlusBtnAnnotation.ANNOTATION_INLINE);
		
		//set specified gravity      
		plus_button.SetGravity(TextAnchor.LowerCenter);
		plus_button.ButtonClicked += new Action(ButtonClicked);
	}
	
	private void HideButtons()	 
	{
		plus_button.Hide();
	}
	
	
	private void ShoweButtons() {
		plus_button.Show ();
	}
	
	/// <summary>
	/// Only the presence of the G+ key is checked, so once it is set, later clicks grant nothing.
	/// </summary>
	void ButtonClicked () {
		if (!PlayerPrefs.HasKey ("G+")){
			PlayerPrefs.SetInt ("G+", 1);
			PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+5);	
			AndroidMessage.Create ("Congratulations", "You earn 5 G");
		} 
	}
}
