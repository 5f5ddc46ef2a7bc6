/*
 * Plays EnableClip as a 2D sound whenever the object is enabled, and ClickClip on each pointer
 * click, skipping either one when it is unassigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlaySound : MonoBehaviour,IPointerClickHandler
{
	public AudioClip EnableClip;
	public AudioClip ClickClip;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (ClickClip != null)
		{
			MgrMusic.Instance.PlaySound(Vector3.zero, ClickClip, 1.0f, MgrMusic.SoundType.Sound2D);
		}
	}
	private void OnEnable()
	{
		if (EnableClip != null)
		{
			MgrMusic.Instance.PlaySound(Vector3.zero, EnableClip, 1.0f, MgrMusic.SoundType.Sound2D);
		}
	}
}
