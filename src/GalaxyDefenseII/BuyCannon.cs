/*
 * Drives placing a newly bought cannon by dragging: while the button is held, the cannon follows
 * the pointer with a vertical lift and shows a range circle and an accept or reject sprite. Each
 * frame, four point probes must all touch the Available layer and no other cannon may overlap, or
 * the spot is rejected. On release, a valid spot plays effects, enables CannonControllerExtent,
 * charges the price and disables this component; an invalid spot returns the cannon to its pool.
 * OnEnable resets every flag, so a pooled cannon can be placed again.
 */
using UnityEngine;

namespace GalaxyDefenseII {
	public class BuyCannon : MonoBehaviour {

		[SerializeField] private SpriteRenderer acceptImage;

		[SerializeField] private Sprite acceptSprite;

		[SerializeField] private Sprite rejectSprite;

		public int typeOfCannon ;

		private bool isDone;

		private bool isNotAvailable;

		private bool isMouseUp = false;

		private bool isCheckDone = false;

		private bool isPotherActive = false;

		private int layerMaskRaycastAvailable;

		private int layerMaskRaycastCannon;

		private float raycastRadius =0.37f;
		private float subRaycastRadius = 0.01f;
		private float maxRaycastDistance = 1f;

		private float deltaY;

		public void OnEnable()
		{
			// The engine allows NameToLayer from here, not from a field initializer.
			layerMaskRaycastAvailable = 1 << LayerMask.NameToLayer("Available");
			layerMaskRaycastCannon = 1 << LayerMask.NameToLayer("Cannon");
			cannonControllerExtent.enabled = false;
			isNotAvailable = false;
			isDone = false;
			isMouseUp = false;
			isCheckDone = false;
			isPotherActive = false;
			acceptImage.enabled = true;
			transform.GetComponent<Collider2D>().enabled = true;
		}

		// Update is called once per frame
		void Update () {

            // Runs before the pause check, so availability stays current even while paused.
            UpdateCheckAvailable();

			if (General.StaticVariables .Instance.GamePause)
			{
				return;
			}

			if (!isNotAvailable)
			{

				acceptImage.sprite = acceptSprite;
			}
			else
			{
				acceptImage.sprite = rejectSprite;
			}

			if (!isDone)
			{
				if (Input.GetMouseButton(0))
				{
					General.StaticVariables.Instance.IsBuying = true;


					// deltaY is in screen pixels and lifts the cannon above the pointer; it holds
					// the value computed on the previous frame, and z = 10 is the distance from
					// the camera used for the world point.
					Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y + deltaY , 10f);

					Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePos);


					transform.position = targetPos;

					Vector3 mousePos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y , 10f);
					Vector3 targetPos2 = Camera.main.ScreenToWorldPoint(mousePos2);
						if(targetPos2.y <= -3.12f)
						{
							// Near the bottom the lift shrinks linearly so the cannon can reach
							// the lower edge: at y = -5.12 it is 0, and at y = -3.12 it is 1.5
							// units, matching the else branch; Screen.height / 10.24 converts
							// world units to pixels for a view 10.24 units tall.
							deltaY = (1.5f * (5.12f + targetPos2.y) /2) * Screen.height /10.24f;
						}
						else
						{

							deltaY = (1.5f) * Screen.height /10.24f;
						}
					SingletonMonoBehaviour<MapController>.Instance.ShowAvailableMesh();
				}
				else if (Input.GetMouseButtonUp(0))
				{
					isMouseUp = true;
					General.StaticVariables .Instance.IsBuying = false;


					GameObject.FindGameObjectWithTag ("shop").GetComponent<Shop>().MovingShop();
					GameObject.FindGameObjectWithTag ("cycle").GetComponent<Cycle>().HideCycle();
					GameObject.FindGameObjectWithTag ("control").GetComponent<ControlPanel>().OpenControlPanel();
					SingletonMonoBehaviour<MapController>.Instance.HideAvailableMesh();

				}
				// typeOfCannon is 1-based while the Cannon tables are indexed from 0. On the
				// release frame the circle is drawn here and then hidden again by the isMouseUp
				// block below.
				float radiusOfCurrentCannon = Cannon.Instance.GetRange(this.typeOfCannon - 1);

