using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sony.PS4.SavedGame;
using Sony.PS4.SavedGame.SaveLoad;
using Sony.PS4.SavedGame.Messages;

public class PS4UserSaving : SystemSaving, IUserSaving
{
    private bool firstSave;
    private bool corruptedData;
    SaveAction lastAction = SaveAction.Save;
    // Callback for our external reset to defaults event
    public static event Action ResetUserSave;

    public event Action<SaveData> OnLoaded;
	
	public event Action OnSaved;
    public event Action OnDeleted;
	
	public void Update()
	{
		// The plugin only delivers its callbacks while this is pumped each frame.
		Main.Update();	// Required to call, to ensure communication between engine and plugin works.
	}

    public void Initialize()
	{
        SavingLog("Initializing PS4 save.");
		Main.OnLog                   += OnLog;
		Main.OnLogWarning            += OnLogWarning;
		Main.OnLogError              += OnLogError;
		SaveLoad.OnGameSaved         += OnSavedGameSaved;
		SaveLoad.OnGameLoaded        += OnSavedGameLoaded;
        SaveLoad.OnGameDeleted += OnSavedGameDeleted;
		SaveLoad.OnCanceled          += OnSavedGameCanceled;
        SaveLoad.OnSaveError += OnSaveError;
        SaveLoad.OnLoadError += OnLoadError;
        SaveLoad.OnLoadNoData += OnLoadNoData;

		// Handlers are attached before Initialise so messages raised during start-up are caught.
		Main.Initialise();
	}

    public void InitializeUser(int UserID)
    {
    }
    
    public void Delete()
    {
        lastAction = SaveAction.Delete;
        SaveLoad.SavedGameSlotParams saveParams = new SaveLoad.SavedGameSlotParams();

        SetupParams(ref saveParams);

        SavingLog("attempting save game DELETE from PS4");
        SaveLoad.Delete(saveParams, false);
    }

    public void Load()
	{
        lastAction = SaveAction.Load;

		// Initialise is called again on every load.
		Main.Initialise();

        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();
		SetupParams(ref slotParams);
		
		//The save is currently kept in the auto save directory (as stated by one of the PSN upload guidelines).
		slotParams.dirName = "autoSaveData";
        SavingLog("attempting save game load from PS4");

        try
        {
            SaveLoad.LoadGame(slotParams, false);
        }
        catch (Exception e)
        {
            SavingLog("loading error: " + e.Message);
        }
	}

    public void Save(SaveData newSave)
    {
        Save(newSave, false);
    }

    public void Save(SaveData newSave, bool useDialog)
	{
        lastAction = SaveAction.Save;

        newSave.Log("PS4 SAVE - WRITE TO BUFFER");

        byte[] writeBuffer = WriteToBuffer(newSave);


        SaveLoad.SavedGameSlotParams slotParams = new SaveLoad.SavedGameSlotParams();

        SetupParams(ref slotParams);

		//The bitmap (graphic) will be updated automatically, even if we don't send in new data.
		//As long as the icon path points to the right bitmap, the system will take care of the rest.
		
        SavingLog(": attempting a save command from PS4");
		try
		{
            SaveLoad.SaveGame(writeBuffer, slotParams, useDialog);
        }
        catch (Exception ex)
        {
            SavingLog(": error trying to save: " + ex.Message);
            SavingLog(ex.StackTrace);
        }
	}

	public void SaveGhost(int levelID, byte[] ghostData, SaveData newSave)
	{
		int indexOfGhost = newSave.Ghosts.FindIndex((ghost) => ghost.levelID == levelID);

		if (indexOfGhost >= 0)
		{
            newSave.Ghosts[indexOfGhost].levelID = levelID;
			newSave.Ghosts[indexOfGhost].ghostData = ghostData;
		}
		else
		{
            newSave.Ghosts.Add(new GhostData(levelID, ghostData, GhostType.Me));
		}

        Save(newSave);
	}

	public bool DoesSaveExist()
	{
		SaveLoad.SavedGameSlotParams saveParams = new SaveLoad.SavedGameSlotParams();
		SetupParams(ref saveParams);

		uint result = SaveLoad.Exists(saveParams);

        // Only the not-found code returns false; any other nonzero result is logged and treated as
        // existing.
        if (result == 0x809F0008)
        {
            SavingLog(": autoSaveData DOES NOT exist");
            return false;
        }
        else if (result == 0)
        {
            SavingLog(": autoSaveData DOES exist");
            return true;
        }
        else
		SavingLog(string.Format(": autoSaveData Exists returned 0x{0:X} ", result ));

        return true;
	}
	
