// Stand-in for iTween: MoveTo slides an object's x or y (world units) to a value over "time"
// after "delay", linearly, calling "onupdate" each step and "oncomplete" at the end.
// Written from src/'s calls, not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    float elapsed;
    bool begun;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[((string)args[i]).ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

    float Arg(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    void Update()
    {
        elapsed += true.Equals(args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
        float delay = Arg("delay", 0);
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = transform.position;
        }
        float t = Mathf.Clamp01((elapsed - delay) / Arg("time", 1));
        transform.position = Vector3.Lerp(from, new Vector3(Arg("x", from.x), Arg("y", from.y), from.z), t);
        if (args["onupdate"] is string update) gameObject.Send(update, null, false);
        if (t < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string complete) gameObject.Send(complete, null, false);
    }
}
