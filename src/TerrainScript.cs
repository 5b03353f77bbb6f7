/*
 * Gathers every descendant GameObject of this object into childs, depth first, with each parent
 * listed before its own children. populateChildList discards any earlier list before rebuilding.
 */
using System.Collections;
using UnityEngine;

public class TerrainScript : MonoBehaviour 
{
	private ArrayList childs;

	private TGPlaneControl planeControl;

	private Vector3 desloc;
	
	private void Start () 
	{
	}

	private void Update () 
	{
		
	}
	private void populateChildList()
	{
		if(childs!=null)
		{
			childs.Clear();
			childs=null;
		}
		childs=new ArrayList();
		namesRecursivelly(this.gameObject.transform);
	}

	public void namesRecursivelly(Transform parent)
	{
		foreach (Transform child in parent)
		{
			if(child.childCount>0)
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
