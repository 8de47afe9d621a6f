/*
 * Holds the saved settings with their defaults, together with challenge scores, level versions and
 * ghosts. It serializes with System.Text.Json using options that include public fields, and
 * SystemSaving uses the same options for its bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>The saved settings, challenge scores (milliseconds by level id), level versions and ghosts.</summary>
public class SaveData
{
	internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

	public bool AllowPause = true;
	public bool AllowSlowmo = true;
	public bool AllowCameraShake = true;
	public bool AllowScreenEffects = true;
	public bool AllowGhosts = true;
	public bool IsFullScreen = true;
	public bool EnableXInput;
	public int InGameGUILayout;
	public float MusicVolume = 1;
	public float SFXVolume = 1;
	public InterfaceLanguage Language;
	public float GhostAlpha = 0.3f;
	public Dictionary<int, int> HighScores = new Dictionary<int, int>();
	public Dictionary<int, int> LevelVersions = new Dictionary<int, int>();
	public List<GhostData> Ghosts = new List<GhostData>();

	public Dictionary<int, float> GetHighScoreFloats()
	{
		// Scores are stored as whole milliseconds, so 12345 becomes 12.345 seconds.
		return HighScores.ToDictionary(score => score.Key, score => score.Value / 1000f);
	}

	public void SetHighScoresFromFloats(Dictionary<int, float> seconds)
	{
		// Seconds are rounded to the nearest millisecond, so 12.3456 gives 12346. The whole
		// dictionary is replaced rather than merged.
		HighScores = seconds.ToDictionary(score => score.Key, score => (int)Math.Round(score.Value * 1000));
	}

	public void Log(string tag)
	{
		Debug.Log(tag + ": " + JsonSerializer.Serialize(this, Json));
	}
}
