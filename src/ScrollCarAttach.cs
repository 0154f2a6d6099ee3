/*
 * On enable, moves under the scroll system's left road; on disable, turns itself off.
 */
using UnityEngine;

public class ScrollCarAttach : MonoBehaviour {

	void OnEnable () {
		transform.parent = ScrollSystem.instance.leftRoad;
	}

	void OnDisable()
	{
		this.enabled = false;
	}


}
