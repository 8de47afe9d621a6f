// Stand-in for the NGUI toolkit: the widgets, NGUITools.SetActive and the localization table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Left, Center, Right }

	public int width;
	public int height;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>Relabels its object's UILabel from the table when the language changes.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;
	public event Action OnLocalized;

	private void OnEnable()
	{
		Localization.Relabel += OnLocalize;
		if (key != null)
			GetComponent<UILabel>().text = Localization.Get(key);
	}

	private void OnDisable()
	{
		Localization.Relabel -= OnLocalize;
	}

	private void OnLocalize()
	{
		GetComponent<UILabel>().text = Localization.Get(key);
		if (OnLocalized != null)
			OnLocalized();
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

/// <summary>The table shipped as StreamingAssets/Localization.csv: a header of languages, then key,text,text...</summary>
public static class Localization
{
	private static string[] languages;
	private static Dictionary<string, string[]> table;
	private static int languageIndex;
	internal static event Action Relabel;

	private static void Load()
	{
		if (table != null)
			return;
		// This stub reads the table from StreamingAssets with File.ReadAllLines, while NGUI loads
		// its Localization text asset through Resources.
		string[] lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization.csv"));
		languages = lines[0].Split(',').Skip(1).ToArray();
		table = lines.Skip(1).Where(l => l.Length > 0).Select(l => l.Split(',')).ToDictionary(c => c[0], c => c.Skip(1).ToArray());
	}

	public static string language
	{
		get { Load(); return languages[languageIndex]; }
		set
		{
			Load();
			languageIndex = Math.Max(0, Array.IndexOf(languages, value));
			if (Relabel != null)
				Relabel();
		}
	}

	public static string Get(string key)
	{
		Load();
		string[] texts;
		return table.TryGetValue(key, out texts) && languageIndex < texts.Length ? texts[languageIndex] : key;
	}
}
