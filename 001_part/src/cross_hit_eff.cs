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
                var _floatTmp33 = ((float)(0));
                Color _floatTmp34 = guiTexture.color;
                _floatTmp34.a = _floatTmp33;
                var _floatTmp34_1 = guiTexture.color = _floatTmp34;
            }
        }
    }
}
