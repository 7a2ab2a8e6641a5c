// The player's prefab table: for each prefab the code loads by name (Resources.Load), the objects
// and components the code expects in it (what a Unity prefab would hold).
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace TorchPlayer
{
	public static class PrefabTable
	{
		// prefabs that the code opens under the UI camera
		private static readonly HashSet<string> _ui = new HashSet<string>();

		public static void Register()
		{
			add("Dialog_SimpleModal", () => modalDialog("Dialog_SimpleModal", 400f, 240f));
			add("Dialog_LargeModal", () => modalDialog("Dialog_LargeModal", 600f, 400f));
			add("UI_GoldGemBP", goldGemBP);
			add("UI_Price", price);
			add("UI_Reward", reward);
			add("UI_ClassIcon", classIcon);
			add("Menu_Inven", () => { GameObject root = new GameObject("Menu_Inven"); root.AddComponent<InvenMenuController>(); return root; });
			add("Dialog_SetItemDetail", setItemDetail);
			add("Dialog_RandomBoxDetail", randomBoxDetail);
			add("UI_TitleMessage", titleMessage);
			add("Dialog_RalratiaLive", ralratiaLive);
			add("Dialog_ServerSelect", serverSelect);
		}

		public static bool IsUI(string name)
		{
			return _ui.Contains(name);
		}

		private static void add(string name, Func<GameObject> build)
		{
			Engine.Prefabs[name] = build;
			_ui.Add(name);
		}

		// ModalDialogController: the background button holds the title; OK and Cancel call the dialog
		private static GameObject modalDialog(string name, float width, float height)
		{
			GameObject root = new GameObject(name);
			ModalDialogController dialog = root.AddComponent<ModalDialogController>();

			dialog._btnBackground = button(root, "_btnBackground", Vector3.zero, null, null);
			dialog._btnBackground.SetSize(width, height);
			dialog._btnOK = button(root, "_btnOK", new Vector3(-width / 4f, -height / 3f, -0.1f), dialog, "OnBtnOK");
			dialog._btnCancel = button(root, "_btnCancel", new Vector3(width / 4f, -height / 3f, -0.1f), dialog, "OnBtnCancel");
			dialog._textMessage = child(root, "_textMessage", new Vector3(0f, height / 8f, -0.1f)).AddComponent<SpriteText>();
			return root;
		}

		// GoldGemBPController: its three texts are its fields
		private static GameObject goldGemBP()
		{
			GameObject root = new GameObject("UI_GoldGemBP");
			root.AddComponent<GoldGemBPController>();
			return root;
		}

		// PriceController: the unit icon img_unit (gold, gem, BP by its state) left of the price text
		private static GameObject price()
		{
			GameObject root = new GameObject("UI_Price");
			root.AddComponent<PriceController>();
			UIButton unit = button(root, "img_unit", new Vector3(-30f, 0f, -0.1f), null, null);
			unit.SetMaterial(material("GoldGemBP"));
			return root;
		}

		// RewardController: the count is the SpriteText on its own object; the icon is made by the code
		private static GameObject reward()
		{
			GameObject root = new GameObject("UI_Reward");
			root.AddComponent<SpriteText>();
			root.AddComponent<RewardController>();
			return root;
		}

		// ClassIconSelector: on a button drawn from the class icon sheet
		private static GameObject classIcon()
		{
			GameObject root = new GameObject("UI_ClassIcon");
			root.AddComponent<UIButton>().SetMaterial(material("ClassIcon"));
			root.AddComponent<ClassIconSelector>();
			return root;
		}

		// SetItemDetailDialog: four item slots, each a button with a lens_mark button, and a close button
		private static GameObject setItemDetail()
		{
			GameObject root = new GameObject("Dialog_SetItemDetail");
			SetItemDetailDialog dialog = root.AddComponent<SetItemDetailDialog>();
			dialog._itemObjs = new GameObject[4];
			for (int i = 0; i < dialog._itemObjs.Length; i++) {
				UIButton slot = button(root, "item_" + i, new Vector3(0f, 20f, -0.1f), null, null);
				button(slot.gameObject, "lens_mark", new Vector3(40f, 40f, -0.1f), null, null);
				dialog._itemObjs[i] = slot.gameObject;
			}
			button(root, "_btnClose", new Vector3(0f, -120f, -0.1f), dialog, "OnBtnClose");
			return root;
		}

		// RandomBoxDetailPopupDialog: its texts are its fields; buy and cancel buttons
		private static GameObject randomBoxDetail()
		{
			GameObject root = new GameObject("Dialog_RandomBoxDetail");
			RandomBoxDetailPopupDialog dialog = root.AddComponent<RandomBoxDetailPopupDialog>();
			button(root, "_btnBuy", new Vector3(-100f, -120f, -0.1f), dialog, "OnBtnBuy");
			button(root, "_btnCancel", new Vector3(100f, -120f, -0.1f), dialog, "OnBtnCancel");
			return root;
		}

		// TorchTitleMessage's title: a button (its state the back colour) with the effect animation "anim"
		private static GameObject titleMessage()
		{
			GameObject root = new GameObject("UI_TitleMessage");
			root.AddComponent<UIButton>().SetSize(480f, 80f);
			GameObject anim = child(root, "anim", new Vector3(0f, 0f, -0.1f));
			anim.AddComponent<MeshRenderer>().sharedMaterial = material("TitleEffect");
			SpriteAnimHandler handler = anim.AddComponent<SpriteAnimHandler>();
			handler.tilesX = 4;
			handler.tilesY = 4;
			return root;
		}

		// RalratiaLiveDialog: texts, the live info and login buttons, and a close button
		private static GameObject ralratiaLive()
		{
			GameObject root = new GameObject("Dialog_RalratiaLive");
			RalratiaLiveDialog dialog = root.AddComponent<RalratiaLiveDialog>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textDesc = child(root, "_textDesc", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._textLiveLogin = child(root, "_textLiveLogin", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnLiveInfo = button(root, "_btnLiveInfo", new Vector3(-100f, -80f, -0.1f), dialog, "OnBtnLiveInfo");
			dialog._btnLogin = button(root, "_btnLogin", new Vector3(100f, -80f, -0.1f), dialog, "OnBtnChangeAccount");
			button(root, "_btnExit", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnExit");
			return root;
		}

		// ServerSelectMenuController: the region radio buttons (one group), the texts and OK
		private static GameObject serverSelect()
		{
			GameObject root = new GameObject("Dialog_ServerSelect");
			ServerSelectMenuController dialog = root.AddComponent<ServerSelectMenuController>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textMessage = child(root, "_textMessage", new Vector3(0f, 80f, -0.1f)).AddComponent<SpriteText>();
			dialog._rdoAsia = radio(root, "_rdoAsia", new Vector3(0f, 40f, -0.1f));
			dialog._rdoAmerica = radio(root, "_rdoAmerica", new Vector3(0f, 0f, -0.1f));
			dialog._rdoEurope = radio(root, "_rdoEurope", new Vector3(0f, -40f, -0.1f));
			dialog._rdoKorea = radio(root, "_rdoKorea", new Vector3(0f, -80f, -0.1f));
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -130f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		private static UIRadioBtn radio(GameObject parent, string name, Vector3 position)
		{
			return child(parent, name, position).AddComponent<UIRadioBtn>();
		}

		// a material asset of the prefab (a blank: nothing is drawn)
		private static Material material(string name)
		{
			Material mat = (Material)Activator.CreateInstance(typeof(Material), true);
			mat.name = name;
			return mat;
		}

		private static UIButton button(GameObject parent, string name, Vector3 position, MonoBehaviour script, string method)
		{
			UIButton btn = child(parent, name, position).AddComponent<UIButton>();
			btn.scriptWithMethodToInvoke = script;
			btn.methodToInvoke = method ?? string.Empty;
			return btn;
		}

		private static GameObject child(GameObject parent, string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = position;
			return go;
		}
	}
}
