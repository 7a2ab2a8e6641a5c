/*
 * Picks a class icon by sliding the UIButton material's texture offset to one of four
 * quarter-width columns, and applies the last class again whenever the object is re-enabled.
 */
using UnityEngine;

public class ClassIconSelector : MonoBehaviour
{
	private uint _classType = 0;
	
	// Use this for initialization
	void OnEnable () 
	{
		// 0 means no class has been shown yet.
		if(_classType > 0)
		{
			Show(_classType);
		}
	}
	
	public void Show(uint classType)
	{
		_classType = classType;
		
		UIButton uiBtn = transform.GetComponent<UIButton>();
		if(null == uiBtn)
			return;
		
		Material mat = uiBtn.renderer.material;
		// Any class value not listed leaves the current offset as it was.
		switch (classType)
		{
		case (int)Character.PlayerCharacter.ECHARTYPE.WARRIOR:
			mat.SetTextureOffset("_MainTex", new Vector2(0.25f, 0f));
			break;
		case (int)Character.PlayerCharacter.ECHARTYPE.WITCH:
			mat.SetTextureOffset("_MainTex", new Vector2(0.0f, 0f));
			break;
		case (int)Character.PlayerCharacter.ECHARTYPE.SPEEDSTER:
			mat.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
			
			break;
		case (int)Character.PlayerCharacter.ECHARTYPE.SLAYER:
			mat.SetTextureOffset("_MainTex", new Vector2(0.75f, 0f));
			break;
		}
	}
}
