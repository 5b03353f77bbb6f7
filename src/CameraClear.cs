/*
 * Clear view that hides the player aircraft. The first enable snapshots the mesh and skinned
 * renderers that are enabled under the TGPlaneControl object. Each enable hides that snapshot and
 * marks the cockpit camera flag, and disable shows the snapshot again.
 */
using UnityEngine;
using System.Collections;

public class CameraClear : AircraftCamera {

	private ArrayList listToDisable;
	private ArrayList listToDisableSkinned;
	
	private GameObject pivotCamera;
	
	public override void init()
	{
		if(alreadyInited())
		{
			return;
		}
	}
	
	public override void enable()
	{
		// The snapshot is taken once, so renderers enabled later are never hidden here.
		if(listToDisable == null)
		{
			this.listToDisable = new ArrayList();
			this.listToDisableSkinned = new ArrayList();
			TGPlaneControl playerControl = FindObjectOfType<TGPlaneControl>();
			MeshRenderer[] meshs = playerControl.GetComponentsInChildren<MeshRenderer>();
			for(int i = 0; i < meshs.Length; i++)
			{
				if(meshs[i].enabled)
				{
					this.listToDisable.Add(meshs[i]);
				}
			}
			
			SkinnedMeshRenderer[] meshsSkin = playerControl.GetComponentsInChildren<SkinnedMeshRenderer>();
			for(int i = 0; i < meshsSkin.Length; i++)
			{
				if(meshsSkin[i].enabled)
				{
					this.listToDisableSkinned.Add(meshsSkin[i]);
				}
			}
		}
		
		MouseLook lookController = GetComponent<MouseLook>();
		if(lookController != null)
		{
			lookController.centerView();
		}

		enableDisableList(false);

		GameCamera.isCameraCockpit = true;
		
	}
	
	public override void disable()
	{
		
		enableDisableList(true);
		GameCamera.isCameraCockpit = false;
		
	}
	
	private void enableDisableList(bool status)
	{
		// Nothing to toggle if disable runs before the first enable.
		if(listToDisable == null)
		{
			return;
		}
		
		for(int i = 0; i < listToDisable.Count; i++)
		{
			MeshRenderer mesh = (MeshRenderer)listToDisable[i];
			mesh.enabled = status;
		}
		
		for(int i = 0; i < listToDisableSkinned.Count; i++)
		{
			SkinnedMeshRenderer mesh = (SkinnedMeshRenderer)listToDisableSkinned[i];
			mesh.enabled = status;
		}
	}

}
