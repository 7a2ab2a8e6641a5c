/*
 * Puts equipment meshes on a character. LoadWeapon builds a resource path from the character's
 * class and the weapon name, then instantiates the prefab once per hand that class uses.
 * AttachWeapon places each instance on the controller's left or right socket, destroys the weapon
 * it replaces, and records the weapon, its trail and its material on the controller. The two part
 * loaders rebind an armor prefab's skinned meshes onto the character's own skeleton. They keep one
 * container object per item category in _customizingParts, so loading a category again swaps out
 * the old container.
 */
using UnityEngine;
using System.Collections;

public class TorchCharacterCustomizer : MonoBehaviour
{
	/// <summary>
	/// Skeleton root that the skinned meshes of customized parts are rebound to, so the parts
	/// deform with the character's bones.
	/// </summary>
	public Transform	_rootBone;
	
	/// <summary>
	/// Found in Awake on the same GameObject. Every weapon method reads sockets and class from it
	/// and writes the attached weapons back to it.
	/// </summary>
	private TorchCharacterController _charController;
	/// <summary>
	/// Holds CustomizingData entries. The loaders scan it by category to find the container a new
	/// part replaces.
	/// </summary>
	private ArrayList _customizingParts = new ArrayList();
	/// <summary>
	/// Pairs an item category with the container GameObject currently shown for that category.
	/// </summary>
	public class CustomizingData
	{
		public TorchItemDef.ItemCategory partType;
		public GameObject partObj;
	}

	void Awake()
	{
		_charController = transform.GetComponent<TorchCharacterController>();
	}
	
