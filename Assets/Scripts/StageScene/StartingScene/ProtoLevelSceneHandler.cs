/*
 * Sets up a stage scene. Awake activates only the level under LevelRoot that matches the selected
 * level index, preloads object pools for potions, gold drops and mobs, and turns on fog. Start
 * then begins either offline play, placing the local player at starting_point, or network play,
 * spawning the player through the network and hiding background objects. _levelConfig is set in
 * Awake before the preload methods read it, so that order must be kept. OnDestroy sends any
 * offline purchase records that are still stored.
 */
using System;
using UnityEngine;
using obritia.Level;
using obritia.Spawn;
using Network = obritia.Game.Network;

public class ProtoLevelSceneHandler : MonoBehaviour
{
    public static ProtoLevelSceneHandler Instance = null;
    IsometricCameraController _camController;

    [HideInInspector]
    public TorchLevelConfig _levelConfig;
    [HideInInspector]
    public TorchLightSetting _lightSetting;

    void Awake() 
    {
        // Exposed statically; later handlers overwrite it.
        Instance = this;

        // Must run before PreLoadDropItems and PreLoadMobs, which read _levelConfig.
        _levelConfig = EnableSelectedLevel();

        OnSceneLoaded();

        JDConfig.Instance._menuPhase = false;

        PreLoadDropItems();
        PreLoadMobs();

        RenderSettings.fog = true;

        ObjectManager.Instance.GetLocalPC().localScale = Vector3.one;

        AudioManager.Instance.ApplySettings();
    }

    void OnDestroy()
    {
        if (null != ShopClient.Instance && PridaRix.JDGameData.GetOfflinePurchaseRecords().Count > 0)
        {
            ShopClient.Instance.SendOfflineRecordsSync();
        }
    }
    
    /// <summary>
    /// Each child of LevelRoot is named with a number. The first child whose parsed name equals
    /// _levelIndex is activated, and every other child, including later duplicates, is deactivated.
    /// For example, with children "0", "1", "2" and index 1, only "1" stays active. Names stop
    /// being parsed after the match. Returns null if nothing matches or LevelRoot is missing. The
    /// light setting is captured from the root along the way.
    /// </summary>
    TorchLevelConfig EnableSelectedLevel()
    {
        GameObject LevelRootObj = GameObject.Find("LevelRoot");
        if (null == LevelRootObj)
        {
            TorchLogger.LogError("cannot find 'LevelRoot' object");
            return null;
        }

        _lightSetting = LevelRootObj.GetComponent<TorchLightSetting>();

        TorchLevelConfig EnableConfig = null;
        int childCount = LevelRootObj.transform.GetChildCount();
        for (int i = 0; i < childCount; ++i)
        {
            Transform childObj = LevelRootObj.transform.GetChild(i);
            TorchLevelConfig config = childObj.GetComponent<TorchLevelConfig>();

            if (null == EnableConfig)
            {
                uint index = uint.Parse(config.name);
                if (index == JDConfig.Instance._levelIndex)
                {
                    EnableConfig = config;
                    childObj.gameObject.SetActiveRecursively(true);
                    continue;
                }
            }

            childObj.gameObject.SetActiveRecursively(false);
        }

        return EnableConfig;
    }

    /// <summary>
    /// Returns the first level config whose object is active, or null.
    /// </summary>
    TorchLevelConfig GetEnabledLevel()
    {
        GameObject LevelRootObj = GameObject.Find("LevelRoot");
        if (null == LevelRootObj)
        {
            TorchLogger.LogError("cannot find 'LevelRoot' object");
            return null;
        }

        TorchLevelConfig[] ConfigArr = LevelRootObj.GetComponentsInChildren<TorchLevelConfig>();
        foreach (TorchLevelConfig c in ConfigArr)
        {
            if (c.gameObject.active)
            {
                return c;
            }
        }

        return null;
    }

    // Use this for initialization
    void Start()
    {
        SetTargetFrameRate();

        if (! JDConfig.Instance._isNetworkPlay || 
            JDConfig.Instance.IsUnlimitTower())
        {
            OnPressOffLineStart();
        }
        else
        {
            StartNetworkPlay();
        }

        TorchItemManager.Instance.Clear();

        // The cast keeps the low 32 bits of the tick count as the seed.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
    }

    /// <summary>
    /// Caches the camera controller; if it is missing, audio settings are not applied here, though
    /// Awake applies them again at its end.
    /// </summary>
    public virtual void OnSceneLoaded()
    {
        _camController = Camera.mainCamera.GetComponent<IsometricCameraController>();
        if (null == _camController)
        {
            DebugConsole.LogError("failed to find cameracontroller");
            return;
        }
        
        AudioManager.Instance.ApplySettings();
    }

    /// <summary>
    /// The offline flag is set first. If starting_point is missing, the player is neither moved nor
    /// given control.
    /// </summary>
    public void OnPressOffLineStart()
    {
        Network.Instance._offlineMode = true;

        GameObject startingPoint = GameObject.Find("starting_point");
        if (null == startingPoint)
        {
            DebugConsole.LogError(" failed to find starting_point ");
            return;
        }

        Transform pc = ObjectManager.Instance.GetLocalPC();
        pc.position = startingPoint.transform.position;
        pc.rotation = startingPoint.transform.rotation;

        TorchPCLocalController pcc = pc.GetComponent<TorchPCLocalController>();
        
        pcc.enabled = true;
    }

