using System.Collections.Generic;
using System.Linq;

/// <summary>A screen showing the players' results while it is the current state.</summary>
public abstract class BaseScoreScreen : BaseScreen
{
	public override void InitializeState()
	{
		var signOut = GetComponent<XboxSignoutEventController>();
		if (signOut != null)
			signOut.SignedOutEvent += OnXboxSignedOutEvent;
	}

	public override void Enter()
	{
		ResetResultObjects();
		ShowResultObjects();
	}

	public override void Exit()
	{
		HideResultObjects();
	}

	protected abstract void ResetResultObjects();
	protected abstract void ShowResultObjects();
	protected abstract void HideResultObjects();
	protected virtual void OnXboxSignedOutEvent() { }

	/// <summary>Player index (from 0) to rank (1 = best): primary score first, then secondary; equals share a rank.</summary>
	protected Dictionary<int, int> GetRankings()
	{
		var indices = PlayerManager.ActiveAndDefeatedPlayers.Select(player => player.PlayerNumber - 1).ToList();
		return indices.ToDictionary(i => i, i => 1 + indices.Count(other => Beats(other, i)));
	}

	private static bool Beats(int a, int b)
	{
		int primaryA = RoundWinController.GetPrimaryScore(a), primaryB = RoundWinController.GetPrimaryScore(b);
		return primaryA > primaryB || primaryA == primaryB && RoundWinController.GetSecondaryScore(a) > RoundWinController.GetSecondaryScore(b);
	}
}
