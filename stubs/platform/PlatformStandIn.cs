// Plain stand-in of the ad, billing, analytics and games-services platform: it prints each request and never pays, so no gems are added.
using System;
using System.Reflection;
using PlatformPackage;
using UnityEngine.Events;

public static class PlatformStandIn
{
    public static void Attach(PlatformEvent platform)
    {
        foreach (FieldInfo field in typeof(PlatformEvent).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            UnityEvent request = field.GetValue(platform) as UnityEvent;
            if (request == null) continue;
            string name = field.Name;
            request.AddListener(() => Console.WriteLine("[platform] " + Describe(platform, name)));
        }
    }

    private static string Describe(PlatformEvent platform, string name)
    {
        if (name == "analyticView") return name + " " + platform.analyticViewName;
        if (name == "analyticEvent")
            return name + " " + platform.analyticCataloryName + "/" + platform.analyticActionName + "/" + platform.analyticLabelName;
        return name.StartsWith("buy") ? name + ": billing answers unpaid" : name;
    }
}
