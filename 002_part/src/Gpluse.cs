using UnityEngine; 
using System;

public class Gpluse : MonoBehaviour {
	
	private AN_PlusButton b;
	private string PlusUrl = "market://details?id=com.ixvitor.caniballs";
	
	void Start () {
		CreateG ();
	}
	
	private  void CreateG()
	{		
		b = new AN_PlusButton(PlusUrl, AN_PlusBtnSize.SIZE_SMALL, AN_PlusBtnAnnotation.ANNOTATION_INLINE);
		
		//set specified gravity      
		b.SetGravity(TextAnchor.LowerCenter);
		b.ButtonClicked += new Action(ButtonClicked);
	}
	
	private void HideButtons()	 
	{
		b.Hide();
	}
	
	
	private void ShoweButtons() {
		b.Show ();
	}
	
	void ButtonClicked () {
		if (!PlayerPrefs.HasKey ("G+")){
			PlayerPrefs.SetInt ("G+", 1);
			PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+5);	
			AndroidMessage.Create ("Congratulations", "You earn 5 G");
		} 
	}
}
