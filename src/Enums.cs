// Index of each bar in UIFunctions.shipStatBars.
public enum StatBarType { Ask, Bonus, Speed, Armour, Tonnage }

// Index of each entry in GameDataManager.achievementscompleted.
public enum Achievements { LargeFleet, Renovated, Acquired, Yankee, VittorioVeneto }

// Index of each entry in GameDataManager.CurrentGameOptions.
public enum PanelGameOptions { AftDeckhouse }

public enum OptionsAftDeckhouse { Original }
