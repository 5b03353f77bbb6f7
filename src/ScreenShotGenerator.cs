/*
 * Spawns the prefabs in airplanes one at a time and renders each into an off-screen texture from
 * the main camera. Start spawns the first, and then delayed Invoke calls run CreateAirplane,
 * ProcessAirplane and SaveScreenShot in that order. Those steps share count and currentAirplane as
 * state. SaveScreenShot measures renderer bounds, frames the camera, renders, then destroys the
 * airplane and schedules CreateAirplane for the next index until the last prefab is done.
 * ResizeTexture is a separate static helper that resamples a texture with one of three filter
 * modes.
 */
using UnityEngine.UI;
using System;
using UnityEngine;

public class ScreenShotGenerator : MonoBehaviour
{
	/// <summary>
	/// Prefabs are processed in array order, indexed by count; Start reads element 0, so the array
	/// needs at least one entry.
	/// </summary>
	public GameObject[] airplanes;

    /// <summary>
    /// The instance spawned by CreateAirplane; SaveScreenShot moves it, passes its name to the
    /// capture and destroys it before the next spawn.
    /// </summary>
    private GameObject currentAirplane;
    /// <summary>
    /// Index of the prefab being processed; it grows by one per finished capture and stops at
    /// airplanes.Length - 1.
    /// </summary>
    private int count = 0;
    // Start is called before the first frame update
    void Start()
    {
        CreateAirplane();
    }

    private void CreateAirplane()
    {
        // The listener stays off from spawn until ProcessAirplane enables it again 0.1 s later.
        Camera.main.GetComponent<AudioListener>().enabled = false;
        currentAirplane = Instantiate(airplanes[count]);
        currentAirplane.GetComponent<TGAircraftCreator>().install();
        currentAirplane.GetComponent<Rigidbody>().isKinematic = true;
        // Every rigidbody in the scene, not only the airplane's, is made kinematic, so physics
        // moves none of them between spawn and capture.
        Rigidbody[] rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
        for(int i = 0; i < rigidbodies.Length; i++)
        {
            rigidbodies[i].isKinematic = true;
        }
        // Continues the chain: ProcessAirplane 0.1 s from now, then SaveScreenShot 0.65 s after
        // that, about 0.75 s per airplane plus frame timing.
        Invoke("ProcessAirplane", 0.1f);
    }

    private void ProcessAirplane()
    {
        Camera.main.GetComponent<AudioListener>().enabled = true;
        GearManager gm = currentAirplane.GetComponent<GearManager>();
        // GetComponent returns null when the airplane root has no GearManager, so this call
        // requires one.
        gm.CloseGearNow();

        // ShadowManager, the airplane's blinking lights and the GameCamera object are deactivated
        // before the capture; the ShadowManager step is skipped when none exists.
        if(FindObjectOfType<ShadowManager>() != null)
        {
            FindObjectOfType<ShadowManager>().gameObject.SetActive(false);
        }
        LightBlinking[] blinkingLights = currentAirplane.GetComponentsInChildren<LightBlinking>();
        foreach(LightBlinking blinkingLight in blinkingLights)
        {
            blinkingLight.gameObject.SetActive(false);
        }
        
        FindObjectOfType<GameCamera>().gameObject.SetActive(false);
        // Schedules the capture, so the bounds measured there reflect the scene after these
        // deactivations.
        Invoke("SaveScreenShot", 0.65f);
        
    }

