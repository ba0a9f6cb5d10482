/*
 * Holds global settings deserialized from the config "global" asset by Newtonsoft.Json, which
 * fills the public fields by name; fields missing from the JSON keep their default values.
 */
using UnityEngine;

public class GlobalConfig
{
	public bool ShowInformationMessage;

	// Start menu settings
	public string Version;

	// URLs
	public string FacebookURL;
	public string TwitterURL;
	public string VkURL;
	public string Website;
	public string WeiboURL;

	public string FullVersion;

	// HD
	public int HDMinHeight; // px
	public float HDScale;
	public string HDPostfix;

	// MD
	public int MDMinHeight; // px
	public float MDScale;
	public string MDPostfix;

	// SD
	public float SDScale;
	public string SDPostfix;

    public string CityName;
    public int StartTurn;
    public int StartYear;
    public int NilometerLevel;
    public int PopulationLimit;
    public int Population;
    public float RiotChance;
    public float RaidChance;

	public string CityMap;
	public string EgyptMap;

	// TUTORIAL
	public string TutorialDoneEvent;

	// LOCATIZATION
	public bool UseManualLocalization;
	public string ManualLocalizationFile;

	// Building control system
	public string CurrentBuildingNotEnoughResourcesEventId;

	// Dialogs
	public float DialogScrollSpeed;

	// Scores
	public string GenerateScoresScreenRestart;
	public string GenerateScoresScreenExit;

	// Social icon
	public string DefaultSocialIcon;

	// Control panel
	public string OnAutoSaveFunction;
	public string OnQuickSaveFunction;

	// Rating URLs
	public string GooglePlayUrl;
	public string AppStoreUrl;
	public string SteamUrl;

    private static GlobalConfig _instance;

    /// <summary>
    /// Loads on first access and keeps the result for the rest of the session; if loading returns
    /// null, the next access loads again.
    /// </summary>
    public static GlobalConfig Instance
    {
        get
        {
            if(_instance == null)
                _instance = Config.LoadGlobalConfig();
            return _instance;
        }
    }

}