	public void ResetSave()
    {
        // Marks the next successful save as a reset, so OnSavedGameSaved reloads instead of
        // raising OnSaved.
        firstSave = true;
        SaveData resetData = new SaveData();
        Save(resetData);
    }

    //This gets called when the load fails, or when a load is canceled.
    private void ResetCorruption()
    {
        corruptedData = true;
        if (ResetUserSave != null) 
            ResetUserSave(); 

    }
	
	private void SetupParams(ref SaveLoad.SavedGameSlotParams slotParams)
	{
		slotParams.userId      = 0;							// Store to the savedata for the system user.
		slotParams.titleId     = null;							// Use the current game's title as the savedata directory's title prefix.
		slotParams.fileName    = "StarwhalSave";					// Name of the save file itself.
		// sizeKiB is in KiB, so 10 * 1024 reserves 10 MiB.
		slotParams.sizeKiB	   = (10 * 1024);					// Size for the save.
		slotParams.dirName	   = "autoSaveData";				// Name of the directory in which to store the save data. 
		slotParams.title	   = "Starwhal save";				// Title (in GUI).
		slotParams.newTitle    = "Starwhal Save title";			// Preferred title for this save data. (Cannot exceed 127 bytes).
		slotParams.subTitle	   = System.String.Empty;			// Subtitle.
		slotParams.iconPath    = Application.streamingAssetsPath + "/starwhal_PS4_savedataicon.png";		// Path to the icon for this save data.
	}
	
	void OnLog( PluginMessage msg )
	{
		SavingLog(": " + msg.Text);
    }

    void OnLogWarning(PluginMessage msg)
	{
        SavingLog(" WARNING: " + msg.Text);
	}

    void OnLogError(PluginMessage msg)
	{
        SavingLog(" ERROR OnLogError: " + msg.Text + ". Type: " + msg.type.ToString());
	}

    void OnSavedGameSaved(PluginMessage msg)
	{
        SavingLog(": Game Save returned Return code " + msg.type);
        if (msg.type == MessageType.OPERATION_SUCCESS)
        {
            if (OnSaved != null)
            {
                // Nothing runs here, reload included, unless someone subscribes to OnSaved.
                if (firstSave) // First save is really just resetting our corrupted save. We need to load now.
                {
                    firstSave = false;
                    Load();
                }
                else
                {
                    OnSaved();
                }
            }
        }
        else if (msg.type == MessageType.OutOfSpace)
        {
            SavingLog(": No space message came back after a save command");
        }
	}
    
    void OnSavedGameDeleted(PluginMessage msg)
    {
        SavingLog(": Game deleted!");

        if (corruptedData)
        {
            corruptedData = false;
            ResetSave();
        }
    }

    void OnSavedGameLoaded(PluginMessage msg)
	{
        SavingLog(": Game Loaded...");
		byte[] readBufferFromFile = SaveLoad.GetLoadedGame();
        if (readBufferFromFile != null)
        {
            SavingLog(": Finished read from buffer - now calling SetTimes");
            SaveData newData = ReadFromBuffer(readBufferFromFile);

            // Challenge times are applied before OnLoaded listeners see the data.
            ChallengeScoreController.Instance.SetTimes(newData);
            SetData( newData, OnLoaded );
        }
        else
        {
            SavingLog(" ERROR: No data");
        }
   }

    void OnSavedGameCanceled(PluginMessage msg)
	{
        SavingLog(": Canceled with message type " + msg.type.ToString());

        // A cancelled load raises the reset-to-defaults event; a cancelled save keeps the existing
        // save.
        if (lastAction == SaveAction.Load)
        {
            ResetCorruption();
        }
    }

    void OnSaveError(PluginMessage msg)
    {
        // The existing save is kept; the game's data is written again on the next save.
        SavingLog(": Failed to save");
    }

    void OnLoadError(PluginMessage msg)
    {
        ResetCorruption();
        SavingLog(": Failed to load");
    }

    void OnLoadNoData(PluginMessage msg)
    {
        SavingLog(": Nothing to load");
    }
}
