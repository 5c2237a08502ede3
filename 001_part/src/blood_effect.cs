using UnityEngine;
using System;
using System.Collections;


[Serializable]
public class blood_effect : MonoBehaviour
{


    public Texture[] textures;

    public Texture[] textures1;

    public Texture[] textures2;

    public Texture[] textures3;

    int ind;
    public blood_effect() {
    }
    public void Awake() {
        ind = UnityEngine.Random.Range(0, 4);
        StartCoroutine("eff");
    }
    public IEnumerator eff()
    {
        if ((ind) == 0)
        {
            {
                var itemArray0 = textures;
                for (int itemIndex0 = 0; itemIndex0 < itemArray0.Length; ++itemIndex0)
                {
                    var j = itemArray0[itemIndex0];
                    ((Material)(((Renderer)(((Component) transform).GetComponent<Renderer>())).material)).mainTexture = j;
                    yield return new WaitForSeconds(0.01F);
                }
            }
        }
        if ((ind) == 1)
        {
            {
                var itemArray1 = textures1;
                for (int itemIndex1 = 0; itemIndex1 < itemArray1.Length; ++itemIndex1)
                {
                    var j_1 = itemArray1[itemIndex1];
                    ((Material)(((Renderer)(((Component) transform).GetComponent<Renderer>())).material)).mainTexture = j_1;
                    yield return new WaitForSeconds(0.01F);
                }
            }
        }
        if ((ind) == 2)
        {
            {
                var itemArray2 = textures2;
                for (int itemIndex2 = 0; itemIndex2 < itemArray2.Length; ++itemIndex2)
                {
                    var j_2 = itemArray2[itemIndex2];
                    ((Material)(((Renderer)(((Component) transform).GetComponent<Renderer>())).material)).mainTexture = j_2;
                    yield return new WaitForSeconds(0.01F);
                }
            }
        }
        if ((ind) == 3)
        {
            {
                var itemArray3 = textures3;
                for (int itemIndex3 = 0; itemIndex3 < itemArray3.Length; ++itemIndex3)
                {
                    var j_3 = itemArray3[itemIndex3];
                    ((Material)(((Renderer)(((Component) transform).GetComponent<Renderer>())).material)).mainTexture = j_3;
                    yield return new WaitForSeconds(0.01F);
                }
            }
        }
        UnityEngine.Object.Destroy(((GameObject)(gameObject)));
    }
}
