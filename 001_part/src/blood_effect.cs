/*
 * Picks one of four texture sequences at random and plays it as a flipbook on this object's
 * renderer, then destroys the object. The int overload of Random.Range excludes its upper bound,
 * so ind is 0 to 3.
 */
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
        if (ind == 0)
        {
            foreach (Texture texture in textures)
            {
                // Renderer.material gives this renderer its own material instance, so other
                // objects' textures are unaffected.
                transform.GetComponent<Renderer>().material.mainTexture = texture;
                yield return new WaitForSeconds(0.01F);
            }
        }
        if (ind == 1)
        {
            foreach (Texture texture in textures1)
            {
                transform.GetComponent<Renderer>().material.mainTexture = texture;
                yield return new WaitForSeconds(0.01F);
            }
        }
        if (ind == 2)
        {
            foreach (Texture texture in textures2)
            {
                transform.GetComponent<Renderer>().material.mainTexture = texture;
                yield return new WaitForSeconds(0.01F);
            }
        }
        if (ind == 3)
        {
            foreach (Texture texture in textures3)
            {
                transform.GetComponent<Renderer>().material.mainTexture = texture;
                yield return new WaitForSeconds(0.01F);
            }
        }
        // If the chosen array is empty, the object is destroyed in the same frame.
        Destroy(gameObject);
    }
}
