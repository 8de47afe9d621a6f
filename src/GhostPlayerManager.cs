using System.Collections.Generic;
using UnityEngine;

/// <summary>Records the followed object's positions each frame, to store as the level's ghost.</summary>
public class GhostPlayerManager : MonoBehaviour
{
	[SerializeField]
	private Transform _FollowTarget;

	private readonly List<float> positions = new List<float>();

	private void Update()
	{
		Vector3 position = _FollowTarget.position;
		positions.AddRange(new[] { position.x, position.y, position.z });
	}

	/// <summary>Stores the recording, x y z floats per frame, as the current level's ghost.</summary>
	public void WriteReplay()
	{
		byte[] bytes = new byte[positions.Count * sizeof(float)];
		Buffer.BlockCopy(positions.ToArray(), 0, bytes, 0, bytes.Length);
		UserSaving.Saver.SaveGhost(ChallengeLevelManager.GetCurrentLevelID(), bytes, UserSaving.GameSaveData);
	}
}