	/// <summary>
	/// Each class branch destroys the controller's previous weapon for the chosen socket before
	/// storing the new one, so a socket never keeps two weapons. The instance is assumed
	/// unparented, so its world rotation is still the prefab's rotation; that rotation is copied
	/// into localRotation to keep the prefab's orientation relative to the socket.
	/// </summary>
	void AttachWeapon(GameObject weapon, bool isLeftSocket)
	{
		TorchItemDef.CharClass charClass = (TorchItemDef.CharClass)_charController.GetObjectType();
		
		// Archers only use the left socket, so a right-socket request returns before anything is
		// destroyed.
		if (charClass == TorchItemDef.CharClass.Archer) {			
			// archer does not have right weapon
			if (!isLeftSocket) {
				return;
			}
			
			if (null != _charController._leftWeapon) {
				Destroy(_charController._leftWeapon.gameObject);
			}
			// Read before any reparenting, so this is the world position the instance was spawned
			// at, which equals the prefab's stored position.
			_charController._leftWeaponElementalOffset = weapon.transform.position;
				
			// for animator bug
			SkinnedMeshRenderer weaponMesh = weapon.GetComponentInChildren<SkinnedMeshRenderer>();
			if (null != weaponMesh) {
				Transform weaponSocket = _charController._leftWeaponSocket;
				// A skinned weapon is rebuilt under the socket by ProcessBonedObject. The rebuilt
				// copy becomes the weapon and the spawned instance is thrown away.
				GameObject replaceObject = SkinnedMeshTools.ProcessBonedObject(weaponMesh, weaponSocket, weaponSocket);
				replaceObject.transform.localPosition = Vector3.zero;
				replaceObject.transform.localRotation = weapon.transform.rotation;
				replaceObject.transform.localScale = Vector3.one;
				replaceObject.layer = TorchCharacterController.weaponLayer;
				
				_charController._leftWeapon = replaceObject.transform;
				Destroy(weapon);
			}
			else {
				// Setting parent keeps the world pose, so the rotation read on the localRotation
				// line below is still the spawn rotation.
				weapon.transform.parent = _charController._leftWeaponSocket;
				weapon.transform.localPosition = Vector3.zero;
				weapon.transform.localRotation = weapon.transform.rotation;
				weapon.transform.localScale = Vector3.one;
				
				_charController._leftWeapon = weapon.transform;
			}
		}
		else if (charClass == TorchItemDef.CharClass.Berserker) {
			
			// Berserkers use either socket, and the elemental offset is tracked for each hand on
			// its own.
			if (isLeftSocket) {
				if (null != _charController._leftWeapon) {
					Destroy(_charController._leftWeapon.gameObject);
				}
				_charController._leftWeaponElementalOffset = weapon.transform.position;
			}
			else {
				if (null != _charController._rightWeapon) {
					Destroy(_charController._rightWeapon.gameObject);
				}
				_charController._rightWeaponElementalOffset = weapon.transform.position;
			}
				
			// for animator bug
			SkinnedMeshRenderer weaponMesh = weapon.GetComponentInChildren<SkinnedMeshRenderer>();
			if (null != weaponMesh) {
				Transform weaponSocket = isLeftSocket ? _charController._leftWeaponSocket : _charController._rightWeaponSocket;
				GameObject replaceObject = SkinnedMeshTools.ProcessBonedObject(weaponMesh, weaponSocket, weaponSocket);
				replaceObject.transform.localPosition = Vector3.zero;
				replaceObject.transform.localRotation = weapon.transform.rotation;
				replaceObject.transform.localScale = Vector3.one;
				replaceObject.layer = TorchCharacterController.weaponLayer;
				
				TorchPCLocalController pcController = _charController as TorchPCLocalController;
				TorchPCSimulatedController simulatedController = _charController as TorchPCSimulatedController;
				if (isLeftSocket) {
					_charController._leftWeapon = replaceObject.transform;
					// The trail is moved onto the socket before the instance is destroyed below,
					// so it outlives the instance it came from. The trail stored may be null when
					// the prefab has none.
					MeleeWeaponTrail meleeWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
					if (null != meleeWeaponTrail) {
						meleeWeaponTrail.transform.parent = weaponSocket;	
						meleeWeaponTrail.transform.localPosition = Vector3.zero;
						meleeWeaponTrail.transform.localRotation = weapon.transform.rotation;
						meleeWeaponTrail.transform.localScale = Vector3.one;
					}
					
					if (null != pcController) {
						// Only the local or the simulated controller type carries a trail field;
						// the old trail is destroyed so the controller keeps just one per hand.
						if (null != pcController._leftWeaponTrail)
						    Destroy(pcController._leftWeaponTrail.gameObject);
						
						pcController._leftWeaponTrail = meleeWeaponTrail;
					}
					else if (null != simulatedController) {
						if (null != simulatedController._leftWeaponTrail)
						    Destroy(simulatedController._leftWeaponTrail.gameObject);
						
						simulatedController._leftWeaponTrail = meleeWeaponTrail;
					}
				}
				else {
					_charController._rightWeapon = replaceObject.transform;
					MeleeWeaponTrail meleeWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
					if (null != meleeWeaponTrail) {
						meleeWeaponTrail.transform.parent = weaponSocket;	
						meleeWeaponTrail.transform.localPosition = Vector3.zero;
						meleeWeaponTrail.transform.localRotation = weapon.transform.rotation;
						meleeWeaponTrail.transform.localScale = Vector3.one;
					}
					
					if (null != pcController) {
						if (null != pcController._rightWeaponTrail)
						    Destroy(pcController._rightWeaponTrail.gameObject);
						
						pcController._rightWeaponTrail = meleeWeaponTrail;
					}
					else if (null != simulatedController) {
						if (null != simulatedController._rightWeaponTrail)
						    Destroy(simulatedController._rightWeaponTrail.gameObject);
						
						simulatedController._rightWeaponTrail = meleeWeaponTrail;
					}
				}
				
				// Deferred by Unity to the end of the frame, so the material lookup at the end of
				// this method can still reach this instance's renderers.
				Destroy(weapon);
			}
			else {
			
				weapon.transform.parent = isLeftSocket ? _charController._leftWeaponSocket : _charController._rightWeaponSocket;
				weapon.transform.localPosition = Vector3.zero;
				weapon.transform.localRotation = weapon.transform.rotation;
				weapon.transform.localScale = Vector3.one;
				
				if (isLeftSocket)
					_charController._leftWeapon = weapon.transform;
				else
					_charController._rightWeapon = weapon.transform;
			}
		}
		else if (charClass == TorchItemDef.CharClass.Sorceress) {
			// The Sorceress always takes the right socket, whatever isLeftSocket says.
			if (null != _charController._rightWeapon) {
				Destroy(_charController._rightWeapon.gameObject);
			}
			_charController._rightWeaponElementalOffset = weapon.transform.position;
				
			// for animator bug
			SkinnedMeshRenderer weaponMesh = weapon.GetComponentInChildren<SkinnedMeshRenderer>();
			if (null != weaponMesh) {
				Transform weaponSocket = _charController._rightWeaponSocket;
				GameObject replaceObject = SkinnedMeshTools.ProcessBonedObject(weaponMesh, weaponSocket, weaponSocket);
				replaceObject.transform.localPosition = Vector3.zero;
				replaceObject.transform.localRotation = weapon.transform.rotation;
				replaceObject.transform.localScale = Vector3.one;
				replaceObject.layer = TorchCharacterController.weaponLayer;
						
				TorchPCLocalController pcController = _charController as TorchPCLocalController;
				TorchPCSimulatedController simulatedController = _charController as TorchPCSimulatedController;
				
				_charController._rightWeapon = replaceObject.transform;
				// Same trail handoff as the Berserker, limited to the right hand.
				MeleeWeaponTrail meleeWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
				if (null != meleeWeaponTrail) {
					meleeWeaponTrail.transform.parent = weaponSocket;	
					meleeWeaponTrail.transform.localPosition = Vector3.zero;
					meleeWeaponTrail.transform.localRotation = weapon.transform.rotation;
					meleeWeaponTrail.transform.localScale = Vector3.one;
				}
				
				if (null != pcController) {
					if (null != pcController._rightWeaponTrail)
					    Destroy(pcController._rightWeaponTrail.gameObject);
					
					pcController._rightWeaponTrail = meleeWeaponTrail;
				}
				else if (null != simulatedController) {
					if (null != simulatedController._rightWeaponTrail)
					    Destroy(simulatedController._rightWeaponTrail.gameObject);
					
					simulatedController._rightWeaponTrail = meleeWeaponTrail;
				}
				
				Destroy(weapon);
			}
			else {
				weapon.transform.parent = _charController._rightWeaponSocket;
				weapon.transform.localPosition = Vector3.zero;
				weapon.transform.localRotation = weapon.transform.rotation;
				
				_charController._rightWeapon = weapon.transform;
			}
		}
		else {
			// Any other class attaches the instance directly with no skinned rebuild. The trail is
			// whatever MeleeWeaponTrail the instance contains, and it stays under the instance
			// instead of being moved to the socket.
			weapon.transform.parent = isLeftSocket ? _charController._leftWeaponSocket : _charController._rightWeaponSocket;
			weapon.transform.localPosition = Vector3.zero;
			weapon.transform.localRotation = weapon.transform.rotation;
			weapon.transform.localScale = Vector3.one;
			
			Transform targetWeapon = isLeftSocket ? _charController._leftWeapon : _charController._rightWeapon;
			if (null != targetWeapon) {
				Destroy(targetWeapon.gameObject);
			}			
			
			TorchPCLocalController pcController = _charController as TorchPCLocalController;
			TorchPCSimulatedController simulatedController = _charController as TorchPCSimulatedController;
			if (isLeftSocket) {
				_charController._leftWeapon = weapon.transform;
				if (pcController)
					pcController._leftWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
				if (simulatedController)
					simulatedController._leftWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();
			}
			else {
				_charController._rightWeapon = weapon.transform;
				if (pcController)
					pcController._rightWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();		
				if (simulatedController)
					simulatedController._rightWeaponTrail = weapon.transform.GetComponentInChildren<MeleeWeaponTrail>();	
			}
		}
		
		// Taken from the first Renderer under the instance, even where the instance is queued for
		// destruction. Reading Renderer.material gives the controller its own material copy rather
		// than the shared asset.
		_charController._weaponMat = weapon.transform.GetComponentInChildren<Renderer>().material;		
	}
	
