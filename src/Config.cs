/*
 * Loads game data from JSON text assets in Unity's Resources folder, config files from "config"
 * and maps from "maps", and deserializes them with Newtonsoft.Json. Each loader names one asset
 * without an extension, as Resources.Load expects. A missing asset makes Resources.Load return
 * null, so reading .text throws NullReferenceException.
 */
#pragma warning disable 0168
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class Config {
	private static string CONFIG_FOLDER = "config";
	private static string MAPS_FOLDER = "maps";

	public Config() {
	}

    public static List<Resource> LoadResources()
    {
		return LoadObject<List<Resource>>("resources");
    }

    /// <summary>
    /// Unlike the other loaders, registers each row with SourceType instead of returning the list.
    /// </summary>
    public static void LoadSourceTypes()
    {
        string st_json = Resources.Load<TextAsset>(CONFIG_FOLDER + "/" + "source_types").text;
        var stconfig = JsonConvert.DeserializeObject<List<STConfig>>(st_json);
        foreach (var row in stconfig)
            SourceType.Add(row.ID,row.Description,row.OrderId);
    }

	public static Map LoadMap(string map_file)
	{
        string json = Resources.Load<TextAsset>(MAPS_FOLDER + "/" + map_file).text;
        return JsonConvert.DeserializeObject<Map>(json);
	}

    public static List<CalendarTurn> LoadTurnAndYearMap()
    {
		return LoadObject<List<CalendarTurn>>("calendar");
    }

    public static List<TribeCult> LoadTribeCults()
    {
		return LoadObject<List<TribeCult>>("tribe_cults");
    }

    public static List<CultResource> LoadCultResources()
    {
		return LoadObject<List<CultResource>>("cult_resources");
    }

    public static List<CellType> LoadCellTypes()
    {
		return LoadObject<List<CellType>>("cell_types");
    }

    public static List<Cult> LoadCults()
    {
		return LoadObject<List<Cult>>("cults");
    }

    public static List<Building> LoadBuildings()
    {
		return LoadObject<List<Building>>("buildings");
	}

    public static List<Tech> LoadTechs()
    {
		return LoadObject<List<Tech>>("technologies");
    }

    public static List<Direction> LoadDirections()
    {
		return LoadObject<List<Direction>>("directions");
    }

	public static GlobalConfig LoadGlobalConfig() // Not a list
	{
		return LoadObject<GlobalConfig>("global");
	}

    public static List<StartBonus> LoadBonuses()
    {
		return LoadObject<List<StartBonus>>("bonuses");
	}

    public static List<AuthorsElement> LoadAuthors()
    {
        return LoadObject<List<AuthorsElement>>("credits");
    }

    /// <summary>
    /// Shared path for the config loaders: T must match the JSON's shape, a list for most files and
    /// a single object for the global settings.
    /// </summary>
    private static T LoadObject<T>(string filename)
    {
        string json = Resources.Load<TextAsset>(CONFIG_FOLDER + "/" + filename).text;
        return JsonConvert.DeserializeObject<T>(json);
    }

}
