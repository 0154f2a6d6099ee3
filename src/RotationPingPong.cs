/*
 * On each enable, starts an iTween ping-pong that rotates the local z angle toward angle and back.
 */
using UnityEngine;
using System.Collections;

public class RotationPingPong : MonoBehaviour
{
	public int angle;
	public float time;
	public string easetype;

	void OnEnable ()
	{
		iTweenRotation();
	}

	void iTweenRotation()
	{
		Hashtable ht = new Hashtable();
		
		ht.Add("z", angle);
		// Rotates localRotation, so angle is measured relative to the parent.
		ht.Add("islocal", true);
		ht.Add("looptype", "pingpong");
		ht.Add("easeType", easetype);
		ht.Add("time", time);

		iTween.RotateTo(gameObject, ht);
	}
}
