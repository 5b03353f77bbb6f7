/*
 * Switches the aircraft's light groups on and off from HUD toggles. init runs only once, through
 * the HUDScript guard, and starts a 0.2 s poll. When a TGPlaneControl appears, findAircraft sorts
 * its LightBlinking children into navigation, landing, strobe and transponder lists by name. It
 * then copies the current toggle values into stateLights, applies them and stops polling.
 * Afterwards, clicked flips one group at a time, keeping stateLights equal to what turnLights last
 * applied.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;


public class HUDLights : HUDScript
{
    //NAVLIGHTS
    TGPlaneControl aircraft;
    /// <summary>
    /// The lists stay null until init runs, which is why turnLights checks for null.
    /// </summary>
    ArrayList lstNavLights, lstLanding, lstStrobe, lstTransponder;
    public UnityEngine.UI.Toggle toggleNav, toggleLanding, toggleStroble, toggleTransponder, toggleNoSmoke, togglePassanger;
    
    public const int LIGHT_NAVLIGHT = 0, LIGHT_LANDING = 1, LIGHT_STROBE = 2, LIGHT_TRANSPONDER = 3, LIGHT_PASSANGER = 4;
    /// <summary>
    /// Indexed by the LIGHT_ constants, 0 to 4.
    /// </summary>
    bool[] stateLights = new bool[5];
    
    // Use this for initialization

    //Set the HUD public params
    public override void init()
    {
        if (alreadyInited()) return;

        lstNavLights = new ArrayList();
        lstLanding = new ArrayList();
        lstStrobe = new ArrayList();
        lstTransponder = new ArrayList();

    

        // Every light starts on; findAircraft overwrites these values with the toggle states once
        // the aircraft is found.
        for (int i = 0; i < stateLights.Length; i++)
        {
            stateLights[i] = true;
        }

        InvokeRepeating("findAircraft", 0.2f, 0.2f);


    }
    void findAircraft()
    {
        aircraft = FindObjectOfType<TGPlaneControl>();
        if (aircraft != null)
        {
            LightBlinking[] lights = aircraft.GetComponentsInChildren<LightBlinking>();
            String vermelha = removeChavesFromName(BuilderVARIABLES.LIGHT_RED);
            String verde = removeChavesFromName(BuilderVARIABLES.LIGHT_GREEN);
            String transponder = removeChavesFromName(BuilderVARIABLES.LIGHT_TRANSPONDER);
            String landingLight = removeChavesFromName(BuilderVARIABLES.LIGHT_FAROL);
            String strobe = removeChavesFromName(BuilderVARIABLES.LIGHT_BLINK);
            String landingLight2 = removeChavesFromName(BuilderVARIABLES.LIGHT_WHITE);

            

            for (int i = 0; i < lights.Length; i++)
            {

                GameObject go = lights[i].gameObject;

                // Matching is by substring of the object name, and the four checks are
                // independent, so a light whose name contains two of the markers lands in two
                // lists.
                if (go.name.IndexOf(vermelha) >= 0 || go.name.IndexOf(verde) >= 0)
                {
                    lstNavLights.Add(go);
                }

                if (go.name.IndexOf(transponder) >= 0)
                {
                    lstTransponder.Add(go);
                }

                if (go.name.IndexOf(landingLight) >= 0 || go.name.IndexOf(landingLight2) >= 0)
                {
                    lstLanding.Add(go);
                }

                if (go.name.IndexOf(strobe) >= 0)
                {
                    lstStrobe.Add(go);
                }



            }

            //Sync toggle
            stateLights[LIGHT_NAVLIGHT] = toggleNav.isOn;
            stateLights[LIGHT_LANDING] = toggleLanding.isOn;
            stateLights[LIGHT_STROBE] = toggleStroble.isOn;
            stateLights[LIGHT_TRANSPONDER] = toggleTransponder.isOn;
            stateLights[LIGHT_PASSANGER] = togglePassanger.isOn;

            // The passenger state is synced but has no object list, so only the four grouped
            // lights are switched here.
            turnLights(stateLights[LIGHT_NAVLIGHT], lstNavLights);
            turnLights(stateLights[LIGHT_LANDING], lstLanding);
            turnLights(stateLights[LIGHT_STROBE], lstStrobe);
            turnLights(stateLights[LIGHT_TRANSPONDER], lstTransponder);

            updatePassangerLight();
            updateLandingLight();
            
            CancelInvoke("findAircraft");

        }
    }
    /// <summary>
    /// Strips square brackets, so "[abc]" becomes "abc"; the builder names are searched for without
    /// them.
    /// </summary>
    private String removeChavesFromName(String txt)
    {
        txt = txt.Replace("[", string.Empty);
        txt = txt.Replace("]", string.Empty);
        return txt;
        
    }
    void turnLights(bool on, ArrayList lst)
    {
        if(lst == null)
        {
            return;
        }
        for (int i = 0; i < lst.Count; i++)
        {
            GameObject go = (GameObject)lst[i];
            go.SetActive(on);
        }
    }
    public void clicked(string light)
    {
        
        // The argument is the light constant plus one. "1" to "4" toggle navigation, landing,
        // strobe and transponder, "5" only plays the seat-belt sound, and "6" flips the passenger
        // flag. Text that is not an integer makes Int32.Parse throw, and other numbers do nothing.
        int lght = Int32.Parse(light);
        switch (lght)
        {

           
            
            case LIGHT_NAVLIGHT + 1:

                // The lights are set to the negated state first and the flag is flipped
                // afterwards, so both end up agreeing.
                turnLights(!stateLights[LIGHT_NAVLIGHT], lstNavLights);
                stateLights[LIGHT_NAVLIGHT] = !stateLights[LIGHT_NAVLIGHT];

                break;
            case LIGHT_LANDING + 1:
                turnLights(!stateLights[LIGHT_LANDING], lstLanding);
                stateLights[LIGHT_LANDING] = !stateLights[LIGHT_LANDING];
                updateLandingLight();
                break;
            case LIGHT_STROBE + 1:
                turnLights(!stateLights[LIGHT_STROBE], lstStrobe);
                stateLights[LIGHT_STROBE] = !stateLights[LIGHT_STROBE];
                break;
            case LIGHT_TRANSPONDER + 1:
                turnLights(!stateLights[LIGHT_TRANSPONDER], lstTransponder);
                stateLights[LIGHT_TRANSPONDER] = !stateLights[LIGHT_TRANSPONDER];
                break;
            case LIGHT_PASSANGER + 1:
                // Uses the aircraft stored by findAircraft, so this case requires the aircraft to
                // have been located first.
                aircraft.GetComponent<TGPlaneSoundControl>().SeatBelt.Play();
                break;
            case 6:
                stateLights[LIGHT_PASSANGER] = !stateLights[LIGHT_PASSANGER];
                updatePassangerLight();
                break;
        }
    }
    void updateLandingLight()
    {
    }
    void updatePassangerLight()
    {
    }
    public void activatePassangerLight( bool state)
    {
        // This method only changes the stored flag and the toggle; it switches no light objects
        // itself.
        stateLights[LIGHT_PASSANGER] = state;
        togglePassanger.isOn = state;
    }
    public void activateLandingLight(bool state)
    {
        stateLights[LIGHT_LANDING] = state;
        toggleLanding.isOn = state;
    }

}
