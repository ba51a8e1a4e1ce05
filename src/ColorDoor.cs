/*
 * Cycles the renderer's material colour through half-intensity red, green and yellow, 0.3 seconds
 * each, looping endlessly with linear easing in one DOTween sequence.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
    Material mat;
    // Use this for initialization
    void Start()
    {
        mat = GetComponent<Renderer>().material;

        Sequence mySeq = DOTween.Sequence();
        mySeq.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        mySeq.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        mySeq.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        mySeq.SetLoops(-1).SetEase(Ease.Linear);
    }
}
