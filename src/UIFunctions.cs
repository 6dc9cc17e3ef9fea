/*
 * Drives the shipyard screen. It cycles the active ship index within the current navy's range and
 * steps through the upgrades that ship may take. It fills the labels, stat bars, icons and buy
 * prompts from the shared gamedatamanager arrays. Navigation methods change
 * GameDataManager.ActiveShip or upgradeIndex, then call UpgradesReset and ShipPanelInit to repaint
 * for the new selection. Ships 7 to 13 read and write the same upgrade arrays as ships 0 to 6,
 * with ship n+7 using USNn. Each purchase runs as a confirm step that checks Renown and raises a
 * dialogue, then a buy step that deducts Renown, sets flags, checks achievements and saves.
 */
using UnityEngine;

public partial class UIFunctions : MonoBehaviour
{
    /// <summary>
    /// Repaints the ship half of the shipyard for GameDataManager.ActiveShip. It fills the name,
    /// gun, armour and tonnage/speed labels from the parallel shipdata_* arrays and recomputes both
    /// stat bars. It also plays the ship icon and places the buy button or the rank display
    /// depending on whether the ship is owned.
    /// </summary>
    void ShipPanelInit()
    {
        shipyardError.Text = string.Empty;

        // The start-screen background is cleared here only while it is still flagged as rendering,
        // whereas ShipPanelRender clears it unconditionally.
        if (GameDataManager.startRender == true)
        {
            ClearStartBackgroundRender();
        }

        // The 3D background is switched on after any clear above, so the ship scene is drawn even
        // when the start render was just removed.
        levelloadmanager.Background3DRender(true);

        //Check if Player has any ships to turn on Escorts
        int ShipsOwned = 0;
        foreach (var item in gamedatamanager.PlayerOwnedShips)
        {
            if (item > 0)
            {
                ShipsOwned++;
            }
        }

        // Every label indexes the shipdata_* arrays by ActiveShip, which NextShip and PrevShip
        // keep between 0 and 13, so each array needs an entry for all fourteen indices.
        shipname.Text =
            gamedatamanager.shipdata_designations[GameDataManager.ActiveShip] + " " +
            gamedatamanager.shipdata_class[GameDataManager.ActiveShip];

        shipguns.Text =
            gamedatamanager.shipdata_guns[GameDataManager.ActiveShip] + " Main";

        shiparmor.Text =
            gamedatamanager.shipdata_beltarmor[GameDataManager.ActiveShip] + "\" Belt   " +
            gamedatamanager.shipdata_deckarmor[GameDataManager.ActiveShip] + "\" Deck";

        // The {0:#,0} format adds group separators and drops decimals, so a tonnage of 45000 shows
        // as 45,000 under a culture that groups with commas.
        shiptonspeed.Text =
            string.Format("{0:#,0}", gamedatamanager.shipdata_tonnage[GameDataManager.ActiveShip])
            + " T   " +
            gamedatamanager.shipdata_speed[GameDataManager.ActiveShip] + " Kts";

        // A ship whose guns entry is "None" would read "None Main", so the label is blanked
        // instead. This test only works after the assignment above has built the combined string.
        if (shipguns.Text == "None Main")
        {
            shipguns.Text = string.Empty;
        }

        // The Ask bar is set first because its new value is passed into GetShipXPProgress for the
        // Bonus bar. Swapping the two statements would feed the bar's previous value into that
        // call.
        shipStatBars[(int)StatBarType.Ask].Value =
                        GetShipXPBonus(GameDataManager.ActiveShip, gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip]);


