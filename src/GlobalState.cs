/*
 * Keeps player preferences and local stats in Unity PlayerPrefs behind a single lazily created
 * instance. Each property maps to one string key, and its getter returns a default when the key is
 * missing. Booleans are stored as integers, 1 for true and 0 for false.
 */
using System.Linq;
using System.Text;
using UnityEngine;

public class GlobalState
{
	// If this flag is not set the primary configuration will be loaded
	private const string FIRST_RUN =  "firstRun";

    public bool TutorialPassed
    {
        get 
		{ 
			return getBool(TUTORIAL_PASSED);
		}
        set
		{
			setBool(TUTORIAL_PASSED, value);
		}
    }

    // Username from last entered data
	private const string TUTORIAL_PASSED =  "tutorialPassed";

    public string LastUsername
    {
        get
        {
            return getString(LAST_USERNAME);
		}
        set
		{
			setString(LAST_USERNAME, value);
		}
    }
	private const string LAST_USERNAME =  "lastUsername";


    public bool FirstRun
    {
        get
        {
			return getBool(FIRST_RUN);
        }
        set
		{
			setBool(FIRST_RUN, value);
		}
    }


    // Selected game language
	private const string SELECTED_LANGUAGE =  "selectedLanguage";
	public string SelectedLanguageCode
	{
		get 
		{
			return getString(SELECTED_LANGUAGE);
		}
		set
		{
			setString(SELECTED_LANGUAGE, value);
		}
	}

	// Sound volume
	private const string SOUNDS_VOLUME = "soundsVolume";
	/// <summary>
	/// Reads 1.0 until a value is stored.
	/// </summary>
	public float SoundsVolume
	{
		get 
		{
			return getFloat(SOUNDS_VOLUME, 1.0f);
		}
		set
		{
			setFloat(SOUNDS_VOLUME, value);
		}
	}

	// Music volume
	private const string MUSIC_VOLUME = "musicVolume";
	public float MusicVolume
	{
		get 
		{
			return getFloat(MUSIC_VOLUME, 1.0f);
		}
		set
		{
			setFloat(MUSIC_VOLUME, value);
		}
	}
	// Autosave Frequency
	private const string AUTOSAVE_FREQUENCY = "autosaveFrequency";
	public AutosaveFreq AutosaveFrequency
	{
		get 
		{
			// An unset key reads as EveryTenTurns. The enum is stored as its integer, so
			// renumbering AutosaveFreq changes what saved values mean.
			return (AutosaveFreq)getInt(AUTOSAVE_FREQUENCY, (int)AutosaveFreq.EveryTenTurns); 
		}
		set
		{
			setInt(AUTOSAVE_FREQUENCY, (int)value);
		}
	}



	/// <summary>
	/// Each stat is stored under this prefix plus its name, e.g. SetStat("kills", 3) writes the key
	/// steamStat.kills; a stat never set reads 0.
	/// </summary>
	private const string STAT_PREFIX = "steamStat.";
	public void SetStat(string statName, int value)
	{
		setInt(STAT_PREFIX + statName, value);
	}

	public int GetStat(string statName)
	{
		return getInt(STAT_PREFIX + statName, 0);
	}

	// Simple fog of war (without direction)
	private const string SIMPLE_FOW = "simpleFow";

	// User rated the app
	private const string WAS_EVER_RATED = "wasEverRated";
	public bool WasEverRated
	{
		get 
		{
			return getBool(WAS_EVER_RATED, false);
		}
		set
		{
			setBool(WAS_EVER_RATED, value);
		}
	}

	private const string LAST_RATED_VERSION = "lastRatedVersion";
	
	public string LastRatedVersion
	{
		get
		{
			return getString(LAST_RATED_VERSION);
		}
		set
		{
			setString(LAST_RATED_VERSION, value);
		}
	}

	// Ignore post processing effects
	private const string OPTIMIZE_GRAPHICS = "optimizeGraphics";
	public bool UseGraphicOptimization
	{
		get 
		{
			
			return getBool(OPTIMIZE_GRAPHICS, false);
		}
		set
		{
			setBool(OPTIMIZE_GRAPHICS, value);
		}
	}

    /// <summary>
    /// Private, so Instance is the only way to get the object.
    /// </summary>
    private GlobalState()
    {
    }

    private static GlobalState _instance = null;

    /// <summary>
    /// Created on first access; all data lives in PlayerPrefs, so the object itself holds no state.
    /// </summary>
    public static GlobalState Instance
    {
        get
        {
            if(_instance == null)
                _instance = new GlobalState();
            return _instance;
        }
    } 
	/*----- private -----*/

	private int getInt(string propertyName, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(propertyName, defaultValue);
	}

	/// <summary>
	/// A missing key reads as an empty string, so LastUsername, SelectedLanguageCode and
	/// LastRatedVersion are empty until set.
	/// </summary>
	private string getString(string propertyName)
	{
		return PlayerPrefs.GetString(propertyName, string.Empty);
	}

	private float getFloat(string propertyName, float defaultValue = 0.0f)
	{
		return PlayerPrefs.GetFloat(propertyName, defaultValue);
	}

	/// <summary>
	/// Any stored value above 0 counts as true; a missing key uses the default, which is false
	/// unless one is passed.
	/// </summary>
	private bool getBool(string propertyName, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(propertyName, defaultValue ? 1 : 0) > 0;
	}

	/// <summary>
	/// Calling Save after every write flushes the change to storage at once instead of waiting for
	/// Unity's save when the application quits.
	/// </summary>
	private void setInt(string propertyName, int val)
	{
		PlayerPrefs.SetInt(propertyName, val);
		PlayerPrefs.Save();
	}

	private void setString(string propertyName, string val)
	{
		PlayerPrefs.SetString(propertyName, val);
		PlayerPrefs.Save();
	}

	private void setFloat(string propertyName, float val)
	{
		PlayerPrefs.SetFloat(propertyName, val);
		PlayerPrefs.Save();
	}

	private void setBool(string propertyName, bool val)
	{
		PlayerPrefs.SetInt(propertyName, val ? 1 : 0);
		PlayerPrefs.Save();
	}
}
