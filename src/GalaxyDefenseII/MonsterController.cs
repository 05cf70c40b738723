/*
 * Drives one pooled enemy along a path: Init scales its health by mission and schedules
 * MonsterStart, which starts a DOTween path taken from LineManager, while Update handles pause,
 * zero health and the health cap. Bullet triggers subtract damage and can freeze the monster. At
 * zero health, types 11 to 20 spawn an upgraded form (21 to 25) that continues over the remaining
 * waypoints, and the other types pay out money and explode. Reaching the path's end costs a life,
 * and each exit path removes the monster from the live list, moves it aside and returns it to the
 * pool.
 */
using General;
using Spine.Unity;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace GalaxyDefenseII
{
  public class MonsterController : PooledObject
  {
    /// <summary>
    /// Monster type as MonsterStart branches on it: 1–10 and 21–25 are destroyed at zero health,
    /// 11–20 transform; table lookups use type minus 1.
    /// </summary>
    public int typeOfMonster;

    private int m_Value;

    /// <summary>
    /// Current health; UpdateHealthBar clamps negatives to 0 and Update caps it at m_TotalHp.
    /// </summary>
    [SerializeField] private int m_CurrentHp = 1000;
    /// <summary>
    /// Full health after mission scaling, set by Init; the bar width is m_CurrentHp / m_TotalHp.
    /// </summary>
    private int m_TotalHp = 1000;
    /// <summary>
    /// Path speed from the Monster table; the path length divided by it gives the tween duration.
    /// </summary>
    private float m_Speed;

    /// <summary>
    /// Reported by GetFreeze; true while any Freeze coroutine is still waiting.
    /// </summary>
    private bool m_IsFreeze;
    // Freezes still running; only the last one to end restores the speed.
    private int m_FreezeCount;

    [SerializeField] private Transform m_Shadow;
    /// <summary>
    /// Health bar root; when unassigned, UpdateHealthBar skips everything, including the clamp on
    /// negative health.
    /// </summary>
    [SerializeField] private Transform m_Health;
    /// <summary>
    /// Red fill whose x scale shows the remaining health fraction.
    /// </summary>
    [SerializeField] private Transform m_HealthRed;

    public GameObject monster;
    /// <summary>
    /// Tire-mark effect spawned in GetTiresMark, stopped in OnDisable and cleared in OnEnable.
    /// </summary>
    [SerializeField] private EffectController tiresMarks;
    /// <summary>
    /// Set in the Inspector; None means no tire-mark effect is spawned.
    /// </summary>
    [SerializeField] private TypeOfTiresMark typeOfTiresMark;

    /// <summary>
    /// Health multiplier for the current mission, set by Init.
    /// </summary>
    private float m_RatioHp = 1f;

    /// <summary>
    /// Path speed in percent, stored as the tween's timeScale times 100; the setter does nothing
    /// while no tween exists.
    /// </summary>
    private float speedPercent
    {
      get { return tween.timeScale * 100; }
      set { if (tween != null) tween.timeScale = value / 100; }
    }

    enum TypeOfTiresMark
    {
      None,
      CarTires,
      RobotWalk
    }
    // -----------------------------------------------------------------
    private bool m_IsUpgraded;
    private int m_CurrentMission;

    private SkeletonDataAsset skeletonDataAsset;
    private SkeletonAnimation skeletonAnimation;
    // -----------------------------------------------------------------

    private bool isDead;
		/// <summary>
		/// Whether the skeleton animation is enabled, so Update toggles it only when the state
		/// changes between paused and running.
		/// </summary>
		private bool isRunning;
    /// <summary>
    /// Path tween that speedPercent, Transfigure and OnDisable all act on.
    /// </summary>
    private Tween tween;
    /// <summary>
    /// Lowest slow percent recorded by SetSlow.
    /// </summary>
    private float slowPercent;
    private float slowTime;
    /// <summary>
    /// Full waypoint list of the current path, kept so that Transfigure can hand the unvisited part
    /// to the new form.
    /// </summary>
    private Vector3[] wayPoints;
    private Vector3[] notVisitedWayPoints;
    /// <summary>
    /// Index of the last waypoint reached, updated by the tween's waypoint callback.
    /// </summary>
    private int currentWaypointIndex;
    /// <summary>
    /// Duration of the whole path in seconds; Transfigure scales it by the unfinished fraction.
    /// </summary>
    private float wayDuration;

    private void Start()
    {

      // Caches the Spine components; monsters without a SkeletonAnimation skip every animation
      // call.
      skeletonAnimation = monster.GetComponent<SkeletonAnimation>();
      if (skeletonAnimation)
      {
        skeletonDataAsset = skeletonAnimation.skeletonDataAsset;
      }
      m_CurrentMission = StaticVariables.Instance.CurrentMission;
    }

    private void SetPath()
    {
      // Takes a path object from LineManager and starts a linear CatmullRom tween over its
      // waypoints in top-down 2D mode.
      GameObject line = LineManager.Current.GetLine();
      DOTweenPath dOTweenPath = line.GetComponent<DOTweenPath>();
      // Duration is path length divided by speed: a 12-unit path at speed 0.5 takes 24 seconds.
      wayDuration = dOTweenPath.tween.PathLength() / m_Speed;
      // DOPath starts from the current position, so the monster is first moved to the line's
      // position.
      transform.position = line.transform.position;
      wayPoints = dOTweenPath.wps.ToArray();
      tween = transform.DOPath(dOTweenPath.wps.ToArray(), wayDuration, PathType.CatmullRom, PathMode.TopDown2D, 10).SetLookAt(0).SetEase(Ease.Linear);
      // The end of the path calls OnMoveComplete, and each waypoint passed updates
      // currentWaypointIndex.
      tween.OnComplete(OnMoveComplete);
      tween.OnWaypointChange(CountWayPoint);
    }

    private void CountWayPoint(int waypointIndex)
    {
      currentWaypointIndex = waypointIndex;
    }

    public void Init(int type)
    {
      // Float division: mission 7 gives 1 + 7/21 ≈ 1.333, so a type with 300 HP starts with 400.
      m_RatioHp = 1f + 1f * StaticVariables.Instance.CurrentMission / 21f;
      typeOfMonster = type;
      // The Monster tables are 0-based, so type 1 reads index 0.
      m_Value = Monster.Instance.GetValue(typeOfMonster - 1);
      m_Speed = Monster.Instance.GetVelocity(typeOfMonster - 1);
      // Truncated to int after scaling, e.g. 1000 × 1.05 becomes 1050.
      m_TotalHp = (int)(Monster.Instance.GetTotalHp(typeOfMonster - 1) * m_RatioHp);
      m_CurrentHp = m_TotalHp;
      // MonsterStart runs 0.1 s later and activates the object; Transfigure sets the position and
      // tween in the meantime.
      this.CustomInvoke(MonsterStart, 0.1f);
    }

    private void MonsterStart()
    {
      gameObject.SetActive(true);
      // Types 1–10 and 11–20 both get a new path; 21–25 keep the tween Transfigure gave them.
      if (typeOfMonster < 11)
      {
        m_IsUpgraded = true;
        SetPath();
      }
      else if (typeOfMonster < 21)
      {
        m_IsUpgraded = false;
        SetPath();
      }
      else if (typeOfMonster < 26)
      {
        m_IsUpgraded = true;
      }

      if (skeletonAnimation)
      {
        // Loops the skeleton data's first animation on track 1.
        skeletonAnimation.state.SetAnimation(1, skeletonDataAsset.GetAnimationStateData().skeletonData.animations.Items[0], true);
      }
      GetTiresMark();
      isRunning = true;
    }

    private void GetTiresMark()
    {
      if (typeOfTiresMark == TypeOfTiresMark.None) return;
      tiresMarks = GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.TiresMark);

      switch (typeOfTiresMark)
      {
        case TypeOfTiresMark.CarTires:
          // Car tires get a controller that follows this transform at the current speed fraction;
          // RobotWalk spawns the effect without setting it up.
          tiresMarks.GetComponent<TiresMarkController>().Init(transform, speedPercent / 100);
          break;

        case TypeOfTiresMark.RobotWalk:
          break;
      }

    }

    private void Update()
    {
      // The health bar is refreshed even while paused, since this runs before the pause check
      // returns.
      UpdateHealthBar();
      // While paused or over, the animation is disabled once and the rest is skipped, so no death
      // handling runs.
      if (StaticVariables.Instance.GamePause || StaticVariables.Instance.GameOver)
      {
        if (isRunning)
        {
          if (skeletonAnimation)
          {
            skeletonAnimation.enabled = false;
          }
          isRunning = false;
        }
        return;
      }

      // Re-enables the animation once, on the first frame after the pause ends.
      if (!isRunning)
      {
        if (skeletonAnimation)
        {
          skeletonAnimation.enabled = true;
        }
        isRunning = true;
      }

      // Transfigure sets m_IsUpgraded at once, so it is started only on one frame.
      if (m_CurrentHp <= 0)
      {
        if (m_IsUpgraded)
        {
          if (!isDead)
            StartCoroutine(MonsterDestroy());
        }
        else if (typeOfMonster >= 11 && typeOfMonster <= 20)
          StartCoroutine(Transfigure());
      }
      else if (m_CurrentHp >= m_TotalHp)
        m_CurrentHp = m_TotalHp;
    }

    private void UpdateHealthBar()
    {
      if (null != m_Health)
      {
        // Negative health is clamped to 0 and the path stops, so the bar never gets a negative
        // width.
        if (m_CurrentHp < 0)
        {
          m_CurrentHp = 0;
          SetSpeedPercent(0);
        }
        // The world rotation is reset every frame so the bar stays level while the monster turns,
        // 0.3 units above it.
        m_Health.rotation = Quaternion.Euler(Vector3.zero);
        m_Health.position = transform.position + new Vector3(0f, .3f, 0);
        // Example: 250 of 1000 HP scales the red fill to 0.25 on x.
        Vector3 newScale = new Vector3((float)m_CurrentHp / m_TotalHp, 1, 1);
        m_HealthRed.localScale = newScale;
      }
    }

    private IEnumerator Transfigure()
    {
      // Stops the old form's animation while it waits to be pooled.
      SetAnimationSpeed(0);
      m_IsUpgraded = true;
      // Set at once: the next Update would otherwise start MonsterDestroy and pay for the new form.
      isDead = true;
      // Each pair of types maps to one upgraded type: 11/12→21, up to 19/20→25.
      if (typeOfMonster == 11 || typeOfMonster == 12)
        typeOfMonster = 21;
      else if (typeOfMonster == 13 || typeOfMonster == 14)
        typeOfMonster = 22;
      else if (typeOfMonster == 15 || typeOfMonster == 16)
        typeOfMonster = 23;
      else if (typeOfMonster == 17 || typeOfMonster == 18)
        typeOfMonster = 24;
      else if (typeOfMonster == 19 || typeOfMonster == 20)
        typeOfMonster = 25;

      // The new form is registered as a live monster and placed where the old one stands.
      MonsterController newMonster = MonsterSpawner.Instance.Spawn(typeOfMonster);
      newMonster.Init(typeOfMonster);
      newMonster.transform.position = transform.position;
      StaticVariables.Instance.AddMonster(newMonster.gameObject);
      // With 8 waypoints and currentWaypointIndex 3, the new array holds wayPoints[3] to
      // wayPoints[7].
      notVisitedWayPoints = new Vector3[wayPoints.Length - currentWaypointIndex];
      for (int i = currentWaypointIndex; i < wayPoints.Length; i++)
      {
        notVisitedWayPoints[i - currentWaypointIndex] = wayPoints[i];
      }

      // Derived from the old path's duration, not the new form's speed: with 40% done and
      // wayDuration 20 s, the new form gets 12 s.
      float duration = (1 - tween.ElapsedDirectionalPercentage()) * wayDuration;
      // Built with the same path options as SetPath, with the callbacks bound to the new monster.
      newMonster.tween = newMonster.transform.DOPath(notVisitedWayPoints, duration, PathType.CatmullRom, PathMode.TopDown2D, 10).SetLookAt(0).SetEase(Ease.Linear);
      newMonster.tween.OnComplete(newMonster.OnMoveComplete);
      newMonster.tween.OnWaypointChange(newMonster.CountWayPoint);
      // Sets the new tween's timeScale to 1 and its animation speed to normal.
      newMonster.SetSpeedPercent(100);

      // Waits one frame before the old form is removed and pooled.
      yield return new WaitForSeconds(0f);
      StaticVariables.Instance.RemoveMonster(gameObject);
      // Moved to (-100, -100) before pooling, as on every exit path.
      transform.position = new Vector3(-100, -100, 0);
      ReturnToPool();
    }

    private IEnumerator MonsterDestroy()
    {
      m_CurrentHp = 0;
			int currentMission = StaticVariables.Instance.CurrentMission;
			int valueMonster = Monster.Instance.GetValue(typeOfMonster - 1);
			int numberOfMission = StaticVariables.Instance.NumberOfMission;
			// Reward = (mission / mission count + 1) × value: mission 5 of 20 with value 40 pays
			// 1.25 × 40 = 50.
			StaticVariables.Instance.TotalMoney += (int)(((float)currentMission / numberOfMission + 1) * valueMonster);
      StaticVariables.Instance.RemoveMonster(gameObject);
      Quaternion rotation = transform.rotation;
      // Random tilt for the explosion: the quaternion's z component gets a value between 0 and 2.
      rotation.z = Random.Range(0, 2f);
      // Explosion by type: up to 4, 5–7, 8–10, and any higher type, which also shakes the camera.
      if (typeOfMonster <= 4)
        GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.MonsterExplosion2, transform.position, rotation);
      else if (typeOfMonster <= 7)
        GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.MonsterExplosion1, transform.position, rotation);
      else if (typeOfMonster <= 10)
        GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.MonsterExplosion3, transform.position, rotation);
      else
      {
        GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.MonsterExplosion4, transform.position, rotation);
        Camera.main.GetComponent<CameraController>().StartShakeEx();
      }
      // Set before the coroutine first yields, so no later Update starts MonsterDestroy again.
      isDead = true;
      // Stays in place 0.4 s after the payout before it is moved and pooled.
      yield return new WaitForSeconds(0.4f);

      transform.position = new Vector3(-100, -100, 0);
      ReturnToPool();
    }

    #region Bullet

    private void OnTriggerEnter2D(Collider2D col)
    {
      // "cyclebom" uses bomb damage; "bullet" tags carry a one-digit type and level at positions 6
      // and 7, e.g. "bullet32" is type 3, level 2.
      string tagName = col.gameObject.tag;
      if (tagName == "cyclebom")
      {
        m_CurrentHp -= Cannon.Instance.GetDameBom();
      }
      else if (tagName.Substring(0, 6).Equals("bullet"))
      {
        int type = int.Parse(tagName.Substring(6, 1));
        int level = int.Parse(tagName.Substring(7, 1));

        m_CurrentHp -= Cannon.Instance.GetDame(GetIndex(type, level));
        // Type 3 also freezes for a time read at the same index; type 6 spawns an explosion
        // effect.
        if (type == 3)
        {
          StartCoroutine(Freeze(Cannon.Instance.GetTimeFreeze(GetIndex(3, level))));
        }
        else if (type == 6)
        {
          BulletExplosion(EffectKey.BulletExplosion3);
        }

      }
    }

    private void BulletExplosion(EffectKey effectKey)
    {
      // Offset by the same random amount within ±0.1 on x, y and z.
      Vector3 pos = transform.position + Vector3.one * Random.Range(-0.1f, 0.1f);
      GalaxyDefenseII.EffectSpawner.Instance.Spawn(effectKey, pos);
    }

    private int GetIndex(int type, int level)
    {
      // Six bullet types per level: type 3 at level 2 gives (2−1)×6 + (3−1) = 8.
      return ((level - 1) * 6) + (type - 1);
    }
    #endregion
    #region Slow

    /// <summary>
    /// Keeps the strongest slow: with 60% for 2 s stored, 50% for 1 s replaces both values, 60% for
    /// 3 s only lengthens the time, and 70% is ignored.
    /// </summary>
    public void SetSlow(float slowTime, int slowPercent)
    {
      if (slowPercent < this.slowPercent)
      {
        this.slowTime = slowTime;
        this.slowPercent = slowPercent;
      }
      else if (slowPercent == this.slowPercent)
      {
        if (slowTime > this.slowTime)
        {
          this.slowTime = slowTime;
          this.slowPercent = slowPercent;
        }
      }
    }
    #endregion

    #region Freeze
    /// <summary>
    /// Stops the path and the animation for the given time, then resumes at 100% speed once no
    /// other freeze is still running.
    /// </summary>
    private IEnumerator Freeze(float time)
    {
      // Counting lets freezes overlap: hits at t=0 and t=1, each 2 s long, resume movement only at
      // t=3, when the count reaches 0.
      m_FreezeCount++;
      m_IsFreeze = true;
      SetSpeedPercent(0);
      SetAnimationSpeed(0);
      GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.BulletExplosion2, transform.position, transform.rotation);
      GalaxyDefenseII.EffectSpawner.Instance.Spawn(EffectKey.BulletExplosion4, transform.position, transform.rotation);
      yield return new WaitForSeconds(time);
      if (--m_FreezeCount > 0)
        yield break;
      m_IsFreeze = false;
      SetSpeedPercent(100);
      SetAnimationSpeed(1);
    }

    public void SetSpeedPercent(int percent)
    {
      // Goes through speedPercent to tween.timeScale: 50 gives 0.5 and also halves the animation
      // and tire-mark speed.
      speedPercent = percent;
      SetAnimationSpeed(speedPercent / 100f);
      if (tiresMarks)
        tiresMarks.GetComponent<TiresMarkController>().SetSpeed(speedPercent / 100);
    }
    #endregion

    #region Animation
    /// <summary>
    /// Sets the time scale on both the component and its animation state.
    /// </summary>
    private void SetAnimationSpeed(float timeScale)
    {
      if (skeletonAnimation)
      {
        skeletonAnimation.timeScale = timeScale;
        skeletonAnimation.state.TimeScale = timeScale;
      }
    }
    #endregion

    /// <summary>
    /// Can be below 0 between a hit and the next UpdateHealthBar.
    /// </summary>
    public int GetCurrentHp()
    {
      return m_CurrentHp;
    }

    public bool GetFreeze()
    {
      return m_IsFreeze;
    }

    /// <summary>
    /// Fired when the path tween ends: costs one life, then removes and pools the monster like the
    /// other exit paths.
    /// </summary>
    private void OnMoveComplete()
    {
      StaticVariables.Instance.CountLives--;
      StaticVariables.Instance.RemoveMonster(gameObject);
      transform.position = new Vector3(-100, -100, 0);
      ReturnToPool();
    }

		public void OnEnable()
		{
			// Pooled instances are reused; the freeze count must be zeroed because a leftover
			// count would keep the next Freeze from ever resuming speed.
			m_IsFreeze = false;
			m_FreezeCount = 0;
			// 100 is no slow, so any lower percent is recorded.
			slowPercent = 100;
			isDead = false;
 			isRunning = false;
      m_IsFreeze = false;
      // MonsterStart sets this again from the type after activation.
      m_IsUpgraded = false;
      SetAnimationSpeed(1);
      // Dropped rather than stopped; OnDisable already stopped the previous effect.
      tiresMarks = null;
		}

		public void OnDisable()
    {
      // Kills the path tween so a pooled monster stops moving and never fires OnMoveComplete.
      tween.Kill();
      if (tiresMarks)
        tiresMarks.GetComponent<TiresMarkController>().Stop();
      // Leaves the animation at normal speed for the next use.
      SetAnimationSpeed(1);
    }

  }
}
