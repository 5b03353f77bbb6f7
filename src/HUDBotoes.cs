/*
 * Gathers the six HUD panels into an array, gives each the canvas reference resolution, and sends
 * all of them back whenever a toggle in this object's group changes, then brings the panel that
 * the clicked toggle names to the front. init runs once, guarded by
 * alreadyInited. ativarScripts first runs each panel's own init and then sends them all back.
 * clicked reads the group's first active toggle before calling activate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HUDBotoes : HUDScript {
    private ToggleGroup group;
    public HUDPainel painelCameras;
    public HUDPainel painelLight;
    public HUDPainel painelAutoPilot;
    public HUDPainel painelComms;
    public HUDPainel painelEngine;
    public HUDPainel painelControls;

    public HUDPainel[] paineis;

    Vector3 desloc;
    
    public CanvasScaler scaler;

    public override void init()
    {
        if (alreadyInited())
        {
            return;
        }
        group = GetComponent<ToggleGroup>();
        // Rebuilt from the six fields every time, replacing anything assigned to paineis in the
        // inspector; unassigned fields stay null and are skipped below.
        paineis = new HUDPainel[6];
        paineis[0] = painelCameras;
        paineis[1] = painelLight;
        paineis[2] = painelAutoPilot;
        paineis[3] = painelComms;
        paineis[4] = painelEngine;
        paineis[5] = painelControls;
        for (int i = 0; i < paineis.Length;i++)
        {
            if (paineis[i] != null)
            {
                HUDPainel hp = paineis[i].gameObject.GetComponent<HUDPainel>();
                // Needs the scaler to be assigned, because its reference resolution is passed to
                // every panel.
                hp.initPainel(scaler.referenceResolution);
            }
        }
        Toggle[] tgl = gameObject.GetComponentsInChildren<Toggle>();
        bool isOn = false;
        for (int i = 0; i < tgl.Length; i++)
        {
            if (tgl[i].isOn)
            {
                activate(tgl[i].name);
                isOn = true;
            }
        }
        if (!isOn)
        {
            activate("none");
        }
        
    }

    public void ativarScripts()
    {
        painelCameras.GetComponent<HUDScript>().init();
        painelLight.GetComponent<HUDScript>().init();
        painelAutoPilot.GetComponent<HUDScript>().init();
        painelComms.GetComponent<HUDScript>().init();
        painelEngine.GetComponent<HUDScript>().init();
        painelControls.GetComponent<HUDScript>().init();
        activate("none");
       
    }

    void activate(string toActivate)
    {
        // Every panel goes back through toBack, then the panel named comes to the front.
        painelCameras.toBack();
        painelLight.toBack();
        painelAutoPilot.toBack();
        painelComms.toBack();
        painelEngine.toBack();
        painelControls.toBack();         
        if (paineis != null)
            foreach (HUDPainel p in paineis)
                if (p != null && p.name == toActivate) p.toFront();
    }

    public void clicked(string name)
    {
        // Only the first active toggle in the group is examined.
        System.Collections.IEnumerator active = group.ActiveToggles().GetEnumerator();
        active.MoveNext();
        Toggle tgl = (Toggle)active.Current;
       
        if (tgl!=null)
        {
            activate(name);
        }
        else
        {
            
            activate("none");
        }
        
    }

    

}
