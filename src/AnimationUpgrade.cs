using UnityEngine;

public class AnimationUpgrade : EffectController {

	private float m_fTotalTime;

	void OnEnable()
	{
		// Reset on every enable because pooled instances are reused. The instance returns to the
		// pool 0.8 seconds later.
		m_fTotalTime = 0;
	}

	// Update is called once per frame
	void Update () {
		m_fTotalTime += Time.deltaTime;
		if (m_fTotalTime >= 0.8f)
		{
			this.ReturnToPool();
		}
	}
}
