/*
 * Holds an empty MonoBehaviour and a versus results screen that resets, shows and hides one result
 * object per player.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class VersusScoreScreen : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}

public class VersusWinScreen : BaseScoreScreen
{
	[SerializeField] PlayerResultsObject[] _ResultObjects;

	protected override void ResetResultObjects()
	{
		foreach (var resultObject in _ResultObjects)
            resultObject.Reset();
	}

	protected override void ShowResultObjects()
	{
		Dictionary<int, int> rankings = GetRankings();
        SFXManager.Instance.PlaySound("SFX_UIsummaryPodiumsRise", 0.9f, false);

        // Only result objects whose PlayerNumber matches an active or defeated player are shown.
        // PlayerNumber starts at 1 while rankings is read from key 0, so player 1 uses
        // rankings[0].
        foreach (var resultObject in _ResultObjects
            .Where(result => PlayerManager.ActiveAndDefeatedPlayers
                .Any(player => player.PlayerNumber == result.PlayerNumber)))
        {
            resultObject.Rank = rankings[(resultObject.PlayerNumber - 1)];
            resultObject.Show();
        }
            
	}

	/// <summary>
	/// Hiding goes over every result object, including those that were filtered out when showing.
	/// </summary>
	protected override void HideResultObjects()
	{
		foreach (var resultObject in _ResultObjects)
			resultObject.Hide();
	}

    protected override void OnXboxSignedOutEvent()
    {
        stateManager.ChangeState<PostGameState>();
    }
}
