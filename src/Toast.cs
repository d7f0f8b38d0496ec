using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last Toast to wake becomes current.
	/// </summary>
	public static Toast current;
	
	Text toast_Text;
	CanvasGroup _canvasGroup;
	void Awake () {
		current = this;
		_canvasGroup = GetComponent<CanvasGroup> ();
		toast_Text = GetComponentInChildren<Text> ();
		_canvasGroup.alpha = 0f;
	}
	/// <summary>
	/// Show the specified message and hideDelay.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="hideDelay">Hide delay.</param>
	public void Show (string message, float hideDelay = 1.5f) {
		toast_Text.text = message;
		_canvasGroup.alpha = 1f;
		// A Hide scheduled by an earlier call is dropped, so the new message stays for its own delay.
		CancelInvoke ("Hide");
		Invoke ("Hide", hideDelay);
	}
	/// <summary>
	/// Hide this instance.
	/// </summary>
	void Hide () {
		_canvasGroup.alpha = 0f;
	}
}
