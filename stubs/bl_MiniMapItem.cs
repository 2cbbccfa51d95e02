// A small replacement for the minimap package's item: an object's icon on the minimap, which its
// owner can hide.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public bool IconHidden;

	public void HideItem()
	{
		IconHidden = true;
		Host.Note("minimap icon hidden: " + gameObject.name);
	}
}
