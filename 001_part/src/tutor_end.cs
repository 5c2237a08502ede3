/*
 * Ends the tutorial when the Player enters. It pauses tut, shows a GUI texture and plays its
 * audio. After the clip plus half a second, it shows loading_texture, stores the "Tuorial" pref as
 * 1 and loads MainMenuMap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutor_end : MonoBehaviour
{
	public Texture loading_texture;
	public GameObject tut;
	public GUITexture guiTextur;
	public tutor_end()
	{
		
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			tut.SendMessage("Set_Pause", SendMessageOptions.DontRequireReceiver);
			guiTextur.gameObject.SetActive(true);
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length + 0.5f);
			guiTextur.texture = loading_texture;
			PlayerPrefs.SetInt("Tuorial", 1);
			Application.LoadLevel("MainMenuMap");
		}
	}

	public virtual void Main()
	{
	}
}
