using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UIInteractableDialog : MonoBehaviour
{
	public Text textTitle;
	public Text textDialog;
	public Text textAccept;
	public Text textCancel;
	public RectTransform transformWindow;

	public StationSignal onAcceptDialog = new StationSignal();
	public StationSignal onCancelDialog = new StationSignal();

	private bool closeOnAnswer;

	public static UIInteractableDialog CreateGenericDialogInteractable(string title, string text, string accept, string cancel, float width, float height, bool closeOnAnswer)
	{
		UIInteractableDialog dialog = Instantiate(Resources.Load<GameObject>("UI/Dialogs/InteractableDialog")).GetComponent<UIInteractableDialog>();
		dialog.textTitle.text = ScriptLocalization.Get(title);
		dialog.textDialog.text = ScriptLocalization.Get(text);
		dialog.textAccept.text = ScriptLocalization.Get(accept);
		dialog.textCancel.text = ScriptLocalization.Get(cancel);
		dialog.transformWindow.sizeDelta = new Vector2(width, height);
		dialog.closeOnAnswer = closeOnAnswer;
		return dialog;
	}

	public void ButtonAccept()
	{
		Answer(onAcceptDialog);
	}

	public void ButtonCancel()
	{
		Answer(onCancelDialog);
	}

	private void Answer(StationSignal signal)
	{
		signal.Dispatch();
		if (closeOnAnswer)
		{
			Destroy(gameObject);
		}
	}
}