	/// <summary>
	/// The prefab is found at Weapon/&lt;class&gt;/&lt;prefix&gt;_EquipMesh. For example, class
	/// Berserker and prefix P give Weapon/Berserker/P_EquipMesh. After attaching, the elemental
	/// option and effect visibility are pushed to the controller.
	/// </summary>
	public void LoadWeapon(string weaponName, TorchItemDef.ItemData.OptionName elementalOption)
	{
		TorchItemDef.CharClass charClass = (TorchItemDef.CharClass)_charController.GetObjectType();
		string weaponPrefix = TorchItemManager.ExtractCommonPrefabName( weaponName );
		
		string equipMeshName = "Weapon/" + charClass.ToString() + "/" + weaponPrefix + "_EquipMesh";
		
			GameObject equipMesh = Resources.Load(equipMeshName) as GameObject;
			
			if (null == equipMesh) {
				TorchLogger.LogError("[ERROR] cannot find weapon prefab - " + equipMeshName);
				return;
			}
		
			GameObject curEquipMesh = GameObject.Instantiate(equipMesh, equipMesh.transform.position, equipMesh.transform.rotation) as GameObject;
			if (null == curEquipMesh)
				return;
		
			// The class read here decides how many copies are made and which sockets they go to.
			// AttachWeapon makes its own check of the class for where each copy goes.
			TorchRaceContext.eRaceID raceID = _charController.GetObjectType();
			if (raceID == TorchRaceContext.eRaceID.e_Assassin
				|| raceID == TorchRaceContext.eRaceID.e_Berserker) {
				// Assassin and Berserker wield two copies. The second is a fresh instance because
				// AttachWeapon may destroy or reparent the first.
				AttachWeapon(curEquipMesh, true);
				curEquipMesh = GameObject.Instantiate(equipMesh, equipMesh.transform.position, equipMesh.transform.rotation) as GameObject;
				AttachWeapon(curEquipMesh, false);
			}
			else if (raceID == TorchRaceContext.eRaceID.e_Archer) {
				AttachWeapon(curEquipMesh, true);
			}
			else if (raceID == TorchRaceContext.eRaceID.e_Sorceress) {
				AttachWeapon(curEquipMesh, false);
			}
		
		TorchCharacterController charCtrl = transform.GetComponent<TorchCharacterController>();
		if(null != charCtrl)
		{
			// Weapon effects show only in the menu phase on the inventory or shop screen;
			// everywhere else they are hidden.
			bool showWeaponEffect = false;
			if(JDConfig.Instance._menuPhase)
			{
				if ( "inven" == JDConfig.Instance._menuName || 
				     "shop" == JDConfig.Instance._menuName ) 
					showWeaponEffect = true;
			}
			
			charCtrl.SetWeaponElementalOption( elementalOption );
			charCtrl.ShowWeaponEffect(showWeaponEffect);
		}		
	}
	
