// Stands in for the PS4 saved-game plugin (Sony.PS4.SavedGame): saves kept by slot in memory, answers delivered by Main.Update.
using System;
using System.Collections.Generic;
using Sony.PS4.SavedGame.Messages;

namespace Sony.PS4.SavedGame.Messages
{
	public enum MessageType { OPERATION_SUCCESS, OutOfSpace, Canceled, Error, NoData }

	public class PluginMessage { public MessageType type; public string Text; }
}

namespace Sony.PS4.SavedGame
{
	public static class Main
	{
		public static event Action<PluginMessage> OnLog, OnLogWarning, OnLogError;
		static readonly Queue<Action> answers = new Queue<Action>();

		internal static void Post(Action answer) { answers.Enqueue(answer); }

		public static void Initialise() { }

		/// Delivers the answers queued before this call.
		public static void Update()
		{
			for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
		}

		// Host controls: what a person or the storage would do.
		/// The stored saves read back damaged until written again.
		public static void DamageSave() { SaveLoad.SaveLoad.damaged = true; }
		/// The next operation is cancelled, as a person backing out of it.
		public static void CancelNext() { SaveLoad.SaveLoad.cancelNext = true; }
		/// The next save fails, as storage that fails once.
		public static void FailNextSave() { SaveLoad.SaveLoad.failNext = true; }

		public static void ResetDevice()
		{
			answers.Clear();
			OnLog = OnLogWarning = OnLogError = null;
			SaveLoad.SaveLoad.Reset();
		}
	}
}

namespace Sony.PS4.SavedGame.SaveLoad
{
	public static class SaveLoad
	{
		public struct SavedGameSlotParams
		{
			public int userId, sizeKiB;
			public string titleId, fileName, dirName, title, newTitle, subTitle, iconPath;
		}

		public static event Action<PluginMessage> OnGameSaved, OnGameLoaded, OnGameDeleted, OnCanceled, OnSaveError, OnLoadError, OnLoadNoData;
		static readonly Dictionary<string, byte[]> slots = new Dictionary<string, byte[]>();
		static byte[] loaded;
		internal static bool damaged, cancelNext, failNext;

		static string Slot(SavedGameSlotParams p) => p.dirName + "/" + p.fileName;

		static void Answer(Func<Action<PluginMessage>> evt, MessageType type)
		{
			Main.Post(() => evt()?.Invoke(new PluginMessage { type = type, Text = type.ToString() }));
		}

		static bool Cancelled()
		{
			if (!cancelNext) return false;
			cancelNext = false;
			Answer(() => OnCanceled, MessageType.Canceled);
			return true;
		}

		public static void SaveGame(byte[] data, SavedGameSlotParams slot, bool useDialogs)
		{
			if (Cancelled()) return;
			if (failNext)
			{
				failNext = false;
				Answer(() => OnSaveError, MessageType.Error);
				return;
			}
			slots[Slot(slot)] = (byte[])data.Clone();
			damaged = false;
			Answer(() => OnGameSaved, MessageType.OPERATION_SUCCESS);
		}

		public static void LoadGame(SavedGameSlotParams slot, bool useDialogs)
		{
			if (Cancelled()) return;
			if (!slots.TryGetValue(Slot(slot), out byte[] data)) Answer(() => OnLoadNoData, MessageType.NoData);
			else if (damaged) Answer(() => OnLoadError, MessageType.Error);
			else
			{
				loaded = (byte[])data.Clone();
				Answer(() => OnGameLoaded, MessageType.OPERATION_SUCCESS);
			}
		}

		public static void Delete(SavedGameSlotParams slot, bool useDialogs)
		{
			if (Cancelled()) return;
			slots.Remove(Slot(slot));
			Answer(() => OnGameDeleted, MessageType.OPERATION_SUCCESS);
		}

		/// 0 when the slot holds a save, 0x809F0008 (not found) when not.
		public static uint Exists(SavedGameSlotParams slot) => slots.ContainsKey(Slot(slot)) ? 0 : 0x809F0008;

		public static byte[] GetLoadedGame() => loaded;

		internal static void Reset()
		{
			OnGameSaved = OnGameLoaded = OnGameDeleted = OnCanceled = OnSaveError = OnLoadError = OnLoadNoData = null;
			slots.Clear();
			loaded = null;
			damaged = cancelNext = failNext = false;
		}
	}
}
