/*
 * Checks the modal dialog controller: one dialog shows at a time and the rest wait in a queue. An
 * answer runs the action mapped to the dialog's context and that answer. Queued dialogs that match
 * one already shown or queued appear only once. The constructor wires the controller to a yes/no
 * dialog and an OK dialog and registers two mappings. Ask queues a dialog, and Shown reads what
 * the OK dialog displays.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static UnityEngine.EngineHost;
using static ModalDialogType;

public class DialogTests : EngineTest
{
	readonly DialogController controller;
	readonly YesNoDialog yesNo;
	readonly OkDialog ok;
	readonly List<string> fired = new();
	/// <summary>
	/// Holds the value from the most recent OverlayToggled event.
	/// </summary>
	bool overlay;

	public DialogTests()
	{
		// The controller stays inactive until both dialog fields are set, so it sees them when it
		// becomes active.
		controller = Create<DialogController>(active: false);
		SetField(controller, "_YesNoDialog", yesNo = Dialog<YesNoDialog>());
		SetField(controller, "_OkDialog", ok = Dialog<OkDialog>());
		controller.gameObject.SetActive(true);
		controller.OverlayToggled += on => overlay = on;
		// Only a Yes on "Quit" and an OK on "Info" run actions. Any other context or answer fires
		// nothing.
		controller.AddEventMappings(new() {
			new DialogContextMapping("Quit", DialogEventArgs.Answer.Yes, () => fired.Add("quit")),
			new DialogContextMapping("Info", DialogEventArgs.Answer.Ok, () => fired.Add("info")) });
	}

	T Dialog<T>() where T : ModalDialog
	{
		var dialog = Create<T>(parent: controller.transform, active: false);
		SetField(dialog, "_Title", Create<UILabel>(parent: dialog.transform));
		SetField(dialog, "_Description", Create<UILabel>(parent: dialog.transform));
		return dialog;
	}

	void Ask(ModalDialogType type, string context, string text)
	{
		controller.TryShowDialog(new ModalDialogInfo { Title = context, Description = text, DialogType = type, Context = context });
	}

	string Shown()
	{
		// Returns the OK dialog's title and description joined by "|", or null while that dialog
		// is hidden.
		return ok.gameObject.activeSelf ? string.Join("|", ok.GetComponentsInChildren<UILabel>().Select(l => l.text)) : null;
	}

	[Fact]
	public void AnswerFiresMappedEventThenQueuedDialogShows()
	{
		Ask(YesNo, "Quit", "Leave?");
		Ask(Ok, "Info", "Saved");
		// A second dialog with the same context and text is not shown a second time.
		Ask(Ok, "Info", "Saved");
		Assert.True(overlay && yesNo.gameObject.activeSelf && Shown() == null);
		yesNo.OnYesClicked();
		// Answering hides the dialog and turns the overlay off at once. The queued OK dialog
		// appears only on the next frame.
		Assert.False(overlay || yesNo.gameObject.activeSelf);
		RunFrame();
		Assert.True(overlay);
		Assert.Equal("Info|Saved", Shown());
		ok.OnOkClicked();
		RunFrame();
		Assert.Equal("quit,info", string.Join(",", fired));
		Assert.False(overlay || ok.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("Quit", false, "SAVED", "Other|Saved,")]
	[InlineData("Info", true, "Next", "Other|Saved,Other|Next,")]
	public void UnmappedAnswerFiresNothingQueuedShowOnceInTurn(string context, bool yes, string second, string shown)
	{
		Ask(YesNo, context, "?");
		Ask(Ok, "Other", "Saved");
		Ask(Ok, "Other", second);
		if (yes) yesNo.OnYesClicked(); else yesNo.OnNoClicked();
		string seen = "";
		// Each frame, records the OK dialog if it is showing and dismisses it. The loop stops on
		// the first frame with nothing shown.
		for (RunFrame(); Shown() != null; RunFrame())
		{
			seen += Shown() + ",";
			ok.OnOkClicked();
		}
		// "SAVED" differs from "Saved" only in case and is still dropped, while "Next" is shown
		// after "Saved".
		Assert.Equal(shown, seen);
		Assert.Empty(fired);
	}
}
