/*
 * Lays out a GUITexture each frame in screen units of one tenth of the screen: xp and yp place it,
 * xs and ys size it. fixedsize measures width in height units too, which keeps the shape the same
 * on any aspect ratio, and center shifts the rect back by half its size. When update_pos is off,
 * only the size is refreshed, and the centring shift is applied once.
 */
using UnityEngine;
public class GUICorrection : MonoBehaviour
{
public float xp;
public float yp;
public float xs;
public float ys;
public bool fixedsize;
public bool center;
public bool update_pos;
private bool centered;
private float screenx;
private float screeny;
public GUICorrection()
{
    this.update_pos = true;
}

public virtual void Update()
{
    // Integer division: a 768-pixel screen gives 76, not 76.8.
    this.screeny = Screen.height / 10;
    this.screenx = Screen.width / 10;
    if (this.update_pos)
    {
        if (this.fixedsize)
        {
            // On 1920x1080, with xs = ys = 1, this gives a 108x108 square instead of 192x108.
            this.guiTexture.pixelInset = new Rect(this.screenx * this.xp, this.screeny * this.yp, this.screeny * this.xs, this.screeny * this.ys);
            if (this.center)
            {
                // Rebuilt using the width just set: xp = 5 on 1920 wide gives x = 960 - 54 = 906
                // for a 108-pixel-wide texture.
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
    else
    {
        // centered limits the shift to one frame; position isn't rebuilt in this branch, so
        // repeating it would move the texture by half its size every frame.
        if (this.center && !this.centered)
        {
            this.centered = true;
            Rect pixelInset = this.guiTexture.pixelInset;
            pixelInset.x = pixelInset.x - pixelInset.width / 2;
            pixelInset.y = pixelInset.y - pixelInset.height / 2;
            this.guiTexture.pixelInset = pixelInset;
        }
        if (this.fixedsize)
        {
            Rect pixelInset = this.guiTexture.pixelInset;
            pixelInset.width = this.screeny * this.xs;
            pixelInset.height = this.screeny * this.ys;
            this.guiTexture.pixelInset = pixelInset;
        }
        else
        {
            Rect pixelInset = this.guiTexture.pixelInset;
            pixelInset.width = this.screenx * this.xs;
            pixelInset.height = this.screeny * this.ys;
            this.guiTexture.pixelInset = pixelInset;
        }
    }
}
public virtual void Main(){}
}
