using System;
using UnityEngine;

/// <summary>A dialog with a title and description; closing it raises OnClosedEvent with the answer.</summary>
public class ModalDialog : MonoBehaviour
{
	[SerializeField] private UILabel _Title;
	[SerializeField] private UILabel _Description;
	private DialogEventArgs _Args;

	public event Action<DialogEventArgs> OnClosedEvent;

	public void Show(DialogEventArgs args, string title, string description)
	{
		_Args = args;
		_Title.text = title;
		_Description.text = description;
		gameObject.SetActive(true);
	}

	protected void Close(DialogEventArgs.Answer answer)
	{
		_Args.EventType = answer;
		gameObject.SetActive(false);
		if (OnClosedEvent != null)
			OnClosedEvent(_Args);
	}
}
