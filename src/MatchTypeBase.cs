using UnityEngine;

/// <summary>A match type's score texts (localization keys) and sprites, set in the scene.</summary>
public class MatchTypeBase : MonoBehaviour
{
	[SerializeField] private string _PrimaryScoreKey;
	[SerializeField] private string _PrimarySprite;
	[SerializeField] private string _SecondaryScoreKey;
	[SerializeField] private string _SecondarySprite;

	public string GetPrimaryScoreDisplayText() { return Localization.Get(_PrimaryScoreKey); }
	public string GetPrimaryDisplaySprite() { return _PrimarySprite; }
	public string GetSecondaryScoreDisplayText() { return Localization.Get(_SecondaryScoreKey); }
	public string GetSecondaryDisplaySprite() { return _SecondarySprite; }
}
