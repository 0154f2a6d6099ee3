/*
 * Fades the attached UI Image from sourColor to destColor over sourTime seconds, then back over
 * destTime, and finally snaps to sourColor.
 */
using UnityEngine;
using System.Collections;

public class WhiteTransition : MonoBehaviour
{
	public Color sourColor;
	public Color destColor;
	public float sourTime;
	public float destTime;

	private UnityEngine.UI.Image image;

	private void Awake()
	{
		image = this.GetComponent<UnityEngine.UI.Image>();
	}

	public void FadeStart()
	{
		StartCoroutine("Fade");
	}

	private IEnumerator Fade()
	{
		float startTime = Time.time;

		while (Time.time - startTime <= sourTime)
		{
			image.color = Color.Lerp(sourColor, destColor, (Time.time - startTime) / sourTime);
			yield return null;
		}
		
		startTime = Time.time;

		while (Time.time - startTime <= destTime)
		{
			image.color = Color.Lerp(destColor, sourColor, (Time.time - startTime) / destTime);
			yield return null;
		}

		// Each loop can exit with its last lerp short of 1, so this sets the exact final color.
		image.color = sourColor;
	}
}
