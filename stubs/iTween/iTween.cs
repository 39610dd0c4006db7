// Stand-in for the iTween asset: each call adds an iTween component to the target GameObject, which tweens its
// transform over simulated time (Update with Time.deltaTime) and removes itself when done. Plain versions of the
// calls the game makes (MoveBy, MoveTo, ScaleTo, ScaleBy, RotateTo, PunchScale, ShakeRotation) with iTween's
// argument keys, defaults (time 1, delay 0, easeOutExpo), loop, conflict rule and oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInExpo,
        easeOutExpo,
        easeInCubic,
        easeInOutCubic,
        easeOutBack,
        linear,
    }

    public enum LoopType
    {
        none,
        loop,
    }

    // Every live tween, as iTween keeps them, to find those on the same object.
    private static readonly List<iTween> tweens = new List<iTween>();

    // The engine stand-in's reset drops every object without OnDestroy, so the list is emptied with them.
    static iTween()
    {
        Engine.OnReset += () => tweens.Clear();
    }

    private string type;
    private string method;
    private Hashtable tweenArguments;
    private float time;
    private float delay;
    private bool isLocal;
    private EaseType easeType;
    private LoopType loopType;

    private bool isRunning;
    private bool disposed;
    private float delayLeft;
    private float runningTime;

    // Start and end values (position, scale or euler angles), the amount of a by/punch/shake tween, and for MoveBy
    // the part of the amount already moved.
    private Vector3 from;
    private Vector3 to;
    private Vector3 amount;
    private Vector3 moved;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
            hashTable.Add(args[i], args[i + 1]);
        return hashTable;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "to");
    }

    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        MoveBy(target, Hash("amount", amount, "time", time));
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "by");
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", "to");
    }

    public static void ScaleBy(GameObject target, Vector3 amount, float time)
    {
        ScaleBy(target, Hash("amount", amount, "time", time));
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", "by");
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotate", "to");
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, args, "punch", "scale");
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Launch(target, args, "shake", "rotation");
    }

    private static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.method = method;
        tween.tweenArguments = args;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        tween.loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.delayLeft = tween.delay;
    }

    // Registered when it comes to life (also a copy made by Instantiate).
    void Awake()
    {
        tweens.Add(this);
    }

    void Update()
    {
        if (disposed)
            return;

        if (delayLeft > 0f)
        {
            delayLeft -= Time.deltaTime;
            if (delayLeft > 0f)
                return;
        }

        if (!isRunning)
        {
            TweenStart();
            if (disposed)
                return;
        }

        runningTime += Time.deltaTime;
        if (runningTime < time)
            Apply(runningTime / time);
        else
            TweenComplete();
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    private void TweenStart()
    {
        isRunning = true;
        ConflictCheck();
        if (disposed)
            return;
        GenerateTargets();
    }

    // As iTween: a running tween of the same kind on the same object gives way to the new one, unless both were
    // given the same arguments, in which case the new one is dropped.
    private void ConflictCheck()
    {
        foreach (iTween item in tweens.ToArray())
        {
            if (item == this || item == null || item.disposed || item.gameObject != gameObject)
                continue;
            if (!item.isRunning || item.type != type)
                continue;
            if (item.method != method)
                return;
            if (item.tweenArguments.Count != tweenArguments.Count)
            {
                item.Dispose();
                return;
            }
            foreach (DictionaryEntry arg in tweenArguments)
            {
                if (!item.tweenArguments.Contains(arg.Key) || !Equals(item.tweenArguments[arg.Key], arg.Value))
                {
                    item.Dispose();
                    return;
                }
            }
            Dispose();
            return;
        }
    }

    private void GenerateTargets()
    {
        Transform t = transform;
        switch (type + "." + method)
        {
            case "move.to":
                from = isLocal ? t.localPosition : t.position;
                to = Arg("position") != null ? (Vector3)Arg("position") : from;
                to = new Vector3(ArgFloat("x", to.x), ArgFloat("y", to.y), ArgFloat("z", to.z));
                break;
            case "move.by":
                amount = Arg("amount") != null ? (Vector3)Arg("amount") : new Vector3(0f, 0f, 0f);
                amount = new Vector3(ArgFloat("x", amount.x), ArgFloat("y", amount.y), ArgFloat("z", amount.z));
                moved = new Vector3(0f, 0f, 0f);
                break;
            case "scale.to":
                from = t.localScale;
                to = Arg("scale") != null ? (Vector3)Arg("scale") : from;
                to = new Vector3(ArgFloat("x", to.x), ArgFloat("y", to.y), ArgFloat("z", to.z));
                break;
            case "scale.by":
                from = t.localScale;
                amount = Arg("amount") != null ? (Vector3)Arg("amount") : new Vector3(1f, 1f, 1f);
                amount = new Vector3(ArgFloat("x", amount.x), ArgFloat("y", amount.y), ArgFloat("z", amount.z));
                to = new Vector3(from.x * amount.x, from.y * amount.y, from.z * amount.z);
                break;
            case "rotate.to":
                from = isLocal ? t.localRotation.eulerAngles : t.rotation.eulerAngles;
                to = new Vector3(ArgFloat("x", from.x), ArgFloat("y", from.y), ArgFloat("z", from.z));
                // The shortest way round.
                to = new Vector3(Clerp(from.x, to.x, 1f), Clerp(from.y, to.y, 1f), Clerp(from.z, to.z, 1f));
                break;
            case "punch.scale":
                from = t.localScale;
                amount = Arg("amount") != null ? (Vector3)Arg("amount") : new Vector3(0f, 0f, 0f);
                amount = new Vector3(ArgFloat("x", amount.x), ArgFloat("y", amount.y), ArgFloat("z", amount.z));
                break;
            case "shake.rotation":
                from = t.localRotation.eulerAngles;
                amount = Arg("amount") != null ? (Vector3)Arg("amount") : new Vector3(0f, 0f, 0f);
                amount = new Vector3(ArgFloat("x", amount.x), ArgFloat("y", amount.y), ArgFloat("z", amount.z));
                break;
        }
    }

    // Sets the transform for the given fraction (0 to 1) of the tween's time.
    private void Apply(float percentage)
    {
        Transform t = transform;
        float e = Ease(easeType, percentage);
        switch (type + "." + method)
        {
            case "move.to":
                Vector3 p = Lerp(from, to, e);
                if (isLocal) t.localPosition = p; else t.position = p;
                break;
            case "move.by":
                Vector3 target = new Vector3(amount.x * e, amount.y * e, amount.z * e);
                t.Translate(target - moved);
                moved = target;
                break;
            case "scale.to":
            case "scale.by":
                t.localScale = Lerp(from, to, e);
                break;
            case "rotate.to":
                Quaternion r = Quaternion.Euler(Lerp(from, to, e));
                if (isLocal) t.localRotation = r; else t.rotation = r;
                break;
            case "punch.scale":
                float punch = Punch(percentage);
                t.localScale = from + new Vector3(amount.x * punch, amount.y * punch, amount.z * punch);
                break;
            case "shake.rotation":
                float diminishing = 1f - percentage;
                Vector3 shake = new Vector3(
                    UnityEngine.Random.Range(-amount.x * diminishing, amount.x * diminishing),
                    UnityEngine.Random.Range(-amount.y * diminishing, amount.y * diminishing),
                    UnityEngine.Random.Range(-amount.z * diminishing, amount.z * diminishing));
                t.localRotation = Quaternion.Euler(from + shake);
                break;
        }
    }

    private void TweenComplete()
    {
        // The end values exactly: the target of a to/by tween, the start again for punch and shake.
        switch (type + "." + method)
        {
            case "move.to":
                if (isLocal) transform.localPosition = to; else transform.position = to;
                break;
            case "move.by":
                transform.Translate(amount - moved);
                moved = amount;
                break;
            case "scale.to":
            case "scale.by":
                transform.localScale = to;
                break;
            case "rotate.to":
                if (isLocal) transform.localRotation = Quaternion.Euler(to); else transform.rotation = Quaternion.Euler(to);
                break;
            case "punch.scale":
                transform.localScale = from;
                break;
            case "shake.rotation":
                transform.localRotation = Quaternion.Euler(from);
                break;
        }

        if (loopType == LoopType.loop)
        {
            // Back to the start and again, after the delay, for ever.
            runningTime = 0f;
            Apply(0f);
            delayLeft = delay;
        }
        else
        {
            Dispose();
        }

        CallBack("oncomplete");
    }

    // Sends the named message, with its params when given, to the given target or else to the tweened object.
    private void CallBack(string callbackType)
    {
        if (!(Arg(callbackType) is string methodName))
            return;
        GameObject target = Arg(callbackType + "target") as GameObject;
        if (target == null)
            target = gameObject;
        target.SendMessage(methodName, Arg(callbackType + "params"), SendMessageOptions.DontRequireReceiver);
    }

    private void Dispose()
    {
        disposed = true;
        tweens.Remove(this);
        Destroy(this);
    }

    private object Arg(string key)
    {
        return tweenArguments.Contains(key) ? tweenArguments[key] : null;
    }

    private float ArgFloat(string key, float otherwise)
    {
        return tweenArguments.Contains(key) ? Convert.ToSingle(tweenArguments[key]) : otherwise;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
    {
        return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
    }

    private static float Clerp(float start, float end, float value)
    {
        float half = 180f;
        if ((end - start) < -half)
            return start + ((360f - start) + end) * value;
        if ((end - start) > half)
            return start - ((360f - end) + start) * value;
        return start + (end - start) * value;
    }

    // The fraction of the way (0 at the start, 1 at the end) for the fraction of time t.
    private static float Ease(EaseType easeType, float t)
    {
        switch (easeType)
        {
            case EaseType.easeInExpo:
                return (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo:
                return 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInOutCubic:
                t *= 2f;
                if (t < 1f)
                    return 0.5f * t * t * t;
                t -= 2f;
                return 0.5f * (t * t * t + 2f);
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            default:
                return t;
        }
    }

    // iTween's punch: a spring that swings around 0 with a falling amplitude and is 0 at both ends.
    private static float Punch(float t)
    {
        if (t == 0f || t == 1f)
            return 0f;
        const float period = 0.3f;
        return (float)(Math.Pow(2, -10 * t) * Math.Sin(t * (2 * Math.PI) / period));
    }
}
