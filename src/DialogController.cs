using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DialogController : MonoBehaviour 
{
    #region Variables

	[SerializeField]
	private YesNoDialog _YesNoDialog;
	[SerializeField]
	private OkDialog _OkDialog;

	private List<DialogContextMapping> _ContextEventMapping;
	private bool _IsShowingDialog = false;

	private Queue<ModalDialogInfo> _DialogInfo = new Queue<ModalDialogInfo>();
	private Dictionary<ModalDialogType, ModalDialog> _Dialogs = new Dictionary<ModalDialogType, ModalDialog>();

    public event Action<bool> OverlayToggled;
    #endregion

    #region Initialization

    private void Awake()
	{
		HookUpEvents();
		MapDialogTypes();
	}

	private void MapDialogTypes()
	{
		_Dialogs.Add(ModalDialogType.YesNo, _YesNoDialog);
		_Dialogs.Add(ModalDialogType.Ok, _OkDialog);
	}

	private void HookUpEvents()
	{
		_YesNoDialog.OnClosedEvent += DialogOnClosed;
		_OkDialog.OnClosedEvent += DialogOnClosed;
	}

	public void AddEventMappings(List<DialogContextMapping> contextEventMapping)
	{
		_ContextEventMapping = contextEventMapping;
	}

	#endregion

	private void DialogOnClosed(DialogEventArgs eventArgs)
	{
		FireProperContextEvent(eventArgs);
		// The overlay is cleared here and turned back on only if ShowNextDialog dequeues another
		// dialog.
		SetOverlayState(false);
		_IsShowingDialog = false;
		StartCoroutine(ShowNextDialog());
	}

    //Check for diags in the queue.  If there are still diags, then show them.
	private System.Collections.IEnumerator ShowNextDialog()
	{
		// Waits until the closing frame ends before opening the next dialog; until then,
		// TryShowDialog shows a new dialog directly instead of queueing it.
		yield return new WaitForEndOfFrame();

        //Get the number of dialogs and begin the correct dialog
        if(_DialogInfo.Count > 0)
        {
			ModalDialogInfo nextDialogInfo = _DialogInfo.Dequeue();
            if(nextDialogInfo != null)
            {
				ShowDialog(nextDialogInfo);
            }
        }
    }

	private void FireProperContextEvent(DialogEventArgs eventArgs)
	{
		if (eventArgs == null)
			return;

		// AddEventMappings must have been called before any dialog closes, or this call throws on
		// a null list.
		var matchingMapping = _ContextEventMapping.Find((DialogContextMapping mapping) =>
		{
			return mapping.IsProperMapping(eventArgs.DialogContext, eventArgs.EventType);
		});

		// This is sometimes null if there is no mapping for the particular event
		// or there is no subscriber to the event mapped
		if (matchingMapping == null)
			return;

		matchingMapping.TriggerEvent();
	}

	public void TryShowDialog(ModalDialogInfo dialogInfo)
	{
		if (_IsShowingDialog && !DialogAlreadyInQueue(dialogInfo))
		{
			_DialogInfo.Enqueue(dialogInfo);
		}
		else if (!_IsShowingDialog)
		{
			ShowDialog(dialogInfo);
		}
	}

	private bool DialogAlreadyInQueue(ModalDialogInfo dialogInfo)
	{
		// Duplicates are matched by description alone, ignoring case; title, type and context are
		// not compared.
		return _DialogInfo.Any((ModalDialogInfo dialog) =>
		{
			return String.Equals(dialog.Description, dialogInfo.Description, StringComparison.InvariantCultureIgnoreCase);
		});
	}

	private void ShowDialog(ModalDialogInfo dialogInfo)
	{
		// Set all of the open flags
		_IsShowingDialog = true;

		// Start a modal overlay
		SetOverlayState(true);

        if(dialogInfo != null)
        {
			// Show the dialog given the info
			var dialog = _Dialogs[dialogInfo.DialogType];
			dialog.Show(new DialogEventArgs(dialogInfo.Context), dialogInfo.Title, dialogInfo.Description);
		}
	}

	public void HideDialog()
	{
		SetOverlayState(false);
	}

	private void SetOverlayState(bool isToggled)
	{
		if (OverlayToggled != null)
			OverlayToggled(isToggled);
	}
}
