/*
 * Animates an airplane image in the menu. Each frame it glides toward a target point, grows as it
 * gets closer, scales the background image in step with it, and wobbles slowly, reversing
 * direction about once a second. imageChanged restarts the glide from an offset start point and
 * recomputes the target scale from the image width. Everything depends on a sibling named
 * BackgroundImage, found in Start.
 */
using UnityEngine;

public class FakeAirplaneMovement : MonoBehaviour
{
    public float range = 5f;
    public float moveSpeed = 500;

    Vector2 nextPoint;
    RectTransform thisRectTransform;

    float originalY;

    RectTransform rectParent;

    float scaleToBe = 2f;
    float bkgScaleToBe = 2f;


    Vector3 firstPosition;

    BackgroundMenuMovement bkgMenuMov;


    float speedRotation = 0.001f;
    bool rotationZ = true;
    bool rotationX = true;

    float firstDistance;

    void Start()
    {
        thisRectTransform = GetComponent<RectTransform>();
        thisRectTransform.localScale = new Vector3(2f,2f,2f);
        originalY = thisRectTransform.anchoredPosition.y; 
        nextPoint = new Vector2(thisRectTransform.anchoredPosition.x, Random.Range(-range, range) + originalY);
        firstPosition = thisRectTransform.localPosition;
        nextPoint = new Vector2(firstPosition.x, firstPosition.y);
        // Without the sibling, rectParent stays null, so Update does nothing and no rotation timer
        // is started.
        if (transform.parent.Find("BackgroundImage") == null)
            return;

        rectParent = transform.parent.Find("BackgroundImage").GetComponent<RectTransform>();
        bkgMenuMov = rectParent.gameObject.GetComponent<BackgroundMenuMovement>();

        InvokeRepeating("updateRotations", 1f, 1f);
    }

    void Update()
    {
        if (thisRectTransform == null || rectParent == null)
            return;

        // Moves moveSpeed × deltaTime × 10 units per frame toward nextPoint.
        thisRectTransform.anchoredPosition = Vector2.MoveTowards(thisRectTransform.anchoredPosition, nextPoint, moveSpeed * Time.deltaTime * 10f);
        if (thisRectTransform.localScale.x != scaleToBe)
        {
            float distanceNow = Vector2.Distance(thisRectTransform.localPosition, firstPosition);

            // At the start distance the scale is 2, and at the target it reaches scaleToBe. Before
            // imageChanged sets firstDistance, it is 0, so the ratio becomes NaN or infinity and
            // the guards below fall back to 2.
            float scale = (1 - (distanceNow / firstDistance)) * (scaleToBe - 2f) + 2f;

            scale = scale <= 2f ? 2f : scale;
            scale = float.IsNaN(scale) ? 2f : scale;
            scale = float.IsInfinity(scale) ? 2f : scale;

            thisRectTransform.localScale = new Vector3(scale,scale,scale);

            // The background grows from 1 up to 1 + bkgScaleToBe as the airplane closes in.
            scale = (1 - (distanceNow / firstDistance)) * (bkgScaleToBe) + 1f;

            scale = scale <= 1f ? 1f : scale;
            scale = float.IsNaN(scale) ? 2f : scale;
            scale = float.IsInfinity(scale) ? 2f : scale;

            rectParent.localScale = new Vector3(scale, scale, scale);
        }
        Vector3 rot = thisRectTransform.localEulerAngles;
        rot.x = rotationX ? rot.x + speedRotation : rot.x - speedRotation;
        rot.z = rotationZ ? rot.z + speedRotation : rot.z - speedRotation;
        thisRectTransform.localEulerAngles = rot;
    }

    void updateRotations()
    {
        // Picks a new wobble speed between 0.001 and 0.01 degrees per frame and flips both
        // directions.
        speedRotation = Random.Range(1f, 10f) / 1000F;
        rotationZ = !rotationZ;
        rotationX = !rotationX;
    }
    public void imageChanged()
    {
        float width = thisRectTransform.sizeDelta.x;
        float wMax = 600;

        // Narrower images scale up more: width 400 gives 3, clamped to 2.5, then reduced below to
        // 2.45, with background extra (2.45 - 2) × 0.25 = 0.1125.
        scaleToBe = 2F / (width / wMax);
        scaleToBe = scaleToBe < 2 ? 2 : scaleToBe;
        scaleToBe = scaleToBe > 2.5f ? 2.5f : scaleToBe;


        // Starts 200 left of and 100 below the resting spot, about 223.6 away, and firstDistance
        // records that distance.
        thisRectTransform.localPosition = new Vector3(firstPosition.x - 200f, firstPosition.y - 100f, thisRectTransform.localPosition.z);

        nextPoint = firstPosition;

        scaleToBe = scaleToBe - (scaleToBe - 2f) / 10f;
        bkgScaleToBe = (scaleToBe - 2f) * 0.25f;

        firstDistance = Vector2.Distance(thisRectTransform.localPosition, firstPosition);

        thisRectTransform.localEulerAngles = Vector3.zero;

        bkgMenuMov.randomizeNewPos();

    }


}