        shipStatBars[(int)StatBarType.Bonus].Value =
            GetShipXPProgress(GameDataManager.ActiveShip,
                gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip],
                shipStatBars[(int)StatBarType.Ask].Value);

        shipiconsfleet.PlayAnim(GameDataManager.ActiveShip);

        // An owned ship holds a nonzero entry in PlayerOwnedShips. For an unowned ship the rank
        // display goes to x -400 and the buy button to x 0; for an owned one the positions are
        // reversed.
        if (gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] == 0)
        {
            rankDisplay.transform.localPosition = new Vector3(-400f, -15.2805f, -16.61224f);
            shipBuyButton.gameObject.transform.localPosition = new Vector3(0f, -19f, 0f);
            // The price comes from ShipCosts by ship index, the same value BuyShipConfirm and
            // BuyShip check against Renown.
            shipBuyButton.Text = "Buy Ship " + 
                string.Format("{0:#,0}", gamedatamanager.ShipCosts[GameDataManager.ActiveShip]) +
                " Renown";
        }
        else
        {
            rankDisplay.transform.localPosition = new Vector3(0.0f, -15.2805f, -16.61224f);
            shipBuyButton.gameObject.transform.localPosition = new Vector3(-400f, -19f, 0f);
        }

        //Escort Logic
        if (gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] < 1) 
        {
            // Escort slots are hidden for an unowned ship (entry below 1) by toggling the parent
            // object of each escort sprite. Anything else under those parents is hidden or shown
            // with them.
            escort1Sprite.gameObject.transform.parent.gameObject.SetActive(false);
            escort2Sprite.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else 
        {
            escort1Sprite.gameObject.transform.parent.gameObject.SetActive(true);
            escort2Sprite.gameObject.transform.parent.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Sets the main camera to draw at depth 3 into a viewport half the screen wide with its bottom
    /// edge at -0.6 in normalized coordinates, using a 21 degree field of view. It pairs with the
    /// same clear-and-render calls that ShipPanelInit makes.
    /// </summary>
    void ShipPanelRender()
    {
        ClearStartBackgroundRender();
        levelloadmanager.Background3DRender(true);
        MainCamera.camera.depth = 3;
        MainCamera.camera.rect = new Rect(0, -0.6f, 0.5f, 1);
        MainCamera.camera.fieldOfView = 21;
    }

    /// <summary>
    /// Advances ActiveShip by one, wrapping inside the current navy's block: navy 0 uses 0 to 6 and
    /// navy 1 uses 7 to 13. Example in navy 1: ship 13 becomes 14, which equals ShipLimit, so it
    /// wraps to 7.
    /// </summary>
    private void NextShip()
    {
        int shipIndex = GameDataManager.ActiveShip;
        // ShipLimit is one past the last index of the block, which is why the test below compares
        // with == after incrementing.
        int ShipLimit = 7;
        int ShipLimitLower = 0;

        if (GameDataManager.playerNavy == 1)
        {
            ShipLimit = 14;
            ShipLimitLower = 7;
        }

        shipIndex++;

        if (shipIndex == ShipLimit)
        {
            shipIndex = ShipLimitLower;
        }

        GameDataManager.ActiveShip = shipIndex;

        // Each ship starts at upgrade slot 0 except ship 9, which starts at slot 3. The same rule
        // is repeated in PrevShip, NextUpgrade and ShipyardInit, so a change to it has to be made
        // in all four.
        upgradeIndex = 0;
        if(GameDataManager.ActiveShip == 9)
        {
            upgradeIndex = 3;
        }

        // The upgrade panel and action bar are refreshed for the new ship before its stats are
        // read. ShipPanelInit at the end sets both stat bars again from the same calls.
        UpgradesReset();
        ActionBarButtonDisplay();
        ManualGetShipStats();

        shipStatBars[(int)StatBarType.Ask].Value =
                        GetShipXPBonus(GameDataManager.ActiveShip, gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip]);

        shipStatBars[(int)StatBarType.Bonus].Value =
            GetShipXPProgress(GameDataManager.ActiveShip,
                gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip],
                shipStatBars[(int)StatBarType.Ask].Value);

        ShipPanelInit();



    }

    /// <summary>
    /// Mirror of NextShip, but ShipLimit here is the top index of the block rather than one past
    /// it. Example in navy 0: ship 0 decrements to -1, which equals ShipLimitLower - 1, so it wraps
    /// to 6.
    /// </summary>
    private void PrevShip()
    {
        int shipIndex = GameDataManager.ActiveShip;
        int ShipLimit = 6;
        int ShipLimitLower = 0;

        if (GameDataManager.playerNavy == 1)
        {
            ShipLimit = 13;
            ShipLimitLower = 7;
        }

        shipIndex--;

        if (shipIndex == ShipLimitLower - 1)
        {
            shipIndex = ShipLimit;
        }

        GameDataManager.ActiveShip = shipIndex;

        upgradeIndex = 0;
        if (GameDataManager.ActiveShip == 9)
        {
            upgradeIndex = 3;
        }

        UpgradesReset();
        ActionBarButtonDisplay();
        ManualGetShipStats();

        shipStatBars[(int)StatBarType.Ask].Value =
                        GetShipXPBonus(GameDataManager.ActiveShip, gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip]);

        shipStatBars[(int)StatBarType.Bonus].Value =
            GetShipXPProgress(GameDataManager.ActiveShip,
                gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip],
                shipStatBars[(int)StatBarType.Ask].Value);

        ShipPanelInit();
    }

    /// <summary>
    /// Moves upgradeIndex forward to the next slot that GetHasUpgrade accepts for the active ship,
    /// scanning up to slot 18. If no later slot is accepted, it wraps to the start slot (0, or 3
    /// for ship 9) without checking that slot. Each probe can rewrite the cost and buy labels, so
    /// UpgradesReset runs last to set them for the slot finally chosen.
    /// </summary>
    private void NextUpgrade()
    {
		// The index moves before the first check, so the current slot is not picked again unless
		// the wrap returns to it.
		upgradeIndex ++;
		
		bool upgradeFound = false;
		
		// 19 is one past the highest slot and matches PrevUpgrade's wrap to 18. upgradeorder is
		// indexed with every value up to 18, so it needs at least 19 entries.
		while(upgradeIndex < 19)
		{
			if(GetHasUpgrade(upgradeIndex) == true)
			{
				upgradeFound = true;
				break;
			}
			
			if(upgradeFound == false)
			{
				upgradeIndex ++;
			}
		}
		
		if(upgradeFound == false)
		{
			upgradeIndex = 0;
			if(GameDataManager.ActiveShip == 9)
			{
				upgradeIndex = 3;
			}
		}
		
        UpgradesReset();
    }

    /// <summary>
    /// Scans backward to the previous slot GetHasUpgrade accepts, stopping below 0. If none is
    /// found it wraps to slot 18, or 17 for ships 7 to 13, without checking that slot. Example:
    /// from slot 2 with slots 1 and 0 not allowed, the loop ends at -1 and the index becomes 18.
    /// </summary>
    private void PrevUpgrade()
    {
		upgradeIndex --;
		
		bool upgradeFound = false;
		
		while(upgradeIndex > -1)
		{
			if(GetHasUpgrade(upgradeIndex) == true)
			{
				upgradeFound = true;
				break;
			}
			
			if(upgradeFound == false)
			{
				upgradeIndex --;
			}
		}
		
		if(upgradeFound == false)
		{
			upgradeIndex = 18;
			if(GameDataManager.ActiveShip > 6)
			{
				upgradeIndex = 17;
			}
		}
		
        UpgradesReset();
    }

    //Availabillity and Ownership
    private bool GetHasUpgrade(int upgradeIndex)
    {
        // Reports whether the active ship may take the upgrade shown at display slot upgradeIndex,
        // mapping the slot through upgradeorder to an upgrade id. The parameter shadows the field
        // of the same name. When the upgrade is allowed, the method also writes the cost and
        // buy-button text, so a call changes the UI as well as returning a result.
        int AllowUpgrade = 0;
        int hasUpgrade = 0;

        // Ships 7 to 13 reuse the arrays of ships 0 to 6, with ship n reading USN(n-7). An
        // ActiveShip outside 0 to 13 leaves both values at 0, so the method returns false.
        switch (GameDataManager.ActiveShip)
        {
            case 0:
				AllowUpgrade = gamedatamanager.USN0AllowedUpgrades[upgradeorder[upgradeIndex]];
				hasUpgrade = gamedatamanager.USN0InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 1:
                AllowUpgrade = gamedatamanager.USN1AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN1InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 2:
                AllowUpgrade = gamedatamanager.USN2AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN2InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 3:
                AllowUpgrade = gamedatamanager.USN3AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN3InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 4:
                AllowUpgrade = gamedatamanager.USN4AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN4InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 5:
                AllowUpgrade = gamedatamanager.USN5AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN5InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 6:
                AllowUpgrade = gamedatamanager.USN6AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN6InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 7:
                AllowUpgrade = gamedatamanager.USN0AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN0InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 8:
                AllowUpgrade = gamedatamanager.USN1AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN1InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 9:
                AllowUpgrade = gamedatamanager.USN2AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN2InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 10:
                AllowUpgrade = gamedatamanager.USN3AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN3InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 11:
                AllowUpgrade = gamedatamanager.USN4AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN4InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 12:
                AllowUpgrade = gamedatamanager.USN5AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN5InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;

            case 13:
                AllowUpgrade = gamedatamanager.USN6AllowedUpgrades[upgradeorder[upgradeIndex]];
                hasUpgrade = gamedatamanager.USN6InstalledUpgrades[upgradeorder[upgradeIndex]];
                break;
        }

        // Only the exact value 1 counts as allowed here. UpgradeIcons and UpgradesInit treat any
        // nonzero value as allowed.
        if (AllowUpgrade == 1)
        {
            //Set Costs and Upgraded Status
            upgradeCost.Text = "Cost " + string.Format("{0:#,0}", gamedatamanager.UpgradeCosts[upgradeorder[upgradeIndex]]) + " Renown";

            if (hasUpgrade == 1)
            {
                upgradeBuyText.Text = "Installed";
            }
            else
            {
                upgradeBuyText.Text = "Buy Upgrade";
            }
			
			//Player has no ship override
			if(gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] == 0)
			{
				// This text replaces both Installed and Buy Upgrade for an unowned ship.
				// BuyUpgradeConfirm matches this exact string and returns without action.
				upgradeBuyText.Text = "- - - - -";
			}
			
            return true;
        }

        else
        {
            // No label is written for a disallowed slot, so the cost and buy text keep whatever
            // UpgradesReset or an earlier probe set.
            return false;
        }
    }

    private void Next10Levels() 
    {
		// Asks levelloadmanager to centre on currentLevel plus one. This method does not assign
		// currentLevel itself.
		levelloadmanager.CentreLevel(gamedatamanager.currentLevel + 1);
    }

    private void Prev10Levels()
    {
			// Same as Next10Levels but centres on currentLevel minus one.
			levelloadmanager.CentreLevel(gamedatamanager.currentLevel - 1);
    }

    private void DismissScreen()
    {
        DismissInfo();
        // SetActiveRecursively(false) deactivates the map object together with all of its
        // children.
        pacificmap.SetActiveRecursively(false);
    }

    #region Ship & Upgrades

    /// <summary>
    /// Opens the shipyard. It shows current Renown and resets to the ship's starting upgrade slot.
    /// It refreshes the upgrade and ship panels, hides the map and the 3D bearing labels, enables
    /// the main camera, and sets the escort icons.
    /// </summary>
    public void ShipyardInit()
    {
        renownDisplay2.Text = "Renown\n" + string.Format("{0:#,0}", gamedatamanager.CurrentRenown);
        upgradeIndex = 0;

        if (GameDataManager.ActiveShip == 9)
        {
            upgradeIndex = 3;
        }

        // UpgradesReset has to follow the upgradeIndex reset so it reads the start slot rather
        // than a slot left over from a previous ship.
        UpgradesReset();
        ShipPanelInit();
        pacificmap.SetActiveRecursively(false);
        MainCamera.camera.enabled = true;

        //Kill 3D Ship Labels
        foreach (GameObject item in bearinglabels)
        {
            item.SetActive(false);
        }

        //Init Escort Icons if Courses are set.
        if (GameDataManager.escort1 > -1)
        {
            // An escort value of -1 leaves the sprite untouched. Any other value is used directly
            // as that sprite's animation index.
            escort1Sprite.PlayAnim(GameDataManager.escort1);
        }

        if (GameDataManager.escort2 > -1)
        {
            escort2Sprite.PlayAnim(GameDataManager.escort2);
        }
    }

    /// <summary>
    /// Repaints the upgrade panel for upgradeIndex: name, description, main icon, cost, the
    /// installed-icon grid, the buy text and Renown. The main icon is indexed by the display slot
    /// itself, while the text and cost lookups go through upgradeorder to the upgrade id.
    /// </summary>
    private void UpgradesReset()
    {
        upgradeName.Text = gamedatamanager.upgradeName[(upgradeorder[upgradeIndex])];
        upgradeDescription.Text = gamedatamanager.upgradeNameAndDesc[(upgradeorder[upgradeIndex])];
        upgradeMainIcon.PlayAnim(upgradeIndex);
        upgradeCost.Text = "Cost " + string.Format("{0:#,0}", gamedatamanager.UpgradeCosts[(upgradeorder[upgradeIndex])]) + " Renown";
        UpgradeIcons();
        // Called only for its effect on the buy text; the returned bool is ignored. For a
        // disallowed slot the buy text keeps its previous value.
        GetHasUpgrade(upgradeIndex);
        renownDisplay2.Text = "Renown\n" + string.Format("{0:#,0}", gamedatamanager.CurrentRenown);
        shipyardError.Text = string.Empty;
    }

    /// <summary>
    /// Shows small UI Icons of installed Upgrades
    /// </summary>
    private void UpgradeIcons()
    {
        // Pairs the nth entry of upgradeIcons with display slot n, so upgradeorder needs at least
        // as many entries as there are icons. Installed and allowed upgrades are packed left to
        // right in rows of five, 20 units apart. Every other icon is moved to x -500.
        float xCoord = 0.0f;
        float yCoord = 0.0f;
        int displaySlot = 0;
        int ShipNumber = GameDataManager.ActiveShip;
        int checkInstalled = 0;
        int checkAllowed = 0;

		foreach (var item in upgradeIcons) 
		{
	        // Same ship-to-array mapping as GetHasUpgrade: ships 7 to 13 read the arrays of ships
	        // 0 to 6.
	        switch (ShipNumber)
	        {
	            case 0:
	                checkInstalled = gamedatamanager.USN0InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN0AllowedUpgrades[upgradeorder[displaySlot]];
	                break;
	
	            case 1:
	                checkInstalled = gamedatamanager.USN1InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN1AllowedUpgrades[upgradeorder[displaySlot]];
	                break;
	
	            case 2:
	                checkInstalled = gamedatamanager.USN2InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN2AllowedUpgrades[upgradeorder[displaySlot]];
	                break;
	
	            case 3:
	                checkInstalled = gamedatamanager.USN3InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN3AllowedUpgrades[upgradeorder[displaySlot]];
	                break;
	
	            case 4:
	                checkInstalled = gamedatamanager.USN4InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN4AllowedUpgrades[upgradeorder[displaySlot]];
	                break;
	
	            case 5:
	                checkInstalled = gamedatamanager.USN5InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN5AllowedUpgrades[upgradeorder[displaySlot]];
					break;
				
				case 6:
	                checkInstalled = gamedatamanager.USN6InstalledUpgrades[upgradeorder[displaySlot]];
                    checkAllowed = gamedatamanager.USN6AllowedUpgrades[upgradeorder[displaySlot]];
	                break;

            case 7:
                checkInstalled = gamedatamanager.USN0InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN0AllowedUpgrades[upgradeorder[displaySlot]];
                break;

            case 8:
                checkInstalled = gamedatamanager.USN1InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN1AllowedUpgrades[upgradeorder[displaySlot]];
                break;

            case 9:
                checkInstalled = gamedatamanager.USN2InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN2AllowedUpgrades[upgradeorder[displaySlot]];
                break;

            case 10:
                checkInstalled = gamedatamanager.USN3InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN3AllowedUpgrades[upgradeorder[displaySlot]];
                break;

            case 11:
                checkInstalled = gamedatamanager.USN4InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN4AllowedUpgrades[upgradeorder[displaySlot]];
                break;

            case 12:
                checkInstalled = gamedatamanager.USN5InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN5AllowedUpgrades[upgradeorder[displaySlot]];
                break;

            case 13:
                checkInstalled = gamedatamanager.USN6InstalledUpgrades[upgradeorder[displaySlot]];
                checkAllowed = gamedatamanager.USN6AllowedUpgrades[upgradeorder[displaySlot]];
                break;
				
	        }
	
	        // Here any nonzero allowed value counts, whereas GetHasUpgrade needs exactly 1.
	        if (checkInstalled == 1 && checkAllowed != 0)
	        {
	            item.gameObject.transform.localPosition = new Vector3(-167f + xCoord, -4f + yCoord, 0);
	            xCoord += 20.0f;
	
	            // Example: the fifth placed icon sits at xCoord 80, after which xCoord reaches
	            // 100, resets to 0 and yCoord steps from 0 to -20. Rows go 0, -20, -40, and once
	            // at -40 neither branch changes yCoord for later rows.
	            if (xCoord == 100f) 
				{
	                // Back to top on second row
	                if (yCoord == -20)
	                {
	                    yCoord = -40f;
	                }
	                else if (yCoord == 0f)
	                {
	                    yCoord = -20f;
	                }
	                xCoord = 0.0f; // No indentation
	            }
	        }
	        else
	        {
	            item.gameObject.transform.localPosition = new Vector3(-500f, 0f, 0f);
	        }
	        // displaySlot advances for every icon, placed or not, so icon n always stays paired
	        // with slot n.
	        displaySlot++;
	    }
    }

    /// <summary>
    /// Applies pairwise exclusion rules to the allowed-upgrade arrays for the active ship. For
    /// certain ships, when both upgrades of a pair are installed, the first of the pair is marked
    /// not allowed. In navy 0 it also sets the allowance of upgrade 9 on ships 0 and 1 from the aft
    /// deckhouse game option. BuyUpgrade calls it right after installing, before counting upgrades.
    /// </summary>
    private void UpgradesInit()
    {
        int zOrder = 0;
        int ShipNumber = GameDataManager.ActiveShip;
        int LimitStock = 0;
        int AllowStock = 0;

        //Init order for Upgrades
        int[] listOrder = new int[] 
		{
            0, 5, 26, 6, 7, 27, 8, 11, 13, 15,
            28, 17, 29, 1, 4, 2, 12, 3, 10, 19,
            30, 9, 16, 18, 31, 20, 22, 23, 24, 14,
            21, 32, 33, 25
        };

        //Check for disable combos
        if (GameDataManager.playerNavy == 0)
        {
            //Iowa Mod Check
            if (ShipNumber == 3)
            {
                //BC has both 14" and 10" - Remove Options
                if ((gamedatamanager.USN3InstalledUpgrades[11] == 1) && (gamedatamanager.USN3InstalledUpgrades[12] == 1))
                {
                    // These rules only clear allowance: nothing in this method sets 11, 15 or 17
                    // back to 1, so the change stays in the shared array.
                    gamedatamanager.USN3AllowedUpgrades[11] = 0;
                }

                //BB has both 16" and 14" - Remove 14" Ability
                if ((gamedatamanager.USN3InstalledUpgrades[15] == 1) && (gamedatamanager.USN3InstalledUpgrades[16] == 1))
                {
                    gamedatamanager.USN3AllowedUpgrades[15] = 0;
                }

                //BB has both Shell/Smokestack Grates - Remove Other Options for Vent
                if ((gamedatamanager.USN3InstalledUpgrades[17] == 1) && (gamedatamanager.USN3InstalledUpgrades[18] == 1))
                {
                    gamedatamanager.USN3AllowedUpgrades[17] = 0;
                }
            }
            //U.S.S. Maryland
            else if (ShipNumber == 6)
            {
                //Main Armament
                if ((gamedatamanager.USN6InstalledUpgrades[13] == 1) && (gamedatamanager.USN6InstalledUpgrades[14] == 1))
                {
                    gamedatamanager.USN6AllowedUpgrades[13] = 0;
                }

                //Forecastles
                if ((gamedatamanager.USN6InstalledUpgrades[15] == 1) && (gamedatamanager.USN6InstalledUpgrades[16] == 1))
                {
                    gamedatamanager.USN6AllowedUpgrades[15] = 0;
                }

                //Shell Grates
                if ((gamedatamanager.USN6InstalledUpgrades[17] == 1) && (gamedatamanager.USN6InstalledUpgrades[18] == 1))
                {
                    gamedatamanager.USN6AllowedUpgrades[17] = 0;
                }
            }
        }
        else
        {
            //South Dakota Combos
            if (ShipNumber == 9)
            {
                // Ship 9 writes into USN2AllowedUpgrades, the array it shares with ship 2, so this
                // rule also changes what ship 2 is allowed.
                if ((gamedatamanager.USN2InstalledUpgrades[11] == 1) && (gamedatamanager.USN2InstalledUpgrades[12] == 1))
                {
                    gamedatamanager.USN2AllowedUpgrades[11] = 0;
                }
            }

            //P. Vittorio Veneto
            else if (ShipNumber == 13)
            {
                if ((gamedatamanager.USN6InstalledUpgrades[13] == 1) && (gamedatamanager.USN6InstalledUpgrades[14] == 1))
                {
                    // Ship 13 shares USN6 with ship 6, and ship 6's own rule in navy 0 clears the
                    // same id 13 for the same pair.
                    gamedatamanager.USN6AllowedUpgrades[13] = 0;
                }
            }
        }


        //Compatibility Options by Navy
        if (GameDataManager.playerNavy == 0)
        {
            //Set Aft Deckhouse Compatibility
            if (GameDataManager.CurrentGameOptions[(int)PanelGameOptions.AftDeckhouse] == (int)OptionsAftDeckhouse.Original)
            {
                // Unlike the exclusion rules, upgrade 9 is set both ways, so switching the option
                // back restores the allowance the next time this runs. Ships 7 and 8 read these
                // same arrays, even though this branch runs only in navy 0.
                gamedatamanager.USN0AllowedUpgrades[9] = 0;
                gamedatamanager.USN1AllowedUpgrades[9] = 0;
            }
            else
            {
                gamedatamanager.USN0AllowedUpgrades[9] = 1;
                gamedatamanager.USN1AllowedUpgrades[9] = 1;
            }

        }

        //Process Upgrades
        foreach (var item in listOrder) 
		{
            //Select the ship, read into variables
            switch (ShipNumber)
            {
				case 0:
                    AllowStock = gamedatamanager.USN0AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN0InstalledUpgrades[item];
                        break;

	            case 1:
                    AllowStock = gamedatamanager.USN1AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN1InstalledUpgrades[item];
                        break;
	
	            case 2:
                    AllowStock = gamedatamanager.USN2AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN2InstalledUpgrades[item];
                        break;
	
	            case 3:
                    AllowStock = gamedatamanager.USN3AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN3InstalledUpgrades[item];
                        break;
	
	            case 4:
                    AllowStock = gamedatamanager.USN4AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN4InstalledUpgrades[item];
                        break;
	
	            case 5:
                    AllowStock = gamedatamanager.USN5AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN5InstalledUpgrades[item];
					    break;
				
				case 6:
                    AllowStock = gamedatamanager.USN6AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN6InstalledUpgrades[item];
                        break;
				
                case 7:
                    AllowStock = gamedatamanager.USN0AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN0InstalledUpgrades[item];
                    break;

                case 8:
                    AllowStock = gamedatamanager.USN1AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN1InstalledUpgrades[item];
                    break;

                case 9:
                    AllowStock = gamedatamanager.USN2AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN2InstalledUpgrades[item];
                    break;

                case 10:
                    AllowStock = gamedatamanager.USN3AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN3InstalledUpgrades[item];
                    break;

                case 11:
                    AllowStock = gamedatamanager.USN4AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN4InstalledUpgrades[item];
                    break;

                case 12:
                    AllowStock = gamedatamanager.USN5AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN5InstalledUpgrades[item];
                    break;

                case 13:
                    AllowStock = gamedatamanager.USN6AllowedUpgrades[item];
                    LimitStock = gamedatamanager.USN6InstalledUpgrades[item];
                    break;
				
	        }
            //Good to Display?
            if (AllowStock != 0)
            {
                zOrder = zOrder + 1;
            }

            zOrder++;

        }
    }

    private void BuyUpgradeConfirm()
    {
        //Will not default run if Button Index -1 (no text)
        if ((upgradeBuyText.Text == "Installed") || (upgradeBuyText.Text == "- - - - -"))
        {
            return;
        }

        //Player Renown
        int CurrentRenown = gamedatamanager.CurrentRenown;
        // The cost is looked up by upgrade id through upgradeorder, the same lookup UpgradesReset
        // uses for the displayed cost, so the dialogue shows the price that BuyUpgrade will
        // charge.
        int UpgradeRenownCost = gamedatamanager.UpgradeCosts[(upgradeorder[upgradeIndex])];

        //Not enough Renown
        if (UpgradeRenownCost > CurrentRenown)
        {
            // The check is strictly greater-than, so a cost equal to Renown passes and Renown can
            // reach exactly 0.
            shipyardError.Text = "Insufficient Renown";
            panelManager.BringIn("Dialogue Error Box");
            return;
        }

        //Confirm Purchase Panel
        panelManager.BringIn("Dialogue Buy Upgrade");
        buyUpgradeConfirm.Text = "Purchase " +
            gamedatamanager.upgradeName[upgradeorder[upgradeIndex]];
        buyUpgradeConfirm.Text += "\nfor " +
            string.Format("{0:#,0}", gamedatamanager.UpgradeCosts[upgradeorder[upgradeIndex]]) + 
            " Renown?";
    }

	//Buy a Upgrade from UI List
    private void BuyUpgrade()
    {
        //Don't buy upgrades for unowned ships
        if (gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] == 0)
        {
            // Second step of an upgrade purchase. It deducts the cost, marks the selected upgrade
            // installed for the active ship (plus every ship for ids 25 and 32), checks
            // achievements, repaints and saves. An unowned ship returns here before any Renown is
            // read or spent.
            return;
        }

        //Player Renown
        int CurrentRenown = gamedatamanager.CurrentRenown;
        int CurrentCost = 0;
        // A mark array with a single 1 at the selected upgrade id. The loop below installs each
        // marked id, so one id is installed per call, and ids from upgradeorder must be below 40.
        int[] BuyUpgradeIndex = new int[40];

        //What are we wishing to buy?
        CurrentCost = gamedatamanager.UpgradeCosts[upgradeorder[upgradeIndex]];
        //All Ships share these
        BuyUpgradeIndex[upgradeorder[upgradeIndex]] = 1;

        //Not enough Renown
        if (CurrentCost > CurrentRenown)
        {
            shipyardError.Text = "Insufficient Renown";
            panelManager.BringIn("Dialogue Error Box");
            return;
        }

        //Zero Cost
        if (CurrentCost == 0)
        {
            // A zero cost returns before anything is deducted or installed, so nothing with a cost
            // of 0 can be installed through this method.
            return;
        }

        //Deduct Renown
		gamedatamanager.CurrentRenown -= CurrentCost;
        // Only the gamedatamanager field is reset; the local CurrentCost still holds the price
        // just deducted.
        gamedatamanager.CurrentCost = 0;

        //Check Ship
        int ShipNumber = GameDataManager.ActiveShip;
        // foreach gives no index, so x tracks the upgrade id of the current entry of
        // BuyUpgradeIndex.
        int x = 0;

        //Write locked array data
        foreach (int item in BuyUpgradeIndex)
        {
            if (item != 0)
            {
		        // Same ship-to-array mapping as elsewhere: ship n+7 writes USNn, so installing on
		        // one navy's ship also marks it on the matching ship of the other navy.
		        switch (ShipNumber)
		        {
		            case 0:
		                gamedatamanager.USN0InstalledUpgrades[x] = 1;
		                break;
		
		            case 1:
		                gamedatamanager.USN1InstalledUpgrades[x] = 1;
		                break;
		
		            case 2:
		                gamedatamanager.USN2InstalledUpgrades[x] = 1;
		                break;
		
		            case 3:
		                gamedatamanager.USN3InstalledUpgrades[x] = 1;
		                break;
		
		            case 4:
		                gamedatamanager.USN4InstalledUpgrades[x] = 1;
		                break;
		
		            case 5:
		                gamedatamanager.USN5InstalledUpgrades[x] = 1;
		                break;

                    case 6:
                        gamedatamanager.USN6InstalledUpgrades[x] = 1;
                        break;
		
		            case 7:
		                gamedatamanager.USN0InstalledUpgrades[x] = 1;
		                break;
		
		            case 8:
		                gamedatamanager.USN1InstalledUpgrades[x] = 1;
		                break;
		
		            case 9:
		                gamedatamanager.USN2InstalledUpgrades[x] = 1;
		                break;
		
		            case 10:
		                gamedatamanager.USN3InstalledUpgrades[x] = 1;
		                break;
		
		            case 11:
		                gamedatamanager.USN4InstalledUpgrades[x] = 1;
		                break;
		
		            case 12:
		                gamedatamanager.USN5InstalledUpgrades[x] = 1;
		                break;

                    case 13:
                        gamedatamanager.USN6InstalledUpgrades[x] = 1;
                        break;
		        }
			}

            //Write for CD/SC All for all ships
            if ((x == 25) && (item != 0))
            {
                // Upgrade 25 is installed in all seven shared arrays, so buying it for one ship
                // gives it to every ship in both navies. In skirmish it is also written to the
                // baseequipment arrays of the active navy's block, 0 to 6 or 7 to 13.
                gamedatamanager.USN0InstalledUpgrades[25] = 1;
                gamedatamanager.USN1InstalledUpgrades[25] = 1;
                gamedatamanager.USN2InstalledUpgrades[25] = 1;
                gamedatamanager.USN3InstalledUpgrades[25] = 1;
                gamedatamanager.USN4InstalledUpgrades[25] = 1;
                gamedatamanager.USN5InstalledUpgrades[25] = 1;
                gamedatamanager.USN6InstalledUpgrades[25] = 1;

                if (GameDataManager.skirmish == true)
                {
                    if (GameDataManager.ActiveShip < 7)
                    {
                        gamedatamanager.baseequipment0[25] = 1;
                        gamedatamanager.baseequipment1[25] = 1;
                        gamedatamanager.baseequipment2[25] = 1;
                        gamedatamanager.baseequipment3[25] = 1;
                        gamedatamanager.baseequipment4[25] = 1;
                        gamedatamanager.baseequipment5[25] = 1;
                        gamedatamanager.baseequipment6[25] = 1;
                    }
                    else
                    {
                        gamedatamanager.baseequipment7[25] = 1;
                        gamedatamanager.baseequipment8[25] = 1;
                        gamedatamanager.baseequipment9[25] = 1;
                        gamedatamanager.baseequipment10[25] = 1;
                        gamedatamanager.baseequipment11[25] = 1;
                        gamedatamanager.baseequipment12[25] = 1;
                        gamedatamanager.baseequipment13[25] = 1;
                    }
                }
                
                //Achievement
                UnlockAchievement(7);

            }

            //Extra tweaks for Smoke Funnel Upgrade
            if ((x == 32) && (item != 0))
            {
                // Upgrade 32 follows the same all-ships rule as 25, including the skirmish
                // baseequipment writes, but unlocks no achievement.
                gamedatamanager.USN0InstalledUpgrades[32] = 1;
                gamedatamanager.USN1InstalledUpgrades[32] = 1;
                gamedatamanager.USN2InstalledUpgrades[32] = 1;
                gamedatamanager.USN3InstalledUpgrades[32] = 1;
                gamedatamanager.USN4InstalledUpgrades[32] = 1;
                gamedatamanager.USN5InstalledUpgrades[32] = 1;
                gamedatamanager.USN6InstalledUpgrades[32] = 1;

                if (GameDataManager.skirmish == true)
                {
                    if (GameDataManager.ActiveShip < 7)
                    {
                        gamedatamanager.baseequipment0[32] = 1;
                        gamedatamanager.baseequipment1[32] = 1;
                        gamedatamanager.baseequipment2[32] = 1;
                        gamedatamanager.baseequipment3[32] = 1;
                        gamedatamanager.baseequipment4[32] = 1;
                        gamedatamanager.baseequipment5[32] = 1;
                        gamedatamanager.baseequipment6[32] = 1;
                    }
                    else
                    {
                        gamedatamanager.baseequipment7[32] = 1;
                        gamedatamanager.baseequipment8[32] = 1;
                        gamedatamanager.baseequipment9[32] = 1;
                        gamedatamanager.baseequipment10[32] = 1;
                        gamedatamanager.baseequipment11[32] = 1;
                        gamedatamanager.baseequipment12[32] = 1;
                        gamedatamanager.baseequipment13[32] = 1;
                    }
                }
            }

            //Yankee Battery Achievement
			if ((x == 30) && (item != 0))
			{
				// Runs on every purchase of upgrade 30, just as achievement 7 runs on every
				// purchase of upgrade 25.
				UnlockAchievement((int)Achievements.Yankee);
			}
			
			// Incremented after all the checks so each test above sees the id of the current
			// entry.
			x++;
			
        }

        //Re-Init Shipyard
        UpgradesInit();

        //Count all upgrades for "Renovated" Achievement
		int totalUpgrades = 0;
        // Counts the ids that are both allowed (exactly 1) and installed across the seven shared
        // arrays. The count is the same whichever navy is active. UpgradesInit has to run first so
        // any exclusion it just applied is reflected in the total.
        for (int i = 0; i < 40; i++)
        {
            if ((gamedatamanager.USN0AllowedUpgrades[i] == 1) && (gamedatamanager.USN0InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }

            if ((gamedatamanager.USN1AllowedUpgrades[i] == 1) && (gamedatamanager.USN1InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }

            if ((gamedatamanager.USN2AllowedUpgrades[i] == 1) && (gamedatamanager.USN2InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }

            if ((gamedatamanager.USN3AllowedUpgrades[i] == 1) && (gamedatamanager.USN3InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }

            if ((gamedatamanager.USN4AllowedUpgrades[i] == 1) && (gamedatamanager.USN4InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }

            if ((gamedatamanager.USN5AllowedUpgrades[i] == 1) && (gamedatamanager.USN5InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }

            if ((gamedatamanager.USN6AllowedUpgrades[i] == 1) && (gamedatamanager.USN6InstalledUpgrades[i] == 1))
            {
                totalUpgrades++;
            }
        }

        //Check Achievement - Needs 77 Upgrades for Achievement
        if ((totalUpgrades == 77) && (GameDataManager.playerNavy == 0))
        {
            // Renovated needs a total of exactly 77 in navy 0 with Large Fleet already completed;
            // any other total skips it.
            if (gamedatamanager.achievementscompleted[(int)Achievements.LargeFleet] == 1)
            {
                UnlockAchievement((int)Achievements.Renovated);
            }
        }
        else if (totalUpgrades == 78)
        {
            // At exactly 78, in either navy, Acquired unlocks when all seven of ships 7 to 13 are
            // owned. The counter skips entries 0 to 6 and counts nonzero entries from 7 to 13.
            int numberOfShipsAtMax = 0;
            int ShipsCounter = 0;

            foreach (var item in gamedatamanager.PlayerOwnedShips)
            {
                //Modded Ships
                if ((item != 0) && (ShipsCounter > 6) && (ShipsCounter < 14))
                {
                    numberOfShipsAtMax++;
                }
                ShipsCounter++;
            }

            if (numberOfShipsAtMax == 7)
            {
                UnlockAchievement((int)Achievements.Acquired);
            }
        }

        //Update Panel Data
        UpgradesReset();

        //Save Data
		GameDataManager.saveonexit = true;
        // saveonexit is set before the save, and the save runs after Renown, installed flags and
        // achievements have all changed, so it captures them together.
        gamedatamanager.SaveGameData();
    }

    //Buy a Ship from UI
    private void BuyShipConfirm()
    {
        //Player Renown
        int CurrentRenown = gamedatamanager.CurrentRenown;
        // First step of buying the active ship: if the cost exceeds Renown it shows the error
        // dialogue; otherwise it opens the purchase dialogue naming the ship and its cost. It does
        // not check ownership. ShipPanelInit places the buy button at x 0 only for an unowned
        // ship.
        int CurrentCost = 0;

        //What are we wishing to buy?
        CurrentCost = gamedatamanager.ShipCosts[GameDataManager.ActiveShip];

        //Not enough Renown
        if (CurrentCost > CurrentRenown)
        {
            shipyardError.Text = "Insufficient Renown";
            panelManager.BringIn("Dialogue Error Box");
            return;
        }

        panelManager.BringIn("Dialogue Buy Ship");

        buyShipConfirm.Text = "Purchase " +
                gamedatamanager.shipdata_designations[GameDataManager.ActiveShip] + " " +
                gamedatamanager.shipdata_class[GameDataManager.ActiveShip];
        buyShipConfirm.Text += "\nfor " +
                string.Format("{0:#,0}", gamedatamanager.ShipCosts[GameDataManager.ActiveShip]) +
                " Renown?";
    }

    /// <summary>
    /// Second step of buying the active ship. It deducts the cost, marks the ship owned with value
    /// 1, checks the Large Fleet and Vittorio Veneto achievements, repaints, saves, and shows the
    /// escort slots. Like BuyUpgrade, it returns on a zero cost before spending anything.
    /// </summary>
    private void BuyShip()
    {
        //Player Renown
        int CurrentRenown = gamedatamanager.CurrentRenown;
        int CurrentCost = 0;

        //What are we wishing to buy?
        CurrentCost = gamedatamanager.ShipCosts[GameDataManager.ActiveShip];

        //Not enough Renown
        if (CurrentCost > CurrentRenown)
        {
            shipyardError.Text = "Insufficient Renown";
            panelManager.BringIn("Dialogue Error Box");
            return;
        }

        //Zero Cost (Shouldn't Happen)
        if (CurrentCost == 0)
        {
            return;
        }

        //Deduct Renown
        gamedatamanager.CurrentRenown -= CurrentCost;
        gamedatamanager.CurrentCost = 0;

        // Renown is redrawn right after the deduction; UpgradesReset below draws it again.
        renownDisplay2.Text = "Renown\n" + string.Format("{0:#,0}", gamedatamanager.CurrentRenown);

        //Write data to Save File
        gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] = 1;

        //Check data
        int shipsOwned = 0;
        // Counts the ships owned in navy 0 (0 to 6), the navy that Large Fleet is checked for.
        for (int i = 0; i < 7; i++)
        {
            if (gamedatamanager.PlayerOwnedShips[i] != 0)
            {
                shipsOwned++;
            }
        }

        //Achievement Check - Seven Ships
        if ((shipsOwned == 7) && (GameDataManager.playerNavy == 0))
        {
            UnlockAchievement((int)Achievements.LargeFleet);
        }

        // Fires on any navy 1 purchase while ship 13 is owned, not only when ship 13 itself is
        // bought.
        if ((GameDataManager.playerNavy == 1) && (gamedatamanager.PlayerOwnedShips[13] != 0))
        {
            UnlockAchievement((int)Achievements.VittorioVeneto);
        }

        //Update Panel Data
        UpgradesReset();

        //Rank Stuff
        rankDisplay.transform.localPosition = new Vector3(0.0f, -15.2805f, -16.61224f);
        // The rank display goes to the same position as in ShipPanelInit's owned branch. The buy
        // button goes to slightly different coordinates than there.
        shipBuyButton.gameObject.transform.localPosition = new Vector3(-404.5941f, -22.91657f, 0f);

        //Save Data
        GameDataManager.saveonexit = true;
        // The save runs after Renown and the owned flag have changed, so both are written in the
        // same save.
        gamedatamanager.SaveGameData();
		
		//Show escorts only for owned ships
		if(gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] < 1) 
        {
            // The ship was marked owned above, so on this path the escort parents are normally
            // made active. This repeats the escort logic of ShipPanelInit.
            escort1Sprite.gameObject.transform.parent.gameObject.SetActive(false);
            escort2Sprite.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else 
        {
            escort1Sprite.gameObject.transform.parent.gameObject.SetActive(true);
            escort2Sprite.gameObject.transform.parent.gameObject.SetActive(true);
        }

    }
    #endregion

}
