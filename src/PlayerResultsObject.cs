using UnityEngine;

/// <summary>One player's result on a score screen: its rank sprite and its score details.</summary>
public class PlayerResultsObject : MonoBehaviour
{
	[SerializeField] private int _PlayerNumber;
	[SerializeField] private ScoreScreenRankSprite _RankSprite;
	[SerializeField] private ScoreScreenDetails _Details;
	[SerializeField] private Color _ShadowColor = Color.white;

	public int PlayerNumber { get { return _PlayerNumber; } }
	public int Rank { get; set; }

	public void Reset()
	{
		Rank = 0;
		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);
		_RankSprite.SetRank(Rank, _ShadowColor);
		_RankSprite.Show();
		_Details.Show(PlayerNumber - 1);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
