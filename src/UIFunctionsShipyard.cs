using UnityEngine;

public partial class UIFunctions : MonoBehaviour
{
    public SpriteText shipyardError;
    public SpriteText shipname;
    public SpriteText shipguns;
    public SpriteText shiparmor;
    public SpriteText shiptonspeed;
    public SpriteText renownDisplay2;
    public SpriteText upgradeName;
    public SpriteText upgradeDescription;
    public SpriteText upgradeCost;
    public SpriteText upgradeBuyText;
    public SpriteText buyUpgradeConfirm;
    public SpriteText buyShipConfirm;
    public UIButton shipBuyButton;
    public PackedSprite shipiconsfleet;
    public PackedSprite upgradeMainIcon;
    public PackedSprite escort1Sprite;
    public PackedSprite escort2Sprite;
    // The ship button of the action bar.
    public PackedSprite actionbarShip;
    public PackedSprite[] upgradeIcons;
    public GameObject rankDisplay;
    public GameObject pacificmap;
    public GameObject MainCamera;
    // The title screen's 3D background.
    public GameObject startBackground;
    public GameObject[] bearinglabels;
    public UIProgressBar[] shipStatBars;
    public UIPanelManager panelManager;
    public GameDataManager gamedatamanager;
    public LevelLoadManager levelloadmanager;
    public int upgradeIndex;

    // Display slot -> index into the upgrade data arrays.
    public int[] upgradeorder = new int[]
    {
        0, 1, 2, 3, 4, 5, 6, 9, 11, 12,
        13, 14, 15, 16, 17, 18, 25, 30, 32
    };

    /// <summary>
    /// The ship's rank is one per 1000 experience, at most 5; the bonus is that rank over 5.
    /// </summary>
    private float GetShipXPBonus(int ship, int xp)
    {
        return Mathf.Min(xp / 1000, 5) / 5f;
    }

    /// <summary>
    /// Progress towards the next rank, full once the bonus is.
    /// </summary>
    private float GetShipXPProgress(int ship, int xp, float bonus)
    {
        if (bonus >= 1f)
        {
            return 1f;
        }
        return (xp % 1000) / 1000f;
    }

    /// <summary>
    /// Fills the speed, belt armour and tonnage bars: the active ship's value over the highest.
    /// </summary>
    private void ManualGetShipStats()
    {
        int ship = GameDataManager.ActiveShip;
        shipStatBars[(int)StatBarType.Speed].Value =
            gamedatamanager.shipdata_speed[ship] / Mathf.Max(gamedatamanager.shipdata_speed);
        shipStatBars[(int)StatBarType.Armour].Value =
            gamedatamanager.shipdata_beltarmor[ship] / Mathf.Max(gamedatamanager.shipdata_beltarmor);
        shipStatBars[(int)StatBarType.Tonnage].Value =
            (float)gamedatamanager.shipdata_tonnage[ship] / Mathf.Max(gamedatamanager.shipdata_tonnage);
    }

    private void ActionBarButtonDisplay()
    {
        actionbarShip.PlayAnim(GameDataManager.ActiveShip);
    }

    private void ClearStartBackgroundRender()
    {
        startBackground.SetActive(false);
        GameDataManager.startRender = false;
    }

    private void DismissInfo()
    {
        panelManager.Dismiss();
    }

    private void UnlockAchievement(int achievement)
    {
        gamedatamanager.achievementscompleted[achievement] = 1;
    }
}
