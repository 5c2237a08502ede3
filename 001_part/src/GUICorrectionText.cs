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
        int num = 0;
        Color color = this.guiText.color;
        float a;
        color.a = a = (float)num;
        Color color2;
        this.guiText.color = color2 = color;
    }
}

public virtual void Update()
{
    this.screeny = (float)(Screen.height / 10);
    this.screenx = (float)(Screen.width / 10);
    this.guiText.pixelOffset = new Vector2(this.screenx * this.xp, this.screeny * this.yp);
    this.guiText.fontSize = (int)(this.screeny * this.sizet);
}

public virtual IEnumerator Naezd()
{
    print("NAEZD");
    int num = 0;
    while (20 > num)
    {
        this.sizet = this.sizet - 0.1f;
        float a;
        float alpha = a = this.guiText.color.a + 0.05f;
        Color color;
        Color color2 = color = this.guiText.color;
        float a2;
        color2.a = a2 = alpha;
        Color color3;
        this.guiText.color = color3 = color2;
        yield return new WaitForSeconds(0.01f);
        num++;
    }
}

public virtual void OnLevelWasLoaded(int level)
{
}
public virtual void Main(){}
}
