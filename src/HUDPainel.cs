/*
 * Slides a HUD panel horizontally between x = canvas width / 2 and x = -canvas width / 2.
 * initPainel stores the canvas size and places the panel at the negative position. toFront and
 * toBack set the target and enable or disable the HUDScript on the same object. LateUpdate moves
 * the panel toward the target each frame and deactivates it on arrival when hiding.
 */
using UnityEngine;

public class HUDPainel : MonoBehaviour
{

    Vector3 desloc;
    Vector2 deslocRect;
    /// <summary>
    /// This stays zero until toFront or toBack is called, so the panel first drifts toward x = 0.
    /// </summary>
    Vector3 nextPosition;
    RectTransform myRect;
    Vector2 canvasSize;

    public bool iAmHiding = false;
    HUDScript hudScript;
    // Use this for initialization
    void Start()
    {

        initMyRect();
        
    }
    public void initPainel(Vector2 canvasSize_)
    {
        canvasSize = canvasSize_; 

        initMyRect();

        
        desloc = myRect.localPosition;
        desloc.x = -canvasSize.x / 2;
        myRect.localPosition = desloc;
    }
    private void initMyRect()
    {
        if (myRect == null)
        {
            myRect = this.GetComponent<RectTransform>();
        }
    }
    void LateUpdate()
    {
        if (transform.localPosition.x != nextPosition.x)
        {
            // Leftward moves run at 6000 units per second and rightward moves at 3000. With a
            // deltaTime of 0.02, a leftward step is 120, and the panel snaps to the target once it
            // is within 240.
            float velocity = myRect.localPosition.x > nextPosition.x ? 6000 * Time.deltaTime : 3000 * Time.deltaTime;
            desloc = myRect.localPosition;
            desloc.x += myRect.localPosition.x > nextPosition.x ? -velocity : velocity;
            myRect.localPosition = desloc;

            if (Mathf.Abs(transform.localPosition.x - nextPosition.x) <= velocity * 2)
            {
                desloc = myRect.localPosition;
                desloc.x = nextPosition.x;
                myRect.localPosition = desloc;


                if(iAmHiding)
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
    public void toFront()
    {
        nextPosition = new Vector3(canvasSize.x / 2, 0, 0);
        this.gameObject.SetActive(true);

        if(hudScript == null)
        {
            hudScript = this.GetComponent<HUDScript>();
        }

        hudScript.enabled = true ;
        iAmHiding = false;

    }
    public void toBack()
    {
        nextPosition = new Vector3(-canvasSize.x / 2, 0, 0);

        if (hudScript == null)
        {
            hudScript = this.GetComponent<HUDScript>();
        }

        hudScript.enabled = false;

        iAmHiding = true;


    }



}
