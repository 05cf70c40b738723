/*
 * An empty component with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;
using MyCustom;
using PlatformPackage;

namespace GalaxyDefenseII
{
  public class BillingController : MonoBehaviour
  {
  }
}
