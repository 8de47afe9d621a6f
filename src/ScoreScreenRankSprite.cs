using UnityEngine;
using System.Collections;

public class ScoreScreenRankSprite : MonoBehaviour 
{
	[SerializeField] private UISprite _MainSprite;
	[SerializeField] private UISprite _ShadowSprite;
	/// <summary>
	/// Sets this object's sprites to the correct 1st, 2nd, etc colors
	/// for the given rank
	/// </summary>
	/// <param name="rank"></param>
	/// <param name="shadowColor"></param>
	public void SetRank(int rank, Color shadowColor)
	{
		// Sprite names follow gui_results_N and gui_results_N_shadow, so rank 1 uses
		// gui_results_1; both sprites must exist in the atlas for every rank shown.
		string rankString = "gui_results_" + rank;
		_MainSprite.spriteName = rankString;
		_ShadowSprite.spriteName = rankString + "_shadow";
		_ShadowSprite.color = shadowColor;
	}

	/// <summary>
	/// Activates the object and plays a cool punch scale sequence
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		StartCoroutine(ScaleSprite());
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	
	private IEnumerator ScaleSprite()
	{
		// Stopping the named tween and resetting the scale first keeps repeated Show calls from
		// stacking punches on an already scaled object.
		iTween.StopByName(gameObject, "RankSpriteScale");
		transform.localScale = Vector3.one;
		
		// Waiting a frame lets the object finish activating before iTween attaches to it.
		yield return new WaitForEndOfFrame();
		
		iTween.PunchScale(gameObject, iTween.Hash("name", "RankSpriteScale", "amount", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.75f));
	}
}