	/// <summary>
	/// Works like LoadCustomizingPart, but the caller passes the class and the mesh name, and the
	/// path gets no _EquipMesh suffix: category C, class K and name N load C/K/N.
	/// </summary>
	public void EditorLoadCustomizingPart(TorchItemDef.ItemCategory itemCategory, string pcClass, string equipMeshName)
	{
		string customizeFilePath = itemCategory.ToString() + "/" + pcClass + "/" + equipMeshName;
		
		GameObject customizeFile = Resources.Load(customizeFilePath) as GameObject;
		if (null == customizeFile)
		{
			TorchLogger.LogError("[ERROR] cannot find parts prefab - " + customizeFilePath);
			return;
		}
		
		// A temporary instance is spawned only to read its skinned meshes. It is destroyed once
		// they have been rebound into replacePart.
		GameObject curCustomizeFile = GameObject.Instantiate(customizeFile, Vector3.zero, customizeFile.transform.rotation) as GameObject;
		// Empty container under the character, named <category>_<name>. Every rebound mesh of this
		// part hangs under it, so one Destroy removes the whole part later.
		GameObject replacePart = new GameObject(itemCategory.ToString() + "_" + equipMeshName);
		replacePart.transform.parent = transform;
		
		SkinnedMeshRenderer[] skinMeshes = curCustomizeFile.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer srcMesh in skinMeshes) {
			// Bones are resolved against _rootBone, so the mesh follows the character's skeleton
			// instead of the prefab's own.
			GameObject processedMesh = SkinnedMeshTools.ProcessBonedObject (srcMesh, replacePart.transform, _rootBone);
			processedMesh.layer = TorchCharacterController.charPCLayer;
		}
		
