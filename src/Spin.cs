/*
 * Loops a radial image fill while the object is enabled. Each pass runs the curve over about one
 * second of frame time and then restarts in the opposite direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spin : MonoBehaviour
{
    public AnimationCurve Curve;
    public Image Spinner;

    private void OnEnable()
    {
        StartCoroutine(nameof(Fill), true);
    }

    private void OnDisable()
    {
        StopCoroutine(nameof(Fill));
    }

    private IEnumerator Fill(bool clockwise)
    {
        Spinner.fillClockwise = clockwise;

        for (float i = 0; i <= 1; i+=Time.deltaTime)
        {
            if(clockwise)
                Spinner.fillAmount = Curve.Evaluate(i);
            else
                Spinner.fillAmount = Curve.Evaluate(1-i);
            yield return new WaitForEndOfFrame();
        }

        // Restarted by name so that the StopCoroutine call in OnDisable can still find and stop
        // it.
        StartCoroutine(nameof(Fill), !clockwise);
    }
}