    private void SaveScreenShot()
    {
        MeshRenderer[] meshList = FindObjectsOfType<MeshRenderer>();
        // maxY ends as the largest y extent of any MeshRenderer, the largest z extent of any
        // MeshRenderer, or the largest y extent of any SkinnedMeshRenderer. These are world bounds
        // of every renderer in the scene, not only the airplane's. maxY stays 0 when there are no
        // renderers.
        float maxY = 0;
        if (meshList.Length > 0)
        {
            // Seeds the maximum with the first renderer's height, so the comparisons start from a
            // real extent.
            maxY = meshList[0].bounds.size.y;
            foreach (MeshRenderer mr in meshList)
            {
                if (mr.bounds.size.y > maxY) { maxY = mr.bounds.size.y; };
            }
            // A second pass over the same renderers lets depth set maxY too; for example, sizes y
            // 3 and z 12 give maxY 12.
            foreach (MeshRenderer mr in meshList)
            {
                if (mr.bounds.size.z > maxY) { maxY = mr.bounds.size.z; };
            }
        }
        SkinnedMeshRenderer[] smeshList = FindObjectsOfType<SkinnedMeshRenderer>();
        if(smeshList.Length > 0)
        {
            foreach (SkinnedMeshRenderer mr in smeshList)
            {
                if (mr.bounds.size.y > maxY) { maxY = mr.bounds.size.y; };
            }

        }

        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        AircraftInfo info = FindObjectOfType(typeof(AircraftInfo)) as AircraftInfo;
        // The framing adjustments run only for the camera named AirplaneButtons; the preview
        // camera keeps its current pose and projection.
        if (Camera.main.name == "AirplaneButtons")
        {
            for (int i = 0; i < allObjects.Length; i++)
            {
                // Every object whose name contains the pivot tag runs the switch once, using that
                // object's transform; info must be non-null here because aircraftType is read from
                // it.
                if (allObjects[i].name.Contains("[PIVOT_CENTER_OF_GRAVITY]"))
                {
                    switch (info.aircraftType)
                    {
                        case AircraftBuilder.AircraftPadrao.WW2:
                            Camera.main.transform.LookAt(allObjects[i].transform);

                            // WW2 example: maxY 10 becomes 4, and the orthographic size set later
                            // is 4 * 1.25 = 5.
                            maxY /= 2.5f;
                            // Instantiate appends (Clone) to the instance name, so these substring
                            // tests still match on the prefab's name.
                            if(currentAirplane.name.Contains("foker") || currentAirplane.name.Contains("richtofe"))
                            {
                                // This assigns rather than offsets, so the airplane ends at (0.75,
                                // -0.5, 0) whatever its prior position.
                                currentAirplane.transform.position = -new Vector3(-0.75f, 0.5f, 0);
                            }
                            else
                            {
                                currentAirplane.transform.position -= new Vector3(1, 1, 0);
                            }
                        
                            break;
                        case AircraftBuilder.AircraftPadrao.Cessna:
                            Camera.main.transform.LookAt(allObjects[i].transform);
                            if(currentAirplane.name.Contains("bart_g58"))
                            {
                                Debug.Log("ACHOU");
                                maxY /= 4;
                                currentAirplane.transform.position -= new Vector3(1, 1, 0);
                            }
                            else
                            {
                                maxY /= 2f;
                                currentAirplane.transform.position -= new Vector3(1, 2, 0);
                            }
                            break;
                        case AircraftBuilder.AircraftPadrao.Fighter:
                            Camera.main.transform.LookAt(allObjects[i].transform);
                            currentAirplane.transform.position -= new Vector3(1, 1, 0);
                            maxY /= 2.2f; 
                            if(currentAirplane.name.Contains("fighter_15"))
                            {
                                // fighter_15 gets both offsets and ends 7 units lower along x and
                                // y.
                                currentAirplane.transform.position -= new Vector3(6, 6, 0);
                            }
                            break;
                        // The Jato cases do not aim the camera. Each places the airplane at the
                        // negated pivot position minus a per-model offset. Order in the else-if
                        // chain matters: boing_777_300_america is tested before the general _777
                        // case, so only it also gets maxY *= 3.
                        case AircraftBuilder.AircraftPadrao.Jato:
                            maxY /= 3;
                            if (currentAirplane.name.Contains("space"))
                            {
                                // For example, a pivot at (2, 3, 0) on a space model puts the
                                // airplane at (-6, -9, 0).
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(4, 6, 0);
                            }
                            else if (currentAirplane.name.Contains("leerjet"))
                            {
                                currentAirplane.transform.position = - allObjects[i].transform.position - new Vector3(1, 1, 0);
                                // leerjet ends at maxY / 3 * 0.775; from 12 that is 4 * 0.775 =
                                // 3.1.
                                maxY *= 0.775f;
                            }
                            else if (currentAirplane.name.Contains("arbus_380"))
                            {
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(28, 25, 0);
                            }
                            else if (currentAirplane.name.Contains("drone"))
                            {
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(6, 3.5f, 0);
                                maxY *= 1.15f;
                            }
                            else if (currentAirplane.name.Contains("boing_777_300_america"))
                            {
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(14, 18f, 0);
                                maxY *= 3f;
                            }
                            else if (currentAirplane.name.Contains("embrar"))
                            {
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(9, 8f, 0);
                                maxY *= 0.8f;
                            }
                            else if (currentAirplane.name.Contains("_777"))
                            {
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(14, 18f, 0);
                            }
                            else
                            {
                                currentAirplane.transform.position = -allObjects[i].transform.position - new Vector3(9, 10f, 0);
                            }
                            
                            break;
                    }
                }
            }

        }

        // During the capture only the depth buffer is cleared and the background colour is
        // transparent black; the Skybox clear is restored once TakeScreenShot returns.
        Camera.main.clearFlags = CameraClearFlags.Depth;
        Camera.main.backgroundColor = new Color(0, 0, 0, 0);
        if(Camera.main.name == "AirplanePreviews")
        {
            // Preview captures are 2048x1024 and keep the camera's current size.
            TakeScreenShot(currentAirplane.name, 2048, 1024); //2.048x1.024
        }
        else
        {
            // Button captures set the orthographic size to 1.25 times the scaled maxY before
            // rendering at 444x238.
            Camera.main.orthographicSize = maxY * 1.25f;
            TakeScreenShot(currentAirplane.name, 444, 238); //444x238
        }
        Camera.main.clearFlags = CameraClearFlags.Skybox;
        // The chain continues only while prefabs remain; after the last index nothing is
        // rescheduled and the final airplane stays in the scene.
        if (count < airplanes.Length - 1)
        {
            // Removes the airplane and three helper objects by name before the next spawn;
            // GameObject.Find returns only one active match per name.
            DestroyImmediate(currentAirplane);
            DestroyImmediate(GameObject.Find("Joystick"));
            DestroyImmediate(GameObject.Find("AircraftShadow(Clone)"));
            DestroyImmediate(GameObject.Find("ATCFakeAudios(Clone)"));
            // count must be incremented before the delayed CreateAirplane, which reads
            // airplanes[count].
            count++;
            Invoke("CreateAirplane", 0.1f);
        }
    }


