using System;

/// <summary>The event to fire when a dialog of a context closes with an answer.</summary>
public class DialogContextMapping
{
	private string _Context;
	private DialogEventArgs.Answer _Answer;
	private Action _Event;

	public DialogContextMapping(string context, DialogEventArgs.Answer answer, Action onEvent)
	{
		_Context = context;
		_Answer = answer;
		_Event = onEvent;
	}

	public bool IsProperMapping(string context, DialogEventArgs.Answer answer)
	{
		return context == _Context && answer == _Answer;
	}

	public void TriggerEvent()
	{
		if (_Event != null)
			_Event();
	}
}
