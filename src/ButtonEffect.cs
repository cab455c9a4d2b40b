/*
 * A lazily created singleton that hosts coroutines which pulse a transform's scale and then run a
 * callback, ignoring requests while input is disabled.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
public class ButtonEffect : MonoBehaviour {

    private static ButtonEffect instance;
    static public ButtonEffect inst
    {
        get
        {
            if (instance == null)
                instance = new GameObject("EffectOfButton").AddComponent<ButtonEffect>();
            return instance;
        }
    }

    public void Effect(Transform trans, float scale, float time, System.Action action)
    {
        if (InputX.enabled)
        {
            StartCoroutine(StartEffect(trans, scale, time, action));
        }
    }

    /// <summary>
    /// Disables the collider, scales by the given factor, waits, restores, waits again, then calls
    /// the action and re-enables the collider. With 0.9 and 0.1, the object stays shrunk for 0.1 s
    /// and the action runs at 0.2 s. The target needs a BoxCollider.
    /// </summary>
    IEnumerator StartEffect(Transform trans, float Scale, float time, System.Action action)
    {
        trans.gameObject.GetComponent<BoxCollider>().enabled = false;
        Vector3 tempScale = trans.localScale;
        trans.localScale = trans.localScale * Scale;
        yield return new WaitForSeconds(time);
        trans.localScale = tempScale;
        yield return new WaitForSeconds(time);

        if (action != null)
            action();

        trans.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