				GameObject.FindGameObjectWithTag ("cycle").GetComponent<Cycle>().ShowCycle(transform.position , radiusOfCurrentCannon , !isNotAvailable) ;

			}
			if (this.isMouseUp )
			{
				GameObject.FindGameObjectWithTag ("cycle").GetComponent<Cycle>().HideCycle();
				Vector3 currentPosition = gameObject.transform.position;
				isMouseUp = false;
				if (!isNotAvailable && !isDone)
				{

					if(isPotherActive == false)
					{
						// The position is set on the loaded prefab before instantiating, so the
						// copy spawns at the cannon; isPotherActive limits this to once per
						// enable.
						GameObject pother = Resources.Load("cannons/pother")as GameObject;
						pother.transform.position = currentPosition;

						Instantiate(pother);

						isPotherActive = true;

						Camera.main.GetComponent<CameraController>().StartShake();
					}
					isDone = true;

					if(General.StaticVariables .Instance.GameSound )
					{
						Instantiate(Resources.Load("sounds/buildCannon"));
					}
					this.cannonControllerExtent.enabled = true;
					this.cannonControllerExtent.OnBuyComplete();
					acceptImage.sprite = acceptSprite;
					// Disabling this component stops further Update calls, leaving the cannon to
					// CannonControllerExtent.
					this.gameObject .GetComponent<BuyCannon>().enabled = false;
					if (!isCheckDone)
					{
						isCheckDone = true;
						// isCheckDone keeps the price from being deducted more than once per
						// placement.
						General.StaticVariables.Instance.TotalMoney -= Cannon.Instance.GetPrice(this.typeOfCannon - 1);
					}

				}
				else
				{
					// An invalid drop discards the cannon instead of building it.
					this.gameObject .GetComponent<CannonController>().ReturnToPool();
				}
			}
		}

        /// <summary> 
        /// 1.Check if raycast hit an object on layerMaskRaycastCannon. If hitted object is this cannon, do nothing.
        /// If hitted object is NOT this cannon, isNotAvailable = true; It means this cannon can not be init on this available object.
        /// 
        /// 2. Check if raycast hit an object on layerMaskRaycastAvailable.
        /// If hitted object is NOT available object, isNotAvailable = true; It means this cannon can not be init on NON available object.
        /// </summary>
        private void UpdateCheckAvailable()
        {
            // init Raycast is Circle cast with 4  point. 2 point vertical and 2 point horizontal.
            Vector2 pointTop = transform.position + new Vector3(0f, raycastRadius);
            // Each probe is a 0.01-radius circle with a zero direction, so it tests overlap at a
            // single point 0.37 units from the centre rather than travelling.
            Vector2 pointBot = transform.position + new Vector3(0f, -raycastRadius);
            Vector2 pointLeft = transform.position + new Vector3(-raycastRadius, 0f);
            Vector2 pointRight = transform.position + new Vector3(raycastRadius, 0f);
            Collider2D rayCheckTop = Physics2D.CircleCast(pointTop, subRaycastRadius, Vector2.zero, maxRaycastDistance, layerMaskRaycastAvailable).collider;
            Collider2D rayCheckBot = Physics2D.CircleCast(pointBot, subRaycastRadius, Vector2.zero, maxRaycastDistance, layerMaskRaycastAvailable).collider;
            Collider2D rayCheckLeft = Physics2D.CircleCast(pointLeft, subRaycastRadius, Vector2.zero, maxRaycastDistance, layerMaskRaycastAvailable).collider;
            Collider2D rayCheckRight = Physics2D.CircleCast(pointRight, subRaycastRadius, Vector2.zero, maxRaycastDistance, layerMaskRaycastAvailable).collider;
            // if any point does not hit an available object, isNotAvailable = true;
            if (rayCheckTop != null && rayCheckBot != null && rayCheckLeft != null && rayCheckRight != null)
            {
                isNotAvailable = false;
            }
            else isNotAvailable = true;

            //check cannon collider
            CheckColliderWithCannon();
        }

        private void CheckColliderWithCannon()
        {
          // Uses the full 0.37 radius at the cannon's own position; a hit on this cannon's own
          // transform is skipped, and any other hit rejects the spot.
          RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, raycastRadius, Vector2.zero,10, layerMaskRaycastCannon);
          
          foreach (RaycastHit2D hit in hits)
          {
              if (hit.transform != this.transform)
              {
                  isNotAvailable = true;
                  return;
              }
          }
            
        }

		void FixedUpdate()
		{
			if (General.StaticVariables.Instance.GamePause || isDone)
			{
				return;
			}
			if (typeOfCannon > 6)
			{
				return;
			}

		}

		public int GetTypeOfCannon()
		{
			return this.typeOfCannon;
		}

		/// <summary>
		/// Disabled in OnEnable and enabled only after a successful placement.
		/// </summary>
		[SerializeField]
		private CannonControllerExtent cannonControllerExtent;
	}
}