    /// <summary>
    /// 60 fps on high quality, 30 fps otherwise.
    /// </summary>
    void SetTargetFrameRate()
    {
        TorchQualitySetting.Quality currQuality = TorchQualitySetting.Instance.GetCurrSetting();
        
        if (TorchQualitySetting.Instance.IsHighQuality())
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }
    }

    /// <summary>
    /// The player is spawned through the network, and background objects in spawn areas without
    /// triggers are then hidden.
    /// </summary>
    void StartNetworkPlay()
    {
        Network.Instance.SpawnLocalPC();

        HideBgObjects();
    }

    /// <summary>
    /// One pool each for small health and mana potions, then pools for the level's gold drops.
    /// </summary>
    void PreLoadDropItems()
    {
        GameObjectPoolManager.Instance.CreateDropItemPool(TorchItemDef.ItemType.HealthPotion_Small, 1);
        GameObjectPoolManager.Instance.CreateDropItemPool(TorchItemDef.ItemType.ManaPotion_Small, 1);

        PreLoadGolds(_levelConfig._listItemDropGroups);
    }

    /// <summary>
    /// Static so other callers can reuse it. The pool size is 1 on low quality and 3 otherwise.
    /// Only gold-category items get a pool, and only if none exists yet, so gold repeated across
    /// groups creates one pool. Null groups, null lists and items missing from the table are
    /// skipped.
    /// </summary>
    public static void PreLoadGolds(TorchItemDef.ItemDropGroup[] dropGroups)
    {
        if (null == dropGroups)
        {
            return;
        }

        uint numPool = (TorchQualitySetting.Quality.low == TorchQualitySetting.Instance.GetCurrSetting()) ? (uint)1 : (uint)3;
        foreach (TorchItemDef.ItemDropGroup dropGroup in dropGroups)
        {
            if (null == dropGroup)
            {
                continue;
            }

            if (null == dropGroup._listItemDrops)
            {
                continue;
            }

            foreach (TorchItemDef.ItemDropContext dropContext in dropGroup._listItemDrops)
            {
                TorchItemDef.ItemData item = PridaRix.JDItemTable.GetItemData(dropContext.itemType);
                if (null == item)
                {
                    continue;
                }

                if (item.category == TorchItemDef.ItemCategory.Gold)
                {
                    if (null == GameObjectPoolManager.Instance.GetItemPool(dropContext.itemType))
                    {
                        GameObjectPoolManager.Instance.CreateDropItemPool(dropContext.itemType, numPool);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skipped entirely on low quality. It walks queues, then triggers, then trigger objects, then
    /// their direct children carrying a spawner. Spawners with a count of 0 or less or race None
    /// are ignored. Each race gets one pool of size 1, created only if missing.
    /// </summary>
    void PreLoadMobs()
    {
        TorchQualitySetting.Quality currQuality = TorchQualitySetting.Instance.GetCurrSetting();
        if (TorchQualitySetting.Quality.low == currQuality)
        {
            return;
        }

        if (null == _levelConfig._triggerQueueList)
        {
            return;
        }

        foreach (TorchLevelConfig.TorchLevelTriggerQueue _queue in _levelConfig._triggerQueueList)
        {
            if (null == _queue)
            {
                continue;
            }

            if (null == _queue._triggers)
            {
                continue;
            }

            foreach (TorchLevelConfig.TorchLevelTrigger _trigger in _queue._triggers)
            {
                if (null == _trigger)
                {
                    continue;
                }

                if (null == _trigger._triggerObjs)
                {
                    continue;
                }

                foreach (Transform mobContainer in _trigger._triggerObjs)
                {
                    for (int i = 0; i < mobContainer.GetChildCount(); ++i)
                    {
                        Transform child = mobContainer.GetChild(i);
                        TorchMobSpawner spawner = child.GetComponent<TorchMobSpawner>();
                        if (null == spawner)
                        {
                            continue;
                        }

                        if (0 >= spawner._spawnContext._mobCount)
                        {
                            continue;
                        }

                        if (TorchMobDef.MobRace.None == spawner._spawnContext._mobRace)
                        {
                            continue;
                        }

                        GameObjectPool pool = GameObjectPoolManager.Instance.GetMobPool(spawner._spawnContext._mobRace);
                        if (null == pool)
                        {
                            GameObjectPoolManager.Instance.CreateMobPool(spawner._spawnContext._mobRace, 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// After clearing, only spawn areas without an ActivateTrigger are hidden; areas with one stay
    /// visible.
    /// </summary>
    void HideBgObjects()
    {
        ObjectManager.Instance.ClearBgObjects();

        GameObject[] SpawnAreas = GameObject.FindGameObjectsWithTag("SpawnArea");
        foreach (GameObject area in SpawnAreas)
        {
            ActivateTrigger triggerArea = area.GetComponent<ActivateTrigger>();
            if (null == triggerArea)
            {
                ObjectManager.Instance.HideBgObject(area);
            }
        }
    }
}