		Destroy(curCustomizeFile);
		curCustomizeFile = null;
		customizeFile = null;
		
		GameObject prevReplacePart = null;
		
		// Only the first entry matching the category gets the new container. Its old container is
		// kept aside for destruction.
		for (int i = 0; i < _customizingParts.Count; ++i) {
			if (null != _customizingParts[i]) {
				CustomizingData customData = (CustomizingData)_customizingParts[i];
				if (customData.partType == itemCategory) {
					prevReplacePart = customData.partObj;					
					customData.partObj = replacePart;
					break;
				}
			}
		}
		
		// No entry for the category yet, so one is added; later loads of this category replace its
		// container.
		if (null == prevReplacePart) {
			CustomizingData newData = new CustomizingData();
			newData.partType = itemCategory;
			newData.partObj = replacePart;
			_customizingParts.Add(newData);
		}				
						
		
		if (null != prevReplacePart) {
			// Unparented first because Destroy is deferred. This takes the old part out of the
			// character's hierarchy at once, so it is not found there again during the current
			// frame.
			prevReplacePart.transform.parent = null;
			Destroy(prevReplacePart);
			prevReplacePart = null;
		}
	}
	
	/// <summary>
	/// The path is &lt;category&gt;/&lt;class requirement&gt;/&lt;common prefix&gt;_EquipMesh. For
	/// example, category C, requirement K and prefix P give C/K/P_EquipMesh. Loading a second item
	/// of the same category replaces the first one's container.
	/// </summary>
	public void LoadCustomizingPart(TorchItemDef.ItemData itemData)
	{
		string itemCategory = itemData.category.ToString();
		
		// for easy adding items
		string commonPrefab = TorchItemManager.ExtractCommonPrefabName(itemData.name);
		
		string customizeFilePath = itemCategory + "/" + itemData.req.classReq.ToString() + "/" + commonPrefab + "_EquipMesh";
		
		GameObject customizeFile = Resources.Load(customizeFilePath) as GameObject;
		if (null == customizeFile)
		{
			TorchLogger.LogError("[ERROR] cannot find parts prefab - " + customizeFilePath);
			return;
		}
		
		GameObject curCustomizeFile = GameObject.Instantiate(customizeFile, Vector3.zero, customizeFile.transform.rotation) as GameObject;
		// Named after the full item name, not the shared prefix, so two items built from the same
		// prefab still give containers with different names.
		GameObject replacePart = new GameObject(itemCategory + "_" + itemData.name);
		replacePart.transform.parent = transform;
		
		SkinnedMeshRenderer[] skinnedMeshes = curCustomizeFile.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer bonedMesh in skinnedMeshes ) {
			GameObject replaceObject = SkinnedMeshTools.ProcessBonedObject(bonedMesh, replacePart.transform, _rootBone);
			replaceObject.layer = TorchCharacterController.charPCLayer;
		}
		
		Destroy(curCustomizeFile);
		curCustomizeFile = null;
		customizeFile = null;
		
		GameObject prevReplacePart = null;
		// Same replace-or-append step as the editor loader, keyed on the item's category.
		for (int i = 0; i < _customizingParts.Count; ++i) {
			if (null != _customizingParts[i]) {
				CustomizingData customData = (CustomizingData)_customizingParts[i];
				if (customData.partType == itemData.category) {
					prevReplacePart = customData.partObj;					
					customData.partObj = replacePart;
					break;
				}
			}
		}
		
		if (null == prevReplacePart) {
			CustomizingData newData = new CustomizingData();
			newData.partType = itemData.category;
			newData.partObj = replacePart;
			_customizingParts.Add(newData);
		}
		
		if (null != prevReplacePart) {
			// Detached before the deferred Destroy, for the same reason as in the editor loader.
			prevReplacePart.transform.parent = null;
			Destroy(prevReplacePart);
			prevReplacePart = null;
		}
	}	
}
