/*
 * Lays out a GUITexture in tenths of the screen scaled by size, or follows a world point through
 * the main camera when WorldPosition is set. NewSize supplies that point and the scale. Awake
 * finds the camera and starts the optional Timer, which destroys the object after time_des
 * seconds, and the optional Scaling growth. root_pos copies the root texture's position, and
 * correct adds an offset in tenths.
 */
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
private Camera cam;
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
    this.screeny = Screen.height / 10;
    this.screenx = Screen.width / 10;
    if (this.WorldPosition)
    {
        // WorldToScreenPoint measures pixels from the bottom-left, so half the screen is taken off
        // to get coordinates relative to the centre. x also subtracts half of the previous frame's
        // width. For example, a point at (1200, 700) on 1920x1080 with width 100 gives x = 190 and
        // y = 160.
        this.guiTexture.pixelInset = new Rect(this.cam.WorldToScreenPoint(this.WorldPos).x - Screen.width / 2 - this.guiTexture.pixelInset.width / 2, this.cam.WorldToScreenPoint(this.WorldPos).y - Screen.height / 2, this.screeny * this.xs * this.size, this.screeny * this.ys * this.size);
        Rect pixelInset;
        if (this.root_pos)
        {
            // The root texture's position replaces the projected one before the correct offset is
            // added.
            pixelInset = this.guiTexture.pixelInset;
            pixelInset.x = this.transform.root.guiTexture.pixelInset.x;
            pixelInset.y = this.transform.root.guiTexture.pixelInset.y;
            this.guiTexture.pixelInset = pixelInset;
        }
        pixelInset = this.guiTexture.pixelInset;
        pixelInset.y = pixelInset.y + this.screeny * this.correct.y;
        pixelInset.x = pixelInset.x + this.screenx * this.correct.x;
        this.guiTexture.pixelInset = pixelInset;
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
    float s = 0;
    // Thirty steps of 0.01 add 0.3 to the x and y scale over at least 0.3 seconds.
    while (30f > s)
    {
        Vector3 localScale = this.transform.localScale;
        localScale.x = localScale.x + 0.01f;
        localScale.y = localScale.y + 0.01f;
        this.transform.localScale = localScale;
        yield return new WaitForSeconds(0.01f);
        s += 1;
    }
}

public virtual void NewSize(Vector4 s)
{
    print(s);
    // The size is 1 / w, clamped to 0.3 to 1: w = 2 gives 0.5, w = 10 gives 0.3, and w = 0 gives
    // infinity, clamped to 1.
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
    Destroy(this.gameObject);
}
public virtual void Main(){}
}
