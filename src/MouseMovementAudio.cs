/*
 * Plays the sound at half volume when the left button is released at a different screen position
 * from where it was pressed, so a plain click stays silent.
 */
using UnityEngine;

public class MouseMovementAudio : MonoBehaviour
{
    private SoundSimple _audio;
    private Vector2 _pos;

    void Start()
    {
        _audio = gameObject.GetComponent<SoundSimple>();
        _audio.SetVolume(0.5f);

        _pos = Vector2.zero;
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _pos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0) && _pos != (Vector2)Input.mousePosition)
        {
            _audio.Play();
        }
    }
}
