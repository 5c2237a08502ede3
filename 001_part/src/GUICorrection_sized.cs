using UnityEngine;
using System.Collections;
public class GUICorrection_sized : MonoBehaviour
{
public float xp;
public float yp;
public float xs;
public float ys;
public bool WorldPosition;
public Vector3 WorldPos;
public Vector3 correct;
public bool root_pos;
private UnityEngine.Camera cam;
public bool fixedsize;
public bool center;
public float size;
public bool timer_need;
public float time_des;
private float screenx;
private float screeny;
public bool scaling;
public GUICorrection_sized()
{
    this.size = 1f;
    this.time_des = 1f;
}

public virtual void Awake()
{
    if (this.WorldPosition)
    {
        this.cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
    }
    if (this.timer_need)
    {
        this.StartCoroutine("Timer");
    }
    if (this.scaling)
    {
        this.StartCoroutine("Scaling");
    }
}

public virtual void Update()
{
    this.screeny = (float)(Screen.height / 10);
    this.screenx = (float)(Screen.width / 10);
    if (this.WorldPosition)
    {
        float x;
        Rect pixelInset;
        float y;
        Rect pixelInset2;
        float x2;
        Rect pixelInset3;
        float y2;
        Rect pixelInset4;
        this.guiTexture.pixelInset = new Rect(this.cam.WorldToScreenPoint(this.WorldPos).x - (float)(Screen.width / 2) - this.guiTexture.pixelInset.width / 2, this.cam.WorldToScreenPoint(this.WorldPos).y - (float)(Screen.height / 2), this.screeny * this.xs * this.size, this.screeny * this.ys * this.size);
        if (this.root_pos)
        {
            x = ((Component)this.transform.root).guiTexture.pixelInset.x;
            pixelInset = this.guiTexture.pixelInset;
            float x3;
            pixelInset.x = x3 = x;
            Rect pixelInset5;
            this.guiTexture.pixelInset = pixelInset5 = pixelInset;
            y = ((Component)this.transform.root).guiTexture.pixelInset.y;
            pixelInset2 = this.guiTexture.pixelInset;
            float y3;
            pixelInset2.y = y3 = y;
            Rect pixelInset6;
            this.guiTexture.pixelInset = pixelInset6 = pixelInset2;
        }
        x2 = this.guiTexture.pixelInset.y + this.screeny * this.correct.y;
        pixelInset3 = this.guiTexture.pixelInset;
        float y4;
        pixelInset3.y = y4 = x2;
        Rect pixelInset7;
        this.guiTexture.pixelInset = pixelInset7 = pixelInset3;
        y2 = this.guiTexture.pixelInset.x + this.screenx * this.correct.x;
        pixelInset4 = this.guiTexture.pixelInset;
        float x4;
        pixelInset4.x = x4 = y2;
        Rect pixelInset8;
        this.guiTexture.pixelInset = pixelInset8 = pixelInset4;
    }
    else
    {
        if (this.fixedsize)
        {
            this.guiTexture.pixelInset = new Rect(this.screenx * this.xp, this.screeny * this.yp, this.screeny * this.xs * this.size, this.screeny * this.ys * this.size);
            if (this.center)
            {
                this.guiTexture.pixelInset = new Rect(this.screenx * this.xp - this.guiTexture.pixelInset.width / 2, this.screeny * this.yp - this.guiTexture.pixelInset.height / 2, this.screeny * this.xs * this.size, this.screeny * this.ys * this.size);
            }
        }
        else
        {
            this.guiTexture.pixelInset = new Rect(this.screenx * this.xp, this.screeny * this.yp, this.screenx * this.xs * this.size, this.screeny * this.ys * this.size);
            if (this.center)
            {
                this.guiTexture.pixelInset = new Rect(this.screenx * this.xp - this.guiTexture.pixelInset.width / 2, this.screeny * this.yp - this.guiTexture.pixelInset.height / 2, this.screenx * this.xs * this.size, this.screeny * this.ys * this.size);
            }
        }
    }
}

public virtual IEnumerator Scaling()
{
    Vector3 localScale2;
    float x;
    Vector3 localScale4;
    float y;
    float s = 0;
    while (30f > s)
    {
        x = this.transform.localScale.x + 0.01f;
        localScale2 = this.transform.localScale;
        float x2;
        localScale2.x = x2 = x;
        Vector3 localScale6;
        this.transform.localScale = localScale6 = localScale2;
        y = this.transform.localScale.y + 0.01f;
        localScale4 = this.transform.localScale;
        float y2;
        localScale4.y = y2 = y;
        Vector3 localScale7;
        this.transform.localScale = localScale7 = localScale4;
        yield return new WaitForSeconds(0.01f);
        s += 1;
    }
}

public virtual void NewSize(Vector4 s)
{
    print(s);
    this.size = 1 / s.w;
    if (0.3f > this.size)
    {
        this.size = 0.3f;
    }
    if (1 < this.size)
    {
        this.size = 1;
    }
    this.WorldPos.x = s.x;
    this.WorldPos.y = s.y;
    this.WorldPos.z = s.z;
}

public virtual IEnumerator Timer()
{
    yield return new WaitForSeconds(this.time_des);
    UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
}
public virtual void Main(){}
}
