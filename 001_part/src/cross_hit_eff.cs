/*
 * Every 0.2 s, sets this GUITexture's alpha back to 0 if something has made it fully opaque, so
 * such a flash lasts at most 0.2 s.
 */
using UnityEngine;
using System;
using System.Collections;


[Serializable]
public class cross_hit_eff : MonoBehaviour
{
    public cross_hit_eff() {
    }
    public void Awake() {
        StartCoroutine("eff");
    }
    public IEnumerator eff()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(0.2F);
            if (guiTexture.color.a == 1)
            {
                Color color = guiTexture.color;
                color.a = 0;
                guiTexture.color = color;
            }
        }
    }
}
