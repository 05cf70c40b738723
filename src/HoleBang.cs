/*
 * Hole decal that stays fully visible for 4 seconds, then fades out over 2 seconds and destroys
 * itself.
 */
using UnityEngine;

public class HoleBang : MonoBehaviour
{
		private float m_fTotalTime;
		private float m_fTimeLive = 4f;
		private float m_fTimeRemove = 2f;
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
				m_fTotalTime += Time.deltaTime;
				if (m_fTotalTime >= m_fTimeLive) {
						m_fTimeRemove -= Time.deltaTime;
						Color newColor = transform.GetComponent<Renderer>().material.color;
						// Alpha falls from 1 to 0 as m_fTimeRemove drops from 2. One second into
						// the fade, it is 1 / 2 = 0.5.
						newColor.a = m_fTimeRemove / 2;
						transform.GetComponent<Renderer>().material.color = newColor;
				}
				if (m_fTimeRemove <= 0) {
						Destroy (gameObject);
				}
		}
}
