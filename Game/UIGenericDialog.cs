using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UIGenericDialog : MonoBehaviour
{
	public Text textDialog;
	public RectTransform transformWindow;

	public static UIGenericDialog CreateGenericDialogTimed(string key, float time, float width, float height, bool ignoreTimeScale)
	{
		UIGenericDialog dialog = Instantiate(Resources.Load<GameObject>("UI/Dialogs/GenericDialog")).GetComponent<UIGenericDialog>();
		dialog.textDialog.text = ScriptLocalization.Get(key);
		dialog.transformWindow.sizeDelta = new Vector2(width, height);
		LeanTween.delayedCall(time, dialog.Close).setIgnoreTimeScale(ignoreTimeScale);
		return dialog;
	}

	private void Close()
	{
		if (this != null)
		{
			Destroy(gameObject);
		}
	}
}
