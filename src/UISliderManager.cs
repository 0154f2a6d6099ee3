/*
 * Toggles a group of ButtonSlider panels, sliding them in array order to show or reverse order to
 * hide, one every intervalTime seconds. The shared PlayManager.instance.isUIMove flag blocks new
 * toggles until the whole sequence ends.
 */
using UnityEngine;
using System.Collections;

public class UISliderManager : MonoBehaviour
{
	public ButtonSlider[]	sliders;
	public float			intervalTime;
	public bool				exception;
	private bool			isShow;

	public void Btn_ShowAndHide()
	{
		// With exception set, every press takes the forward, showing order.
		if (exception)
		{
			isShow = false;
		}

		if (PlayManager.instance.isUIMove) return;
		
		StartCoroutine("Slide");
	}

	IEnumerator Slide()
	{
		PlayManager.instance.isUIMove = true;
		
		if( !isShow )
		{
			isShow = true;
			
			for (int i = 0; i < sliders.Length; i++)
			{
				sliders[i].Slide();
				yield return new WaitForSeconds(intervalTime);
			}
		}
		else
		{
			isShow = false;
			
			for (int i = sliders.Length - 1; i >= 0; i--)
			{
				sliders[i].Slide();
				yield return new WaitForSeconds(intervalTime);
			}
		}
		
		PlayManager.instance.isUIMove = false;
	}
}
