/*
 * Runs in the editor. When executar is ticked, it makes one pass over every descendant of this
 * object and replaces Image sprites: null sprites get whenNull, and sprites whose name contains
 * "background" or "uisprite" (in any case) get the matching replacement.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class OtimizaHud : MonoBehaviour
{
    public Sprite whenNull;
    public Sprite whenBackground;
    public Sprite whenUISprite;

    public bool executar = false;

    ArrayList childs;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        if(executar)
        {
            // Cleared first so the pass runs once per tick of the box.
            executar = false;

            populateChildList();

            for (int i = 0; i < childs.Count; i++)
            {
                GameObject item = childs[i] as GameObject;
                Image img = item.GetComponent<Image>();
                if(img != null)
                {
                    if(img.sprite == null)
                    {
                        img.sprite = whenNull;
                    }
                    else
                    {
                        if (img.sprite.name.ToLower().IndexOf("background") >= 0)
                        {
                            img.sprite = whenBackground;
                        }
                        // This check reads the sprite after the background replacement, so it
                        // tests the new sprite's name.
                        if (img.sprite.name.ToLower().IndexOf("uisprite") >= 0)
                        {
                            img.sprite = whenUISprite;
                        }
                    }
                }

            }




        }


    }

    private void populateChildList()
    {
        if (childs != null)
        {
            childs.Clear();
            childs = null;
        }

        childs = new ArrayList();
        namesRecursivelly(this.gameObject.transform);
    }

    /// <summary>
    /// Adds descendants depth-first, each parent before its children. The object itself is not
    /// added.
    /// </summary>
    public void namesRecursivelly(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.childCount > 0)
            {
                childs.Add(child.gameObject);
                namesRecursivelly(child);
            }
            else
            {
                childs.Add(child.gameObject);
            }
        }
    }
}
