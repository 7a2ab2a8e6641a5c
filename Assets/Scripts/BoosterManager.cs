/*
 * Keeps per-character experience-booster timers and persists them across scenes and sessions in an
 * encrypted file under the persistent data path. Awake loads the file into _data and falls back to
 * an empty record when loading fails. Each booster lasts one hour, measured two ways: game time
 * subtracted from restTimeInSec once a second in Update, and wall-clock time since startTick.
 * Whichever runs out first ends it. Changes set _dirty, and Update calls Flush every ten seconds,
 * which rewrites the file only when something changed.
 */
using UnityEngine;
using System;
using System.IO;
using obritia.Shop;

public class BoosterManager : MonoBehaviour {

	private static BoosterManager _instance = null;
    public static BoosterManager Instance
    {
        // If Awake has not run yet, the getter searches the scene for an existing instance.
        get
        {
            if (null == _instance)
            {
                _instance = GameObject.FindObjectOfType(typeof(BoosterManager)) as BoosterManager;
            }
            return _instance;
        }
    }

	private BoosterData _data;
	private string _dataFilePath;
	
	void Awake()
	{
		_instance = this;
		
		DontDestroyOnLoad(transform.gameObject);
        DontDestroyOnLoad(this);

		// This empty record stays in use when the file is missing, cannot be decrypted, or fails
		// to deserialize.
		_data = new BoosterData();
		_data.ver = 1;

		MemoryStream memStream = readTrDataToMemoryStream();
		if(null != memStream)
		{
			BoosterData info = null;
			try
            {
				info = _serializer.Deserialize(memStream, null, typeof(BoosterData)) as BoosterData;
            }
			catch (Exception)
			{
				TorchLogger.Log("BoosterManager: saved file is corrupted!!");
				return;
			}

            _data = info;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	}

    private MessageSerializer _serializer = new MessageSerializer();
//=================================================================================================
//	readTrDataToMemoryStream
//=================================================================================================
    private MemoryStream readTrDataToMemoryStream()
    {
		// The path is set only here, and Flush writes to it, so this read must happen (in Awake)
		// before any save.
		_dataFilePath = Application.persistentDataPath + "/b.jd";
        MemoryStream lhRsltMemStream = new MemoryStream();
        try
        {
            System.IO.FileStream fsFile = System.IO.File.OpenRead(_dataFilePath);
            lhRsltMemStream.SetLength(fsFile.Length);
            fsFile.Read(lhRsltMemStream.GetBuffer(), 0, (int)fsFile.Length);
            lhRsltMemStream.Position = 0;
			
			TorchLogger.Log(string.Format("readTrDataToMemoryStream: load b.jd [file size={0}][ms size={1}][ms_buf size={2}]", 
				fsFile.Length, lhRsltMemStream.Length, lhRsltMemStream.GetBuffer().Length));

            fsFile.Close();

            int nFinalLength = 0;
            // The file is decrypted with a key taken from the install id, and nFinalLength gives
            // the plain length; only those bytes are copied into the stream that gets parsed.
            byte[] lhUnEncryptedBuff = AESCrypto.DecryptString(lhRsltMemStream.ToArray(), PridaRix.JDGameData.GetInstallId(), ref nFinalLength);

            lhRsltMemStream = new MemoryStream();
            lhRsltMemStream.Write(lhUnEncryptedBuff, 0, nFinalLength);
            lhRsltMemStream.Position = 0;

            return lhRsltMemStream;
        }
        catch (Exception e)
        {
			TorchLogger.Log(string.Format("readTrDataToMemoryStream: exception {0}", e.Message));
            // Any read or decrypt failure returns null, so Awake keeps the defaults.
            return null;
        }
    }

	/// <summary>
	/// Each selected character gets at most one booster; the method returns false if one is already
	/// running.
	/// </summary>
	public bool StartUseExpBooster()
	{
		uint charNo = PridaRix.JDGameData.GetSelectedCharData().charNo;
		if(_data.expBoosterInfos != null)
		{
			foreach(BoosterData.BoosterInfo info in _data.expBoosterInfos)
			{
				if(info.charNo == charNo)
				{
					return false;
				}
			}
		}
		
		BoosterData.BoosterInfo newInfo = new BoosterData.BoosterInfo();
		newInfo.charNo = charNo;
		newInfo.startTick = DateTime.UtcNow.Ticks;
		newInfo.restTimeInSec = 60 * 60;
		_data.expBoosterInfos.Add(newInfo);
		_dirty = true;
		return true;
	}

	/// <summary>
	/// Subtracts the accumulated game time from every entry, stopping early at the first expired
	/// one. At most one expired entry is removed per call, and true means an entry was removed.
	/// </summary>
	private bool UpdateExpBooster(float elapsed)
	{
		if(_data.expBoosterInfos == null)
		{
			return false;
		}
		
		BoosterData.BoosterInfo freeList = null;
		
		foreach(BoosterData.BoosterInfo info in _data.expBoosterInfos)
		{
			info.restTimeInSec -= elapsed;
			_dirty = true;
			if(info.restTimeInSec <= 0.0f)
			{
				TorchLogger.Log("[ExpBooster] rest time expired");
				freeList = info;
				break;
			}
			DateTime startTime = new DateTime(info.startTick);
			TimeSpan ts = DateTime.UtcNow - startTime;
			// The wall-clock check still ends the booster when game time was not counted, for
			// example while the app was closed.
			if(ts.TotalSeconds >= (60 * 60))
			{
				TorchLogger.Log("[ExpBooster] date time expired");
				freeList = info;
				break;
			}
		}
		
		if(freeList != null)
		{
			_data.expBoosterInfos.Remove(freeList);
			_dirty = true;
			return true;
		}
		return false;
	}

	public bool IsUsingExpBooster()
	{
		if(_data.expBoosterInfos == null)
		{
			return false;
		}
		
		foreach(BoosterData.BoosterInfo info in _data.expBoosterInfos)
		{
			if(info.charNo == PridaRix.JDGameData.GetSelectedCharData().charNo)
			{
				return true;
			}
		}
		
		return false;
	}

	public string GetRestTimeString()
	{
		if(_data.expBoosterInfos == null)
		{
			return string.Empty;
		}
		
		foreach(BoosterData.BoosterInfo info in _data.expBoosterInfos)
		{
			if(info.charNo == PridaRix.JDGameData.GetSelectedCharData().charNo)
			{
				DateTime startTime = new DateTime(info.startTick);
				TimeSpan ts = DateTime.UtcNow - startTime;
				// Remaining time is the smaller of the wall-clock and game-time remainders,
				// floored at 0: 1000 s since start gives 2600, and with restTimeInSec 2650 the
				// result is 2600, shown as 0:43:20. Fields are not zero-padded, so 5 s shows as
				// 0:0:5.
				float remaindTime = Mathf.Min(60 * 60 - (float)ts.TotalSeconds, info.restTimeInSec);
				if(remaindTime < 0.0f)
				{
					remaindTime = 0.0f;
				}
				int hh = (int)remaindTime / (60 * 60);
				int mm = (int)remaindTime % (60 * 60) / 60;
				int ss = (int)remaindTime % 60;
				return string.Format("{0}:{1}:{2}", hh, mm, ss);
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Removes the selected character's booster if one exists, and marks the data for saving.
	/// </summary>
	public void StopExpBooster()
	{
		if(_data.expBoosterInfos == null)
		{
			return;
		}
		
		BoosterData.BoosterInfo target = null;
		
		foreach(BoosterData.BoosterInfo info in _data.expBoosterInfos)
		{
			if(info.charNo == PridaRix.JDGameData.GetSelectedCharData().charNo)
			{
				target = info;
				break;
			}
		}
		if(target != null)
		{
			_data.expBoosterInfos.Remove(target);
			_dirty = true;
		}
	}

	private bool _dirty = false;
	private float _elapsed = 0.0f;
	private float _elapsed10 = 0.0f;

	/// <summary>
	/// Serializes, encrypts with the install-id key and rewrites the whole file, then clears
	/// _dirty.
	/// </summary>
	public void Flush()
	{
		if(!_dirty)
		{
			return;
		}
		MemoryStream memStream = new MemoryStream();
        _serializer.Serialize(memStream, _data);

        byte[] encryptedData = AESCrypto.EncryptString(memStream.ToArray(), PridaRix.JDGameData.GetInstallId());

        if(File.Exists(_dataFilePath))
        {
            // The file is deleted first because File.OpenWrite does not truncate, so a shorter
            // payload would otherwise leave old trailing bytes behind.
            File.Delete(_dataFilePath);
        }

        System.IO.FileStream fsFile = System.IO.File.OpenWrite(_dataFilePath);

        fsFile.Write(encryptedData, 0, encryptedData.Length);

		TorchLogger.Log(string.Format("BoosterManager: write b.jd [size={0}]", fsFile.Length));
		
        fsFile.Close();

		_dirty = false;
	}

	/// <summary>
	/// Expiry runs roughly once a second with the full accumulated time; saving runs about every
	/// ten seconds.
	/// </summary>
	void Update()
	{
		_elapsed += Time.deltaTime;
		_elapsed10 += Time.deltaTime;
		
		if(_elapsed > 1.0f)
		{
			UpdateExpBooster(_elapsed);
			_elapsed = 0.0f;
		}
		if(_elapsed10 > 10.0f)
		{
			_elapsed10 = 0.0f;
			Flush();
		}
	}
}