    /// <summary>
    /// Selects the sampling in ResizeTexture: Nearest copies one source pixel, Bilinear blends four
    /// neighbours, and Average takes the mean of a box of pixels.
    /// </summary>
    public enum ImageFilterMode : int
    {
        Nearest = 0,
        Bilinear = 1,
        Average = 2
    }

    /// <summary>
    /// Builds a path under Assets/Gizmos/Menu/Textures from the main camera's name, a preview or
    /// menu prefix and name; for example, camera AirplaneButtons and name jet give
    /// .../AirplaneButtons/menu_jet.png.
    /// </summary>
    public string ScreenShotName(string name, int width, int height)
    {
        string dir = Camera.main.name == "AirplanePreviews" ? "preview" : "menu";
        return string.Format("Assets/Gizmos/Menu/Textures/"+ Camera.main.name+"/"+ dir+"_{0}.png",
            name
            );
    }
    /// <summary>
    /// Renders the main camera once into a width by height render texture, copies the pixels into a
    /// Texture2D with ReadPixels, then destroys both before returning.
    /// </summary>
    public void TakeScreenShot(string foldername, int width, int height)
    {
        Camera.main.clearStencilAfterLightingPass = true;

        // The 32 is the depth buffer bit count; 8x antialiasing and anisotropic level 16 apply to
        // this render target.
        RenderTexture rt = new RenderTexture(width, height, 32);
        rt.anisoLevel = 16;
        rt.antiAliasing = 8;
        // Camera.Render draws into targetTexture and ReadPixels reads from RenderTexture.active,
        // so both must point at rt before the read; both are reset afterwards so the camera draws
        // to the screen again.
        Camera.main.targetTexture = rt;
        
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.ARGB32, true);
        Camera.main.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        Camera.main.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        Destroy(screenShot);
    }

    /// <summary>
    /// Resamples mip level 0 of pSource to newWidth by newHeight in a new RGBA32 texture without
    /// mipmaps; GetPixels requires the source to be readable. Destination pixel i maps to column i
    /// % width and row i / width, scaled into source coordinates.
    /// </summary>
    public static Texture2D ResizeTexture(Texture2D pSource, ImageFilterMode pFilterMode, int newWidth, int newHeight)
    {
        //*** Variables
        int i;

        //*** Get All the source pixels
        Color[] aSourceColor = pSource.GetPixels(0);
        Vector2 vSourceSize = new Vector2(pSource.width, pSource.height);

        //*** Calculate New Size
        float xWidth = newWidth;
        float xHeight = newHeight;

        //*** Make New
        Texture2D oNewTex = new Texture2D((int)xWidth, (int)xHeight, TextureFormat.RGBA32, false);

        //*** Make destination array
        int xLength = (int)xWidth * (int)xHeight;
        Color[] aColor = new Color[xLength];

        // Number of source pixels that one destination pixel covers; for example, 4x4 down to 2x2
        // gives (2, 2). Only Average uses it.
        Vector2 vPixelSize = new Vector2(vSourceSize.x / xWidth, vSourceSize.y / xHeight);

        //*** Loop through destination pixels and process
        Vector2 vCenter = new Vector2();
        for (i = 0; i < xLength; i++)
        {
            //*** Figure out x&y
            float xX = i % xWidth;
            // Example, 4x4 to 2x2: i = 3 gives column 1, row 1 and a source centre of (2, 2).
            float xY = Mathf.Floor(i / xWidth);

            //*** Calculate Center
            vCenter.x = (xX / xWidth) * vSourceSize.x;
            vCenter.y = (xY / xHeight) * vSourceSize.y;

            //*** Do Based on mode

            //*** Nearest neighbour (testing)
            if (pFilterMode == ImageFilterMode.Nearest)
            {

                //*** Nearest neighbour (testing)
                vCenter.x = Mathf.Min(Mathf.Round(vCenter.x), vSourceSize.x - 1);
                // The rounded centre is clamped to the last column and row; for centre (2, 2) the
                // source index is 2 * 4 + 2 = 10.
                vCenter.y = Mathf.Min(Mathf.Round(vCenter.y), vSourceSize.y - 1);

                //*** Calculate source index
                int xSourceIndex = (int)((vCenter.y * vSourceSize.x) + vCenter.x);

                //*** Copy Pixel
                aColor[i] = aSourceColor[xSourceIndex];
            }

            //*** Bilinear
            else if (pFilterMode == ImageFilterMode.Bilinear)
            {

                //*** Get Ratios
                float xRatioX = vCenter.x - Mathf.Floor(vCenter.x);
                // The fractional parts weight the blend; a whole-number centre such as (2, 2)
                // gives ratios of 0, so every lerp returns pixel 10.
                float xRatioY = vCenter.y - Mathf.Floor(vCenter.y);

                //*** Get Pixel index's (the next pixel up and right stays inside the source)
                float xCeil = Mathf.Min(Mathf.Ceil(vCenter.x), vSourceSize.x - 1);
                // Only the upper neighbours need clamping; the floor side cannot go below 0
                // because centres are never negative.
                float yCeil = Mathf.Min(Mathf.Ceil(vCenter.y), vSourceSize.y - 1);
                int xIndex1 = (int)(Mathf.Floor(vCenter.y) * vSourceSize.x + Mathf.Floor(vCenter.x));
                int xIndex2 = (int)(Mathf.Floor(vCenter.y) * vSourceSize.x + xCeil);
                int xIndex3 = (int)(yCeil * vSourceSize.x + Mathf.Floor(vCenter.x));
                int xIndex4 = (int)(yCeil * vSourceSize.x + xCeil);

                //*** Calculate Color
                aColor[i] = Color.Lerp(
                    Color.Lerp(aSourceColor[xIndex1], aSourceColor[xIndex2], xRatioX),
                    Color.Lerp(aSourceColor[xIndex3], aSourceColor[xIndex4], xRatioX),
                    xRatioY
                );
            }

            //*** Average
            else if (pFilterMode == ImageFilterMode.Average)
            {

                //*** Calculate grid around point
                int xXFrom = (int)Mathf.Max(Mathf.Floor(vCenter.x - (vPixelSize.x * 0.5f)), 0);
                // The box spans half a pixel size on each side of the centre and is clamped to the
                // source. For centre (2, 2) and size (2, 2), it covers columns and rows 1 to 2, so
                // four pixels are averaged.
                int xXTo = (int)Mathf.Min(Mathf.Ceil(vCenter.x + (vPixelSize.x * 0.5f)), vSourceSize.x);
                int xYFrom = (int)Mathf.Max(Mathf.Floor(vCenter.y - (vPixelSize.y * 0.5f)), 0);
                int xYTo = (int)Mathf.Min(Mathf.Ceil(vCenter.y + (vPixelSize.y * 0.5f)), vSourceSize.y);

                //*** Loop and accumulate
                Color oColorTemp = new Color();
                // Counts the pixels summed, which is the divisor for the average.
                float xGridCount = 0;
                for (int iy = xYFrom; iy < xYTo; iy++)
                {
                    for (int ix = xXFrom; ix < xXTo; ix++)
                    {

                        //*** Get Color
                        oColorTemp += aSourceColor[(int)((iy * vSourceSize.x) + ix)];

                        //*** Sum
                        xGridCount++;
                    }
                }

                //*** Average Color
                aColor[i] = oColorTemp / xGridCount;
            }
        }

        //*** Set Pixels
        oNewTex.SetPixels(aColor);
        // Apply uploads the pixel array to the texture; the caller owns the returned texture.
        oNewTex.Apply();

        //*** Return
        return oNewTex;
    }

}
