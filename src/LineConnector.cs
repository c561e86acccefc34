/*
 * Each frame stretches this object from point A toward either point B or the mouse. It moves to A,
 * turns its forward axis to face the end point in its own z plane, and sets its z scale to the
 * distance. Example: A at (0, 0, 0) and B at (3, 4, 0) give a z scale of 5.
 */
using UnityEngine;

public class LineConnector : MonoBehaviour
{
    [SerializeField]
    private Transform positionA;
    [SerializeField]
    private Transform positionB;

    private Transform _transform;
    private bool _endIsMouse;

    // Use this for initialization
    void Awake()
    {
        _transform = GetComponent<Transform>();
    }

    public void SetEndIsMouse(bool pValue)
    {
        _endIsMouse = pValue;
    }

    public void SetPositionA(Transform pTransform)
    {
        positionA = pTransform;
    }

    public void SetPositionB(Transform pTransform)
    {
        positionB = pTransform;
    }

    // Update is called once per frame
    void Update()
    {
        _transform.position = positionA.position;
        var tempVectorEnd = Vector3.zero;

        // Setting end corresponding to mouse or to objet position
        if (_endIsMouse)
        {
            tempVectorEnd = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The mouse point takes the line's z so the rotation and distance stay within the
            // line's plane.
            tempVectorEnd.z = _transform.position.z;
        }
        else
        {
            tempVectorEnd = positionB.position;
        }

        // Rotate 
        Vector3 adjustMiddleTarget = new Vector3(tempVectorEnd.x, tempVectorEnd.y, transform.position.z);
        transform.LookAt(adjustMiddleTarget);

        // Scaling
        float lineDistance = Vector3.Distance(_transform.position, tempVectorEnd);
        _transform.localScale = new Vector3(_transform.localScale.x, _transform.localScale.y, lineDistance);
    }
}
