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
    this.screeny = (float)(Screen.height / 10);
    this.screenx = (float)(Screen.width / 10);
    if (this.update_pos)
    {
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
    else
    {
        float x;
        Rect pixelInset;
        float y;
        Rect pixelInset2;
        float height;
        Rect pixelInset3;
        float height2;
        Rect pixelInset4;
        float width;
        Rect pixelInset5;
        float width2;
        Rect pixelInset6;
        if (this.center && !this.centered)
        {
            this.centered = true;
            x = this.guiTexture.pixelInset.x - this.guiTexture.pixelInset.width / 2;
            pixelInset = this.guiTexture.pixelInset;
            float x2;
            pixelInset.x = x2 = x;
            Rect pixelInset7;
            this.guiTexture.pixelInset = pixelInset7 = pixelInset;
            y = this.guiTexture.pixelInset.y - this.guiTexture.pixelInset.height / 2;
            pixelInset2 = this.guiTexture.pixelInset;
            float y2;
            pixelInset2.y = y2 = y;
            Rect pixelInset8;
            this.guiTexture.pixelInset = pixelInset8 = pixelInset2;
        }
        if (this.fixedsize)
        {
            height = this.screeny * this.xs;
            pixelInset3 = this.guiTexture.pixelInset;
            float width3;
            pixelInset3.width = width3 = height;
            Rect pixelInset9;
            this.guiTexture.pixelInset = pixelInset9 = pixelInset3;
            height2 = this.screeny * this.ys;
            pixelInset4 = this.guiTexture.pixelInset;
            float height3;
            pixelInset4.height = height3 = height2;
            Rect pixelInset10;
            this.guiTexture.pixelInset = pixelInset10 = pixelInset4;
        }
        else
        {
            width = this.screenx * this.xs;
            pixelInset5 = this.guiTexture.pixelInset;
            float width4;
            pixelInset5.width = width4 = width;
            Rect pixelInset11;
            this.guiTexture.pixelInset = pixelInset11 = pixelInset5;
            width2 = this.screeny * this.ys;
            pixelInset6 = this.guiTexture.pixelInset;
            float height4;
            pixelInset6.height = height4 = width2;
            Rect pixelInset12;
            this.guiTexture.pixelInset = pixelInset12 = pixelInset6;
        }
    }
}
public virtual void Main(){}
}
