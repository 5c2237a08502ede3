/*
 * Lays out a GUITexture in tenths of the screen every frame, the same way GUICorrection does with
 * update_pos on. AddSize sets its width from a value.
 */
using UnityEngine;
public class GUICorrection_for_bars : MonoBehaviour
{
public float xp;
public float yp;
public float xs;
public float ys;
public bool fixedsize;
public bool center;
private float screenx;
private float screeny;
public virtual void Update()
{
    this.screeny = Screen.height / 10;
    this.screenx = Screen.width / 10;
    if (this.fixedsize)
    {
        this.guiTexture.pixelInset = new Rect(this.screenx * this.xp, this.screeny * this.yp, this.screeny * this.xs, this.screeny * this.ys);
        if (this.center)
        {
            this.guiTexture.pixelInset = new Rect(this.screenx * this.xp - this.guiTexture.pixelInset.width / 2, this.screeny * this.yp - this.guiTexture.pixelInset.height / 2, this.screeny * this.xs, this.screeny * this.ys);
        }
    }
    else
    {
        this.guiTexture.pixelInset = new Rect(this.screenx * this.xp, this.screeny * this.yp, this.screenx * this.xs, this.screeny * this.ys);
        if (this.center)
        {
            this.guiTexture.pixelInset = new Rect(this.screenx * this.xp - this.guiTexture.pixelInset.width / 2, this.screeny * this.yp - this.guiTexture.pixelInset.height / 2, this.screenx * this.xs, this.screeny * this.ys);
        }
    }
}

public virtual void AddSize(float size)
{
    // Width is 0.024 per unit, capped at 2.4 tenths: a value of 50 gives 1.2, and 100 or more
    // gives 2.4. Negative values are not clamped.
    this.xs = 0.0240f * size;
    if (this.xs >= 2.4f)
    {
        this.xs = 2.4f;
    }
}
public virtual void Main(){}
}
