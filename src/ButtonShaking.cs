/*
 * Hides the object on Chinese system languages. Otherwise it shakes the object in short horizontal
 * bursts started from Start every two seconds, and each burst snaps back to the starting position
 * when it ends.
 */
using System.Collections;
using UnityEngine;

public class ButtonShaking : MonoBehaviour
{
    private Vector2 _defaultPos;

    private void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified)
            gameObject.SetActive(false);
    }

    private IEnumerator Start()
    {
        _defaultPos = transform.position;

        while (true)
        {
            StartCoroutine(Shaking());

            yield return new WaitForSeconds(2);

            yield return null;
        }
    }

    private IEnumerator Shaking()
    {
        int counter = 0;

        while (true)
        {
            // Counters 0 to 30 each move the object, so a burst lasts 31 frames.
            if (counter > 30)
            {
                transform.position = _defaultPos;
                yield break;
            }

            // The sine term is added to the current x, so offsets build up within a burst until
            // the reset.
            transform.position = new Vector2((Mathf.Sin(Time.time * 60) / 10) + transform.position.x, transform.position.y);
            ++counter;

            yield return null;
        }
    }
}
