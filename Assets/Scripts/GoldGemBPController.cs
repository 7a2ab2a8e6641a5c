/*
 * Displays the player's gold, gem and BP values from PridaRix.JDGameData in three text fields, and
 * exposes the most recently awakened instance through the static Instance so other code can call
 * UpdateUI.
 */
using UnityEngine;

public class GoldGemBPController : MonoBehaviour
{
    private static GoldGemBPController _instance = null;

    public static GoldGemBPController Instance
    {
        get { return _instance; }
    }

    public SpriteText _textGold;
    public SpriteText _textGem;
    public SpriteText _textBP;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        // Children without a PositionOnScreen method are skipped rather than raising an error.
        transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
    }

    void Start()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        _textGold.Text = PridaRix.JDGameData.Gold.ToString();
        _textGem.Text = PridaRix.JDGameData.Gem.ToString();
        _textBP.Text = PridaRix.JDGameData.BP.ToString();
    }
};
