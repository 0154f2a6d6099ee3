/*
 * Draws lines from the car's wheels to marker points under its body. Awake places the markers,
 * Start pins each line's start at a wheel, and LateUpdate moves the line ends to the markers when
 * the body's height changes.
 */
using UnityEngine;

public class WheelAttach : MonoBehaviour {

	Transform lineRendererParent;
	LineRenderer[] lineRenderers;
	Transform[] wheels;

	float beforePos;
	Transform[] wPoints = new Transform[4];

	void Awake()
    {
		// GetComponentsInChildren includes the Wheels transform itself at index 0, so the wheels
		// start at index 1.
		wheels = transform.FindChild("Wheels").GetComponentsInChildren<Transform>();

		Transform body = transform.FindChild("Body");
		Transform wp = new GameObject("wPoints").transform;
		wp.parent = body;

		for (int i = 0; i < 4; i++) {
			Transform p = new GameObject("Point").transform;
			p.parent = wp;
			p.position = wheels[i+1].position;
			wPoints[i] = p;
		}
	}

	void Start()
    {
		LineRendererSetup();
	}

	void LineRendererSetup()
    {
		lineRendererParent = transform.parent.parent.FindChild("LineRenderers");
		lineRenderers = lineRendererParent.GetComponentsInChildren<LineRenderer>();

		for (int i = 0; i < lineRenderers.Length; i++) {
            lineRenderers[i].enabled = true;
			lineRenderers[i].SetPosition (0, wheels[i+1].position);
		}
	}
	void LineRendererUpdate()
    {
        // Height is truncated to a tenth, e.g. 1.27 becomes 1.2, so the lines refresh only when
        // the body moves by a tenth.
        float p = (int)(wPoints[0].position.y*10.0f) / 10.0f;

        if(p != beforePos)
        {
            beforePos = p;

            for (int i = 0; i < lineRenderers.Length; i++) {
                lineRenderers[i].SetPosition (1, wPoints[i].position);
            }
        }
	}

    void LateUpdate()
    {
        LineRendererUpdate();
    }
}
