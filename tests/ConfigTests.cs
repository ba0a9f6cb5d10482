/*
 * Checks the configuration shipped with the tests, read through Config and GlobalConfig, and that
 * GlobalState's player settings start at their defaults, read back what was set, and reach the
 * PlayerPrefs file as soon as they are set. Each expected value matches the shipped files, so
 * changing those files means changing these asserts.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Tests share GameContext.Current and the static registries, so none runs in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConfigTests
{
	[Fact]
	public void LoadsTheBundledConfiguration()
	{
		Assert.Equal("city", GlobalConfig.Instance.CityMap);
		Assert.Equal(10, GlobalConfig.Instance.Population);
		Assert.Equal("NotEnoughProduction", GlobalConfig.Instance.CurrentBuildingNotEnoughResourcesEventId);
		Assert.Equal(new[] { "production", "food" }, Config.LoadResources().ConvertAll(r => r.ID));
		// LoadSourceTypes fills the static SourceType registry that the next assert reads.
		Config.LoadSourceTypes();
		Assert.Equal(1, SourceType.Types["cell"].OrderId);
		Map map = Config.LoadMap("city");
		Assert.Equal(1.5f, map.Cells[0].CellResources[1].Productivity);
		Assert.Equal(RelationshipType.Neutral, map.Cells[2].CultRelationship);
		Assert.Equal(-3000, Config.LoadTurnAndYearMap()[0].Year);
		Assert.Equal("sun_tribe", Config.LoadTribeCults()[0].ID);
		Assert.Equal("incense", Config.LoadCultResources()[0].ID);
		Assert.Equal("field", Config.LoadCellTypes()[0].ID);
		Assert.Equal("sun", Config.LoadCults()[0].ID);
		Assert.Equal(new[] { "c1" }, Config.LoadBuildings()[1].Levels[0].Cells);
		Assert.True(Config.LoadTechs()[0].Explored);
		Assert.Equal("north", Config.LoadDirections()[0].ID);
		Assert.Equal("extra_food", Config.LoadBonuses()[0].ID);
		Assert.Equal("The developers", Config.LoadAuthors()[0].Name);
	}

	[Fact]
	public void PlayerSettingsAreWrittenAtOnceAndReadBack()
	{
		string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");
		// Removes the file PlayerPrefs saves to, so a first read finds none and gives the
		// defaults.
		File.Delete(file);
		GlobalState state = GlobalState.Instance;
		Assert.Equal(1.0f, state.SoundsVolume);
		Assert.Equal(1.0f, state.MusicVolume);
		Assert.Equal(AutosaveFreq.EveryTenTurns, state.AutosaveFrequency);
		Assert.Equal(0, state.GetStat("wins"));
		Assert.Equal(string.Empty, state.LastUsername);
		Assert.False(state.TutorialPassed);

		state.TutorialPassed = true;
		state.FirstRun = true;
		state.WasEverRated = true;
		state.UseGraphicOptimization = true;
		state.LastUsername = "ra";
		state.SelectedLanguageCode = "en";
		state.LastRatedVersion = "0.1";
		state.SoundsVolume = 0.25f;
		state.MusicVolume = 0.5f;
		state.AutosaveFrequency = AutosaveFreq.EveryTurn;
		state.SetStat("wins", 4);
		Assert.True(state.TutorialPassed && state.FirstRun && state.WasEverRated && state.UseGraphicOptimization);
		Assert.Equal("ra", state.LastUsername);
		Assert.Equal("en", state.SelectedLanguageCode);
		Assert.Equal("0.1", state.LastRatedVersion);
		Assert.Equal(0.25f, state.SoundsVolume);
		Assert.Equal(0.5f, state.MusicVolume);
		Assert.Equal(AutosaveFreq.EveryTurn, state.AutosaveFrequency);
		Assert.Equal(4, state.GetStat("wins"));
		// No Save is called here, so each setter is expected to write the file itself; the stat
		// lies under a key prefixed with steamStat. and, as PlayerPrefs keeps every value as text,
		// as the string 4.
		Assert.Contains("\"steamStat.wins\":\"4\"", File.ReadAllText(file));
	}
}
