/*
 * On each enable, starts an iTween ping-pong that scales the object toward value and back over
 * time seconds.
 */
using UnityEngine;
using System.Collections;

public class ScalePingPong : MonoBehaviour
{
	public string easeType;
	public float value;
	public float time;

	void OnEnable ()
	{
		iTweenScale();
	}

	void iTweenScale()
	{
		Hashtable ht = new Hashtable();
		
		// Only x and y are set, so z scale stays as it is.
		ht.Add("x", value);
		ht.Add("y", value);
		ht.Add("islocal", true);
		ht.Add("looptype", "pingpong");
		ht.Add("easeType", easeType);
		ht.Add("time", time);

		iTween.ScaleTo(gameObject, ht);
	}
}
