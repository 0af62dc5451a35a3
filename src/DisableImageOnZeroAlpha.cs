/*
 * Polls an Image once per second and disables it while its alpha is effectively zero, so alpha
 * changes show up after up to one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class DisableImageOnZeroAlpha : MonoBehaviour
{
    private Image _image;

    void Awake()
    {
        _image = GetComponent<Image>();
    }

    IEnumerator Start()
    {
        while (true)
        {
            _image.enabled = _image.color.a > 0.001f;
            yield return new WaitForSeconds(1);
        }
    }
}
