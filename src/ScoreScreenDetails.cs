using UnityEngine;

/// <summary>
/// One label, value and sprite row on the score screen; the three widgets are always shown or
/// hidden together.
/// </summary>
[System.Serializable]
public class ScoreScreenDetail
{
	[SerializeField] protected UILabel _DisplayLabel;
	[SerializeField] protected UILabel _DisplayValue;
	[SerializeField] protected UISprite _DisplaySprite;
	
	/// <summary>
	/// An empty display text or sprite keeps whatever the widget already shows, while the value is
	/// always overwritten.
	/// </summary>
	public void SetValues(string displayText, string scoreValue, string sprite = "")
	{
		if(!string.IsNullOrEmpty(displayText)) _DisplayLabel.text = displayText;
		
		_DisplayValue.text = scoreValue;	
		
		if(!string.IsNullOrEmpty(sprite)) _DisplaySprite.spriteName = sprite;
		
	}

	/// <summary>
	/// Sets the values for the ScoreScreenDetail with the given BaseScoreDetailArgs. If these are a different type,
	/// implement a new method to override these correctly for your detail to use.
	/// </summary>
	/// <param name="args">Details on how to set the label, value and sprite (if any).</param>
	public virtual void SetValues(BaseScoreDetailArgs args)
	{
		// The cast yields null for any other args type, so the next line would throw; subclasses
		// taking other args must override this.
		ScoreScreenDetailArgs convertedArgs = args as ScoreScreenDetailArgs;
		if(!string.IsNullOrEmpty(convertedArgs.DisplayText)) _DisplayLabel.text = convertedArgs.DisplayText;

		_DisplayValue.text = convertedArgs.ScoreValue;

		if (!string.IsNullOrEmpty(convertedArgs.Sprite)) _DisplaySprite.spriteName = convertedArgs.Sprite;
	}

	public void Show()
	{
		SetVisualState(true);
	}

	public void Hide()
	{
		SetVisualState(false);
	}

	public void SetVisualState(bool isVisible)
	{
		_DisplayLabel.gameObject.SetActive(isVisible);
		_DisplayValue.gameObject.SetActive(isVisible);
		_DisplaySprite.gameObject.SetActive(isVisible);
	}
}

public class ScoreScreenDetailArgs : BaseScoreDetailArgs
{
	private string _ScoreValue;
	public ScoreScreenDetailArgs(string displayText, string scoreValue, string sprite = "") : base(displayText, sprite)
	{
		_ScoreValue = scoreValue;
	}

	public string ScoreValue
	{
		get { return _ScoreValue; }
	}

	
}

public class ScoreScreenDetails : MonoBehaviour 
{
	[SerializeField] protected ScoreScreenDetail _PrimaryDetails;
	[SerializeField] protected ScoreScreenDetail _SecondaryDetails;
	[SerializeField] private ScoreScreenDetail _RoundDetails;	
	/// <summary>
	/// Shows the details on this screen for the given player index
	/// </summary>
	/// <param name="playerIndex"></param>
	public void Show(int playerIndex)
	{
		gameObject.SetActive(true);
		SetLabelText(playerIndex);
	}

	/// <summary>
	/// Populates the labels to show on the score screen for the given player index, using the primary and
	/// secondary scores of the current match type, followed by the round details.
	/// </summary>
	/// <param name="playerIndex"></param>
	protected virtual void SetLabelText(int playerIndex)
	{
		MatchTypeBase currentMatchType = MatchTypeController.CurrentMatchType;

		ScoreScreenDetailArgs primaryDetails = new ScoreScreenDetailArgs(
			currentMatchType.GetPrimaryScoreDisplayText(), RoundWinController.GetPrimaryScore(playerIndex).ToString(), currentMatchType.GetPrimaryDisplaySprite());

		ScoreScreenDetailArgs secondaryDetails = new ScoreScreenDetailArgs(
			currentMatchType.GetSecondaryScoreDisplayText(), RoundWinController.GetSecondaryScore(playerIndex).ToString(), currentMatchType.GetSecondaryDisplaySprite());

		_PrimaryDetails.SetValues(primaryDetails);
		_SecondaryDetails.SetValues(secondaryDetails);
		ShowRoundDetails(playerIndex);
	}

	/// <summary>
	/// If the match was set to play with rounds, show the number of rounds won in the player results.
	/// Otherwise the round details are hidden.
	/// </summary>
	/// <param name="playerIndex"></param>
	protected void ShowRoundDetails(int playerIndex)
	{
		// Show runs before SetValues so the label is active when its text is written.
		if(MatchOptions.HasRounds)
		{
			_RoundDetails.Show();
			// An empty sprite leaves the round row's sprite as set up in the scene.
			_RoundDetails.SetValues(Localization.Get("RulesText_Rounds"), RoundWinController.GetRoundsWon(playerIndex).ToString(), string.Empty);
		}
		else
		{
			_RoundDetails.Hide();
		}

	}
}
