/*
 * Shows up to three star sprites for the stored star count, the first after 1 s and the next two
 * 0.5 s apart; for example, 2 stars enables stars[0] and stars[1].
 */
using General;
using System.Collections;
using UnityEngine;

public class ShowStar : MonoBehaviour
{
  public Transform[] stars;
  void Start()
  {
    int star = StaticVariables.Instance.Star;
    StartCoroutine(SetStar(star));
  }

  private IEnumerator SetStar(int star)
  {
    yield return new WaitForSeconds(1f);
    stars[0].GetComponent<UISprite>().enabled = star > 0;
    yield return new WaitForSeconds(0.5f);
    stars[1].GetComponent<UISprite>().enabled = star > 1;
    yield return new WaitForSeconds(0.5f);
    stars[2].GetComponent<UISprite>().enabled = star > 2;

  }
}
