/*
 * Adds CustomInvoke to any MonoBehaviour, invoking on that behaviour the method named by the
 * delegate.
 */
using System;
using UnityEngine;

namespace MyCustom
{
  public static class StaticMethod
  {
    public static void CustomInvoke(this MonoBehaviour monoBehaviour, Action action, float delayTime)
    {
      monoBehaviour.Invoke(action.Method.Name, delayTime);
    }
  }
}
