/*
 * Keeps a GUIText's offset and font size in tenths of the screen. With ned_resize set, OnEnable
 * makes it large (2.5) and fully transparent, and Naezd then shrinks sizet by 2 and raises alpha
 * by 1 over 20 short steps.
 */
using UnityEngine;
using System.Collections;
public class GUICorrectionText : MonoBehaviour
{
public float sizet;
public float xp;
public float yp;
public bool ned_resize;
private float screenx;
private float screeny;
public virtual void OnEnable()
{
    if (this.ned_resize)
    {
        print("Resized");
        this.sizet = 2.5f;
        Color color = this.guiText.color;
        color.a = 0;
        this.guiText.color = color;
    }
}

public virtual void Update()
{
    this.screeny = Screen.height / 10;
    this.screenx = Screen.width / 10;
    this.guiText.pixelOffset = new Vector2(this.screenx * this.xp, this.screeny * this.yp);
    // On a 1080-pixel screen, sizet 2.5 gives 270 and 0.5 gives 54.
    this.guiText.fontSize = (int)(this.screeny * this.sizet);
}

public virtual IEnumerator Naezd()
{
    print("NAEZD");
    for (int i = 0; i < 20; i++)
    {
        this.sizet = this.sizet - 0.1f;
        Color color = this.guiText.color;
        color.a = color.a + 0.05f;
        this.guiText.color = color;
        yield return new WaitForSeconds(0.01f);
    }
}

public virtual void OnLevelWasLoaded(int level)
{
}
public virtual void Main(){}
}
