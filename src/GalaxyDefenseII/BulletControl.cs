/*
 * A pooled bullet moves along its local negative Y axis on each unpaused frame and adds up the
 * distance it has travelled. It returns to the pool when that distance reaches the cannon's range
 * for its type, or 0.05 seconds after touching an object tagged monster. OnEnable resets the
 * per-shot state so a reused instance starts fresh.
 */
using UnityEngine;
using System.Collections;
using General;

namespace GalaxyDefenseII
{
    public class BulletControl : PooledObject
    {
        public GameObject target;
        private float m_Distance = 0;
        public int m_Type = 0;
        private bool isCauseDamage = false;

        AudioSource audioSource = null;
        private void Awake()
        {
            audioSource = GetComponent<AudioSource>();
        }
        protected virtual void OnEnable()
        {
            // Only types 1 and 5 set the speed here; other types keep the field's current value,
            // which starts at 4.
            if(m_Type == 1)
                m_Speed = 8f;
            if (m_Type == 5)
                m_Speed = 8f;
            m_Distance = 0f;
            target = null;
            isCauseDamage = false;
            //播放子弹音效
            if (audioSource != null && StaticVariables.Instance.GameSound == true)
                audioSource.Play();
        }
        //飞行速度
        private float m_Speed = 4;
        protected virtual void Update()
        {
            if (StaticVariables.Instance.GamePause)     //如果游戏暂停
                return;

            transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * m_Speed);
            // The range lookup uses m_Type - 1, so a type 1 bullet reads range index 0.
            m_Distance += Time.deltaTime * m_Speed;
            // 超出炮的射程后销毁
            if (m_Distance >= Cannon.Instance.GetRange(m_Type - 1))
            {
                ReturnToPool();
            }
        }
        protected virtual void OnTriggerEnter2D(Collider2D coll)
        {
            if (coll.gameObject.tag == "monster")
            {
                StartCoroutine(BulletDestroy(coll.gameObject));
            }
        }
        IEnumerator BulletDestroy(GameObject obj)
        {
            if (m_Type == 1)
            {
                Vector3 pos;
                if (null == obj)
                {
                    pos = obj.transform.position;
                }
                else if (isCauseDamage == false)
                {
                    pos = obj.transform.position;
                    GameObject bulletEx = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.BulletExplosion1).gameObject;
                    bulletEx.transform.position = pos;
                    bulletEx.transform.Rotate(new Vector3(0, 0, Random.Range(0f, 360f)));

                    // Prevents a second monster contact during the same shot from spawning another
                    // explosion.
                    isCauseDamage = true;
                }
            }
            // The bullet stays active briefly after contact before it goes back to the pool.
            yield return new WaitForSeconds(0.05f);
            ReturnToPool();
        }

        public virtual void SetTarget(GameObject obj)
        {
            target = obj;
        }
    }
}
