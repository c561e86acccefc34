/*
 * Runs a DOTween sequence four times, alternating direction: rise while rotating, then flatten,
 * with a relative x move spanning both steps.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        var seq = DOTween.Sequence();
        seq.Append(target.DOMoveY(2, 1));
        seq.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        seq.Append(target.DOScaleY(.2f, 1));
        seq.Insert(0, target.DOMoveX(4, seq.Duration()).SetRelative());
        seq.SetLoops(4, LoopType.Yoyo);
    }
}
