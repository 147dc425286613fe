/*
 * On Start, waits one second, then moves msgTr along local X following animCurve for the given
 * duration and finally snaps it back to the local origin.
 */
using System.Collections;
using UnityEngine;

public class MessageAnimator : MonoBehaviour {

    public AnimationCurve animCurve;
    public Transform msgTr;

    private void Start() {
        StartCoroutine(AnimateMsgWithDuration(1.0f));
    }

    private IEnumerator AnimateMsgWithDuration(float duration) {
        yield return new WaitForSeconds(1.0f);
        float t1 = 0;
        while(t1 < 1.0f) {
            t1 += Time.deltaTime / duration;
            // The curve maps normalized time to an X offset.
            msgTr.localPosition = Vector3.right * animCurve.Evaluate(t1);
            yield return 0;
        }
        // The message ends exactly at zero whatever the curve's last value.
        msgTr.localPosition = Vector3.zero;
    }
}
